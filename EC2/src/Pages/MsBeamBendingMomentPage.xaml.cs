/*
 * On load, reads the page's DataContext as ProjectData and calls Refresh on its issue's multispan
 * beam; if the context is missing or of another type, nothing is refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using EC2.Data;
using EC2.Data.MultispanBeam;

namespace EC2.Pages {
    public partial class MultispanBeamBendingMomentPage : Page {
        public MultispanBeamBendingMomentPage() {
            InitializeComponent();
        }

        void Page_Loaded(object sender, RoutedEventArgs e) {
            var projectData = DataContext as ProjectData;
            if (projectData == null) return;
            var multispanBeam = projectData.Issue.MultispanBeam;
            multispanBeam.Refresh();
        }
    }
}
