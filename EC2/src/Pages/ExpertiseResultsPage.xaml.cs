/*
 * Keeps two result grids and the rods' IsSelected flags in step, after refreshing the project's
 * expertise data on load. Picking grid rows rewrites the rod flags, and
 * ResultsViewerOnSelectionChanged copies the first flagged rod back into both grids.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.Expertise.Database.Rows;
using EC2.Calculation.Expertise;

#endregion

namespace EC2.Pages
{
	public partial class ExpertiseResultsPage : Page
	{
		public ExpertiseResultsPage()
		{
			InitializeComponent();
		}

		#region Events

		private void ExpertiseResultsPage_OnLoaded(object sender, RoutedEventArgs e)
		{
			var project = DataContext as ProjectData;
			project.Issue.Expertise.Refresh();
		}

		private void dgSaSS_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var project = DataContext as ProjectData;
			if (null == project)
				return;

			// Clearing every flag first leaves only rods now selected in the grid marked.
			foreach(var row in project.Issue.Expertise.DesignData.Rods)
				if (row.IsSelected)
					row.IsSelected = false;

			var dataGrid = sender as DataGrid;
			var selectedItems = dataGrid.SelectedItems;
			foreach (var item in selectedItems)
			{
				var rfn = item as ResultsForRod;
				if (null != rfn)
					project.Issue.Expertise.DesignData.Rods[rfn.RodNumber - 1].IsSelected = true;
			}
		}

		private void ResultsViewerOnSelectionChanged()
		{
			// Detached so setting SelectedIndex below doesn't rerun the grid handler and rewrite
			// the flags.
			dgSaSSULS.SelectionChanged -= dgSaSS_OnSelectionChanged;
			dgSaSSSLS2.SelectionChanged -= dgSaSS_OnSelectionChanged;

			var project = DataContext as ProjectData;

			foreach (var elem in project.Issue.Expertise.DesignData.Rods)
			{
				if (elem.IsSelected)
				{
					// Only the first flagged rod counts; RowNumber 5 selects index 4 in both
					// grids.
					dgSaSSULS.SelectedIndex = elem.RowNumber - 1;
					dgSaSSSLS2.SelectedIndex = elem.RowNumber - 1;
					break;
				}
			}
			dgSaSSULS.SelectionChanged += dgSaSS_OnSelectionChanged;
			dgSaSSSLS2.SelectionChanged += dgSaSS_OnSelectionChanged;

			if (dgSaSSULS.SelectedItem != null)
				dgSaSSULS.ScrollIntoView(dgSaSSULS.SelectedItem); 
			if (dgSaSSSLS2.SelectedItem != null)
				dgSaSSSLS2.ScrollIntoView(dgSaSSSLS2.SelectedItem);
		}

		#endregion

	}

}
