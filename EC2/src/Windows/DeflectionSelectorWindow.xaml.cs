using System.Windows;
using System.Windows.Input;

namespace EC2.Windows
{
    /// <summary>
    /// Static scheme of the deflection calculation (DeflectionDataForm opens it); the list writes
    /// the chosen scheme straight into the deflection data.
    /// </summary>
    public partial class DeflectionSelectorWindow : Window
    {
        /// <summary>
        /// owner must not be null, because its Background is read.
        /// </summary>
        public DeflectionSelectorWindow(Window owner)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Background = owner.Background;
        }

        void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
