/*
 * Runs the WPF entry point and reacts to window-level events. A UI-culture change calls
 * InitializeWindows with the new culture, reselects the side-menu group of the current issue,
 * shows mainWindow and then closes the window that InitializeWindows returned. Attaching the
 * calculation-note page marks its report data out of date and reloads it, and moving to the
 * section selector runs the project-changed prompt. Closing defers to the project serializer, and
 * the title follows the project file name. The static members share mainWindow and mainProject.
 */
namespace EC2
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Text;
	using System.Windows;
	using BraveRex;
	using BraveRex.Dialogs;
	using BraveRex.SideMenu;
	using BraveRex.Reporting;
	using BraveRex.Serialize;
	using System.Windows.Controls;
	using EC2.Data;
	using EC2.Data.Core;
	using EC2.Pages;

	public partial class App : Application
	{
		/// <summary>
		/// While true, SideMenuShowGroup leaves group visibility unchanged.
		/// </summary>
		internal static bool SuppressSideMenuGroupChange
		{
			get { return suppressSideMenuGroupChange; }
			set { suppressSideMenuGroupChange = value; }
		}

		private void OnCultureChanging(object sender, CultureChangingEventArgs e)
		{
			// Only UI-culture changes with a non-null next culture rebuild the windows; any other
			// change is ignored.
			if (e.CultureType != CultureType.UICulture)
				return;
			if (GetNextCulture(e) == null)
				return;

			RootWindow previousWindow = InitializeWindows((CultureInfo)GetNextCulture(e));
			SelectCalculationGroup(GetCalcGroup(mainProject.Data.Issue));
			mainWindow.Show();
			if (previousWindow != null)
				CloseWindow(previousWindow);
		}

		private void OnPageAttached(object sender, AttachedPageEventArgs e)
		{
			Type reportPageType = typeof(CalculationNotePage);
			// The exact-type comparison means a subclass of CalculationNotePage does not trigger
			// the report reload.
			if (GetNextPage(e).GetType() == reportPageType)
			{
				SetPreviewModeIsPartial(reportFactory, true);
				SetDataIsOutOfDate(GetCalcNotePage(reportFactory), true);
				CalcNotePageOnLoad(reportFactory);
			}

			// The report refresh above runs even on a first attach, but the project check is
			// skipped when there is no previous page or the same page is attached again.
			if (GetPreviousPage(e) == null || GetPreviousPage(e) == GetNextPage(e))
				return;

			if (GetNextPage(e) is SectionSelectorPage)
				ProjectChanged(false);
		}

		private void OnMainWindowClosing(object sender, CancelEventArgs e)
		{
			// The serializer's AbortClosing result becomes Cancel; if it returns false, the
			// application shuts down with exit code 0.
			SetCancel(e, AbortClosing(mainProject));
			if (!e.Cancel)
				ShutdownApplication(Application.Current, 0);
		}

		private void OnProjectNameChanged(object sender, EventArgs e)
		{
			// For example, a file name "a" gives the title, then titleSeparator, then "a"; a null
			// or empty name leaves just the title.
			StringBuilder title = new StringBuilder((string)GetApplicationTitle());
			string projectName = (string)GetProjectFileName(mainProject);
			if (!string.IsNullOrEmpty(projectName))
			{
				AppendText(title, titleSeparator);
				AppendText(title, projectName);
			}
			SetWindowTitle(mainWindow, title.ToString());
		}

		protected override void OnExit(ExitEventArgs e)
		{
		}

		public static void SideMenuShowGroup(CalculationGroup calculationGroup)
		{
			// Hides the group for every CalculationGroup name, then shows only the group whose
			// name matches the argument. Unlike the item method below, this does not check
			// mainWindow for null.
			if (suppressSideMenuGroupChange)
				return;

			string[] groupNames = Enum.GetNames(typeof(CalculationGroup));
			for (int i = 0; i < groupNames.Length; i++)
			{
				mainWindow.SideMenu.SideMenuGroupVisibilite(groupNames[i], false);
			}
			mainWindow.SideMenu.SideMenuGroupVisibilite(calculationGroup.ToString(), true);
		}

		public static void SideMenuItemVisibiliteVisibilite(string SideMenuGroupAsosiatedType, int[] sideMenuItemIndex, bool isVisibilite)
		{
			// Does nothing before the main window and its side menu exist.
			if (mainWindow == null || mainWindow.SideMenu == null)
				return;
			mainWindow.SideMenu.SideMenuItemVisibilite(SideMenuGroupAsosiatedType, sideMenuItemIndex, isVisibilite);
		}

		public static void ProjectChanged(bool isTypeChanged)
		{
			ProjectData data = mainProject.Data;
			if (data == null)
				return;

			// Answering Yes sets IsNewElement to true; answering No leaves it false. The focused
			// control is refreshed either way.
			if (!GetIsNewElement(data))
			{
				MessageBoxResult result = MessageBox.Show((string)GetSaveChangesText(), mainWindow.Title, MessageBoxButton.YesNo);
				if (result == MessageBoxResult.Yes)
					SetIsNewElement(data, true);
				FocusedControl.Refresh(mainWindow, RefreshDirection.Vertical, 1d);
			}

			// OnPageAttached passes false, so that path only shows the prompt.
			if (isTypeChanged)
				RefreshElement(data.Element);
		}

		/// <summary>
		/// The contentLoaded guard makes repeated calls do nothing; OnStartup is registered before
		/// the resources load.
		/// </summary>
		public void InitializeComponent()
		{
			if (contentLoaded)
				return;
			contentLoaded = true;
			Startup += OnStartup;
			Resources = (ResourceDictionary)LoadComponent(new Uri("/EC2;component/src/App.xaml", UriKind.Relative));
		}

		/// <summary>
		/// WPF requires an STA thread; Run blocks until the application shuts down.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			App app = new App();
			app.InitializeComponent();
			app.Run();
		}

		#region Member access helpers

		/// <summary>
		/// One-line wrappers for each member access the handlers above use.
		/// </summary>
		private static object GetNextCulture(CultureChangingEventArgs e) { return e.NextCulture; }
		private static CalculationGroup GetCalcGroup(IssueData issue) { return issue.CalcGroup; }
		private static void CloseWindow(Window window) { window.Close(); }
		private static Page GetNextPage(AttachedPageEventArgs e) { return e.NextPage; }
		private static Page GetPreviousPage(AttachedPageEventArgs e) { return e.PreviousPage; }
		private static void SetPreviewModeIsPartial(ReportFactory factory, bool value) { factory.PreviewModeIsPartial = value; }
		private static CalculationNotePage GetCalcNotePage(ReportFactory factory) { return factory.CalcNotePage; }
		private static void SetDataIsOutOfDate(CalculationNotePage page, bool value) { page.DataIsOutOfDate = value; }
		private static void CalcNotePageOnLoad(ReportFactory factory) { factory.CalcNotePageOnLoad(); }
		private static void SetCancel(CancelEventArgs e, bool value) { e.Cancel = value; }
		private static bool AbortClosing(ProjectSerializer<ProjectData, GeneralData, ElementData, IssueData> project) { return project.AbortClosing(); }
		private static void ShutdownApplication(Application application, int exitCode) { application.Shutdown(exitCode); }
		private static object GetApplicationTitle() { return EC2.Properties.Resources.ApplicationTitle; }
		private static object GetProjectFileName(ProjectSerializer<ProjectData, GeneralData, ElementData, IssueData> project) { return project.FileName; }
		private static void AppendText(StringBuilder builder, string value) { builder.Append(value); }
		private static void SetWindowTitle(Window window, string title) { window.Title = title; }
		private static bool GetIsNewElement(ProjectData data) { return data.IsNewElement; }
		private static object GetSaveChangesText() { return EC2.Properties.Resources.SaveChanges; }
		private static void SetIsNewElement(ProjectData data, bool value) { data.IsNewElement = value; }
		private static void RefreshElement(ElementData element) { element.Refresh(); }

		#endregion
	}
}
