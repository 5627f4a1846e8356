/*
 * Code-behind for a WPF page that runs section-analysis commands against a ProjectData taken from
 * the page's DataContext; each handler does nothing, or reports its command unavailable, when that
 * object is missing. On load it resets load types that the page does not allow for circular or
 * polygonal sections. The note command runs the calculation and, when it returns zero, can open
 * the matching interaction-diagram window. Diagram windows are held in fields, so each redraw
 * closes the previous window before it shows a new one bound to the same data. Description
 * commands show a dialog and either rename the current issue or add a new one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraveRex;
using BraveRex.Data;
using BraveRex.Dialogs;
using EC2.Data;
using EC2.Data.Core;
using EC2.Properties;
using EC2.Windows;

namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for SectionAnalysisPage.xaml
    /// </summary>
    public partial class SectionAnalysisPage : Page
    {
        /// <summary>
        /// Each of these four fields holds the last window of its kind that was shown, so the next
        /// draw can close it before it creates a replacement.
        /// </summary>
        SectionInteractionDiagramAxialForceWithBendingWindow interactionDiagramAxialForceWithBendingWindow;
        SectionInteractionDiagramAxialForceWithBiaxialBendingWindow sectionInteractionDiagramAxialForceWithBiaxialBendingWindow;
        SectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular;
        SectionInteractionForShearAndTorsionWindow sectionInteractionForShearAndTorsionWindow;

        public SectionAnalysisPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For circular or polygonal sections, SimpleBending and AxialForceWithBending are replaced
        /// by AxialForce in both the design and the analysis settings. The page therefore never
        /// shows those uniaxial load types for such shapes. Rectangular sections keep whatever load
        /// type they already have.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null) return;
            SectionType sectionType = data.Element.ShapeData.SectionType;
            if (sectionType == SectionType.Circular || sectionType == SectionType.Polygonal)
            {
                LoadsType designLoadType = data.Issue.Design.LoadType;
                if (designLoadType == LoadsType.SimpleBending || designLoadType == LoadsType.AxialForceWithBending)
                {
                    data.Issue.Design.LoadType = LoadsType.AxialForce;
                }
                LoadsType analysisLoadType = data.Issue.Analysis.LoadType;
                if (analysisLoadType == LoadsType.SimpleBending || analysisLoadType == LoadsType.AxialForceWithBending)
                {
                    data.Issue.Analysis.LoadType = LoadsType.AxialForce;
                }
            }
        }

        /// <summary>
        /// Runs the calculation with the busy indicator shown. The out code picks what follows:
        /// above 1 refreshes the focused control, 0 may open diagrams, and 1 does neither.
        /// </summary>
        private void AddToNoteCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;

            int res = 0;
            if (data != null)
            {
                App.mainWindow.StartBusyIndicator();
                data.Calculate(out res);
                if (res > 1)
                {
                    FocusedControl.Refresh(App.mainWindow, RefreshDirection.Vertical, 0.5);
                }
                if (res == 0)
                {
                    SectionType sectionType = data.Issue.Element.ShapeData.SectionType;
                    LoadsType loadType = data.Issue.Analysis.LoadType;
                    // The condition is true for rectangular sections under uniaxial or biaxial
                    // bending, and for circular or polygonal sections only under biaxial bending.
                    // For example, Rectangular with AxialForceWithBending gives true, while
                    // Circular with AxialForceWithBending gives false.
                    bool hasInteractionDiagram =
                        (sectionType == SectionType.Rectangular &&
                            (loadType == LoadsType.AxialForceWithBending || loadType == LoadsType.AxialForceWithBiaxialBending)) ||
                        ((sectionType == SectionType.Circular || sectionType == SectionType.Polygonal) &&
                            loadType == LoadsType.AxialForceWithBiaxialBending);
                    if (hasInteractionDiagram && data.Issue.Analysis.Current.ShowDiagramAutomatically)
                    {
                        // The click handler never reads its sender or event arguments, so passing
                        // null for both is enough to reuse it here.
                        this.bTRPDrawInteractionDiagram_Click(null, null);
                    }
                    // The shear-and-torsion window opens after every successful calculation with
                    // that load type, without checking ShowDiagramAutomatically.
                    if (data.Issue.Analysis.LoadType == LoadsType.ShearAndTorsion)
                    {
                        this.DrawInteractionDiagramForShearAndTorsionLoadType();
                    }
                }
                App.mainWindow.StopBusyIndicator();
            }
        }

        /// <summary>
        /// Closes any window from an earlier calculation, then shows a new one that shares the
        /// page's DataContext, so at most one such window is kept in the field.
        /// </summary>
        private void DrawInteractionDiagramForShearAndTorsionLoadType()
        {
            if (this.sectionInteractionForShearAndTorsionWindow != null)
            {
                this.sectionInteractionForShearAndTorsionWindow.Close();
                this.sectionInteractionForShearAndTorsionWindow = null;
            }
            this.sectionInteractionForShearAndTorsionWindow = new SectionInteractionForShearAndTorsionWindow();
            this.sectionInteractionForShearAndTorsionWindow.DataContext = this.DataContext;
            this.sectionInteractionForShearAndTorsionWindow.Show();
        }

        /// <summary>
        /// The command is enabled only when IssueIndex falls inside Issues and the issue at that
        /// index has the same current load type and calculation type as data.Issue. A missing
        /// DataContext or an index of -1 disables it.
        /// </summary>
        private void DrawInteractionDiagramCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data != null)
            {
                int issueIndex = data.IssueIndex;
                if (issueIndex > -1 && issueIndex < data.Issues.Count)
                {
                    LoadsType currentLoadType = data.Issue.Current.LoadType;
                    LoadsType indexedLoadType = data.Issues[issueIndex].Current.LoadType;
                    CalculationType currentCalcType = data.Issue.CalcType;
                    CalculationType indexedCalcType = data.Issues[issueIndex].CalcType;
                    if (currentLoadType == indexedLoadType && currentCalcType == indexedCalcType)
                    {
                        e.CanExecute = true;
                        return;
                    }
                }
            }
            e.CanExecute = false;
        }

        /// <summary>
        /// Pushes the focused control's pending edit into its source before the dialog opens. The
        /// dialog is seeded with the current issue name. The busy indicator covers only the update,
        /// which runs only when the dialog returns true.
        /// </summary>
        private void UpdateDescriptionCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data != null)
            {
                FocusedControl.UpdateBindingSource();
                IssueDescriptionDialog dlg = new IssueDescriptionDialog(App.mainWindow)
                {
                    Result = data.Issue.Name,
                    Project = data
                };
                bool? showDialog = dlg.ShowDialog();
                App.mainWindow.StartBusyIndicator();
                if (showDialog.HasValue && showDialog.Value)
                {
                    data.UpdateIssue(dlg.Result);
                }
                App.mainWindow.StopBusyIndicator();
            }
        }

        /// <summary>
        /// Works like the update command, but the dialog starts with no name, and a confirmed
        /// result is passed to AddIssue instead of UpdateIssue.
        /// </summary>
        private void AddDescriptionCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data != null)
            {
                FocusedControl.UpdateBindingSource();
                IssueDescriptionDialog dlg = new IssueDescriptionDialog(App.mainWindow)
                {
                    Project = data
                };
                bool? showDialog = dlg.ShowDialog();
                App.mainWindow.StartBusyIndicator();
                if (showDialog.HasValue && showDialog.Value)
                {
                    data.AddIssue(dlg.Result);
                }
                App.mainWindow.StopBusyIndicator();
            }
        }

        /// <summary>
        /// Commits the focused control's pending edit first, so that CopyData on the current issue
        /// works with the value just typed, using the Analysis calculation type.
        /// </summary>
        private void AddIssueAfterCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data != null)
            {
                FocusedControl.UpdateBindingSource();
                data.Issue.CopyData(CalculationType.Analysis);
            }
        }

        /// <summary>
        /// Follows the same pattern as the previous handler, but calls CopyData with the Deflection
        /// calculation type.
        /// </summary>
        private void UpdateBindingSourceCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data != null)
            {
                FocusedControl.UpdateBindingSource();
                data.Issue.CopyData(CalculationType.Deflection);
            }
        }

        /// <summary>
        /// Shows one interaction-diagram window chosen from the analysis load type and the section
        /// shape. It is called both by its button and by the note command.
        /// </summary>
        private void bTRPDrawInteractionDiagram_Click(object sender, RoutedEventArgs e)
        {
            ProjectData data = this.DataContext as ProjectData;
            if (data == null)
            {
                return;
            }

            // The two reinforcement areas always come from the uniaxial bending case, whatever the
            // load type is. They are cast to double so they can be compared directly below.
            double As1 = (double)data.Issue.Analysis.AFWithBending.Case.Area.As1;
            double As2 = (double)data.Issue.Analysis.AFWithBending.Case.Area.As2;

            // All three diagram windows are closed before any check runs, so even a refused draw
            // leaves no diagram from an earlier draw open.
            if (this.interactionDiagramAxialForceWithBendingWindow != null)
            {
                this.interactionDiagramAxialForceWithBendingWindow.Close();
                this.interactionDiagramAxialForceWithBendingWindow = null;
            }
            if (this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow != null)
            {
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow.Close();
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow = null;
            }
            if (this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular != null)
            {
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular.Close();
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular = null;
            }

            // A rectangular section with unequal areas, for example As1 = 4.0 and As2 = 6.0, gets
            // a warning and no window. Equal areas, or any non-rectangular section, go on to the
            // drawing step.
            if (data.Issue.Element.ShapeData.SectionType == SectionType.Rectangular && As1 != As2)
            {
                MessageBox.Show(Properties.Resources.DrawInteractionDiagramIsImpossible, Properties.Resources.Warning,
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The load type is tested before the shape. AxialForceWithBending always gets the
            // uniaxial window; otherwise circular sections get the circular biaxial window, and
            // every other shape gets the general biaxial window.
            if (data.Issue.Analysis.LoadType == LoadsType.AxialForceWithBending)
            {
                this.interactionDiagramAxialForceWithBendingWindow = new SectionInteractionDiagramAxialForceWithBendingWindow();
                this.interactionDiagramAxialForceWithBendingWindow.DataContext = data;
                this.interactionDiagramAxialForceWithBendingWindow.Show();
            }
            else if (data.Issue.Element.ShapeData.SectionType == SectionType.Circular)
            {
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular = new SectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular();
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular.DataContext = data;
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular.Show();
            }
            else
            {
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow = new SectionInteractionDiagramAxialForceWithBiaxialBendingWindow();
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow.DataContext = data;
                this.sectionInteractionDiagramAxialForceWithBiaxialBendingWindow.Show();
            }
        }
    }
}
