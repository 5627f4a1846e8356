/*
 * Provides five commands for the column view and carries out the action behind each one on the
 * ProjectData passed as the command parameter. Each command object is created on first access and
 * kept in a static field, so every instance of the class hands out the same commands. The handlers
 * work on project.Issue: they run the design calculation, save or rename the issue through a
 * description dialog, zero the current load case, or empty the case list. Both the design and the
 * add handlers set the axial-force-with-bending load type before doing their work.
 */
using System.Windows;
using System.Windows.Controls;
using BraveRex;
using BraveRex.Data;
using BraveRex.Dialogs;
using EC2.AppFramework;
using EC2.Data.Core;

namespace EC2.Data.Column
{
    public class ColumnCommands
    {
        /// <summary>
        /// Static, so it is shared by all ColumnCommands instances; the getter below creates the
        /// command once, on its first read, and returns the same object after that.
        /// </summary>
        private static RelayCommand _runDesignCommand;
        public RelayCommand RunDesignCommand
        {
            get
            {
                return _runDesignCommand
                  ?? (_runDesignCommand = new RelayCommand(RunDesignCommand_Executed));
            }
        }

        private static RelayCommand _addToNote;
        public RelayCommand AddToNoteCommand
        {
            get
            {
                return _addToNote
                  ?? (_addToNote = new RelayCommand(AddToNoteCommand_Executed));
            }
        }

        private static RelayCommand _updateNote;
        public RelayCommand UpdateNoteCommand
        {
            get
            {
                return _updateNote
                  ?? (_updateNote = new RelayCommand(UpdateNoteCommand_Executed));
            }
        }

        private static RelayCommand _clearLoad;
        public RelayCommand ClearLoadCommand
        {
            get
            {
                return _clearLoad
                ?? (_clearLoad = new RelayCommand(ClearLoadCommand_Executed));
            }
        }

        private static RelayCommand _deleteAll;
        public RelayCommand DeleteAllCommand
        {
            get
            {
                return _deleteAll
                ?? (_deleteAll = new RelayCommand(DeleteAllCommand_Executed));
            }
        }

        /// <summary>
        /// The parameter must be a ProjectData, because `as` yields null for anything else and the
        /// next member access then throws.
        /// </summary>
        protected void RunDesignCommand_Executed(object parameter)
        {
            var project = parameter as ProjectData;

            App.mainWindow.StartBusyIndicator();
            // The load type is set before Calculate so that the calculation runs with axial force
            // and bending.
            project.Issue.Design.AFWithBending.SetLoadType(LoadsType.AxialForceWithBending);

            int warnings = 0;
            bool result = project.Calculate(out warnings);
            // The focused-control refresh runs only when the calculation reported more than one
            // warning, as after the other calculation commands; it runs whether or not the result
            // succeeded.
            if (warnings > 1)
            {
                FocusedControl.Refresh(App.mainWindow, RefreshDirection.Vertical, 0.5);
            }
            if (result)
            {
                // Only a successful calculation switches the reinforcement to the internal-forces
                // design type; after a failed one the design type is left as it was.
                project.Issue.ColumnReinforcement.ColumnDesignType = ColumnDesignType.InternalForces;
            }
            App.mainWindow.StopBusyIndicator();
        }

        /// <summary>
        /// Saves the current issue as a new entry, named through the description dialog, unless the
        /// column is over-reinforced.
        /// </summary>
        protected void AddToNoteCommand_Executed(object parameter)
        {
            var project = parameter as ProjectData;
            project.Issue.Design.AFWithBending.SetLoadType(LoadsType.AxialForceWithBending);

            IssueDescriptionDialog window = new IssueDescriptionDialog(App.mainWindow);
            window.Project = project;
            var showDialogResult = window.ShowDialog();

            // ShowDialog returns a nullable bool, and only a true value, meaning the user
            // confirmed the dialog, goes on; false or null does nothing.
            if (showDialogResult.HasValue)
            {
                if (showDialogResult.Value)
                {
                    // An over-reinforced column is never stored; the user gets a message instead,
                    // and the dialog text is discarded.
                    if (project.Issue.ColumnReinforcement.IsOverReinforced)
                    {
                        Microsoft.Windows.Controls.MessageBox.Show(Properties.Resources.ColumnIsOverReinforced);
                    }
                    else
                    {
                        App.mainWindow.StartBusyIndicator();
                        project.AddIssue(window.Result);
                        App.mainWindow.StopBusyIndicator();
                    }
                }
            }
        }

        /// <summary>
        /// Works like the add command, but renames the current issue in place through UpdateIssue
        /// and does not set the load type.
        /// </summary>
        protected void UpdateNoteCommand_Executed(object parameter)
        {
            var project = parameter as ProjectData;

            IssueDescriptionDialog window = new IssueDescriptionDialog(App.mainWindow);
            // The dialog opens with the issue's current name already filled in, so the user edits
            // that name rather than typing a new one.
            window.Result = project.Issue.Name;
            window.Project = project;

            var showDialogResult = window.ShowDialog();

            if (showDialogResult.HasValue)
            {
                if (showDialogResult.Value)
                {
                    if (project.Issue.ColumnReinforcement.IsOverReinforced)
                    {
                        Microsoft.Windows.Controls.MessageBox.Show(Properties.Resources.ColumnIsOverReinforced);
                    }
                    else
                    {
                        App.mainWindow.StartBusyIndicator();
                        project.UpdateIssue(window.Result);
                        App.mainWindow.StopBusyIndicator();
                    }
                }
            }
        }

        protected void ClearLoadCommand_Executed(object parameter)
        {
            var project = parameter as ProjectData;
            var column = project.Issue.ColumnReinforcement;
            // Zeroes the current case in both directions, the plain fields and their _z
            // counterparts, while the ColumnCases list is left untouched.
            column.Case.Q = 0d;
            column.Case.P = 0d;
            column.Case.Offset = 0d;
            column.Case.Ma = 0d;
            column.Case.Mc = 0d;

            column.Case.Q_z = 0d;
            column.Case.P_z = 0d;
            column.Case.Offset_z = 0d;
            column.Case.Ma_z = 0d;
            column.Case.Mc_z = 0d;
        }

        protected void DeleteAllCommand_Executed(object parameter)
        {
            var project = parameter as ProjectData;
            var column = project.Issue.ColumnReinforcement;

            // Removes every stored case from the list; the current Case values are kept.
            column.ColumnCases.Cases.Items.Clear();
        }
    }
}
