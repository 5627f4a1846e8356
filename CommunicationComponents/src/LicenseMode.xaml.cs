/*
 * Lets the user choose how the application is protected (trial, network, node-locked or dongle)
 * and obtain trial or node-locked licenses through a hosted server browser. All settings access
 * goes through GetLicenseSettings, which yields null unless the ICommonAppSettings passed to the
 * constructor also implements ICommonLicenseSettings, so most actions quietly do nothing without
 * it. Each hyperlink handler opens a ServerBrowser in a modal WinForms-hosted dialog and wires its
 * callbacks to private handlers, which re-raise them as this control's public events, decoding
 * base64 license payloads first. On load, SetUI mirrors the stored ProtMode into the radio buttons
 * and SetSections enables the network controls. OK and Cancel set a WinForms DialogResult on the
 * hosting form and close the WPF window given through SetParentWindow.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using CommonControls.Containers;
using CommonControls.Configuration;
using System.Windows.Markup;
using System.Reflection;
using System.Globalization;
using CommunicationComponents;
using CommunicationComponents.Configuration.CommonLicenseSettings;
using System.Windows.Interop;

namespace CommunicationComponents
{
    /// <summary>
    /// Interaktionslogik für LicenseMode.xaml
    /// </summary>
    public partial class LicenseMode : UserControl, IDisposable
    {
        #region attributes
        /// <summary>
        /// Source of every setting read or written here; Dispose sets it to null, after which
        /// GetLicenseSettings returns null and the handlers do nothing.
        /// </summary>
        private ICommonAppSettings m_Settings = null;
        /// <summary>
        /// Cache filled on first read of _Info; Dispose resets it so the next read fetches again.
        /// </summary>
        private LicenseInfoRecord m_LicenseInfo = null;
        /// <summary>
        /// Window closed by CloseDialog; while SetParentWindow has not been called, OK and Cancel
        /// only set the result and close nothing here.
        /// </summary>
        private Window m_ParentWindow = null;
        /// <summary>
        /// Set to Cancel in the constructor, so a dialog closed without OK reports Cancel;
        /// SetDialogResult updates it even when no hosting form is found.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult;
        /// <summary>
        /// Fallback icon for the browser dialog, used only when no parent WinForms form can be
        /// found.
        /// </summary>
        private System.Drawing.Icon m_Icon = null;
        #endregion

        #region constructors
        public LicenseMode(ICommonAppSettings _settings, System.Drawing.Icon ico)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PrepareControl(this);
            m_Icon = ico;
            m_Settings = _settings;

            // Marking the content as loaded before the explicit LoadComponent call means the
            // generated InitializeComponent, which checks this flag, does not load the markup a
            // second time.
            _contentLoaded = true;
            AssemblyName an = this.GetType().Assembly.GetName();
            // The path ends in GetType().Name, so a subclass looks up markup under its own class
            // name, not this one's.
            string path = Runtime2.RuntimeHelper.GetString(1898) + this.GetType().Name;
            // The relative resource URI is built with string.Format from this assembly's name and
            // version and the path above.
            Application.LoadComponent(this, new Uri(string.Format(Runtime2.RuntimeHelper.GetString(1920), an.Name, an.Version, path), UriKind.Relative));

            InitializeComponent();
        }
        #endregion

        public bool EnableDemoOrTrial
        {
            get
            {
                // True only when both trial links are enabled; the setter always switches them
                // together.
                return this.tbActivateTrial.IsEnabled && this.tbRegisterTrialLink.IsEnabled;
            }
            set
            {
                this.tbActivateTrial.IsEnabled = value;
                this.tbRegisterTrialLink.IsEnabled = value;
            }
        }

        #region public members
        /// <summary>
        /// Picks the icon from the hosting WinForms form when there is one, else m_Icon, then
        /// blocks until the modal host closes and returns its result.
        /// </summary>
        private System.Windows.Forms.DialogResult ShowDialog(ServerBrowser b, string e)
        {
            WPFHost<ServerBrowser> host;
            System.Drawing.Icon myicon = null;

            System.Windows.Forms.Form parentForm = this.GetParentForm();
            if (parentForm != null)
                myicon = parentForm.Icon;
            else
                myicon = m_Icon;


            host = new WPFHost<ServerBrowser>(b, e, myicon);
            host.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            return host.ShowDialog();
        }

        public void SetParentWindow(System.Windows.Window window)
        {
            m_ParentWindow = window;
        }
        #endregion

        #region private members
        /// <summary>
        /// Uses the culture explicitly set on the resources when present, otherwise the current
        /// thread's UI culture.
        /// </summary>
        private CultureInfo decimalCharacter()
        {
            CultureInfo CI;
            CI = CommunicationComponents.Properties.Resources.Culture ?? System.Threading.Thread.CurrentThread.CurrentUICulture;
            return CI;
        }

        private String LicenseInfoGet()
        {
            // CultureInfo.ToString returns the culture name, so for a German UI the result is the
            // fixed text followed by "de-DE"; this text is put into every browser URL below.
            String _hostIDFormated = Runtime2.RuntimeHelper.GetString(1978) + decimalCharacter().ToString();
            return _hostIDFormated;
        }

        private LicenseInfoRecord _Info
        {
            get
            {
                // Fetched once and then reused until Dispose clears the cache.
                if (m_LicenseInfo == null)
                    m_LicenseInfo = LicenseInfo.GetLicenseInfo();
                return m_LicenseInfo;
            }
        }

        //called in order to deliver the license string to its creator through the delegate
        public event TrialLicenseDeliveredDelegate TrialLicenseDelivered;

        /// <summary>
        /// Answers one request block from the browser, chosen by its Name; blocks with any other
        /// name are left untouched.
        /// </summary>
        private void delegateTrialLicenseString(ProviderContent provBlock)
        {
            string xml;
            if (provBlock.Name.Equals(Statics.ORDER_ID))
            {
                //add orderid
                provBlock.Value = Runtime2.RuntimeHelper.GetString(2008);
                // The fixed value set just above stays only when there are no license settings;
                // otherwise the configured trial order number replaces it, and the block is marked
                // both valid and handled.
                if (GetLicenseSettings() != null)
                    provBlock.Value = GetLicenseSettings().TrialLicenseOrderNumber;
                provBlock.Valid = true;
                provBlock.Handled = true;
            }
            else if (provBlock.Name.Equals(Statics.LICENSE_STRING))
            {
                xml = provBlock.Value;
                // The payload is decoded only when it looks like base64, otherwise it is passed on
                // as received; subscribers get the resulting text.
                if (CommunicationComponentsHelper.IsBase64String(xml))
                    xml = CommunicationComponentsHelper.base64Decode(xml);

                // With no subscriber, the delivered license is not passed anywhere.
                if (TrialLicenseDelivered != null)
                {
                    TrialLicenseDelivered(xml);
                }
            }
        }

        public event NodelockedLicenseDeliveredDelegate NodelockedLicenseDelivered;

        private void delegateNodelockedLicenseString(ProviderContent provBlock)
        {
            string xml;

            if (provBlock.Name.Equals(Statics.ORDER_ID))
            {
                // The node-locked flow supplies no order id: the block is marked invalid and
                // Handled is left as it was.
                provBlock.Valid = false;
            }
            else if (provBlock.Name.Equals(Statics.LICENSE_STRING))
            {
                //get and deliver license
                xml = provBlock.Value;
                if (CommunicationComponentsHelper.IsBase64String(xml))
                    xml = CommunicationComponentsHelper.base64Decode(xml);

                if (NodelockedLicenseDelivered != null)
                {
                    NodelockedLicenseDelivered(xml);
                }
            }
        }

        //nav hyperlink for get trial
        protected void RegisterTrialHyperlink_Click(object sender, RoutedEventArgs e)
        {
            ServerBrowser HWIDRegistry_RegistryBrowser;
            string se;

            // Without license settings, the click does nothing.
            if (GetLicenseSettings() != null)
            {
                se = CommunicationComponentsHelper.QueryStringRandomizer();
                // URL is RegisterTrialAddress, fixed text, the culture text from LicenseInfoGet,
                // more fixed text and a fresh value from QueryStringRandomizer, built on each
                // click.
                HWIDRegistry_RegistryBrowser = new ServerBrowser(m_Settings, GetLicenseSettings().RegisterTrialAddress +
                    Runtime2.RuntimeHelper.GetString(2026) + LicenseInfoGet() + Runtime2.RuntimeHelper.GetString(2032) + se);

                // Handlers are attached before ShowDialog because the dialog is modal, and
                // navigation callbacks arrive while it is open.
                HWIDRegistry_RegistryBrowser.NavigateErrorEvent +=
                    new ServerBrowser.NavigateErrorDelegate(registerTrialBrowser_NavigateErrorEvent);
                HWIDRegistry_RegistryBrowser.LoggerEvent +=
                    new ServerBrowser.LoggerDelegate(registerTrialBrowser_LoggerEvent);
                HWIDRegistry_RegistryBrowser.ContentProvider +=
                    new ServerBrowser.ContentProviderDelegate(registerTrialBrowser_ContentProvider);

                ShowDialog(HWIDRegistry_RegistryBrowser, CommunicationComponents.Properties.Resources.LicenseMode_RegisterTrial);
            }
        }

        //Event handler/sources for registering new trials

        private void registerTrialBrowser_ContentProvider(ProviderContent provBlock)
        {
            // Registering and activating a trial share the same content handling through
            // delegateTrialLicenseString.
            delegateTrialLicenseString(provBlock);
        }

        public event RegisterTrialLicenseLoggerEventDelegate RegisterTrialLicenseLoggerEvent;
        private void registerTrialBrowser_LoggerEvent(string e)
        {
            // Prefixes each browser log message with fixed text before re-raising; with no
            // subscribers the message is dropped.
            if (RegisterTrialLicenseLoggerEvent != null)
                RegisterTrialLicenseLoggerEvent(Runtime2.RuntimeHelper.GetString(2038) + e);
        }

        public event RegisterTrialLicenseNavigateErrorDelegate RegisterTrialLicenseNavigateError;
        protected void registerTrialBrowser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            // Forwards the browser's sender and arguments unchanged.
            if (RegisterTrialLicenseNavigateError != null)
                RegisterTrialLicenseNavigateError(sender, e);
        }


        //nav hyperlink for activate trial
        protected void ActivateTrialHyperlink_Click(object sender, RoutedEventArgs e)
        {
            string se;
            ServerBrowser HWIDRegistry_RegistryBrowser;

            if (GetLicenseSettings() == null)
                return;

            se = CommunicationComponentsHelper.QueryStringRandomizer();
            // Same URL shape as the register flow, but based on ActivateTrialAddress.
            HWIDRegistry_RegistryBrowser = new ServerBrowser(m_Settings, GetLicenseSettings().ActivateTrialAddress +
                        Runtime2.RuntimeHelper.GetString(2082) + LicenseInfoGet() + Runtime2.RuntimeHelper.GetString(2088) + se);

            HWIDRegistry_RegistryBrowser.NavigateErrorEvent +=
                new ServerBrowser.NavigateErrorDelegate(activateTrialBrowser_NavigateErrorEvent);
            HWIDRegistry_RegistryBrowser.LoggerEvent +=
                new ServerBrowser.LoggerDelegate(activateTrialBrowser_LoggerEvent);
            HWIDRegistry_RegistryBrowser.ContentProvider +=
                new ServerBrowser.ContentProviderDelegate(activateTrialBrowser_ContentProvider);
            ShowDialog(HWIDRegistry_RegistryBrowser, CommunicationComponents.Properties.Resources.LicenseMode_ActivateTrialTitle);
        }

        //Event handler/sources for activating trials

        private void activateTrialBrowser_ContentProvider(ProviderContent provBlock)
        {
            delegateTrialLicenseString(provBlock);
        }

        public event ActivateTrialLicenseLoggerEventDelegate ActivateTrialLicenseLoggerEvent;
        private void activateTrialBrowser_LoggerEvent(string e)
        {
            if (ActivateTrialLicenseLoggerEvent != null)
                ActivateTrialLicenseLoggerEvent(Runtime2.RuntimeHelper.GetString(2094) + e);
        }

        public event ActivateTrialLicenseNavigateErrorDelegate ActivateTrialLicenseNavigateError;
        protected void activateTrialBrowser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            if (ActivateTrialLicenseNavigateError != null)
                ActivateTrialLicenseNavigateError(sender, e);
        }

        //nav hyperlink for activate nodelocked
        protected void ActivateNodelockedHyperlink_Click(object sender, RoutedEventArgs e)
        {
            String se;
            ServerBrowser HWIDRegistry_RegistryBrowser = null;

            if (GetLicenseSettings() == null)
                return;

            se = CommunicationComponentsHelper.QueryStringRandomizer();
            // Same URL shape, based on ActivateNodelockedAddress; the browser's content requests
            // go to the node-locked handler, which refuses the order id.
            HWIDRegistry_RegistryBrowser = new ServerBrowser(m_Settings, GetLicenseSettings().ActivateNodelockedAddress +
                         Runtime2.RuntimeHelper.GetString(2138) + LicenseInfoGet() + Runtime2.RuntimeHelper.GetString(2144) + se);

            HWIDRegistry_RegistryBrowser.NavigateErrorEvent +=
                new ServerBrowser.NavigateErrorDelegate(activateNodelockedBrowser_NavigateErrorEvent);
            HWIDRegistry_RegistryBrowser.LoggerEvent +=
                new ServerBrowser.LoggerDelegate(activateNodelockedBrowser_LoggerEvent);
            HWIDRegistry_RegistryBrowser.ContentProvider +=
                new ServerBrowser.ContentProviderDelegate(activateNodelockedBrowser_ContentProvider);
            ShowDialog(HWIDRegistry_RegistryBrowser, CommunicationComponents.Properties.Resources.LicenseMode_ActivateNodelockedTitle);
        }

        //Event handler/sources for activating nodelocked licenses

        private void activateNodelockedBrowser_ContentProvider(ProviderContent provBlock)
        {
            delegateNodelockedLicenseString(provBlock);
        }

        public event ActivateNodelockedLicenseLoggerEventDelegate ActivateNodelockedLicenseLoggerEvent;
        private void activateNodelockedBrowser_LoggerEvent(string e)
        {
            if (ActivateNodelockedLicenseLoggerEvent != null)
                ActivateNodelockedLicenseLoggerEvent(Runtime2.RuntimeHelper.GetString(2150) + e);
        }

        public event ActivateNodelockedLicenseNavigateErrorDelegate ActivateNodelockedLicenseNavigateError;
        protected void activateNodelockedBrowser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            if (ActivateNodelockedLicenseNavigateError != null)
                ActivateNodelockedLicenseNavigateError(sender, e);
        }

        protected void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Trims the typed address and persists only that member, via the lambda passed to
            // SaveMemberOnly.
            if (GetLicenseSettings() != null && this.txtServerAddress != null)
            {
                GetLicenseSettings().ServerAddress = this.txtServerAddress.Text.Trim();
                GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ServerAddress);
            }
        }

        protected void btnBorrow_Click(object sender, RoutedEventArgs e)
        {
            // Shows fixed text only; no license is borrowed here.
            MessageBox.Show(Runtime2.RuntimeHelper.GetString(2204));
        }
        #endregion

        #region dialog control
        private void CloseDialog()
        {
            // Without a parent window nothing is closed here, though a hosting form may already
            // have closed through its DialogResult.
            if (m_ParentWindow != null)
                m_ParentWindow.Close();
        }

        protected void btnApply2_Click(object sender, RoutedEventArgs e)
        {
            if (GetLicenseSettings() != null)
            {
                // Takes the address text untrimmed, unlike btnApply_Click.
                GetLicenseSettings().ServerAddress = this.txtServerAddress.Text;

                // When no radio button is checked, ProtMode keeps its previous value.
                if (rbTrial.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.TrialMode;
                }
                else if (rbNetwork.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.NetworkMode;
                }
                else if (rbNodelocked.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.StandAloneMode;
                }
                else if (rbDongle.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.DongleMode;
                }

                // The lambda selects which member SaveMemberOnly persists; here it is ProtMode.
                this.GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ProtMode);
            }
        }

        protected void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (GetLicenseSettings() != null)
            {
                // Same mode mapping as btnApply2_Click, followed by the restart notice and closing
                // the dialog.
                GetLicenseSettings().ServerAddress = this.txtServerAddress.Text;

                if (rbTrial.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.TrialMode;
                }
                else if (rbNetwork.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.NetworkMode;
                }
                else if (rbNodelocked.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.StandAloneMode;
                }
                else if (rbDongle.IsChecked == true)
                {
                    GetLicenseSettings().ProtMode = ProtectionMode.DongleMode;
                }

                this.GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ProtMode);
            }

            // The notice is shown even when there are no license settings and nothing was saved.
            MessageBox.Show(CommunicationComponents.Properties.Resources.LicenseMode_RestartMessage, CommunicationComponents.Properties.Resources.LicenseMode_Title, MessageBoxButton.OK, MessageBoxImage.Information);

            // The result is set before closing, so whoever shows the dialog can read OK once it
            // returns.
            SetDialogResult(System.Windows.Forms.DialogResult.OK);
            CloseDialog();
        }

        protected void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            SetDialogResult(System.Windows.Forms.DialogResult.Cancel);
            CloseDialog();
        }

        private bool SetDialogResult(System.Windows.Forms.DialogResult result)
        {
            try
            {
                // Set first, so this control's field holds the result even when no hosting form is
                // found.
                this.DialogResult = result;

                System.Windows.Forms.Form myHost = GetParentForm();

                if (myHost != null)
                {
                    // For a WinForms form shown modally, assigning DialogResult closes that form.
                    myHost.DialogResult = result;
                }
                else
                    return false;

                return true;
            }
            catch (Exception e)
            {
                // Any exception is shown in a message box and the method returns false.
                MessageBox.Show(e.Message, Runtime2.RuntimeHelper.GetString(2236), MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return false;

        }

        private System.Windows.Forms.Form GetParentForm()
        {
            // Null while the control is not connected to a presentation source, for example before
            // it is shown, in which case no form is returned.
            HwndSource hWndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hWndSource != null)
            {
                // Looks up the WinForms control that owns the window handle; only an ElementHost
                // leads on to a form.
                ElementHost host = System.Windows.Forms.Control.FromChildHandle(hWndSource.Handle) as ElementHost;

                if (host != null)
                {
                    System.Windows.Forms.Control ctlParent = host.Parent;

                    // Walks up the parent chain and returns the first Form, so nested panels
                    // between host and form are skipped.
                    while (ctlParent != null)
                    {

                        if (ctlParent is System.Windows.Forms.Form)
                        {
                            return (System.Windows.Forms.Form)ctlParent;
                        }

                        ctlParent = ctlParent.Parent;
                    }
                }
            }

            return null;
        }

        protected void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetUI();

        }

        private ICommonLicenseSettings GetLicenseSettings()
        {
            // Every caller checks for null, so without ICommonLicenseSettings the buttons and
            // links do nothing.
            if (m_Settings != null && m_Settings is ICommonLicenseSettings)
            {
                return (ICommonLicenseSettings)m_Settings;
            }

            return null;
        }

        private void ShowLicenseStatus()
        {
            // Fetches fresh info on each call instead of using the _Info cache; a null result
            // leaves the status text unchanged.
            LicenseInfoRecord info = LicenseInfo.GetLicenseInfo();
            if (info != null)
                this.licenseStatus.Text = info.TextInfo;
        }

        private void SetUI()
        {
            ShowLicenseStatus();

            if (GetLicenseSettings() == null)
                return;

            ProtectionMode m_Mode;
            // ProtMode values outside these four leave every radio button unchecked. Checking a
            // radio button raises its Checked handler, which already calls SetSections.
            switch ((m_Mode = this.GetLicenseSettings().ProtMode))
            {
                default:
                    break;
                case ProtectionMode.TrialMode: rbTrial.IsChecked = true; break;
                case ProtectionMode.StandAloneMode: rbNodelocked.IsChecked = true; break;
                case ProtectionMode.DongleMode: rbDongle.IsChecked = true; break;
                case ProtectionMode.NetworkMode: rbNetwork.IsChecked = true; break;
            }

            // Example trace with a stored NetworkMode: checking rbNetwork runs SetSections and
            // enables the address box and Apply, these lines disable them again, and the final
            // SetSections re-enables them. Without that last call, the network controls would stay
            // disabled.
            txtServerAddress.IsEnabled = false;
            btnApply.IsEnabled = false;
            btnBorrow.IsEnabled = false;

            SetSections();
        }

        protected void rbNetwork_Checked(object sender, RoutedEventArgs e)
        {
            // Every radio button change recomputes all sections.
            SetSections();
        }

        protected void rbTrial_Checked(object sender, RoutedEventArgs e)
        {
            SetSections();
        }

        protected void rbNodelocked_Checked(object sender, RoutedEventArgs e)
        {
            SetSections();
        }

        protected void rbDongle_Checked(object sender, RoutedEventArgs e)
        {
            SetSections();
        }

        protected void SetDongleSection()
        {
            if (IsInitialized && GetLicenseSettings() != null)
            {
                if (rbNodelocked.IsChecked == true)
                {
                }
            }
        }

        protected void SetNodelockedSection()
        {
            if (this.IsInitialized && GetLicenseSettings() != null)
            {
                if (rbDongle.IsChecked == true)
                {
                }

            }
        }

        protected void SetNetworkSection()
        {
            // Does nothing until the control has finished initializing and license settings are
            // present.
            if (this.IsInitialized && GetLicenseSettings() != null)
            {
                // Reloads the stored address on every radio change, so unsaved text in the box is
                // replaced.
                this.txtServerAddress.Text = this.GetLicenseSettings().ServerAddress;

                if (rbNetwork.IsChecked == true)
                {
                    this.txtServerAddress.IsEnabled = true;
                    btnApply.IsEnabled = true;
                    // Borrow stays disabled in both branches; only the address box and Apply
                    // follow the Network choice.
                    btnBorrow.IsEnabled = false;
                }
                else
                {
                    this.txtServerAddress.IsEnabled = false;
                    btnApply.IsEnabled = false;
                    btnBorrow.IsEnabled = false;
                }
            }
        }

        protected void SetSections()
        {

            // Each section method checks its own preconditions, so the calls are independent of
            // each other.
            SetNodelockedSection();
            SetNetworkSection();

            SetDongleSection();
        }
        #endregion

        #region licenseinfostring related methods
        protected void btnHostid_Click(object sender, RoutedEventArgs e)
        {

            LicenseInfoRecord i = (LicenseInfoRecord)LicenseInfo.GetLicenseInfo();

            // Shows the host id, or fixed fallback text when no license info is available.
            MessageBox.Show(CommunicationComponents.Properties.Resources.LicenseMode_HostidButton + Runtime2.RuntimeHelper.GetString(2248) + ((i == null) ? Runtime2.RuntimeHelper.GetString(2256) : i.HostId), CommunicationComponents.Properties.Resources.LicenseMode_HostidButton);
        }


        protected void btnDeactivate_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Clears every public event's subscriber list and drops the settings, cached info and
        /// parent window; after this the click handlers find no settings and return early.
        /// </summary>
        public void Dispose()
        {
            TrialLicenseDelivered = null;

            NodelockedLicenseDelivered = null;

            RegisterTrialLicenseLoggerEvent = null;

            RegisterTrialLicenseNavigateError = null;

            ActivateTrialLicenseLoggerEvent = null;

            ActivateTrialLicenseNavigateError = null;

            ActivateNodelockedLicenseLoggerEvent = null;

            ActivateNodelockedLicenseNavigateError = null;

            m_Settings = null;

            m_LicenseInfo = null;

            m_ParentWindow = null;
        }
        #endregion
    }
}
