/*
 * Handles the application's settings, units, licence and updates menu commands. The settings
 * commands open modal windows bound to the current project's data, and only when a project is
 * loaded. The units window is given ForceUnitChenged as a callback, which walks the project's
 * issue data and tells each unit-bearing object to recompute its displayed values. The updates
 * command relies on GetParentWindow and GetIcon to give the updater a native owner window and the
 * application icon.
 */
using EC2.Data;
using EC2.Windows;
using BraveRex;
using BraveRex.Controls;
using BraveRex.Dialogs;
using BraveRex.Kombinator;
using BraveRex.Serialize;
using BraveRex.Systems;

using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Resources;
using Forms = System.Windows.Forms;

namespace EC2
{
  /// <summary>
  /// Logique d'interaction pour App.xaml
  /// </summary>
  public partial class App : Application
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void HelpMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CoefficientsSettingsMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData dt = mainProject.Data;
      // With no project data loaded the command does nothing and no window is created.
      CoefficientsWindow cw;
      if (dt != null)
      {
        cw = new CoefficientsWindow();
        // Setting Owner keeps the modal dialog centred on and above the main window.
        cw.Owner = mainWindow;
        cw.DataContext = dt;

        cw.ShowDialog();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnitsSettingsMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData dt = mainProject.Data;
      UnitSelectorWindow usw;
      if (dt != null)
      {
        // The callback lets the window push a unit change back into every open part of the project
        // without knowing the data layout itself.
        usw = new UnitSelectorWindow(new Action(ForceUnitChenged), null);
        usw.Owner = mainWindow;
        usw.DataContext = dt;

        usw.ShowDialog();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CombinationFactorsMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData dt = mainProject.Data;
      CombinationFactorsWindow cfw;
      CombinationFactorsWindowVM cfwvm;
      if (dt != null)
      {
        cfw = new CombinationFactorsWindow();
        // The window is bound to a view model wrapping only the General section, not to the whole
        // project as the other settings windows are.
        cfwvm = new CombinationFactorsWindowVM(dt.General);
        cfw.DataContext = cfwvm;

        cfw.ShowDialog();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ForceUnitChenged()
    {
      ProjectData dt = mainProject.Data;
      // Returns quietly when no project is loaded, so the callback is harmless if fired without
      // data.
      if (dt == null)
        return;
      IssueData id = dt.Issue;

      // Each group first updates its current case and curves, then every row of its lists, so
      // edited and stored values show in the new units alike.
      id.Reinforcement.Case.UnitUpDate();
      id.Reinforcement.BMCurve.UnitUpDate();
      id.Reinforcement.VFCurve.UnitUpDate();
      UpdateUnits(id.Reinforcement.BeamCases.Cases.Items);
      UpdateUnits(id.Reinforcement.BMCurve.Points.Items);
      UpdateUnits(id.Reinforcement.VFCurve.Points.Items);
      UpdateUnits(id.Reinforcement.BendingMoment.SectionList.Items);
      UpdateUnits(id.Reinforcement.VerticalForce.ZoneList.Items);

      id.ColumnReinforcement.Case.UnitUpDate();
      id.ColumnReinforcement.BMCurve.UnitUpDate();
      id.ColumnReinforcement.VFCurve.UnitUpDate();
      UpdateUnits(id.ColumnReinforcement.ColumnCases.Cases.Items);
      UpdateUnits(id.ColumnReinforcement.BMCurve.Points.Items);
      UpdateUnits(id.ColumnReinforcement.VFCurve.Points.Items);
      UpdateUnits(id.ColumnReinforcement.ColumnBendingMoment.SectionList.Items);
      UpdateUnits(id.ColumnReinforcement.ColumnVerticalForce.ZoneList.Items);

      // General and Element are refreshed rather than unit-updated.
      dt.General.Refresh();
      id.Element.Refresh();
      id.MultispanBeam.UnitUpDate();
      id.Expertise.UnitUpDate();

      id.Design.AxialForce.Case.Load.UnitUpDate();
      // Design keeps lists of load cases whose Load objects hold the unit values, so each list
      // goes through UpdateLoadUnits; Analysis only updates the current case's load and result.
      UpdateLoadUnits(id.Design.AxialForce.LoadCases.Cases.Items);
      id.Design.SimpleBending.Case.Load.UnitUpDate();
      UpdateLoadUnits(id.Design.SimpleBending.LoadCases.Cases.Items);
      id.Design.AFWithBending.Case.Load.UnitUpDate();
      UpdateLoadUnits(id.Design.AFWithBending.LoadCases.Cases.Items);
      id.Design.AFWithBABending.Case.Load.UnitUpDate();
      UpdateLoadUnits(id.Design.AFWithBABending.LoadCases.Cases.Items);
      id.Design.ShearAndTorsion.Case.Load.UnitUpDate();
      UpdateLoadUnits(id.Design.ShearAndTorsion.LoadCases.Cases.Items);

      id.Analysis.AxialForce.Case.Load.UnitUpDate();
      id.Analysis.SimpleBending.Case.Load.UnitUpDate();
      id.Analysis.AFWithBending.Case.Load.UnitUpDate();
      id.Analysis.AFWithBABending.Case.Load.UnitUpDate();
      id.Analysis.ShearAndTorsion.Case.Load.UnitUpDate();

      id.Analysis.AxialForce.Case.Result.UnitUpDate();
      id.Analysis.SimpleBending.Case.Result.UnitUpDate();
      id.Analysis.AFWithBending.Case.Result.UnitUpDate();
      id.Analysis.AFWithBABending.Case.Result.UnitUpDate();
      id.Analysis.ShearAndTorsion.Case.Result.UnitUpDate();

      id.Deflection.Current.Case.Load.UnitUpDate();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]  
    private static void UpdateUnits<T>(ObservableCollection<T> items)
    {
      // Null entries are skipped; every other item is cast to IUnitUpDate, so an item not
      // implementing it throws InvalidCastException.
      foreach (var t in items)
      {
        if (t == null)
          continue;
        ((IUnitUpDate)t).UnitUpDate();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)] 
    private static void UpdateLoadUnits<T>(ObservableCollection<T> items)
    {
      foreach (var t in items)
      {
        if (t == null)
          continue;
        // Items that are not LoadCase are ignored, and the case's Load, not the case, is updated.
        var lc = t as LoadCase;

        if (lc != null)
        {
          ((IUnitUpDate)lc.Load).UnitUpDate();
        }
      }
    }

    public static string RegKey
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Joins root, company subfolder and application subfolder with the separator; for root
        // "R", separator "\", company "C" and application "A" the key is "R\C\A".
        StringBuilder sb = new StringBuilder(regKeyRoot);
        sb.Append(regKeySeparator).Append(BraveRex.Workspace.CompanySubfolder);

        sb.Append(regKeySeparator).Append(BraveRex.Workspace.GetApplicationSubfolder());
        return sb.ToString();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)] 
    public void LicenseMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
      // The report is created before validation, whatever its outcome.
      Logic.Report.Report.CreateReport();
      string version = Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 4);
      // A message is shown only when validation fails; success is silent.
      if (!LicenseValidator.Current.Validate(version, "BraveRex2", true, ""))
        MessageBox.Show(LicenseValidator.Message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]  
    public void UpdatesMenuExecute(object sender, ExecutedRoutedEventArgs e)
    {
      // The updater is owned by the main window's native handle and shows the application icon.
      AutoUpdater.Start(GetParentWindow(), "updates@vendor.example", GetIcon());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public System.Windows.Forms.IWin32Window GetParentWindow()
    {
      // FromVisual yields null until the main window has a presentation source, so this needs the
      // window shown first or the Handle access throws.
      HwndSource hws = PresentationSource.FromVisual(MainWindow) as HwndSource;
      return new HwndWrapper(hws.Handle);
    }

    /// <summary>
    /// A native window handle as a Windows Forms owner window.
    /// </summary>
    private sealed class HwndWrapper : System.Windows.Forms.IWin32Window
    {
      /// <summary>
      /// Holds the native handle so Windows Forms code can use a WPF window as owner.
      /// </summary>
      public HwndWrapper(IntPtr handle)
      {
        Handle = handle;
      }

      public IntPtr Handle { get; private set; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Icon GetIcon()
    {
      // Pack URI pointing at an icon compiled into the EC2 assembly's resources.
      Uri uri = new Uri("pack://application:,,,/EC2;component/Resources/ambience_mech_gravitor_vent_mix_02.ico", UriKind.Absolute);

      StreamResourceInfo iconStream = Application.GetResourceStream(uri);
      // Builds the icon from the resource stream.
      return new Icon(iconStream.Stream);
    }
  }
}
