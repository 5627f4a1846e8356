// Plain stand-in for the maker's shared About dialog (BIMCommonUtils.About.AboutDialog), called by the
// About menu (App.AboutMenuExecute): a small window that shows the product text and the version.
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils.About
{
    public class AboutDialog : Window
    {
        public AboutDialog(string product, string version)
        {
            Title = product;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = product });
            panel.Children.Add(new TextBlock { Text = version });
            Content = panel;
        }
    }
}
