/*
 * Defines a WPF window that does nothing beyond loading the layout declared in its markup when it
 * is constructed.
 */
using System.Windows;

namespace EC2.Windows
{
    /// <summary>
    /// Logique d'interaction pour SectionInteractionForShearAndTorsionWindow.xaml
    /// </summary>
    public partial class SectionInteractionForShearAndTorsionWindow : Window
    {
        public SectionInteractionForShearAndTorsionWindow()
        {
            // Any code in the constructor that touches named controls has to come after this call.
            this.InitializeComponent();
        }
    }
}
