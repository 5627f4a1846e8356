/*
 * Authentication step of the license wizard. It fills the login control's password from the shared
 * wizard data and opens clicked links outside the application.
 */
using System.Windows;
using System.Windows.Navigation;

namespace resourcesGui.WelvidexLicenseWizard
{
    /// <summary>
    /// Interaction logic for LicenseAuthenticationWindow.xaml
    /// </summary>
    public partial class LicenseAuthenticationWindow : LicenseWizardBaseWindow
    {
        public LicenseAuthenticationWindow (LicenseWizardData data) : base(data)
        {
            InitializeComponent();

            // If either the data or its login is null, the box gets an empty string.
            loginControl.Password = data?.Login?.Password ?? string.Empty;
        }

        public override LicenseWizardBaseWindow Clone ()
        {
            // Passes the current data to the new window, which fills its password from that data
            // again.
            return new LicenseAuthenticationWindow(data);
        }

        private void OnAdvantageLink (object sender, RequestNavigateEventArgs e)
        {
            if (e?.Uri != null)
            {
                // With UseShellExecute the address opens in the system's default handler instead
                // of being started as a program.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            }
        }
    }
}
