using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraveRex;
using BraveRex.Dialogs;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Pages
{
	/// <summary>
	/// Interaction logic for SectionDesignPage.xaml
	/// </summary>
	public partial class SectionDesignPage : Page {
		// Per-instance hook of the protection runtime; no readable form exists, so a partial method without body (no-op).
		static partial void PreparePage(SectionDesignPage instance);

		public SectionDesignPage() {
			PreparePage( this );
			InitializeComponent();
		}

		#region Button Event Handlers

		private void Page_Loaded( object aSender, RoutedEventArgs aEvent )
		{
			// Unlike the handlers below, there is no null check; a page loaded without a
			// ProjectData context throws here.
			ProjectData lProject = DataContext as ProjectData;
			SectionType lSectionType = lProject.Element.ShapeData.SectionType;
			if( lSectionType == SectionType.Rectangular ) {
				lProject.Issue.Design.AFWithBABending.IncludeMinimumReinforcement = true;
			}
			else if( lSectionType == SectionType.Circular || lSectionType == SectionType.Polygonal ) {
				// bending load types are replaced by axial force for these section types
				switch( lProject.Issue.Design.LoadType ) {
					case LoadsType.SimpleBending:
					case LoadsType.AxialForceWithBending:
						// Circular and polygonal sections keep only axial force, so bending load
						// types on both design and analysis are switched to it.
						lProject.Issue.Design.LoadType = LoadsType.AxialForce;
						break;
				}
				switch( lProject.Issue.Analysis.LoadType ) {
					case LoadsType.SimpleBending:
					case LoadsType.AxialForceWithBending:
						lProject.Issue.Analysis.LoadType = LoadsType.AxialForce;
						break;
				}
			}
		}

		void CalculationButton_OnClick( object aSender, ExecutedRoutedEventArgs aE )
		{
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) { return; }

			App.mainWindow.StartBusyIndicator();
			int lMessageCount;
			lProject.Calculate( out lMessageCount );
			// Only a count above one triggers the focus refresh; a single message or none leaves
			// focus where it is.
			if( lMessageCount > 1 ) {
				FocusedControl.Refresh( App.mainWindow, RefreshDirection.Vertical, .5 );
			}
			App.mainWindow.StopBusyIndicator();
		}

		void AddIssueButton_OnPreviewCanExecute( object aSender, CanExecuteRoutedEventArgs aE )
		{   // update issue command enabled
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) {
				aE.CanExecute = false;
				return;
			}
			// IssueIndex can be -1 or beyond the list; only an index inside Issues names a stored
			// issue to compare against.
			if( lProject.IssueIndex > -1 && lProject.IssueIndex < lProject.Issues.Count ) {
				// Update is allowed only when the working issue still has the same current load
				// type and calculation type as the stored issue at IssueIndex.
				if( lProject.Issue.Current.LoadType != lProject.Issues[ lProject.IssueIndex ].Current.LoadType ) {
					// if the current load types are different then the command must be disabled
					aE.CanExecute = false;
				} else if( lProject.Issue.CalcType != lProject.Issues[ lProject.IssueIndex ].CalcType ) {
					// if the current calculation types are different then the command must be disabled
					aE.CanExecute = false;
				} else {
					// if the load types and the calculation types are the same then the command must be enabled
					aE.CanExecute = true;
				}
			} else { // if there is no issue then the command should be disabled
				aE.CanExecute = false;
			}
		}

		void AddIssueAnalysisButton_OnClick( object aSender, ExecutedRoutedEventArgs aE )
		{
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) { return; }
			// Pushes pending edits from the focused control into the bound data, so the new issue
			// is built from what is on screen.
			int lChildCount = FocusedControl.UpdateBindingSource();

			IssueDescriptionDialog lDialog = new IssueDescriptionDialog( App.mainWindow );
			lDialog.Project = lProject;
			bool? lReturn = lDialog.ShowDialog();
			// The busy indicator starts only after the modal dialog closes, and every branch below
			// stops it again.
			App.mainWindow.StartBusyIndicator();
			if( lReturn == null || lReturn.Value == false ) { // if that return is false then it the user has cancelled or there was an error loading, get out
				App.mainWindow.StopBusyIndicator();
				return;
			} else { // the DialogResult was true so get the name put in
				lProject.AddIssue( lDialog.Result );
				App.mainWindow.StopBusyIndicator();
			}
		}

		void AddIssueDesignButton_OnClick( object aSender, ExecutedRoutedEventArgs aE )
		{
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) { return; }
			// Commits pending edits from the focused control before the dialog reads the issue
			// name and the update stores the data.
			int lChildCount = FocusedControl.UpdateBindingSource();

			IssueDescriptionDialog lDialog = new IssueDescriptionDialog( App.mainWindow );
			// The dialog opens with the current issue name so a rename starts from the existing
			// text.
			lDialog.Result = lProject.Issue.Name;
			lDialog.Project = lProject;
			bool? lReturn = lDialog.ShowDialog();
			App.mainWindow.StartBusyIndicator();
			if( lReturn == null || lReturn.Value == false ) { // if that return is false then it the user has cancelled or there was an error loading, get out
				App.mainWindow.StopBusyIndicator();
				return;
			} else { // the DialogResult was true so get the name put in
				lProject.UpdateIssue( lDialog.Result );
				App.mainWindow.StopBusyIndicator();
			}
		}

		void LockAnalysisButton_OnClick( object aSender, ExecutedRoutedEventArgs aE )
		{
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) { return; }
			// Commits pending edits first so the copied analysis data includes values still held
			// in the focused control.
			FocusedControl.UpdateBindingSource();
			lProject.Issue.CopyData( CalculationType.Analysis );
		}

		void LockDeflectionButton_OnClick( object aSender, ExecutedRoutedEventArgs aE )
		{
			ProjectData lProject = DataContext as ProjectData;
			if( lProject == null ) { return; }
			FocusedControl.UpdateBindingSource();
			lProject.Issue.CopyData( CalculationType.Deflection );
		}
		#endregion
	}
}
