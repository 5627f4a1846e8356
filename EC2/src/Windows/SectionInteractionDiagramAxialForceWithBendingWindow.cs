/*
 * Code-behind for a WPF window with no logic of its own; constructing it only builds the content
 * defined in its markup.
 */
using System.Windows;

namespace EC2.Windows
{
    /// <summary>
    /// Logique d'interaction pour SectionInteractionDiagramAxialForceWithBendingWindow.xaml
    /// </summary>
    public partial class SectionInteractionDiagramAxialForceWithBendingWindow : Window
    {
        public SectionInteractionDiagramAxialForceWithBendingWindow()
        {
            // InitializeComponent must run before any named element is used, since it creates
            // those elements and assigns their fields.
            this.InitializeComponent();
        }
    }
}
