/*
 * Code-behind for a page whose DataContext is expected to be a ProjectData, reacting to the page
 * load and to routed commands on the project's issues. On load, circular and polygonal sections
 * have any bending load type reset to AxialForce. The command handlers run the calculation, add or
 * rename an issue through IssueDescriptionDialog, and call CopyData on the current issue with a
 * chosen calculation type. Each command handler casts DataContext to ProjectData and skips its
 * work when the cast gives null. The handlers that read edited values call
 * FocusedControl.UpdateBindingSource before touching the project.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using EC2.Data;
using EC2.Data.Core;
using BraveRex;
using BraveRex.Dialogs;

namespace EC2.Pages
{
    public partial class SectionDeflectionPage : Page

    {
        public SectionDeflectionPage()
        {
            InitializeComponent();
        }

        private void OnAlgParentPageLoaded(object sender, 
            System.Windows.RoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            SectionType sectType = projectData.Element.ShapeData.SectionType;

            // Only circular and polygonal sections are changed; for any other section type both
            // load types stay as they were.
            if (sectType == SectionType.Circular || 
                sectType == SectionType.Polygonal)
            {
                // Design and analysis are checked separately, so a design load of SimpleBending
                // becomes AxialForce while an analysis load that is already AxialForce is left
                // untouched.
                switch (projectData.Issue.Design.LoadType)
                {
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        projectData.Issue.Design.LoadType = LoadsType.AxialForce;
                        break;
                }

                switch (projectData.Issue.Analysis.LoadType)
                {
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        projectData.Issue.Analysis.LoadType = LoadsType.AxialForce;
                        break;
                }
            }

        }

        /// <summary>
        /// The calculation runs between StartBusyIndicator and StopBusyIndicator.
        /// </summary>
        private void OnIssueCalculationExecuted(object sender, 
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;

            if (projectData != null)
            {
                App.mainWindow.StartBusyIndicator();

                int calcIssueAmount;
                // Calculate reports through the out parameter how many issues it processed.
                projectData.Calculate(out calcIssueAmount);
                // A count of 0 or 1 skips the refresh; a count of 2 or more triggers it.
                if (calcIssueAmount > 1)
                {
                    FocusedControl.Refresh(App.mainWindow, BraveRex.RefreshDirection.Vertical, 0.5);
                }

                App.mainWindow.StopBusyIndicator();
            }
        }

        /// <summary>
        /// Sets CanExecute to true only when IssueIndex is inside Issues and the issue at that
        /// index has the same current load type and calculation type as the current issue; every
        /// other case falls through to false.
        /// </summary>
        private void OnIssuCanExecute(object sender, 
            System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;

            if (projectData != null)
            {
                int issueIndex = projectData.IssueIndex;

                // An IssueIndex of -1, or one equal to Issues.Count, fails this range check before
                // the list is indexed.
                if (issueIndex > -1 && issueIndex < projectData.Issues.Count)
                {
                    LoadsType loadType = projectData.Issue.Current.LoadType;
                    LoadsType copyingIssueLoadType = 
                        projectData.Issues[issueIndex].Current.LoadType;

                    CalculationType calcType = projectData.Issue.CalcType;
                    CalculationType copyingIssueCalcType = 
                        projectData.Issues[issueIndex].CalcType;

                    if (loadType == copyingIssueLoadType &&
                        calcType == copyingIssueCalcType)
                    {
                        e.CanExecute = true;
                        return;
                    }
                }
            }

            e.CanExecute = false;
        }

        private void OnIssueCopyExecuted(object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            IssueDescriptionDialog issueDescriptionDialog = null;

            if (projectData == null)
            {
                return;
            }
            else
            {
                // UpdateBindingSource runs before the dialog is created, so the copy works from
                // the state the page holds at that point.
                FocusedControl.UpdateBindingSource();

                issueDescriptionDialog =
                    new IssueDescriptionDialog(App.mainWindow);
                issueDescriptionDialog.Project = projectData;
            }

            // ShowDialog returns a nullable bool, so both null and false count as cancel and leave
            // the project unchanged.
            bool? dialogResult = issueDescriptionDialog.ShowDialog();

            // The busy indicator is started and stopped even when the dialog was cancelled.
            App.mainWindow.StartBusyIndicator();

            if (dialogResult != null && (bool)dialogResult)
            {
                projectData.AddIssue(issueDescriptionDialog.Result);
            }

            App.mainWindow.StopBusyIndicator();
        }

        private void OnIssueChangeDescriptionExecuted(object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;
            IssueDescriptionDialog issueDescriptionDialog = null;

            if (projectData == null)
            {
                return;
            }
            {
                FocusedControl.UpdateBindingSource();

                issueDescriptionDialog =
                    new IssueDescriptionDialog(App.mainWindow);
                // The dialog opens with the current issue's name already filled in.
                issueDescriptionDialog.Result = projectData.Issue.Name;
                issueDescriptionDialog.Project = projectData;
            }

            bool? dialogResult = issueDescriptionDialog.ShowDialog();

            App.mainWindow.StartBusyIndicator();

            if (dialogResult != null && (bool)dialogResult)
            {
                // UpdateIssue receives the text from the dialog only when the user confirmed it.
                projectData.UpdateIssue(issueDescriptionDialog.Result);
            }

            App.mainWindow.StopBusyIndicator();
        }

        private void OnIssueCalculationAnalysisExecuted(object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;

            if (projectData == null)
            {
                return;
            }
            {
                FocusedControl.UpdateBindingSource();

                // CopyData is called on the current issue with the Analysis calculation type.
                projectData.Issue.CopyData(CalculationType.Analysis);
            }
        }

        private void OnIssueCalculationDeflectionExecuted(object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = this.DataContext as ProjectData;

            if (projectData == null)
            {
                return;
            }
            {
                FocusedControl.UpdateBindingSource();

                // This handler matches the analysis one except that it passes
                // CalculationType.Deflection.
                projectData.Issue.CopyData(CalculationType.Deflection);
            }
        }
    }
}
