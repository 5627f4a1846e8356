/*
 * A WPF dialog that asks for an issue name for a CommonData project and checks it against the
 * project's existing issues. Assigning Project proposes the first free name made from the
 * project's default description plus a counter, unless Result was assigned earlier, so set Result
 * before Project to keep a supplied name. OK is enabled only while the project reports
 * IsCalculated, and the Calculate button can change that. OK closes with DialogResult true only
 * when the name is not a duplicate.
 */
using BraveRex.Common;
using BraveRex.Data;
using BraveRex.Properties;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace BraveRex.Dialogs
{
    /// <summary>
    /// Interaction logic for IssueDescriptionDialog.xaml
    /// </summary>
    public partial class IssueDescriptionDialog : Window
    {
        /// <summary>
        /// Only the Result setter sets this; typing in the text box does not. It decides whether
        /// Project overwrites the text and which duplicate check OK uses.
        /// </summary>
        private bool m_ValueModified = false;
        private CommonData m_Project = null;

        public IssueDescriptionDialog()
        {
            InitializeComponent();

            if (Workspace.GetApplicationName() == "ApplicationName")
            {
                Calculate_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle1"];
                OK_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle2"];
                Cancel_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle2"];
            }
        }

        public IssueDescriptionDialog(Window owner)
        {
            InitializeComponent();

            if (Workspace.GetApplicationName() == "ApplicationName")
            {
                Calculate_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle1"];
                OK_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle2"];
                Cancel_button.Style = (Style)Application.Current.Resources["BraveRexButtonStyle2"];
            }

            Owner = owner;

            // The owner must not be null, since its Background is read here.
            this.Background = owner.Background;
        }

        public string Result
        {
            get { return textBox.Text; }
            set { textBox.Text = value; m_ValueModified = true; }
        }

        public CommonData Project
        {
            get { return m_Project; }
            set
            {
                // OK is disabled before the null check, so assigning null leaves OK disabled and
                // keeps the previous project.
                OK_button.IsEnabled = false;
                if (value == null)
                    return;

                if (!m_ValueModified)
                {
                    string s = value.GetDefaultIssueDescription();
                    // The counter starts at 1, so the proposed name always ends in a number. With
                    // description X, where X1 and X2 exist, the loop tries X1, then X2, and stops
                    // at X3.
                    int I = 1;
                    string name;
                    do
                    {
                        name = s + I.ToString();
                        I++;
                    }
                    while (value.IsIssueExist(name));
                    textBox.Text = name;
                }

                m_Project = value;
                ElementName.Content = m_Project.ElementName;

                OK_button.IsEnabled = m_Project.IsCalculated;
                Warning_Panel.Visibility = m_Project.IsCalculated ? Visibility.Collapsed : Visibility.Visible;
            }
        }


        /// <summary>
        /// This runs on every activation, so returning to the dialog reselects the whole text for
        /// quick replacement.
        /// </summary>
        private void Dialog_Activated(object sender, EventArgs e)
        {
            textBox.Focus();
            textBox.SelectAll();
        }

        private void OK_button_Click(object sender, RoutedEventArgs e)
        {
            if (Project == null)
                return;

            StringBuilder Msg = new StringBuilder();
            bool DuplicationError;

            // A generated name is checked against all issues. A name assigned through Result is
            // checked with IsIssueExistExceptCurrent instead.
            if (!m_ValueModified)
            {
                Msg.Append(Properties.Resources.IssueAlreadyExists);
                Msg.Append(Environment.NewLine);
                Msg.Append(Properties.Resources.EnterDifferentName);
                DuplicationError = Project.IsIssueExist(Result);
            }
            else
            {
                Msg.Append(Properties.Resources.AnotherIssueAlreadyExists);
                Msg.Append(Environment.NewLine);
                Msg.Append(Properties.Resources.EnterDifferentName);
                DuplicationError = Project.IsIssueExistExceptCurrent(Result);
            }

            // On a duplicate the dialog stays open so the user can edit the name.
            if (DuplicationError)
                MessageBox.Show(Msg.ToString(), Properties.Resources.Duplication, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            else
            {
                DialogResult = true;
                this.Close();
            }
        }

        private void Calculate_button_Click(object sender, RoutedEventArgs e)
        {
            if (Project != null)
            {
                bool b = false;
                int n = 0;
                // The busy indicator is shown only when the owner is a RootWindow.
                if (Owner is RootWindow)
                    (Owner as RootWindow).StartBusyIndicator();
                b = Project.Calculate(out n);
                // The window is refreshed only when Calculate reports more than one through n.
                if (n > 1)
                    FocusedControl.Refresh(this, RefreshDirection.Vertical, 0.5);
                Warning_Panel.Visibility = b ? Visibility.Collapsed : Visibility.Visible;
                OK_button.IsEnabled = b;
                if (Owner is RootWindow)
                    (Owner as RootWindow).StopBusyIndicator();
                // When calculation fails, the warning panel is shown and the dialog closes without
                // setting DialogResult to true.
                if (!b)
                    this.Close();
            }
        }

    }
}
