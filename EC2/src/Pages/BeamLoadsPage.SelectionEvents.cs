/*
 * Event handlers that keep the page's buttons and reinforcement points in step with grid
 * selections. Grid selection handlers enable SaveChanges or SavePoint only while a row of the
 * expected type is selected. A double-click passes the chosen envelope point to the reinforcement
 * data. A change of load type re-checks SavePoint against the visible point grid and then redraws
 * both diagrams.
 */
using System.Windows;
using System.Windows.Controls;
using EC2.Data;
using System.Windows.Input;
using BraveRex;
using BraveRex.Controls.Viewers;
using BraveRex.Kombinator;

namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for BeamLoadsPage.xaml
    /// </summary>
    public partial class BeamLoadsPage : Page
    {
        #region События

        /// <summary>
        /// Выбор варианта нагружения для балки.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void BeamCases_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid selectedTlement = sender as DataGrid;
            if (selectedTlement == null) return;
            // A selected row that is not a BeamCase, or no selection, yields null and disables
            // SaveChanges.
            BeamCase selectedBeamCase = selectedTlement.SelectedItem as BeamCase;
            SaveChanges.IsEnabled = selectedBeamCase != null;
        }

        /// <summary>
        /// Передача выбранной точки огибающей эпюры для редактирования
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void BeamCases_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid selectedTlement = sender as DataGrid;
            if (selectedTlement == null) return;

            ProjectData projectData = this.DataContext as ProjectData;
            if (projectData == null) return;
            // Rows that are not MinMaxPoint, such as beam cases in the same handler, end the
            // handler without changes.
            MinMaxPoint minMaxPoint = selectedTlement.SelectedItem as MinMaxPoint;
            if (minMaxPoint == null) return;
            // Only index 0 with the moment envelope selected, or index 2 with the shear envelope
            // selected, assigns a point; any other index does nothing.
            if (Model.SelectedIndex == 0)
            {
                if (BMEnvelope.IsSelected)
                {
                    // A new MinMaxPoint built from the selected row is assigned, not the grid's
                    // row itself.
                    projectData.Issue.Reinforcement.BMPoint = new MinMaxPoint(minMaxPoint);
                }
            }
            if (Model.SelectedIndex == 2)
            { if (VFEnvelope.IsSelected)
                {
                    projectData.Issue.Reinforcement.VFPoint = new MinMaxPoint(minMaxPoint);
                }
            }
           

        }

        /// <summary>
        /// Выбор точки в колекции
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void SelectPoint(object sender, SelectionChangedEventArgs e)
        {
            var selectedTlement = sender as DataGrid;
            if (selectedTlement == null) return;
            // When SavePoint is null, the handler returns before touching it.
            if (SavePoint == null)
            {
                return;
            }
            MinMaxPoint point = selectedTlement.SelectedItem as MinMaxPoint;
            SavePoint.IsEnabled = point != null;
        }
        /// <summary>
        /// Выбор коллекции бибражающей эпюру
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void LoadTyp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BMEnvelope.IsSelected)
            {
                // The event arguments are unused, so null is passed. If both envelopes are
                // selected, the shear grid's check runs second and decides SavePoint's state.
                SelectPoint(BMPoints, null);
            }
            if (VFEnvelope.IsSelected)
            {
                SelectPoint(VFPoints, null);
            }
            // Both diagrams are redrawn on every change, whichever envelope is selected.
            DrawMomentDiagram();
            DrawShearDiagram();
        }

        #endregion

    }
}
