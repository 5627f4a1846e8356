/*
 * Code-behind for a dialog built from XAML; the owner overload also parents it to another window
 * and copies that window's background.
 */
using System.Windows;
using System.Windows.Controls;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction logic for CrackRestrictionParametersWindow.xaml
    /// </summary>
    public partial class CrackRestrictionParametersWindow
    {
        /// <inheritdoc/>
        public CrackRestrictionParametersWindow()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        public CrackRestrictionParametersWindow(Window owner)
        {
            InitializeComponent();
            // owner must not be null, because its Background is read next.
            base.Owner = owner;
            base.Background = owner.Background;
        }
    }
}
