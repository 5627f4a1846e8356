/*
 * Command handlers for a WPF page that edits the beam load cases and the min/max envelope curves
 * in the reinforcement bundle of the project's current issue. Each handler casts the page's
 * DataContext to ProjectData and does nothing if that cast fails. Most handlers first push the
 * focused control's pending edit into its binding source, so the model holds the typed values
 * before they are read. Changes go through the bundle's BeamCases collection or its BMCurve and
 * VFCurve. A successful change calls CommandManager.InvalidateRequerySuggested so command enabled
 * states are re-evaluated, and a failure shows an error box on the main window. Other handlers run
 * the project calculation or open dialogs for reinforcement selection and issue names.
 */
namespace EC2.Pages
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BraveRex;
    using BraveRex.Dialogs;
    using EC2.Data;
    using EC2.Data.Core;
    using EC2.Windows;

    /// <summary>
    /// Interaction logic for BeamLoadsPage.xaml
    /// </summary>
    public partial class BeamLoadsPage : Page
    {
        /// <summary>
        /// Removes the row selected in the BeamCases grid. Contains is asked about the current
        /// case, the current load type and the selected index, and a true answer blocks the removal
        /// with the CantRemoveLoadCase message.
        /// </summary>
        private void RemoveLoadCase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                // SelectedIndex is -1 when no row is selected, and in that case the command does
                // nothing.
                int index = BeamCases.SelectedIndex;
                if (index >= 0)
                {
                    // Flushes the pending edit first, so that LoadType and the bundle's current
                    // case hold the typed values when Contains checks them.
                    BraveRex.FocusedControl.UpdateBindingSource();
                    var loadType = LoadType;
                    var bundle = project.Issue.Reinforcement;

                    if (bundle.BeamCases.Contains(bundle.Case, loadType, index))
                    {
                        App.mainWindow.ShowMessageBox(Properties.Resources.CantRemoveLoadCase, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    // The removed object is the grid's SelectedItem. A false result from Remove
                    // leaves the collection as it was and shows CantPerformAction.
                    if (bundle.BeamCases.Remove((BeamCase)BeamCases.SelectedItem))
                    {
                        CommandManager.InvalidateRequerySuggested();
                    }
                    else
                    {
                        App.mainWindow.ShowMessageBox(Properties.Resources.CantPerformAction, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the bundle's current case under the current LoadType as a new beam case. Contains
        /// is called with index -1, and a true answer stops the add with the same message that
        /// removal uses.
        /// </summary>
        private void CalculateCase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BraveRex.FocusedControl.UpdateBindingSource();
            var project = DataContext as ProjectData;
            if (project != null)
            {
                var loadType = LoadType;
                var bundle = project.Issue.Reinforcement;

                if (bundle.BeamCases.Contains(bundle.Case, loadType, -1))
                {
                    App.mainWindow.ShowMessageBox(Properties.Resources.CantRemoveLoadCase, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                // A false result from Add shows CantAddEmptyLoadCase and leaves the case list as
                // it was.
                if (bundle.BeamCases.Add(bundle.Case, loadType))
                {
                    CommandManager.InvalidateRequerySuggested();
                }
                else
                {
                    App.mainWindow.ShowMessageBox(Properties.Resources.CantAddEmptyLoadCase, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// The BMEnvelope tab chooses the pair that is used: BMCurve with BMPoint when it is
        /// selected, otherwise VFCurve with VFPoint.
        /// </summary>
        private void AddEnvelopPoint_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                BraveRex.FocusedControl.UpdateBindingSource();
                var bundle = project.Issue.Reinforcement;

                MinMaxCurve curve;
                if (BMEnvelope.IsSelected)
                {
                    curve = bundle.BMCurve;
                }
                else
                {
                    curve = bundle.VFCurve;
                }

                MinMaxPoint point;
                if (BMEnvelope.IsSelected)
                {
                    point = bundle.BMPoint;
                }
                else
                {
                    point = bundle.VFPoint;
                }

                // Add returns an index, and any negative value counts as rejected. A first point
                // that returns 0 succeeds, while a return of -1 shows CantAddMorePoints.
                if (curve.Add(point) >= 0)
                {
                    CommandManager.InvalidateRequerySuggested();
                }
                else
                {
                    App.mainWindow.ShowMessageBox(Properties.Resources.CantAddMorePoints, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Handles a remove command raised from inside a grid row. It climbs the visual tree from
        /// OriginalSource through GetVisualParent until it reaches a DataGridRow, and returns
        /// silently if it finds none.
        /// </summary>
        private void RemoveEnvelopPoint_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BraveRex.FocusedControl.UpdateBindingSource();

            var project = DataContext as ProjectData;
            if (project != null)
            {
                DependencyObject obj = e.OriginalSource as DependencyObject;
                DataGridRow row = null;
                while (obj != null)
                {
                    if (obj is DataGridRow)
                    {
                        row = obj as DataGridRow;
                        break;
                    }

                    obj = GetVisualParent(obj);
                }

                if (row == null)
                {
                    return;
                }

                BraveRex.FocusedControl.UpdateBindingSource();

                bool removed = false;
                var bundle = project.Issue.Reinforcement;

                // The row's bound item decides the target. A BeamCase is removed from BeamCases,
                // and a MinMaxPoint is removed from the curve of the envelope tab that is
                // selected.
                var beamCase = row.Item as BeamCase;
                if (beamCase != null)
                {
                    removed = bundle.BeamCases.Remove(beamCase);
                }
                else
                {
                    var point = row.Item as MinMaxPoint;
                    if (point != null)
                    {
                        // If neither envelope tab is selected, removed stays false and nothing is
                        // changed or refreshed.
                        if (BMEnvelope.IsSelected)
                        {
                            removed = bundle.BMCurve.Remove(point);
                        }
                        else if (VFEnvelope.IsSelected)
                        {
                            removed = bundle.VFCurve.Remove(point);
                        }
                    }
                }

                if (removed)
                {
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Replaces the selected point of the visible envelope grid with the bundle's current
        /// point. VFPoints is the default grid, and BMPoints is used when the BMEnvelope tab is
        /// selected.
        /// </summary>
        private void DefaultPoints_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null) {
                var grid = VFPoints;

                if (BMEnvelope.IsSelected == true) {
                    grid = BMPoints;
                }

                int index = grid.SelectedIndex;
                if (index >= 0) {
                    BraveRex.FocusedControl.UpdateBindingSource();
                    var bundle = project.Issue.Reinforcement;

                    MinMaxCurve curve = null;
                    if (BMEnvelope.IsSelected == true) {
                        curve = bundle.BMCurve;
                    } else {
                        curve = bundle.VFCurve;
                    }

                    MinMaxPoint point = null;
                    if (BMEnvelope.IsSelected == true) {
                        point = bundle.BMPoint;
                    } else {
                        point = bundle.VFPoint;
                    }

                    // Commits any open cell or row edit in the grid before the curve entry at the
                    // selected index is replaced.
                    grid.CommitEdit();

                    // Update receives the grid's selected index, so the grid rows must follow the
                    // order of the curve's points. A false result shows CantPerformAction.
                    if (curve.Update(index, point)) {
                        CommandManager.InvalidateRequerySuggested();
                    } else {
                        App.mainWindow.ShowMessageBox(Properties.Resources.CantPerformAction, Properties.Resources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        private void SelectReinforcement_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                BraveRex.FocusedControl.UpdateBindingSource();

                // The dialog is modal, owned by the main window, and shares this page's
                // DataContext.
                var selector = new ReinforcementSelectorWindow(App.mainWindow);
                selector.DataContext = DataContext;
                // The selector gets the current case's scheme; the dialog result is not
                // read here.
                selector.Scheme = project.Issue.Reinforcement.Case.Scheme;

                selector.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the project calculation, which reports success in its return value and a count
        /// through its out parameter.
        /// </summary>
        private void Calculate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                int count = 0;
                bool calculated = project.Calculate(out count);
                // Only a count above one triggers the refresh of the focused control. A count of 0
                // or 1 skips it.
                if (count > 1)
                {
                    FocusedControl.Refresh(App.mainWindow, RefreshDirection.None, 0.5);
                }

                // After a successful run, the design type switches to BendingMoment when the
                // bundle has input for it, otherwise to VerticalForce. The check is made again on
                // every calculation.
                if (calculated)
                {
                    var bundle = project.Issue.Reinforcement;
                    if (bundle.HasInputDataFor(ReinforcementDesignType.BendingMoment))
                    {
                        bundle.DesignType = ReinforcementDesignType.BendingMoment;
                    }
                    else
                    {
                        bundle.DesignType = ReinforcementDesignType.VerticalForce;
                    }
                }
            }
        }

        /// <summary>
        /// Opens an empty IssueDescriptionDialog and adds an issue built from its Result.
        /// </summary>
        private void EditProjectDescription_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                BraveRex.FocusedControl.UpdateBindingSource();

                var dialog = new IssueDescriptionDialog(App.mainWindow);
                dialog.Project = project;

                bool? result = dialog.ShowDialog();
                // ShowDialog returns null or false when the dialog is cancelled or closed. Only an
                // explicit true adds the issue.
                if (result.HasValue && result.Value)
                {
                    project.AddIssue(dialog.Result);
                }
            }
        }

        /// <summary>
        /// Pre-fills the dialog with the current issue's name. If the user confirms, UpdateIssue
        /// applies the edited Result to the current issue, and a cancel leaves the issue unchanged.
        /// </summary>
        private void EditIssueDescription_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var project = DataContext as ProjectData;
            if (project != null)
            {
                BraveRex.FocusedControl.UpdateBindingSource();

                var dialog = new IssueDescriptionDialog(App.mainWindow);
                dialog.Result = project.Issue.Name;
                dialog.Project = project;

                bool? result = dialog.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    project.UpdateIssue(dialog.Result);
                }
            }
        }
    }
}
