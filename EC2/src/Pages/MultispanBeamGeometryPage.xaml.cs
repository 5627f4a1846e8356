/*
 * Code-behind for a page that edits the spans of a multispan beam. Command handlers reach the
 * beam's design data through the page's DataContext (ProjectData, then Issue.MultispanBeam) and
 * add or delete spans there, passing the view model's selected index, span count and default span
 * length and support width. Grid handlers keep the geometry grid in step with the visualization:
 * clicking the beam control scrolls the selected row into view, and moving to another cell opens
 * it for editing. Loading the page refreshes load visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EC2.Data.MultispanBeam;
using EC2.Data;

namespace EC2.Pages
{
    /// <summary>
    /// Logika interakcji dla klasy MultispanBeamGeometryPage.xaml
    /// </summary>
    public partial class MultispanBeamGeometryPage : Page
    {
        public MultispanBeamGeometryPage()
        {
            InitializeComponent();
        }
        private void AddBars_Execute(object sender, ExecutedRoutedEventArgs e) // przycisk Add span
        {
            // Assumes the DataContext is already a ProjectData; unlike Page_Loaded, there is no
            // null check here.
            ProjectData pd = DataContext as ProjectData;
            MultispanBeamBundle mbb = pd.Issue.MultispanBeam;
            BeamDesignData bd = mbb.DesignData;
            
            bd.AddBars(mbb.ViewModel.SelectedSpanIndex, mbb.ViewModel.NumberOfSpans, mbb.ViewModel.DefaultSpanLength, mbb.ViewModel.DefaultSupportWidth);
        }
        private void DeleteSelectedSpan_Execute(object sender, ExecutedRoutedEventArgs e) // przycisk Delete span
        {
            ProjectData pd = DataContext as ProjectData;
            BeamDesignData bd;
            
            bd = pd.Issue.MultispanBeam.DesignData;
            // The command source must be the geometry DataGrid; all of its selected rows are
            // handed to DeleteSpans at once.
            DataGrid dg = e.Source as DataGrid;
            bd.DeleteSpans(dg.SelectedItems);
           
        }
        
        private void AddSupportWidth_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData pd = DataContext as ProjectData;
            BeamDesignData bd = pd.Issue.MultispanBeam.DesignData;
            
            bd.DeleteSpans(bd.Spans);
        }

        
        private void BeamControl_Click(object sender, RoutedEventArgs e) // przewijanie siatki z geometrią w oknie przy każdej zmianie w oknie wizualizacji
        {
            if (dgGeometry.SelectedItem != null)
                dgGeometry.ScrollIntoView(dgGeometry.SelectedItem);
        }
        private void SimpleViewer_Reply(object sender, ExecutedRoutedEventArgs e) // odświeżenie wizualizacji 
        {
            // Reapplies the viewer's current mode so the drawing reflects the edited geometry.
            sv.ViewerModeApply();
        }
        private void dgGeometry_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGrid senderGrid = sender as DataGrid;
            // Puts the newly current cell straight into edit mode, so typing edits it without a
            // separate click or F2.
            senderGrid.BeginEdit();
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ProjectData pd = DataContext as ProjectData;
            // Returns when no project is bound yet, so RefreshLoadsVisibility is never reached.
            if (pd == null)
                return;
            pd.Issue.MultispanBeam.ViewModel.RefreshLoadsVisibility();
        }

        private void dgGeometry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void dgGeometry_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            
        }

        private void dgGeometry_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            DataGrid obj = sender as DataGrid;
            // The handler is detached first because CancelEdit raises RowEditEnding again; without
            // this, the handler would be re-entered.
            obj.RowEditEnding -= dgGeometry_RowEditEnding;
            obj.CancelEdit();
            obj.RowEditEnding += dgGeometry_RowEditEnding;
        }
        private void dgGeometry_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
           
        }


        
    }
}
