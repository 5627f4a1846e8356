/*
 * Lets the user edit the load cases of the column reinforcement in the ProjectData that is the
 * page's DataContext. Commands add or remove entries in the bundle's ColumnCases and then call
 * Refresh on the bundle. Double-clicking a row copies that row into the bundle's current Case. The
 * grid handlers keep editing open as the current cell moves and settle each finished row edit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EC2.Data;
using EC2.Viewers.Column3DViewer;

namespace EC2.Pages
{
  public partial class ColumnLoadPage : Page
  {
    /// <summary>
    /// Assigned by the generated Connect while InitializeComponent runs, so it is null before the
    /// constructor finishes.
    /// </summary>
    internal Column3DViwer c3DV;

    internal DataGrid dgLoadsY;

    private bool _contentLoaded;

    public ColumnLoadPage()
    {
      InitializeComponent();
    }

    private void cbAddLoad_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData projectData = DataContext as ProjectData;
      LoadCaseType caseType = LoadCaseType.ULS;
      ColumnBundle columnBundle = projectData.Issue.ColumnReinforcement;
      // Refresh runs only when Add succeeds; when Add returns false, an error box is shown over
      // the main window.
      if (columnBundle.ColumnCases.Add(columnBundle.Case, caseType))
      {
        columnBundle.Refresh();
        return;
      }
      string emptyLoadCase = Properties.Resources.EmptyLoadCase;
      MessageBox.Show(App.mainWindow, Properties.Resources.CantAddEmptyLoadCase, emptyLoadCase, MessageBoxButton.OK, MessageBoxImage.Hand);
    }

    private void cbRemoveLoad_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      ProjectData projectData = DataContext as ProjectData;
      ColumnBundle columnBundle = projectData.Issue.ColumnReinforcement;
      DataGrid dataGrid = e.Source as DataGrid;
      _ = columnBundle.ColumnCases.Selector.Selected;
      // The command source must be the DataGrid, and its selected item must be a ColumnCase, or
      // the cast fails.
      columnBundle.ColumnCases.Remove((ColumnCase)dataGrid.SelectedItem);
      columnBundle.Refresh();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private void c3DV_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
    }

    private void dgLoadsYLoads_CurrentCellChanged(object sender, EventArgs e)
    {
      var dataGrid = sender as DataGrid;
      // Puts each new current cell straight into edit mode.
      dataGrid.BeginEdit();
    }

    private void cbUpdateViewer_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      c3DV.ResetCamera();
    }

    private void LoadCases_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    private void dgCasesManageLoadCase_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
    }

    private void dgLoadsY_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
    }

    private void dgLoadsY_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
      (sender as DataGrid).RowEditEnding -= dgLoadsY_RowEditEnding;
      (sender as DataGrid).CommitEdit();
      (sender as DataGrid).CancelEdit();
      (sender as DataGrid).RowEditEnding += dgLoadsY_RowEditEnding;
    }

    private void dgLoadsY_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      DataGrid dataGrid = sender as DataGrid;
      if (dataGrid == null)
      {
        return;
      }
      ProjectData projectData = DataContext as ProjectData;
      if (projectData == null)
      {
        return;
      }
      ColumnCase columnCase = dataGrid.SelectedItem as ColumnCase;
      if (columnCase != null)
      {
        // Pending grid edits are committed first, so the copy below takes the row's latest values.
        dgLoadsY.CommitEdit();
        projectData.Issue.ColumnReinforcement.Case = new ColumnCase(columnCase.LoadType, columnCase, 1u);
      }
    }
  }
}
