/*
 * Password entry control whose PasswordBox stays in step with a LoginDataContext. When its data
 * context becomes a LoginDataContext, that context gets a reference back to this control, and each
 * edit in the box pushes the new password into the context.
 */
using System.Windows;
using System.Windows.Controls;

namespace resourcesGui.WelvidexLicenseWizard
{
    /// <summary>
    /// Interaction logic for LoginControl.xaml
    /// </summary>
    public partial class LoginControl : UserControl
    {
        public string Password {
            get => passwordBox.Password;
            set => passwordBox.Password = value;
        }

        public LoginControl()
        {
            InitializeComponent();

            DataContextChanged += (sender, e) =>
              {
                  if (DataContext is LoginDataContext login)
                      login.LoginControl = this;
              };
        }


        private void OnPasswordChanged (object sender, RoutedEventArgs e)
        {
            if (DataContext is LoginDataContext login)
            {
                var password = passwordBox.Password ?? string.Empty;
                // Writing only when the values differ keeps the context's setter from writing the
                // same text back into the box.
                if (!string.Equals(login.Password, password))
                    login.Password = password;
            }
        }
    }
}
