/*
 * Drives the column internal forces page: it sorts the bending-moment table, adds and removes
 * column sections, and fits the My and Mz charts to view. projectData is taken from DataContext,
 * and every handler reads the column bundle through it. Adding and removing sections both work by
 * changing section reasons and then asking the section list to drop sections that have no reason
 * left. Removal asks the user to confirm, and it only reports characteristic sections instead of
 * stripping their reason.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

using EC2.Data;
using EC2.Chart.Base;
using EC2.Chart;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for ColumnInternalForcesPage.xaml
	/// </summary>
	public partial class ColumnInternalForcesPage : Page
	{
		// Private properties
		#region Private Properties

		// Protected attributes
		#region Protected Attributes

		/// <summary>
		/// Datamodel of the project
		/// </summary>
		protected ProjectData projectData;

		/// <summary>
		/// Section count that the add command uses in divide mode, when ModeSwitch is unchecked;
		/// the constructor sets it to 2.
		/// </summary>
		protected int addByNumber;

		#endregion
		#endregion

		// Public Properties
		#region Public Properties

		public int AddByNumber
		{
			get { return addByNumber; }
			set { addByNumber = value; }
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ColumnInternalForcesPage()
		{
			AddByNumber = 2;

			InitializeComponent();
		}

		#endregion
		// Event handlers
		#region Event Handlers

		public void Page_Loaded(object sender, RoutedEventArgs e)
		{
			RefreshPage();
			// Unlike the DataContextChanged handler, there is no null check here, so this relies
			// on DataContext already holding a ProjectData.
			projectData.Issue.ColumnReinforcement.Refresh();
		}
		public void Page_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			projectData = DataContext as ProjectData;
			if (projectData != null)
				RefreshPage();
		}

		#endregion
		// Protected Methods
		#region Protected Methods

		/// <summary>
		/// Refresh datas
		/// </summary>
		protected void RefreshPage()
		{
			ICollectionView view = projectData.Issue.ColumnReinforcement.ColumnBendingMoment.BMTableSelector.View.View;
			if (view.CanSort)
			{
				// Clearing first stops repeated refreshes from stacking duplicate sort
				// descriptions on the shared view.
				view.SortDescriptions.Clear();
				view.SortDescriptions.Add(new SortDescription("DCL_Position", ListSortDirection.Ascending));
			}
		}

		/// <summary>
		/// Remove given sections from the section list of the issue
		/// </summary>
		protected int RemoveSections(IList items)
		{
			var sectionsToRemove = new List<ColumnReinforcementSection>();
			var sectionsToKeep = new List<ColumnReinforcementSection>();

			foreach (var item in items)
			{
				// Each item is cast directly, so the list must hold only
				// ColumnReinforcementSection objects.
				var section = (ColumnReinforcementSection)item;
				if (section.IsCharacteristic)
					sectionsToKeep.Add(section);
				else
					sectionsToRemove.Add(section);
			}

			if (sectionsToRemove.Count > 0)
			{
				string message = string.Empty;
				StringBuilder sb = new StringBuilder();

				// One name is appended as is, while several names each get a leading newline, so
				// "A" and "B" become "\nA\nB" in the message.
				if (sectionsToRemove.Count == 1)
				{
					message = Properties.Resources.SectionToRemove;
					sb.Append(sectionsToRemove[0].Section);
				}
				else 
				{
					message = Properties.Resources.SectionsToRemove;
					foreach (var section in sectionsToRemove)
					{
						sb.AppendLine();
						sb.Append(section.Section);
					}
				}
				// The default button is No, and any answer other than Yes empties the list, so no
				// reasons are stripped.
				if (MessageBox.Show(App.mainWindow, string.Format(message, sb.ToString()), Properties.Resources.SectionRemove, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) != MessageBoxResult.Yes)
					sectionsToRemove.Clear();
			}

			if (sectionsToKeep.Count > 0)
			{
				string message = string.Empty;
				StringBuilder sb1 = new StringBuilder();

				if (sectionsToKeep.Count == 1)
				{
					message = Properties.Resources.SectionIsCharacteristic;
					sb1.Append(sectionsToKeep[0].Section);
				}
				else
				{
					message = Properties.Resources.SectionsAreCharacteristic;
					// Characteristic names are listed after a leading newline, each followed by
					// its own newline.
					sb1.Append(Environment.NewLine);
					foreach (var section in sectionsToKeep)
					{
						sb1.Append(section.Section);
						sb1.AppendLine();
					}
				}
				MessageBox.Show(App.mainWindow, string.Format(message, sb1.ToString()), Properties.Resources.SectionCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}

			// Only the user reason is removed, so a section that still holds another reason
			// survives RemoveUnreasonedSections.
			foreach (ColumnReinforcementSection section in sectionsToRemove)
				section.RemoveReasons(ColumnReinforcementSection.UserReason);

			// The count from the section list is passed back to the caller unchanged.
			return projectData.Issue.ColumnReinforcement.ColumnBendingMoment.SectionList.RemoveUnreasonedSections();
		}

		#endregion
		// Command event handlers
		#region Command Event Handlers

		private void CommandBinding_AddSection(object sender, ExecutedRoutedEventArgs e)
		{
			ColumnBundle columnBundle= projectData.Issue.ColumnReinforcement;
			ColumnReinforcementSectionList sectionList = columnBundle.ColumnBendingMoment.SectionList;
			double length = columnBundle.GeomLength;
			double position = (double)columnBundle.Distance;

			// A null check state counts as unchecked; when checked, one section is added at
			// columnBundle.Distance.
			if (ModeSwitch.IsChecked ?? false)
			{
				sectionList.AddSection(position, length);
			}
			else
			{
				// Old user-division reasons are cleared before AddByNumber new divisions over the
				// column length, so the cleanup below drops stale division sections.
				sectionList.RemoveReasons(ColumnReinforcementSection.Reason.UserDivision);
				sectionList.AddSections(AddByNumber, length);
			}
			sectionList.RemoveUnreasonedSections();
		}

		private void CommandBinding_RemoveSection(object sender, ExecutedRoutedEventArgs e)
		{
			// Only the table's current selection is passed, wrapped as a one-item list.
			RemoveSections(new List<ColumnReinforcementSection>() { projectData.Issue.ColumnReinforcement.ColumnBendingMoment.BMTableSelector.Selected });
		}

		private void CommandBinding_ZoomBendingMomentMy__FitToView(object sender, ExecutedRoutedEventArgs e)
		{
			// Fits the My bending-moment chart to its view.
			cpBendingMomentMy.FitToView();
		}

		private void CommandBinding_ZoomBendingMomentMz__FitToView(object sender, ExecutedRoutedEventArgs e)
		{
			// Fits the Mz bending-moment chart to its view.
			cpBendingMomentMz.FitToView();
		}

		#endregion
	}
}
