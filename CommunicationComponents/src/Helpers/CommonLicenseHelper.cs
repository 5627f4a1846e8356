/*
 * Provides the license dialogs and license file delivery for an application. A subclass supplies
 * the working folder, and settings that implement ICommonLicenseSettings supply the folder and
 * file names that the path properties combine with it. The public ShowLicenseModeDialogBase
 * overloads funnel into one private routine. That routine builds a LicenseModeWindow, subscribes
 * this helper's handlers to its license control's events, shows it modally and unsubscribes in a
 * finally block. When a trial or nodelocked license string is delivered, the handlers write it
 * under the trial or license folder, creating the folder first, and report the outcome in message
 * boxes. A second routine hosts LicenseMode in a WinForms WPFHost held in a static field shared
 * across instances.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using CommonControls.Configuration;
using CommonControls.Containers;
using CommunicationComponents.Configuration.CommonLicenseSettings;
using CommunicationComponents.Containers;
using CommunicationComponents.Properties;
using CommunicationComponents.ViewModel;

namespace CommunicationComponents.Helpers
{
    public abstract class CommonLicenseHelper
    {
        /// <summary>
        /// Shared by every instance of every subclass. ShowLicenseModeDialogInternalW disposes any
        /// window left here before creating a new one, and clears the field again after the dialog
        /// closes.
        /// </summary>
        private static WPFHost<LicenseMode> DeliverLicenseWindow = null;
        /// <summary>
        /// Held as the general settings interface; LicenseSettings casts it to
        /// ICommonLicenseSettings on each access.
        /// </summary>
        private ICommonAppSettings settings;

        /// <summary>
        /// Root folder that every license path property combines with the folder names from the
        /// settings; each concrete helper decides where it lies.
        /// </summary>
        public abstract string WorkingFolderPath
        {
            get;
        }

        public CommonLicenseHelper(ICommonAppSettings settings)
        {
            this.settings = settings;
        }
        /// <summary>
        /// Shows the license mode dialog and returns OK only when the window closed with a true
        /// result; every other outcome gives None. The shorter overloads default the icon to null
        /// and enableDemoOrTrial to true.
        /// </summary>
        public virtual DialogResult ShowLicenseModeDialogBase(String title, IWin32Window parent, Icon ico, bool enableDemoOrTrial)
        {
            return ShowLicenseModeDialogInternalN(title, parent, ico, enableDemoOrTrial);
        }        
        public virtual DialogResult ShowLicenseModeDialogBase(String title, IWin32Window parent, Icon ico)
        {
            return ShowLicenseModeDialogInternalN(title, parent, ico, true);
        }
        public virtual DialogResult ShowLicenseModeDialogBase(String title, IWin32Window parent)
        {
            return ShowLicenseModeDialogInternalN(title, parent, null, true);
        }
        public virtual DialogResult ShowLicenseModeDialogBase(String title)
        {
            // Routes through the four-argument virtual overload rather than the private routine,
            // so a subclass that overrides that overload also changes this one.
            return this.ShowLicenseModeDialogBase(title, null, null, true);
        }	
        /// <summary>
        /// Events are attached only when the window exposes a LicenseControl, and the finally block
        /// uses the same null check before detaching them.
        /// </summary>
        private DialogResult ShowLicenseModeDialogInternalN(String title, IWin32Window parent, Icon ico, bool enableDemoOrTrial)
        {
            LicenseModeWindow licenseMode = null;
            try
            {
                // LicenseSettings may return null here when the settings do not implement
                // ICommonLicenseSettings; the window receives that null as is.
                licenseMode = new LicenseModeWindow(this.LicenseSettings(), title, ico, enableDemoOrTrial);
                if (licenseMode != null && licenseMode.LicenseControl != null)
                {
                    licenseMode.LicenseControl.TrialLicenseDelivered += new LicenseMode.TrialLicenseDeliveredDelegate(this.HandleTrialLicenseDelivered);
                    licenseMode.LicenseControl.NodelockedLicenseDelivered += new LicenseMode.NodelockedLicenseDeliveredDelegate(this.DeliverNodelockedLicense);
                    licenseMode.LicenseControl.RegisterTrialLicenseLoggerEvent += new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(this.HandleRegisterTrialLicenseLoggerEventDelegate);
                    licenseMode.LicenseControl.RegisterTrialLicenseNavigateError += new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(this.HandleRegisterTrialLicenseNavigateErrorDelegate);
                    licenseMode.LicenseControl.ActivateTrialLicenseLoggerEvent += new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(this.HandleActivateTrialLicenseLoggerEventDelegate);
                    licenseMode.LicenseControl.ActivateTrialLicenseNavigateError += new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(this.HandleActivateTrialLicenseNavigateErrorDelegate);
                    licenseMode.LicenseControl.ActivateNodelockedLicenseLoggerEvent += new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(this.HandleActivateNodelockedLicenseLoggerEventDelegate);
                    licenseMode.LicenseControl.ActivateNodelockedLicenseNavigateError += new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(this.HandleActivateNodelockedLicenseNavigateErrorDelegate);                
                }
                licenseMode.ShowDialog();
                // DialogResult is a nullable bool: only true maps to OK, while false or no value
                // fall through to None.
                if ((licenseMode.DialogResult.HasValue && licenseMode.DialogResult.Value == true))
                {
                    return DialogResult.OK;
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every path, including after the OK return value is computed, so the
                // handlers are removed and the window disposed. Removing with a newly created
                // delegate works because delegates compare equal by target and method.
                if (licenseMode != null)
                {
                    if (licenseMode.LicenseControl != null)
                    {
                        licenseMode.LicenseControl.TrialLicenseDelivered -= new LicenseMode.TrialLicenseDeliveredDelegate(this.HandleTrialLicenseDelivered);
                        licenseMode.LicenseControl.NodelockedLicenseDelivered -= new LicenseMode.NodelockedLicenseDeliveredDelegate(this.DeliverNodelockedLicense);
                        licenseMode.LicenseControl.RegisterTrialLicenseLoggerEvent -= new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(this.HandleRegisterTrialLicenseLoggerEventDelegate);
                        licenseMode.LicenseControl.RegisterTrialLicenseNavigateError -= new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(this.HandleRegisterTrialLicenseNavigateErrorDelegate);
                        licenseMode.LicenseControl.ActivateTrialLicenseLoggerEvent -= new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(this.HandleActivateTrialLicenseLoggerEventDelegate);
                        licenseMode.LicenseControl.ActivateTrialLicenseNavigateError -= new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(this.HandleActivateTrialLicenseNavigateErrorDelegate);
                        licenseMode.LicenseControl.ActivateNodelockedLicenseLoggerEvent -= new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(this.HandleActivateNodelockedLicenseLoggerEventDelegate);
                        licenseMode.LicenseControl.ActivateNodelockedLicenseNavigateError -= new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(this.HandleActivateNodelockedLicenseNavigateErrorDelegate);
                    }
                    try
                    {
                        // Dispose failures are ignored so that the reference is still cleared.
                        licenseMode.Dispose();
                    }
                    catch
                    {
                    }
                    licenseMode = null;
                }
            }

            // Reached when the window result was false or unset, or when an exception during
            // construction or display was caught and dropped.
            return System.Windows.Forms.DialogResult.None;
        }
        private DialogResult ShowLicenseModeDialogInternalW(String title, IWin32Window parent, Icon ico)
        {
            return ShowLicenseModeDialogInternalW(title, parent, ico, true);
        }
        /// <summary>
        /// Hosts the LicenseMode control in a WinForms WPFHost and returns the host's own
        /// DialogResult unchanged, so results other than OK and None can come back, unlike
        /// ShowLicenseModeDialogInternalN.
        /// </summary>
        private DialogResult ShowLicenseModeDialogInternalW(String title, IWin32Window parent, Icon ico, bool enableDemoOrTrial)
        {
            LicenseMode licenseMode = null;
            try
            {
                // Disposes a window left in the static field by an earlier call before building a
                // new one.
                if (DeliverLicenseWindow != null)
                {
                    try
                    {
                        DeliverLicenseWindow.Dispose();
                    }
                    catch
                    {
                    }
                    DeliverLicenseWindow = null;

                }

                // After the clearing above, this condition holds on every call, so a fresh control
                // and host are built each time.
                if (DeliverLicenseWindow == null || DeliverLicenseWindow.IsDisposed == true)
                {
                    licenseMode = new LicenseMode(this.LicenseSettings(), ico);
                    licenseMode.EnableDemoOrTrial = enableDemoOrTrial;
                    DeliverLicenseWindow = new WPFHost<LicenseMode>(licenseMode, title, ico);
                    licenseMode.TrialLicenseDelivered += new LicenseMode.TrialLicenseDeliveredDelegate(this.HandleTrialLicenseDelivered);
                    licenseMode.NodelockedLicenseDelivered += new LicenseMode.NodelockedLicenseDeliveredDelegate(this.DeliverNodelockedLicense);
                    licenseMode.RegisterTrialLicenseLoggerEvent += new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(this.HandleRegisterTrialLicenseLoggerEventDelegate);
                    licenseMode.RegisterTrialLicenseNavigateError += new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(this.HandleRegisterTrialLicenseNavigateErrorDelegate);
                    licenseMode.ActivateTrialLicenseLoggerEvent += new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(this.HandleActivateTrialLicenseLoggerEventDelegate);
                    licenseMode.ActivateTrialLicenseNavigateError += new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(this.HandleActivateTrialLicenseNavigateErrorDelegate);
                    licenseMode.ActivateNodelockedLicenseLoggerEvent += new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(this.HandleActivateNodelockedLicenseLoggerEventDelegate);
                    licenseMode.ActivateNodelockedLicenseNavigateError += new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(this.HandleActivateNodelockedLicenseNavigateErrorDelegate);
                    // Fixed-size dialog of 351 by 580 pixels without minimize or maximize buttons,
                    // scrolling when the content is larger, centred on the parent.
                    DeliverLicenseWindow.Width = 351;
                    DeliverLicenseWindow.Height = 580;
                    DeliverLicenseWindow.AutoScroll = true;
                    DeliverLicenseWindow.MaximizeBox = false;
                    DeliverLicenseWindow.MinimizeBox = false;
                    DeliverLicenseWindow.SetAutoScrollMargin(10, 10);
                    DeliverLicenseWindow.FormBorderStyle = FormBorderStyle.FixedDialog;
                    DeliverLicenseWindow.StartPosition = FormStartPosition.CenterParent;
                    // Returning from inside try still runs the finally block, which detaches the
                    // handlers and disposes the host once the dialog has closed.
                    if (parent != null)
                    {
                        return DeliverLicenseWindow.ShowDialog(parent);
                    }
                    else
                    {
                        return DeliverLicenseWindow.ShowDialog();
                    }
                }

            }
            catch (Exception exc)
            {
                // Errors are shown to the user, and the method then returns None.
                System.Windows.Forms.MessageBox.Show(exc.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Cleanup is keyed on licenseMode, which is set only once its constructor
                // succeeded. The host is disposed and the static field cleared when a host is
                // present.
                if (licenseMode != null)
                {
                    licenseMode.TrialLicenseDelivered -= new LicenseMode.TrialLicenseDeliveredDelegate(this.HandleTrialLicenseDelivered);
                    licenseMode.NodelockedLicenseDelivered -= new LicenseMode.NodelockedLicenseDeliveredDelegate(this.DeliverNodelockedLicense);
                    licenseMode.RegisterTrialLicenseLoggerEvent -= new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(this.HandleRegisterTrialLicenseLoggerEventDelegate);
                    licenseMode.RegisterTrialLicenseNavigateError -= new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(this.HandleRegisterTrialLicenseNavigateErrorDelegate);
                    licenseMode.ActivateTrialLicenseLoggerEvent -= new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(this.HandleActivateTrialLicenseLoggerEventDelegate);
                    licenseMode.ActivateTrialLicenseNavigateError -= new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(this.HandleActivateTrialLicenseNavigateErrorDelegate);
                    licenseMode.ActivateNodelockedLicenseLoggerEvent -= new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(this.HandleActivateNodelockedLicenseLoggerEventDelegate);
                    licenseMode.ActivateNodelockedLicenseNavigateError -= new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(this.HandleActivateNodelockedLicenseNavigateErrorDelegate);
                    licenseMode = null;
                    if (DeliverLicenseWindow != null)
                    {
                        try
                        {
                            DeliverLicenseWindow.Dispose();
                        }
                        catch
                        {
                        }
                        DeliverLicenseWindow = null;
                    }
                }
            }

            return System.Windows.Forms.DialogResult.None;
        }
        /// <summary>
        /// Returns the settings as ICommonLicenseSettings, or null when they are null or of another
        /// type. The four path properties dereference this result, so they throw
        /// NullReferenceException in that case.
        /// </summary>
        private ICommonLicenseSettings LicenseSettings()
        {
            if (this.settings != null && this.settings is ICommonLicenseSettings)
            {
                return (ICommonLicenseSettings)this.settings;
            }
            else
            {
                /// If application makes use of alternative properties is not an error           
                return null;
            }
        }
        /// <summary>
        /// With WorkingFolderPath C:\Work and LicenseFolder lic, this yields C:\Work\lic. If
        /// LicenseFolder is itself rooted, Path.Combine returns it unchanged.
        /// </summary>
        public virtual string LicenseFolderPath
        {
            get
            {
                return Path.Combine(this.WorkingFolderPath, this.LicenseSettings().LicenseFolder);
            }
        }
        public virtual string TrialLicenseFolderPath
        {
            get
            {
                return Path.Combine(this.WorkingFolderPath, this.LicenseSettings().TrialLicenseFolder);
            }
        }
        /// <summary>
        /// Built from LicenseFolderPath, so an override of that property also moves the file. With
        /// the example above and LicenseFilename product.lic, the result is
        /// C:\Work\lic\product.lic.
        /// </summary>
        public virtual String LicenseFilePath
        {
            get
            {
                return (Path.Combine(this.LicenseFolderPath, this.LicenseSettings().LicenseFilename));
            }
        }
        /// <summary>
        /// Likewise follows TrialLicenseFolderPath and any override of it.
        /// </summary>
        public virtual string TrialLicenseFilePath
        {
            get
            {
                return (Path.Combine(this.TrialLicenseFolderPath, this.LicenseSettings().TrialLicenseFilename));
            }
        }
        /// <summary>
        /// Shows the failing URL appended directly to the resource text, with no separator added
        /// here.
        /// </summary>
        private void HandleActivateTrialLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            MessageBox.Show(Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void HandleActivateTrialLicenseLoggerEventDelegate(string message)
        {
        }
        private void HandleRegisterTrialLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            MessageBox.Show(Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void HandleRegisterTrialLicenseLoggerEventDelegate(string message)
        {
        }
        /// <summary>
        /// A null, empty or whitespace-only license writes nothing and shows the empty-license
        /// message. Otherwise the folder is created if missing and File.WriteAllText replaces any
        /// earlier trial license file. Errors, including those from a null LicenseSettings, end in
        /// a message box with the exception text instead of propagating.
        /// </summary>
        private void HandleTrialLicenseDelivered(string license)
        {
            try
            {
                if (license != null && license.Trim().Length > 0)
                {
                    if (!Directory.Exists(this.TrialLicenseFolderPath))
                    {
                        Directory.CreateDirectory(this.TrialLicenseFolderPath);
                    }
                    File.WriteAllText(this.TrialLicenseFilePath, license);
                    MessageBox.Show(Resources.LicenseDelivered, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Resources.LicenseDeliveredEmpty, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Public entry for delivering a nodelocked license outside the dialog. The dialog's event
        /// is wired to DeliverNodelockedLicense directly, so overriding this method does not change
        /// what the dialog does.
        /// </summary>
        public virtual void HandleNodelockedLicenseDelivered(string license)
        {
            this.DeliverNodelockedLicense(license);
        }
        /// <summary>
        /// Replaces every *.lic file in the license folder with the delivered license, under the
        /// same empty-input and error rules as the trial handler.
        /// </summary>
        private void DeliverNodelockedLicense(string license)
        {
            try
            {
                if (license != null && license.Trim().Length > 0)
                {
                    if (!Directory.Exists(this.LicenseFolderPath))
                    {
                        Directory.CreateDirectory(this.LicenseFolderPath);
                    }
                    DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(this.LicenseFilePath));
                    // The file list is captured before the first write, so a license file created
                    // by that write is not in it. If the license file already existed and matches
                    // *.lic, it is listed and deleted by the loop.
                    FileInfo[] files = di.GetFiles("*.lic");
                    File.WriteAllText(this.LicenseFilePath, license);
                    foreach (FileInfo file in files)
                    {
                        try
                        {
                            // Deletion errors are ignored per file, so one locked file does not
                            // stop the remaining deletions or the final write.
                            file.Delete();
                        }
                        catch
                        {
                        }
                    }

                    // Written again after the sweep so the license file exists even when the loop
                    // deleted it. For example, with old.lic and product.lic present, both are
                    // deleted and product.lic is then recreated with the new content.
                    File.WriteAllText(this.LicenseFilePath, license);
                    MessageBox.Show(Resources.LicenseDelivered, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Resources.LicenseDeliveredEmpty, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Same reporting as the trial navigation errors: the failing URL is appended to the
        /// navigation problem text.
        /// </summary>
        private void HandleActivateNodelockedLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            MessageBox.Show(Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void HandleActivateNodelockedLicenseLoggerEventDelegate(string message)
        {
        }
    }
}
