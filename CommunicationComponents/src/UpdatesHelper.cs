/*
 * Shows one update window that hosts a ContactControl in a WPFHost form, and checks in the
 * background whether a newer version is published. Both paths read the updates address only from
 * settings that implement ICommonCommunicationSettings. The static hostForm limits the window to
 * one at a time: later calls bring it forward until it is disposed. The version check downloads a
 * version.txt text on a thread-pool thread and hands its Boolean result to the caller's callback
 * on that same background thread.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Remoting.Messaging;
using CommonControls.Containers;
using CommonControls.Configuration;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using CommonControls;

namespace CommunicationComponents
{
    public class UpdatesHelper
    {
        /// <summary>
        /// Typed as the Form it is, so that the update check also loads where WPF is absent.
        /// </summary>
        private static Form hostForm;

        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings)
        {
            // Passes null for icon and title, so the form uses no custom icon and keeps the
            // resource title.
            ShowUpdatesControl(owner, settings, null, null);
        }

        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings, Icon ico)
        {
            ShowUpdatesControl(owner, settings, ico, null);
        }

        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings, Icon ico, String title)
        {
            // A window that is still open is brought forward and reused, so repeated calls never
            // stack windows; once it is disposed, a new one is built.
            if (hostForm != null && !hostForm.IsDisposed)
            {
                hostForm.BringToFront();
                return;
            }

            ContactControl control = new ContactControl(settings);
            ContactControl.GetAddressDelegate addressDelegate = null;
            WPFHost<ContactControl> host = new WPFHost<ContactControl>(control, Properties.Resources.UpdatesFormTitle, ico);
            hostForm = host;
            if (host.HostedControl != null)
            {
                ContactControl c = host.HostedControl;
                // The control asks for its address through this handler, which yields
                // UpdatesAddress or null when the settings lack communication settings.
                if (addressDelegate == null) addressDelegate = delegate
                {
                    if (settings != null && settings is ICommonCommunicationSettings)
                    {
                        return (settings as ICommonCommunicationSettings).UpdatesAddress;
                    }
                    return null;
                };
                c.GetAddress += addressDelegate;
            }
            hostForm.Width = 690;
            hostForm.Height = 250;
            hostForm.StartPosition = FormStartPosition.CenterScreen;
            hostForm.Padding = new System.Windows.Forms.Padding(0);
            // A blank or whitespace title leaves the resource title in place.
            if (!String.IsNullOrWhiteSpace(title))
            {
                hostForm.Text = title;
            }
            // Show is non-modal, so this method returns while the window stays open.
            hostForm.Show(owner);
        }

        public static void CheckIfNewVersionIsAvailable(ICommonAppSettings settings, Action<Boolean> callmeback)
        {
            Func<ICommonAppSettings, Boolean> versionchecker = (a) =>
            {
                try
                {
                    String updaterversion = null;
                    if (a != null)
                    {
                        if (a is ICommonCommunicationSettings)
                        {
                            ICommonCommunicationSettings communicationSettings = a as ICommonCommunicationSettings;
                            // UpdatesAddress is a format string: placeholder {0} receives the
                            // parsed version and {1} the current UI culture, then "/version.txt"
                            // is appended.
                            updaterversion = String.Format(communicationSettings.UpdatesAddress,
                                CommonAppSettings.ParsedVersionString(communicationSettings.VersionInfo),
                                CommunicationComponentsHelper.GetCurrentCultureUI().ToString()) + "/version.txt";
                        }
                    }
                    // With unsuitable settings updaterversion is still null, Create throws, and
                    // the catch turns that into false.
                    var request = System.Net.WebRequest.Create(updaterversion);
                    var response = request.GetResponse();
                    var responseStream = response.GetResponseStream();
                    var sr = new System.IO.StreamReader(responseStream);
                    String result = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                    // True only when the downloaded text exactly equals the string returned by
                    // this call for 2412.
                    return result == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(2412);
                }
                catch
                {
                    return false;
                }
            };

            // AsyncState carries callmeback into the completion handler, which calls EndInvoke to
            // get the result and then runs the callback on the worker thread, not the UI thread.
            versionchecker.BeginInvoke(settings, (b) =>
            {
                var asyncResult = (AsyncResult)b;
                var caller = (Func<ICommonAppSettings, Boolean>)asyncResult.AsyncDelegate;
                var myCallback = (Action<Boolean>)asyncResult.AsyncState;
                var result = caller.EndInvoke(b);
                myCallback(result);
            }, callmeback);
        }
    }
}
