/*
 * WPF page that, once loaded, refreshes the multispan beam held by the project data bound as its
 * DataContext.
 */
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
            EC2.Data.ProjectData projectData = this.DataContext as EC2.Data.ProjectData;
            // Returns quietly when the DataContext is unset or is not project data, so the page
            // still loads without a project.
            if (projectData == null) return;
            projectData.Issue.MultispanBeam.Refresh();
        }
    }
}

#pragma warning restore 1591
