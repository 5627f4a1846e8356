/*
 * Code-behind for a WPF page whose handlers each read the page's DataContext as ProjectData and
 * return early when it is not one. The handlers run a computation, create or rename the project's
 * issue through a dialog, and keep the selected main rod in step with clicks on the reinforcement
 * drawing. They also show or hide data-grid row details from expander clicks, sort the
 * bending-moment list on load, and export the drawing to DXF or ADD files.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using BraveRex;
using BraveRex.Dialogs;
using EC2.Data;
using EC2.Viewers.ReinforcementDrawViewer;
using BraveRex.Controls.Input;

namespace EC2.Pages
{
	/// <summary>
	/// Antaŭvidu por dezajno de la trauakshintaĵo.
	/// </summary>
	public partial class BeamDrawPage : Page
	{
		public BeamDrawPage()
		{
			this.InitializeComponent();
		}

		#region Computation

		private void Calculate_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// -----------------
			//  Agifas komputadon
			// -----------------
			ProjectData project = this.DataContext as ProjectData;
			if (project == null)
				return;

			// Nova komputado.
			int calc;
			// The out value decides whether to refresh: a result of 2 or more refreshes the main
			// window vertically, while 0 or 1 skips the refresh.
			project.Calculate(out calc);
			if (calc > 1)
				FocusedControl.Refresh(App.mainWindow, RefreshDirection.Vertical, 0.5);
		}

		#endregion

		#region Issue

		private void CommandBinding_CreateIssue(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// ---------------------
			//  Kreas novan projekton
			// ---------------------
			ProjectData project = this.DataContext as ProjectData;
			if (project == null)
				return;

			// Rektigigas ĉiujn entajpitaĵojn.
			FocusedControl.UpdateBindingSource();

			// Demandas la nomon.
			IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
			dialog.Project = project;
			// Only an explicit true result goes on; a cancelled or closed dialog (false or null)
			// leaves the project untouched.
			if (dialog.ShowDialog() != true)
				return;

			// Kreas novan projekton.
			project.AddIssue(dialog.Result);
		}

		private void CommandBinding_ModifyIssue(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// ---------------------
			//  Modifas aktualan projekton
			// ---------------------
			ProjectData project = this.DataContext as ProjectData;
			if (project == null)
				return;

			// Rektigigas ĉiujn entajpitaĵojn.
			FocusedControl.UpdateBindingSource();

			// Donas al dialogo ŝarĝis la nomon.
			IssueDescriptionDialog dialog = new IssueDescriptionDialog(App.mainWindow);
			// The dialog is pre-filled with the current issue name, so project.Issue must already
			// exist here.
			dialog.Result = project.Issue.Name;
			dialog.Project = project;
			if (dialog.ShowDialog() != true)
				return;

			// Modifas la trauakshintaĵon.
			project.UpdateIssue(dialog.Result);
		}

		#endregion

		#region BeamDrawGrid

		private void MainRodDataGridExpanded_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// ---------------------
			//  Malfermas/fermas wati-datagrid dum wati-analizo
			// -------------------
			Expander expander = sender as Expander;
			if (expander == null)
				return;
			// OriginalSource is the innermost element that was clicked, possibly deep inside the
			// expander's template, so the loop walks visual parents until it reaches a DataGridRow
			// or runs out of parents at the root.
			DependencyObject depObj = e.OriginalSource as DependencyObject;
			//This should bubble up to DataGrid level where clicked on not just Expander
			while (depObj != null && depObj is DataGridRow == false)
			{
				depObj = VisualTreeHelper.GetParent(depObj);
			}
			if (depObj != null)
			{
				DataGridRow dataGridRow = depObj as DataGridRow;
				// The row's details follow the expander's new state; when no enclosing row was
				// found, the click changes nothing.
				dataGridRow.DetailsVisibility = expander.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		#endregion

		#region ReinforcementDrawViewer

		private void ReinforcementDrawShape_ElementClick(object sender, ShapeElementEventArgs e)
		{
			// -----------------
			//  La uzanto klakis en la bildon de armo
			// ---------------

			// Uzolas la trauakshintaĵon kaj ties indicon de ĉefargilo.
			ProjectData project = this.DataContext as ProjectData;
			if (project == null)
				return;

			// Uzolas kolekton de ĉefargilo.
			MainRodDataCollection mainRodCollection = project.Issue.Reinforcement.ReinforcementDraw.MainRodDataCollection;

			// Uzolas la indicon de ĉefargilo el la elemento-kolekto.
			int i = 0;
			for (; i < mainRodCollection.Items.Count; ++i)
			{
				// The drawing name is matched against each item's Index as a string, and the first
				// match wins. For example, if the item at list position 0 has Index 3, the name
				// "3" sets the selector to 0, the list position rather than the Index. When
				// nothing matches, the selection is left unchanged.
				if (mainRodCollection.Items[i].Index.ToString() == e.DrawingName)
				{
					// Fiksas la rikoltitan elementon.
					project.Issue.Reinforcement.ReinforcementDraw.MainRodDataSelector.Index = i;
					break;
				}
			}
		}

		#endregion
        
		#region Style code

		private void RDSectionDataGridExpanded_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// ---------------------
			//  Malfermas/fermas wati-datagrid dum wati-analizo
			// -------------------
			Expander expander = sender as Expander;
			if (expander == null)
				return;
			DependencyObject depObj = e.OriginalSource as DependencyObject;
			//This should bubble up to DataGrid level where clicked on not just Expander
			while (depObj != null && depObj is DataGridRow == false)
			{
				depObj = VisualTreeHelper.GetParent(depObj);
			}
			if (depObj != null)
			{
				DataGridRow dataGridRow = depObj as DataGridRow;
				dataGridRow.DetailsVisibility = expander.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// --------------
			//  Malloas instancojn de la paĝo
			// --------------
			ProjectData project = this.DataContext as ProjectData;
			if (project == null)
				return;

			// The view is reached through Issue, Reinforcement, BendingMoment and RDListSelector,
			// so each of these must be non-null when the page loads.
			ICollectionView dataView = project.Issue.Reinforcement.BendingMoment.RDListSelector.View.View;
			if (dataView != null && dataView.CanSort == true)
			{
				// The existing sort keys are cleared first so that loading the page again does not
				// stack duplicate "Index" sorts.
				dataView.SortDescriptions.Clear();
				dataView.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
			}
		}

		private void SaveToDXF_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// --------------
			//  Savas la bildon al DXF-dosiero
			// --------------
			var saveDIalog = new SaveFileDialog();
			saveDIalog.DefaultExt = ".dxf";
			saveDIalog.Filter = "DXF File|*.dxf";

			// GetValueOrDefault treats a null result (dialog dismissed) the same as false.
			if (saveDIalog.ShowDialog().GetValueOrDefault())
			{
				var dxfFileName = saveDIalog.FileName;
				if (ReinforcementDrawViewer != null)
				{
					try
					{
						// FileMode.Create overwrites an existing file of the same name, and
						// disposing the stream flushes and releases it before the file is opened.
						using (FileStream fileStream = new FileStream(dxfFileName, FileMode.Create, FileAccess.Write))
						{
							ReinforcementDrawViewer.SaveToDXF(fileStream);
						}
						// The finished file is opened with its associated program; because this
						// call sits inside the try, a failure here also shows the error message.
						System.Diagnostics.Process.Start(dxfFileName);
					}
					catch
					{
						// Every exception in the block, whatever its cause, leads to the same
						// file-in-use message.
						MessageBox.Show(EC2.Properties.Resources.FileAlreadyInUse, EC2.Properties.Resources.ExportToDXF, MessageBoxButton.OK, MessageBoxImage.Error);
					}
				}
			}
		}

		private void SaveToADD_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// --------------
			//  Savas la bildon al ADD-dosiero
			// --------------
			var saveDIalog = new SaveFileDialog();
			saveDIalog.DefaultExt = ".add";
			saveDIalog.Filter = "ADD File|*.add";

			if (saveDIalog.ShowDialog().GetValueOrDefault())
			{
				var addFileName = saveDIalog.FileName;
				if (ReinforcementDrawViewer != null)
				{
					try
					{
						using (FileStream fileStream = new FileStream(addFileName, FileMode.Create, FileAccess.Write))
						{
							// Unlike the DXF export, the ADD file is only written and is not
							// opened afterwards.
							ReinforcementDrawViewer.SaveToAdd(fileStream);
						}
					}
					catch
					{
						// Any failure while creating or writing the file shows the same message
						// pair that the DXF export uses.
						MessageBox.Show(EC2.Properties.Resources.FileAlreadyInUse, EC2.Properties.Resources.ExportToDXF, MessageBoxButton.OK, MessageBoxImage.Error);
					}
				}
			}
		}

		#endregion
	}
}
