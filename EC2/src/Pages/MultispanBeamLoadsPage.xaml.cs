/*
 * Code-behind for a WPF page that edits the loads and load cases of a multispan beam. Each command
 * handler reads the page's DataContext as ProjectData. It then acts on the beam's design data,
 * which holds spans, cases and loads, and on its view model, which holds the current input values,
 * the selected span and the selected case ids. Adding a load or changing the case selection ends
 * with RefreshLoadsVisibility, which updates which loads are marked visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EC2.Data;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for MultispanBeamLoadsPage.xaml
	/// </summary>
	public partial class MultispanBeamLoadsPage : Page
	{
		#region Ctors

		public MultispanBeamLoadsPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds one load from the view model's inputs and adds it to the selected case.
		/// Continuous loads use Q, trapezoidal loads use Q and Q2, concentrated moments use M and
		/// concentrated forces use P. Any other type leaves q1 and q2 at zero.
		/// </summary>
		private void AddLoad_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			BeamDesignData multispanBeam = projectData.Issue.MultispanBeam.DesignData;
			BeamViewModel multispanBeamViewModel = projectData.Issue.MultispanBeam.ViewModel;

			LoadType loadType = multispanBeamViewModel.SelectedLoadType;
			double q1 = 0, q2 = 0;
			switch (loadType)
			{
				case LoadType.ContinuesLoad:
					q1 = multispanBeamViewModel.Q;
					break;
				case LoadType.TrapezoidalLoad:
					q1 = multispanBeamViewModel.Q;
					q2 = multispanBeamViewModel.Q2;
					break;
				case LoadType.ConcentratedBendingMoment:
					q1 = multispanBeamViewModel.M;
					break;
				case LoadType.ConcentratedForce:
					q1 = multispanBeamViewModel.P;
					break;
			}

			// The two copy flags are checked separately. If both are set, both loops run: first
			// over every span of the design data, then over the view model's selected spans.
			if (multispanBeamViewModel.AddCopyToAll)
			{
				foreach (BarRow span in multispanBeam.Spans)
					multispanBeam.AddLoad(multispanBeamViewModel.SelectedCaseId, span.Id, loadType, q1, q2, multispanBeamViewModel.A1, multispanBeamViewModel.A2);
			}

			if (multispanBeamViewModel.AddCopyToSelected)
			{
				foreach (BarRow span in multispanBeamViewModel.Spans)
					if (span.IsSelected)
						multispanBeam.AddLoad(multispanBeamViewModel.SelectedCaseId, span.Id, loadType, q1, q2, multispanBeamViewModel.A1, multispanBeamViewModel.A2);
			}

			// AddLoad's result is checked only on this single-span path. A rejected load shows the
			// wrong-offset message, while the copy loops above ignore their results.
			if (!multispanBeamViewModel.AddCopyToAll && !multispanBeamViewModel.AddCopyToSelected)
			{
				bool accepted = multispanBeam.AddLoad(multispanBeamViewModel.SelectedCaseId, multispanBeamViewModel.SelectedSpanId,
													loadType, q1, q2, multispanBeamViewModel.A1, multispanBeamViewModel.A2);

				if (!accepted)
					MessageBox.Show(Properties.Resources.ErrorMsgMultispanBeamWrongLoadOffset);
			}

			multispanBeamViewModel.RefreshLoadsVisibility();
		}

		private void AddCase_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			// A new case is ULS when no case row is selected. Otherwise it takes the type of the
			// selected row.
			LoadCaseType loadCaseType = LoadCaseType.ULS;
			if (dgCase.SelectedIndex > -1)
				loadCaseType = (dgCase.SelectedItem as CaseRow).CaseType;

			projectData.Issue.MultispanBeam.DesignData.AddCase(loadCaseType, null, BraveRex.Kombinator.Interfaces.LoadCaseExType.DesignCase, default(BraveRex.Kombinator.Interfaces.LoadCaseNature));
			// Moves the case grid's selection to its last row.
			dgCase.SelectedIndex = dgCase.Items.Count - 1;
		}

		private void DeleteLoad_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			BeamDesignData multispanBeamData = projectData.Issue.MultispanBeam.DesignData;
			// The target grid comes from e.Source, so the command must be raised from the grid
			// whose selected rows are deleted.
			DataGrid dataGrid = e.Source as DataGrid;

			multispanBeamData.DeleteLoads(dataGrid.SelectedItems);
		}

		private void DeleteCase_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			BeamDesignData multispanBeamData = projectData.Issue.MultispanBeam.DesignData;
			DataGrid dataGrid = e.Source as DataGrid;

			multispanBeamData.DeleteCases(dataGrid.SelectedItems);
		}

		private void DeleteAllCases_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			BeamDesignData multispanBeamData = projectData.Issue.MultispanBeam.DesignData;
			multispanBeamData.DeleteCases(multispanBeamData.Cases);
		}

		private void DeleteAllLoads_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			BeamDesignData multispanBeamData = projectData.Issue.MultispanBeam.DesignData;
			// Deletes only loads currently marked visible and leaves hidden ones in place. ToList
			// copies them first, so DeleteLoads never receives a live query over the Loads
			// collection.
			List<LoadRow> loadRows = multispanBeamData.Loads.Where(load => load.IsVisible).ToList();
			multispanBeamData.DeleteLoads(loadRows);
		}

		private void SelectAllCases_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			dgCase.SelectAll();
		}
		#endregion Ctors

		#region Datagrid Events Handlers

		/// <summary>
		/// Walks up the visual tree from the combo box to the DataGrid that contains it. It then
		/// starts an edit, so a choice made in the drop-down becomes a cell edit.
		/// </summary>
		private void cboxProductType_DropDownOpened(object sender, EventArgs e)
		{
			DependencyObject parent = sender as DependencyObject;
			while (parent != null && !(parent is DataGrid))
				parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
			DataGrid dg = parent as DataGrid;
			if (dg != null)
				dg.BeginEdit();
		}

		private void loadCasesGrid_Selection_Changed(object sender, SelectionChangedEventArgs e)
		{
			ProjectData projectData = DataContext as ProjectData;
			if (projectData != null)
			{
				// Rebuilds the selected case ids from scratch, so they match the grid's current
				// selection exactly.
				projectData.Issue.MultispanBeam.ViewModel.SelectedCasesId.Clear();
				foreach (CaseRow loadCase in dgCase.SelectedItems)
					projectData.Issue.MultispanBeam.ViewModel.SelectedCasesId.Add(loadCase.Id);
				projectData.Issue.MultispanBeam.ViewModel.RefreshLoadsVisibility();
			}
		}
		#endregion Datagrid Events Handlers

		#region Buttons Click Event Handlers
		/// <summary>
		/// Brings the selected load row into view.
		/// </summary>
		private void BeamControl_Click(object sender, RoutedEventArgs e)
		{
			if (dgLoads.SelectedItem != null)
				dgLoads.ScrollIntoView(dgLoads.SelectedItem);
		}

		private void BtnShowAll_Click(object sender, RoutedEventArgs args)
		{
			ProjectData projectData = DataContext as ProjectData;

			if (projectData != null)
			{
				projectData.Issue.MultispanBeam.ViewModel.RefreshLoadsVisibility();
			}
		}

		private void btn3DView_Click(object sender, ExecutedRoutedEventArgs e)
		{
			sv.ViewerModeApply();
		}
		#endregion Buttons Click Event Handlers

		/// <summary>
		/// Detaches this handler before committing, because CommitEdit ends the row edit and would
		/// raise RowEditEnding again, re-entering this method. The handler is reattached afterwards
		/// for later edits.
		/// </summary>
		private void MultispanBeamUC_dg_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
		{
			(sender as DataGrid).RowEditEnding -= MultispanBeamUC_dg_RowEditEnding;
			(sender as DataGrid).CommitEdit();
			(sender as DataGrid).CancelEdit();
			(sender as DataGrid).RowEditEnding += MultispanBeamUC_dg_RowEditEnding;
		}

		private void MultispanBeamLoadsPage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}
	}
}
