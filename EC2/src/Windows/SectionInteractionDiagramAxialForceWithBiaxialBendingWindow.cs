using System.Windows;

namespace EC2.Windows
{
    /// <summary>
    /// Interaction diagram window for axial force with biaxial bending (rectangular and polygonal
    /// sections); SectionAnalysisPage opens it.
    /// </summary>
    public partial class SectionInteractionDiagramAxialForceWithBiaxialBendingWindow : Window
    {
        public SectionInteractionDiagramAxialForceWithBiaxialBendingWindow()
        {
            this.InitializeComponent();
        }
    }
}
