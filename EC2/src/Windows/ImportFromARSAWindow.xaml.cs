/*
 * Code-behind for the import window, which sets itself as DataContext so its XAML bindings resolve
 * against its own properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace EC2.Windows
{
    /// <summary>
    /// Logique d'interaction pour ImportFromARSAWindow.xaml
    /// </summary>
    public partial class ImportFromARSAWindow
    {
        public ImportFromARSAWindow()
        {
            InitializeComponent();
            DataContext = this;
        }
    }
}
