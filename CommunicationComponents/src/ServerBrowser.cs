using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CommonControls.Configuration;

namespace CommunicationComponents
{
    /// <summary>
    /// Shows a page of the vendor's server in a WebBrowserEx and reports a failed load through
    /// NavigateErrorEvent, with the browser as sender.
    /// </summary>
    public class ServerBrowser : UserControl
    {
        public delegate void NavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs e);

        public event NavigateErrorDelegate NavigateErrorEvent;

        private readonly WebBrowserEx browser;

        public ServerBrowser(ICommonAppSettings settings, string url)
        {
            this.browser = new WebBrowserEx();
            this.browser.ScriptErrorsSuppressed = true;
            this.browser.NavigateError += new WebBrowserNavigateErrorEventHandler(this.browser_NavigateError);
            this.Content = new WindowsFormsHost() { Child = this.browser };
            this.browser.Navigate(url);
        }

        private void browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            if (this.NavigateErrorEvent != null)
            {
                this.NavigateErrorEvent(sender, e);
            }
        }
    }
}
