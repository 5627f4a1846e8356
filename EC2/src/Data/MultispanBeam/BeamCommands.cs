/*
 * Provides three WPF relay commands for a multispan beam: running the design calculation, adding a
 * note, and renaming the current note. Each command takes a ProjectData as its parameter and wraps
 * the project call in the main window's busy indicator.
 */
using EC2.AppFramework;
using EC2.Data.Core;
using BraveRex;
using BraveRex.Dialogs;
using System;


namespace EC2.Data.MultispanBeam
{
  public class BeamCommands
  {
    #region RunDesignCommand

    private static RelayCommand _runDesignCommand;

    public RelayCommand RunDesignCommand
    {
      get
      {
        // The command is built on first read and kept in a static field, so every later
        // BeamCommands instance gets this same command, bound to the instance that first read it.
        if (_runDesignCommand == null)
        {
          _runDesignCommand = new RelayCommand(new Action<object>(RunDesignCommand_Executed));
        }

        return _runDesignCommand;
      }
    }
    /// <summary>
    /// Executed when the RunDesign RelayCommand is executed.
    /// </summary>
    protected void RunDesignCommand_Executed(object parameter)
    {
      // The parameter must be a ProjectData; any other value leaves project null, and the
      // Calculate call below then fails.
      var project = parameter as ProjectData;
      App.mainWindow.StartBusyIndicator();
      int result = 0;
      // Calculate reports success through its return value and a code through result; a code above
      // 1 refreshes the main window's focused control.
      bool calculated = project.Calculate(out result);

      if (result > 1)
      {
        FocusedControl.Refresh(App.mainWindow, default(RefreshDirection), 0.5);
      }

      // Only a successful calculation switches the view to the bending moment design type.
      if (calculated)
      {
        project.Issue.MultispanBeam.ViewModel.DesignType = MultispanBeamDesignType.BendingMoment;
      }
      App.mainWindow.StopBusyIndicator();
    }


    #endregion // RunDesignCommand


    #region AddToNoteCommand

    private static RelayCommand _addToNoteCommand;

    public RelayCommand AddToNoteCommand
    {
      get
      {
        if (_addToNoteCommand == null)
        {
          _addToNoteCommand = new RelayCommand(new Action<object>(AddToNoteCommand_Executed));
        }

        return _addToNoteCommand;
      }
    }
    /// <summary>
    /// Executed when the AddToNote RelayCommand is executed.
    /// </summary>
    protected void AddToNoteCommand_Executed(object parameter)
    {
      var project = parameter as ProjectData;

      IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
      dialog.Project = project;
      // ShowDialog returns a nullable bool, and only an explicit true adds the note; cancel or
      // null does nothing.
      var dialogResult = dialog.ShowDialog();
      if (dialogResult != null && (bool)dialogResult)
      {
        App.mainWindow.StartBusyIndicator();
        project.AddIssue(dialog.Result);
        App.mainWindow.StopBusyIndicator();
      }
    }

    #endregion // AddToNoteCommand


    #region UpdateNoteCommand

    private static RelayCommand _updateNoteCommand;

    public RelayCommand UpdateNoteCommand
    {
      get
      {
        if (_updateNoteCommand == null)
        {
          _updateNoteCommand = new RelayCommand(new Action<object>(UpdateNoteCommand_Executed));
        }

        return _updateNoteCommand;
      }
    }
    /// <summary>
    /// Executed when the UpdateNote RelayCommand is executed.
    /// </summary>
    protected void UpdateNoteCommand_Executed(object parameter)
    {
      var project = parameter as ProjectData;

      IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
      // The dialog opens prefilled with the current issue name, and UpdateIssue replaces it only
      // if the dialog is confirmed.
      dialog.Result = project.Issue.Name;
      dialog.Project = project;
      var dialogResult = dialog.ShowDialog();
      if (dialogResult != null && (bool)dialogResult)
      {
        App.mainWindow.StartBusyIndicator();
        project.UpdateIssue(dialog.Result);
        App.mainWindow.StopBusyIndicator();
      }
    }

    #endregion // UpdateNoteCommand
  }
}
