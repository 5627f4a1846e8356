/*
 * Code-behind for a WPF page that edits the load cases of a multispan beam. Its command handlers
 * take the ProjectData from the page's DataContext and change the case list in
 * Issue.MultispanBeam.DesignData, which the BeamCasesTable grid displays. Grid handlers start
 * editing when the current cell moves and cancel the pending row edit when a row edit ends.
 */
namespace EC2.Pages {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BraveRex.Controls;
    using BraveRex.Kombinator.Interfaces;
    using EC2;
    using EC2.Data.MultispanBeam.Database.Rows;
    using EC2.Data;
    using EC2.Data.MultispanBeam;
    
    public partial class MultispanBeamLoadsCasesPage : System.Windows.Controls.Page {
        
        public MultispanBeamLoadsCasesPage()
        {
            InitializeComponent();
        }
        
        private void AppendCase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = (DataContext as ProjectData);
            var issue = projectData.Issue;
            // With no row selected, a new case is ULS and its extended type and nature take their
            // enum defaults; otherwise all three are copied from the selected row.
            LoadCaseType caseType = LoadCaseType.ULS;
            LoadCaseExType caseExType = default(LoadCaseExType);
            LoadCaseNature caseNature = default(LoadCaseNature);
            if (BeamCasesTable.SelectedIndex > -1)
            {
                var selectedRow = BeamCasesTable.SelectedItem as CaseRow;
                caseType = selectedRow.CaseType;
                caseExType = selectedRow.CaseExType;
                caseNature = selectedRow.CaseNature;
            }
            issue.MultispanBeam.DesignData.AddCase(caseType, null, caseExType, caseNature);
            // Moves the selection to the grid's last row.
            BeamCasesTable.SelectedIndex = (BeamCasesTable.Items.Count - 1) ;
        }
        
        private void DeleteCases_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = (DataContext as ProjectData);
            EC2.Data.MultispanBeam.BeamDesignData data = projectData.Issue.MultispanBeam.DesignData;
            var table = e.Source as DataGrid;
            // Deletes only the rows selected in the grid that raised the command.
            data.DeleteCases(table.SelectedItems);
        }
        
        private void DeleteAllCases_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ProjectData projectData = (DataContext as ProjectData);
            EC2.Data.MultispanBeam.BeamDesignData data = projectData.Issue.MultispanBeam.DesignData;
            // Passes the design data's own case collection, so every case is removed.
            data.DeleteCases(data.Cases);
        }
        
        private void BeamCasesTableOnCurrentCellChanged(object sender, System.EventArgs e)
        {
            (sender as DataGrid).BeginEdit();
        }

        private void BeamCasesTable_OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            // CancelEdit raises RowEditEnding again, so the handler is detached around the call to
            // keep it from re-entering itself.
            dataGrid.RowEditEnding -= BeamCasesTable_OnRowEditEnding;
            dataGrid.CancelEdit();
            dataGrid.RowEditEnding += BeamCasesTable_OnRowEditEnding;
        }

        private void RefreshTable(object sender, RoutedEventArgs e) {
           // Rebuilds the simultaneity table.
           this.SimultaneityTable.ResetSimultaneityTable();
        }
    }
}
