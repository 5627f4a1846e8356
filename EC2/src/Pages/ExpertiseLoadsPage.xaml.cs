/*
 * Code-behind for a WPF page that edits expertise loads. Every handler reads the issue's expertise
 * design data through the ProjectData set as DataContext. Adding copies the pending values from
 * the view model. Deleting removes either the grid's selected rows or every load. Grid handlers
 * open cells for editing and commit each edited row.
 */
namespace EC2.Pages
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using EC2.Data;
	using EC2.Data.Expertise;

	/// <summary>
	/// Logique d'interaction pour ExpertiseLoadsPage.xaml
	/// </summary>
	public partial class ExpertiseLoadsPage : Page, System.Windows.Markup.IComponentConnector
	{
		public ExpertiseLoadsPage()
		{
			InitializeComponent();
		}

		private void OnLoaded(object obj, RoutedEventArgs args)
		{
			ProjectData projectData = this.DataContext as ProjectData;
			projectData.Issue.Expertise.Refresh();
		}

		private void AddExpertiseLoadHandler(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = this.DataContext as ProjectData;

			ExpertiseDesignData expertiseDesignData;
			var experiseViewModel = projectData.Issue.Expertise.ViewModel;
			expertiseDesignData = projectData.Issue.Expertise.DesignData;
			// The new load takes the case type and the My, Mz and N values currently held in the
			// view model's design section.
			expertiseDesignData.AddLoad(experiseViewModel.Design.NewLoadCaseType, experiseViewModel.Design.NewLoadMy, experiseViewModel.Design.NewLoadMz, experiseViewModel.Design.NewLoadN);
		}

		private void ExpertiseRequestExecuteHandler(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = this.DataContext as ProjectData;
			ExpertiseDesignData expertiseDesignData = projectData.Issue.Expertise.DesignData;
			// Passing the whole Loads collection removes every load.
			expertiseDesignData.DeleteLoads(expertiseDesignData.Loads);
		}

		private void DeleteLoadsHandler(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = this.DataContext as ProjectData;
			ExpertiseDesignData expertiseDesignData = projectData.Issue.Expertise.DesignData;
			DataGrid dataGrid = e.Source as DataGrid;
			// The command's source is taken as the grid, and only its selected rows are removed.
			expertiseDesignData.DeleteLoads(dataGrid.SelectedItems);
		}

		private void ReinforcementLoadDataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			DataGrid dataGrid = sender as DataGrid;
			// Puts the newly current cell straight into edit mode.
			bool commit = dataGrid.BeginEdit();
		}

		private void ReinforcementLoadDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
		{
			(sender as DataGrid).RowEditEnding -= this.ReinforcementLoadDataGrid_RowEditEnding;
			// The handler is detached around this call because committing a row ends its edit
			// again and would raise this event recursively.
			bool commit = (sender as DataGrid).CommitEdit();
			bool refresh = (sender as DataGrid).CancelEdit();
			(sender as DataGrid).RowEditEnding += this.ReinforcementLoadDataGrid_RowEditEnding;
		}
	}
}
