#pragma warning disable 1591

namespace EC2.Pages
{
    /// <summary>
    /// MultispanBeamParametersPage
    /// </summary>
    public partial class MultispanBeamParametersPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// MultispanBeamParametersPage
        /// </summary>
        public MultispanBeamParametersPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // DataContext must hold a ProjectData with Issue set before the page loads.
            EC2.Data.ProjectData projectData = this.DataContext as EC2.Data.ProjectData;
            // Runs on every Loaded event, so the beam data is refreshed each time the page is
            // shown, not only on first creation.
            projectData.Issue.MultispanBeam.Refresh();
        }
    }
}

#pragma warning restore 1591
