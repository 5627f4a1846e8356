/*
 * Code-behind for a WPF dialog that carries a BucklingData value. The owner constructor ties it to
 * a parent window, each unchecked toggle button re-reads its bound state, and the cancel command
 * closes the window.
 */
using EC2.Data;
using System.Windows;
using System.Windows.Input;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction logic for BucklingSelectorWindow.xaml
    /// </summary>
    public partial class BucklingSelectorWindow : Window
    {
        public BucklingSelectorWindow()
        {
            InitializeComponent();
        }

        public BucklingSelectorWindow(Window owner)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Background = owner.Background;
        }

        void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            var toggle = sender as System.Windows.Controls.Primitives.ToggleButton;
            if (toggle == null)
                return;

            var binding = toggle.GetBindingExpression(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
            if (binding == null)
                return;

            // Copies the bound source value back into IsChecked, so if the source still holds
            // true, the button returns to checked.
            binding.UpdateTarget();
        }

        void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public BucklingData Data { get; set; }
    }
}
