using EC2.Data;
using EC2.Data.MultispanBeam;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for MultispanBeamCombinationsPage.xaml
    /// </summary>
    public partial class MultispanBeamCombinationsPage : Page
    {
        public MultispanBeamCombinationsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each Loaded event, so beam data refreshes whenever the page is shown;
        /// nothing is refreshed while DataContext is not yet a ProjectData.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ProjectData;
            if (vm == null) return;
            MultispanBeamBundle multispanBeamBundle = vm.Issue.MultispanBeam;
            multispanBeamBundle.Refresh();
        }
    }
}
