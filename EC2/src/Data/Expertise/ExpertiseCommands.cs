/*
 * Exposes three actions as relay commands a view can bind to: running the design calculation,
 * adding an issue and renaming the current issue through a description dialog. Each handler takes
 * the ProjectData as its command parameter and shows the main window's busy indicator while the
 * project changes. The backing fields are static, so every instance hands out the same command
 * object per action.
 */
using BraveRex.Data;
using BraveRex;
using EC2.AppFramework;
using EC2.Data.Core;

namespace EC2.Data.Expertise {
    /// <summary>
    /// Eurocode 2 Expertise commands
    /// </summary>
    public class ExpertiseCommands {
        /// <summary>
        /// Created on the first getter call and then reused by all instances.
        /// </summary>
        private static RelayCommand RunDesignCommand_field;
        private static RelayCommand AddToNoteCommand_field;
        private static RelayCommand UpdateNoteCommand_field;

        public RelayCommand RunDesignCommand {
            get {
                if (RunDesignCommand_field == null) {
                    RunDesignCommand_field = new RelayCommand(RunDesignCommand_Executed);
                }
                return RunDesignCommand_field;
            }
        }
        protected void RunDesignCommand_Executed(object parameter) {
            // The parameter must be a ProjectData; anything else becomes null, and the first
            // member access below then throws.
            ProjectData current = parameter as ProjectData;
            int progressValue = 0;
            
            App.mainWindow.StartBusyIndicator();
            // Returns whether the run completed and reports progress through the out value.
            bool completed = current.Calculate(out progressValue);
            // The window is refreshed only when progress exceeds one, so 2 refreshes while 0 or 1
            // does not.
            if (progressValue > 1) {
                FocusedControl.Refresh(App.mainWindow, default(RefreshDirection), 0.5);
            }
            if (completed) {
                // Switches the expertise view to results only after a completed calculation.
                current.Issue.Expertise.ViewModel.DesignType = ExpertiseDesignType.Results;
            }
            App.mainWindow.StopBusyIndicator();
        }

        public RelayCommand AddToNoteCommand {
            get {
                if (AddToNoteCommand_field == null) {
                    AddToNoteCommand_field = new RelayCommand(AddToNoteCommand_Executed);
                }
                return AddToNoteCommand_field;
            }
        }
        protected void AddToNoteCommand_Executed(object parameter) {
            ProjectData current = parameter as ProjectData;

            BraveRex.Dialogs.IssueDescriptionDialog dlg = new BraveRex.Dialogs.IssueDescriptionDialog(App.mainWindow);
            dlg.Project = current;
            bool? res = dlg.ShowDialog();
            // Only an explicit true goes on; a cancel (false) or null leaves the project
            // untouched.
            if (res != null && res.Value) {
                App.mainWindow.StartBusyIndicator();
                current.AddIssue(dlg.Result);
                App.mainWindow.StopBusyIndicator();
            }
        }

        public RelayCommand UpdateNoteCommand {
            get {
                if (UpdateNoteCommand_field == null) {
                    UpdateNoteCommand_field = new RelayCommand(UpdateNoteCommand_Executed);
                }
                return UpdateNoteCommand_field;
            }
        }
        protected void UpdateNoteCommand_Executed(object parameter) {
            ProjectData current = parameter as ProjectData;

            BraveRex.Dialogs.IssueDescriptionDialog dlg = new BraveRex.Dialogs.IssueDescriptionDialog(App.mainWindow);
            // Prefills the dialog with the current issue name so the user edits it rather than
            // starting blank.
            dlg.Result = current.Issue.Name;
            dlg.Project = current;
            bool? res = dlg.ShowDialog();
            if (res != null && res.Value) {
                App.mainWindow.StartBusyIndicator();
                current.UpdateIssue(dlg.Result);
                App.mainWindow.StopBusyIndicator();
            }
        }
    }
}
