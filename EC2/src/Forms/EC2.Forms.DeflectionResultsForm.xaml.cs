/*
 * Code-behind whose Loaded handler, when its sender is a TabControl, shrinks each tab header to
 * zero size; otherwise it does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace EC2.Forms
{
	public partial class DeflectionResultsForm : UserControl
	{
		public DeflectionResultsForm()
		{
			InitializeComponent();
			
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			TabControl tab = sender as TabControl;
			if(tab != null)
			{
			foreach(TabItem itm in tab.Items)
			{
				itm.Width =  0 ;
				itm.Height = 0 ;
				
			}
		
			}
		}
	}
}
