/*
 * Hosts a contact web page inside a WPF user control. The constructor loads the control's markup
 * through a version-qualified resource URI and stores the app settings. When the container loads,
 * the handler picks an address, builds a URL from it and adds a ServerBrowser to the container. If
 * navigation fails, the error handler tries a local offline page next to the assembly, and if it
 * cannot, a message box is shown on a separate thread.
 */
using CommonControls.Configuration;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using System;
using System.Windows.Controls;
using System.IO;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommunicationComponents.Properties;

namespace CommunicationComponents
{
    /// <summary>
    /// Interaction logic for ContactControl.xaml
    /// </summary>
    /// <remarks>
    /// The ContactControl is a windows control that encapsulates a browser control that hosts
    /// the ContactForm web page.
    /// Upon control loading, it constructs a link that includes the Product and Version numbers in its URL
    /// and navigates to the server directed to by the Configuration.ContactAddress.
    /// </remarks>
    public partial class ContactControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Subscribers can supply an address that replaces the configured ContactAddress; a null
        /// return keeps the configured one, and with several subscribers only the last handler's
        /// return value is used.
        /// </summary>
        public delegate string GetAddressDelegate();
        public event GetAddressDelegate GetAddress;

        private ICommonAppSettings _settings;

        protected void Container_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ContainerLoadedHandler();
        }

        public ContactControl(ICommonAppSettings _settings)
        {
            // In design mode nothing is loaded and _settings stays null, so the loaded handler
            // later returns early.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {       
                AssemblyName assemblyName = this.GetType().Assembly.GetName();
                string resourceLocater = ";component/" + this.GetType().Name;

                // Setting this flag first makes the generated InitializeComponent return at once,
                // so the markup is loaded only through the versioned URI below.
                this._contentLoaded = true;
                System.Windows.Application.LoadComponent(this, new Uri(string.Format("/{0}, Version={1}, Culture=neutral, PublicKeyToken=c46dcca590deb48b{2}.xaml", assemblyName.Name, assemblyName.Version, resourceLocater), UriKind.Relative));
            
                InitializeComponent();
                this._settings = _settings;
            }
        }

        protected void ContainerLoadedHandler()
        {
            // Settings that do not implement ICommonCommunicationSettings leave the container
            // empty.
            if (this.GetCommunicationSettings() == null)
            {
                return;
            }

            // In the localhost branch this value is sent as the version parameter.
            var queryRandomizer = CommunicationComponentsHelper.QueryStringRandomizer();
            string contactAddress = this.GetCommunicationSettings().ContactAddress;
            if (this.GetAddress != null)
            {
                string address = this.GetAddress();
                if (address != null)
                {
                    contactAddress = address;
                }
            }

            ServerBrowser browser;
            // A localhost address gets a query string appended. Any other address is used as a
            // format string: "{0}" receives the parsed version and "{1}" the UI culture, so
            // "contact/{0}/{1}" with "5.2" and "en-US" gives "contact/5.2/en-US".
            if (contactAddress.Contains("localhost"))
            {
                browser = new ServerBrowser(this._settings, contactAddress + "?product=" + CommunicationComponentsHelper.GetCultureInfoQueryString()
                    + "&version=" + queryRandomizer + "&culture=" + EncodeTo64(CommonAppSettings.ParsedVersionString(this._settings.VersionInfo)));
            }
            else
            {
                browser = new ServerBrowser(this._settings, string.Format(contactAddress, CommonAppSettings.ParsedVersionString(this._settings.VersionInfo), CommunicationComponentsHelper.GetCurrentCultureUI().ToString()));
            }
            browser.NavigateErrorEvent += new ServerBrowser.NavigateErrorDelegate(this.browser_NavigateErrorEvent);
            this.Container.Children.Add(browser);
        }

        public static string EncodeTo64(string toEncode)
        {
            // ASCII encoding turns non-ASCII characters into '?' before encoding; for example,
            // "1.0" becomes "MS4w".
            byte[] toEncodeAsBytes = System.Text.Encoding.ASCII.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        } 

        private CommunicationComponents.Configuration.CommonCommunicationSettings.ICommonCommunicationSettings GetCommunicationSettings()
        {
            // Returns null when the settings are missing or do not implement the communication
            // interface.
            if (this._settings != null && this._settings is ICommonCommunicationSettings)
            {
                return (ICommonCommunicationSettings)this._settings;
            }

            return null;
        }

        protected void browser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            try
            {
                if (sender is System.Windows.Forms.WebBrowser)
                {
                    string offlinePage = "";
                    if (this.GetCommunicationSettings() != null)
                    {
                        ICommonCommunicationSettings settings = this.GetCommunicationSettings();
                        string ERRORPAGE = settings.OfflineContactFile;
                        // The offline file is resolved relative to the folder that holds this
                        // assembly.
                        string assemblyContainer = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].Assembly.Location);
                        offlinePage = Path.Combine(assemblyContainer, ERRORPAGE);
                        System.Windows.Forms.WebBrowser target = (System.Windows.Forms.WebBrowser)sender;
                        // The case-insensitive match stops the handler from sending the browser
                        // back to the offline page when that page itself failed, and the existence
                        // check falls through to the message when the file is absent.
                        if (!offlinePage.ToLower().Equals(e.Url.ToString().ToLower()) && File.Exists(offlinePage))
                        {
                            target.Navigate(offlinePage + "?" + CommunicationComponentsHelper.QueryStringRandomizer());
                            return;
                        }
                    }
                }
                // Reached when the sender is not a Forms WebBrowser, when there are no
                // communication settings, or when the offline page cannot be used.
                this.ShowNavigateErrorMessage();
            }
            catch
            {
                this.ShowNavigateErrorMessage();
            }
        }

        private void ShowNavigateErrorMessage()
        {
            // The new thread copies the caller's UI culture so the resource strings resolve in the
            // same language, and the handler returns without waiting for the box to close.
            ThreadStart ts = new System.Threading.ThreadStart(DisplayNavigateErrorMessage);
            Thread t = new System.Threading.Thread(ts);
            t.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            t.Start();
        }

        static void DisplayNavigateErrorMessage()
        {
            // Any exception is swallowed because an unhandled exception on this thread would end
            // the process.
            try
            {
                System.Windows.MessageBox.Show(Properties.Resources.ContactFormNavigateErrorMessage, Properties.Resources.ContactFormNavigateErrorMessageTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            catch { }
        }
    }
}
