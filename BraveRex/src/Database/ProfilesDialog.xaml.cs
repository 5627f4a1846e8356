/*
 * Runs a dialog for choosing section profiles. A ProfileDatabase, built from the project's
 * SectionList and either a shape or a database filter, becomes the DataContext. The add and remove
 * buttons pass the selected items of listBox1 and listBox2 to it, and closing the window calls its
 * Finish. Selecting an item in either list redraws a preview of that section on the draw control's
 * canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.Controls.Viewers;
using BraveRex.Converters;
using BraveRex.OldControls;
using BraveRex.Data;


namespace BraveRex.Database
{
	/// <summary>
	/// Interaction logic for ProfilesDialog.xaml
	/// </summary>
	public partial class ProfilesDialog : Window
	{
		public ProfilesDialog( SectionList projectProfiles, int[] shapeFilter )
		{
			InitializeComponent();

			this.DataContext = new ProfileDatabase( projectProfiles, shapeFilter );			
		}

		public ProfilesDialog( SectionList projectProfiles, string[] databaseFilter )
		{
			InitializeComponent();

			this.DataContext = new ProfileDatabase( projectProfiles, databaseFilter );
		}
		void ProfilesDialog_Loaded( object sender, RoutedEventArgs e )
		{
			comboBox1.Focus();
		}

		public ProfileDatabase DataSource
		{
			get
			{
				// The as cast yields null when DataContext is not a ProfileDatabase, so every
				// handler below checks for null before use.
				return ( this.DataContext as ProfileDatabase );
			}
		}

		public DrawControl DrawControlProfileControl
		{
			get
			{
				return drawControl;
			}
		}

		private void TabSelected( object sender, RoutedEventArgs e )
		{
			TabControl parent = sender as TabControl;
			if ( parent == null )
				return;

			// Sets each item that is a FrameworkElement to zero height, whatever tab was selected.
			foreach ( object item in parent.Items )
			{
				FrameworkElement element = item as FrameworkElement;
				if ( element != null )
					element.Height = 0;
			}
		}

		private void listBoxItem1_PreviewMouseDown( object sender, MouseButtonEventArgs e )
		{
			ListBoxItem item = sender as ListBoxItem;
			// Toggling here and marking the event handled keeps the ListBox's own click handling
			// from resetting the selection, so each click flips only this item.
			if ( item != null && item.IsSelected )
				item.IsSelected = false;
			else if (item != null)
				item.IsSelected = true;
			if ( item != null )
				e.Handled = true;
		}

		private void btAddProfile_Click( object sender, RoutedEventArgs e )
		{
			if ( DataSource != null )
				DataSource.AddItems( listBox1.SelectedItems, this );
		}

		private void btRemoveProfile_Click( object sender, RoutedEventArgs e )
		{
			if (DataSource != null)
				DataSource.RemoveItems(listBox2.SelectedItems, this);
		}

		void ProfilesDialog_Closed( object sender, EventArgs e )
		{
			if ( DataSource != null )
				DataSource.Finish();
		}

		private void listBox1_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			ProfileSelectionChanged( listBox1.SelectedItem );
		}

		private void listBox2_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			ProfileSelectionChanged( listBox2.SelectedItem );
		}

		public Canvas GetViewCanvas()
		{
			// The explicit cast throws if GetCanvas returns anything other than a Canvas.
			return ( Canvas )DrawControlProfileControl.GetCanvas();			
		}

		/// <summary>
		/// Add the selectedItemProfile profile to the our profile canvas
		/// </summary>
		/// <param name="selectedItemProfile"></param>
		private void ProfileSelectionChanged( object selectedItemProfile )
		{
			Canvas canvasR = GetViewCanvas();			
			// The canvas is cleared and reset to 100 by 100 before the null check, so deselecting
			// leaves an empty canvas of that size.
			canvasR.Children.Clear();
			canvasR.Width = 100;
			canvasR.Height = 100;

			if ( selectedItemProfile == null )
				return;

			// The explicit cast throws if the list holds anything other than a Section.
			Section profileInfo = ( Section )selectedItemProfile;

			// The canvas is a square whose side is the larger of the converted H and B; for
			// converted H 300 and B 150 it becomes 300 by 300 with the profile centred at (150,
			// 150).
			double width = Math.Max( BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.H ), BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.B ) );
			canvasR.Width = width;
			canvasR.Height = width;

			Point loc = new Point();
			loc.X = ( canvasR.Width/2 );
			loc.Y = ( canvasR.Height/2 );

			Profile profile = new Profile( loc, profileInfo.Type,
				BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.H ),
				BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.B ),
				BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.EA ),
				BraveRex.Converters.Units.ValueToMilli( ( double )profileInfo.ES ) );

			profile.FillColor = Brushes.Gray;
			profile.StrockeThickness = 1;
			profile.Draw( canvasR );

			DrawCanvas drawCanvas = canvasR as DrawCanvas;
			// Only a DrawCanvas gets DrawDataUpdate after drawing.
			if ( drawCanvas != null )
				drawCanvas.DrawDataUpdate();
		}
	}
}
