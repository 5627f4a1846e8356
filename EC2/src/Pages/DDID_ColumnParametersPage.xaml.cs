/*
 * Code-behind for a WPF page whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
using System.Windows;
using NationalAnnexVariants;

namespace EC2.Pages
{
    public partial class ColumnParametersPage : System.Windows.Controls.Page
    {
        #region -------------------------------------------Constructors
        public ColumnParametersPage()
            : base()
        {
            // Named XAML controls are unavailable until this call returns.
            InitializeComponent();
        }
        #endregion                               



    }
}
