/*
 * Code-behind for a dialog bound to the given project data through its XAML; the two-argument
 * overload also parents it to an owner window and reuses its background.
 */
using EC2.Data;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction logic for CreepCoefficientParametersWindow.xaml
    /// </summary>
    public partial class CreepCoefficientParametersWindow
    {
        /// <inheritdoc/>
        public CreepCoefficientParametersWindow()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        public CreepCoefficientParametersWindow(Window owner, ProjectData data)
        {
            // Set before InitializeComponent so the XAML bindings already see the project data
            // when they are created.
            base.DataContext = data;
            InitializeComponent();
            base.Owner = owner;
            base.Background = owner.Background;
        }
    }
}
