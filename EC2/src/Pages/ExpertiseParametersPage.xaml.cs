/*
 * Page code-behind that refreshes the bound project's expertise data when the page loads, and
 * opens a modal crack-restriction dialog bound to the same project.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EC2.Data;
using EC2.Windows;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for ExpertiseParametersPage.xaml
	/// </summary>
	public partial class ExpertiseParametersPage : Page
	{
		public ExpertiseParametersPage()
		{
			InitializeComponent();
		}




		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null) return;
			project.Issue.Expertise.Refresh();
		}

		// 2021-11-09 : ADD : ajout de la gestion des restrictions de fissurations 
		private void RestrictionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ProjectData project = DataContext as ProjectData;
			if (project == null)
				return;
			// Commits the focused control's pending input to its binding before the dialog opens,
			// so the dialog reads current values.
			BraveRex.FocusedControl.UpdateBindingSource();
			// The dialog gets the page's project as its DataContext, so its bindings act on the
			// same object.
			CrackRestrictionParametersWindow dlg = new CrackRestrictionParametersWindow(App.mainWindow) { DataContext = project};
			dlg.ShowDialog();
		}

	}
}
