/*
 * Holds the login form's username, password, show-password state and localized labels. Through its
 * LoginControl reference it keeps the control's PasswordBox text and focus in step. Setting
 * Password raises a change notification and copies the value into the PasswordBox only when it
 * differs, so the box and this context do not echo each other. Toggling ShowPassword also
 * refreshes the eye image and tooltip. When the password is hidden, focus goes to the password
 * box. When it is shown, focus goes to the text box with the caret at the end.
 */
using System;
using System.Windows.Media.Imaging;

namespace resourcesGui.WelvidexLicenseWizard
{
    /// <summary>
    /// Datacontext for LoginControl.
    /// </summary>
    public class LoginDataContext : DataContextBase
    {
        private string username = string.Empty;
        private string password = string.Empty;
        private bool showPassword = false;
        private string strEmail = string.Empty;
        private string strPassword = string.Empty;
        private string strShowPassword = string.Empty;
        private string strHidePassword = string.Empty;
        /// <summary>
        /// These are static, so each image is loaded once and shared by every instance.
        /// </summary>
        private static BitmapImage showPassImage = null;
        private static BitmapImage hidePassImage = null;

        public string Username {
            get => username;
            set
            {
                username = value;
                FirePropertyChanged(nameof(Username));
            }
        }

        public string Password {
            get => password;
            set
            {
                password = value;
                FirePropertyChanged(nameof(Password));

                Action setPassword =
                    () =>
                    {
                        // Only update the PasswordBox's contents when they differ.
                        // This also prevents an infinite loop.
                        if (LoginControl?.passwordBox != null && !string.Equals(password, LoginControl.passwordBox.Password))
                        LoginControl.passwordBox.Password = password;

                    };

                 // Until a LoginControl is attached, only the field and the notification change.
                 setPassword();
            }
        }

        public bool ShowPassword {
            get => showPassword;
            set
            {
                showPassword = value;
                // EyePic and StrShowPasswordTooltip are computed from ShowPassword, so their
                // bindings must be notified as well.
                FirePropertiesChanged(nameof(ShowPassword), nameof(EyePic), nameof(StrShowPasswordTooltip));

                Action setFocus =
                    () =>
                    {
                        // Keep the focus in the TextBox / PasswordBox after toggle.
                        if (LoginControl?.passwordBox != null && LoginControl?.passwordTextBox != null)
                {
                    if (!value)
                    LoginControl.passwordBox.Focus();
                    else
                    {
                        // The caret is placed after the last character before focusing, so typing
                        // continues at the end. A null Text gives index 0.
                        LoginControl.passwordTextBox.CaretIndex = LoginControl.passwordTextBox.Text?.Length ?? 0;
                        LoginControl.passwordTextBox.Focus();
                    }
                }
            };

                 setFocus();
            }
        }

        public BitmapImage EyePic {
                get
            {
                if (!ShowPassword)
                    return ShowPasswordImage;
                else
                    return HidePasswordImage;
            }
        }

        public string StrShowPasswordTooltip => !ShowPassword ? strShowPassword : strHidePassword;


        private static BitmapImage ShowPasswordImage {
            get {

                // The image is created on first access from the Images pattern, where {0} becomes
                // showPassword.
                showPassImage ??= new BitmapImage(new Uri(string.Format(Images, "showPassword")));

                return showPassImage;
            }
        }

        private static BitmapImage HidePasswordImage {
            get
            {
                hidePassImage ??= new BitmapImage(new Uri(string.Format(Images, "hidePassword")));

                return hidePassImage;
            }
        }


        /// <summary>
        /// Unlike Username and Password, these label setters raise no change notification, so bound
        /// views are not told of later changes.
        /// </summary>
        public string StrEmail { get => strEmail; set => strEmail = value; }

        public string StrPassword { get => strPassword; set => strPassword = value; }

        public LoginControl LoginControl { get; set; }

        /// <summary>
        /// Pack URI of a PNG in this wizard's Images folder, inside the assembly named by
        /// LicenseWizardData.AssemblyName.
        /// </summary>
        private static string Images { get => @"pack://application:,,,/" + LicenseWizardData.AssemblyName +
                    @";component/WelvidexLicenseWizard/Images/{0}.png"; }

        /// <summary>
        /// The fields are assigned directly, bypassing the setters, so no notification is raised
        /// and no control is touched. ShowPassword starts false.
        /// </summary>
        public LoginDataContext (string username, string password, string strEmail, string strPassword, string strShowPassword, string strHidePassword)
        {
            this.username = username;
            this.password = password;
            this.strEmail = strEmail;
            this.strPassword = strPassword;
            this.strShowPassword = strShowPassword;
            this.strHidePassword = strHidePassword;
        }
    }
}
