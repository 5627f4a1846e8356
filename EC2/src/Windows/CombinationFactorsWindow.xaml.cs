/*
 * A window holding a data grid named dg, where moving to a cell opens it for editing and OK
 * commits the row before closing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction logic for CombinationFactorsWindow.xaml
    /// </summary>
    public partial class CombinationFactorsWindow : Window
    {
        public CombinationFactorsWindow()
        {
            InitializeComponent();
        }

        private void onOK(object sender, RoutedEventArgs e)
        {
            // Commits the whole row, not just the cell, so the edit reaches the bound item before
            // Close runs onClosing's CancelEdit.
            dg.CommitEdit(DataGridEditingUnit.Row, true);
            Close();
        }

        private void dg_CurrentCellChanged(object sender, System.EventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            dataGrid.BeginEdit();
        }

        private void onClosing(object sender, CancelEventArgs e)
        {
            // Closing without OK discards an uncommitted cell edit.
            dg.CancelEdit();
        }
    }
}
