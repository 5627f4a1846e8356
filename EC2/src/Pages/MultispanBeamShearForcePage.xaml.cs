/*
 * Code-behind for the shear-force page, built like the displacement page: its load handler takes
 * the multispan beam from the ProjectData DataContext and refreshes it.
 */
using System.Windows;
using System.Windows.Controls;

using EC2.Data;
using EC2.Data.MultispanBeam;


namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for MultispanBeamShearForcePage.xaml
    /// </summary>
    public partial class MultispanBeamShearForcePage : Page
    {
        public MultispanBeamShearForcePage()
        {
            InitializeComponent();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The cast gives null when DataContext is not a ProjectData, so the beam lookup below
            // needs that binding in place.
            var multispanBeamContext = DataContext as ProjectData;
            var mb = multispanBeamContext.Issue.MultispanBeam;
            mb.Refresh();


        }
    }
}
