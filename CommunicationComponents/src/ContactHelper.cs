/*
 * Shows one contact window at a time. Both public overloads funnel into one core method, which
 * reuses the window cached in a static field while it is still alive. Otherwise it builds a new
 * ContactControl inside a WPFHost, sizes and centres it, and shows it over the owner.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CommunicationComponents
{
    using CommonControls;
    using CommonControls.Configuration;
    using CommonControls.Containers;

    public class ContactHelper
    {
        /// <summary>
        /// Shared by every caller; stays null until the first call and keeps the last host created.
        /// </summary>
        private static WPFHost<ContactControl> contactHost;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowContactControl(IWin32Window owner, ICommonAppSettings settings)
        {
            ShowContactControlCore(owner, settings, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowContactControl(IWin32Window owner, ICommonAppSettings settings, System.Drawing.Icon ico)
        {
            ShowContactControlCore(owner, settings, ico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ShowContactControlCore(IWin32Window owner, ICommonAppSettings settings, System.Drawing.Icon icon)
        {
            // A live host is only brought forward, so the settings and icon passed on this call
            // are ignored; a disposed host cannot be shown again, so a fresh one replaces it.
            if (contactHost != null && !contactHost.IsDisposed)
            {
                contactHost.BringToFront();
                return;
            }

            ContactControl x = new ContactControl(settings);
            contactHost = new WPFHost<ContactControl>(x, CommunicationComponents.Properties.Resources.ContactFormTitle, icon);
            contactHost.Width = 800;
            contactHost.Height = 440;
            contactHost.StartPosition = FormStartPosition.CenterScreen;
            contactHost.Padding = new Padding(0);
            contactHost.Show(owner);
        }
    }
}
