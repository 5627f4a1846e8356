/*
 * A dialog that, while open, calls the supplied callback whenever any property of the project's
 * unit helper changes. When the data context becomes a ProjectData with a unit helper, it records
 * that helper's ForceUnit and subscribes. Close unsubscribes; Cancel first puts the recorded unit
 * back.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EC2.Data;
using BraveRex.Data;

namespace EC2.Windows
{
  public partial class UnitSelectorWindow : Window
  {
    #region private fields
    private string _preservedUnit;
    private Action _updateUnits;
	
    #endregion
    #region constructor
    public UnitSelectorWindow(Action updateUnits, Window owner = null)
    {
      InitializeComponent();

      if (owner != null)
      {
        Owner = owner;
        Background = owner.Background;
      }
      _updateUnits = updateUnits;
      DataContextChanged += (sender, e) => DataContextChenged();
    }
    #endregion

    #region public methods
    public void DataContextChenged()
    {
      var data = DataContext as ProjectData;
      if (data == null)
        return;
      var unitsHelper = data.Issue.Element.Calculation.UnitHelper;
      if (unitsHelper == null)
        return;
      // Captured so CancelCommand_Executed can restore the unit the window started with.
      _preservedUnit = unitsHelper.ForceUnit;
      unitsHelper.PropertyChanged += UnitHelper_PropertyChanged;
    }
    #endregion

    #region private methods
    private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var data = DataContext as ProjectData;
      var unitsHelper = data == null ? null : data.Issue.Element.Calculation.UnitHelper;
      if (unitsHelper != null)
        unitsHelper.PropertyChanged -= UnitHelper_PropertyChanged;
      Close();
    }

    private void CancelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var data = DataContext as ProjectData;
      var unitsHelper = data == null ? null : data.Issue.Element.Calculation.UnitHelper;
      if (unitsHelper == null)
      {
        Close();
        return;
      }
      // Restored before unsubscribing, so any change notification this assignment raises still
      // reaches the callback.
      unitsHelper.ForceUnit = _preservedUnit;
      unitsHelper.PropertyChanged -= UnitHelper_PropertyChanged;
      Close();
    }

    private void UnitHelper_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // The property name in e is ignored, so every change triggers the same update.
      _updateUnits();
    }
    #endregion
	
	}
}
