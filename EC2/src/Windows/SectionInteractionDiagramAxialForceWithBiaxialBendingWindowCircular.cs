/*
 * Partial WPF window class whose only behavior is a constructor that builds the content declared
 * in its companion markup.
 */
using System.Windows;

namespace EC2.Windows
{
    /// <summary>
    /// Logique d'interaction pour SectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular.xaml
    /// </summary>
    public partial class SectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular : Window
    {
        public SectionInteractionDiagramAxialForceWithBiaxialBendingWindowCircular()
        {
            // Without this call the window opens empty, because nothing defined in the markup gets
            // created.
            this.InitializeComponent();
        }
    }
}
