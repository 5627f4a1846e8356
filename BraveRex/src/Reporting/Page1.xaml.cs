/*
 * WPF page code-behind for personalization settings. On load it hides the element-ID controls, and
 * it lets the user pick a logo image, scaling it down to 150 wide when it is wider. It also passes
 * the load, save and refresh actions to the CommonData object in DataContext. Each handler that
 * reads DataContext does nothing when that object is not a CommonData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BraveRex.Data;
using BraveRex.Data.Personalization;
using Microsoft.Win32;

namespace BraveRex.Reporting
{
	/// <summary>
	/// Interaction logic for Page1.xaml
	/// </summary>
	public partial class PersonalizationWindow : Page
	{
	    private const Int32 MAX_LOGO_WIDTH = 150;

		public PersonalizationWindow()
		{
			InitializeComponent();
		}

		#region Events

		private void Page_Loaded(Object sender, RoutedEventArgs e)
		{
			String path = Environment.CurrentDirectory;
			PersonalizationPage.Title = path;

			// Going through the ElementIDVisibility setter on load also shrinks the element-ID
			// grid row to Auto height, not just the controls.
			ElementIDVisibility = Visibility.Collapsed;
		}


		/// <summary>
		/// Sets the visibility of the element ID components.
		/// </summary>
		public Visibility ElementIDVisibility
		{
			get { return ElementID.Visibility; }
			set
			{
				Int32 row = Grid.GetRow(ElementID);
				Int32 companyRow = Grid.GetRow(Company);

				GridLength height;

				// A collapsed row gets Auto height, so it takes no space once its contents are
				// hidden. A visible row copies the Company row's height; for example, a 30 px
				// Company row makes the element-ID row 30 px too.
				if (value == Visibility.Collapsed)
					height = GridLength.Auto;
				else
					height = MainGrid.RowDefinitions[companyRow].Height; // Same height as the other rows.

				MainGrid.RowDefinitions[row].Height = height;
				ElementIDLabel.Visibility = value;
				ElementID.Visibility = value;
				ElementIDAutomatic.Visibility = value;
				ElementIDAlign.Visibility = value;
				ElementIDPosition.Visibility = value;
				ElementIDUp.Visibility = value;
			}
		}

        #endregion
        
        
        private void ElementID_LostFocus(Object sender, RoutedEventArgs e)
        {
            // Only an empty ID box falls back to automatic numbering; any typed text is kept.
            if (!String.IsNullOrEmpty(ElementID.Text))
                return;

            ElementIDAutomatic.IsChecked = true;
        }


	    private void IncrementPosition(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
	    {
		    PersonalizationItem item = e.Parameter as PersonalizationItem;

			item.IncrementPosition();
	    }


		private void AddLogo_Executed(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
			var dlg = new OpenFileDialog();
            
            dlg.Filter = Properties.Resources.AllSupportedImages + "|*.jpeg;*.jpg;*.png;*.bmp;*.gif;*.tif;*.tiff|" + "All Files|*.*";

			var result = dlg.ShowDialog();

            // ShowDialog returns a nullable bool, so both null and false are treated as a
            // cancelled dialog.
            if (result == null || !result.Value)
	            return;

			var src = new BitmapImage(new Uri(dlg.FileName));

			// Images no wider than 150 are shown as loaded. A 400-wide image is decoded again
			// below at width 150, and its height scales to keep the proportions because only the
			// width is set.
			if (src.Width <= MAX_LOGO_WIDTH)
			{
				Logo.Source = src;
				return;
			}

            BitmapImage bi = new BitmapImage();

			// BitmapImage.UriSource must be in a BeginInit/EndInit block
            bi.BeginInit();
            bi.UriSource = src.UriSource;

            // To save significant application memory, set the DecodePixelWidth or
            // DecodePixelHeight to restrict the loaded image size if it is a large image.
            bi.DecodePixelWidth = MAX_LOGO_WIDTH;
            bi.EndInit();

			Logo.Source = bi;
        }

        private void ClearLogo_Executed(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
			this.Logo.Source = null;
        }
        
        
	    private void LoadDefaults_Executed(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
	    {
		    CommonData data = this.DataContext as CommonData;

		    if (data != null)
			    data.LoadSettings();
	    }


	    private void SaveDefaults_Executed(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
	    {
		    CommonData data = this.DataContext as CommonData;

		    if (data != null)
			    data.SaveSettings();
	    }


		/// <summary>
		/// Refreshes the personalization texts of the new data source.
		/// </summary>
		/// <param name="sender">Object.</param>
		/// <param name="e">Event data.</param>
		private void PersonalizeDataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
		{
			// Runs whenever DataContext is replaced, so the texts shown match the new data source.
			CommonData data = this.DataContext as CommonData;

			if (data != null)
				data.Personalization.RefreshTexts();
		}
	}
}
