using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EC2.Data;

namespace EC2.Forms
{
    public partial class AnalysisResultsForm : UserControl
    {
        ProjectData projectData;
        // Called before InitializeComponent like the other forms' per-instance hooks; no readable
        // form of it exists, so a partial method without body (no-op).
        partial void LoadDataExcel();
        public AnalysisResultsForm()
        {
            LoadDataExcel();
            InitializeComponent();
            // An inherited DataContext is usually not set yet in the constructor, so this often
            // falls back to a new ProjectData.
            projectData = (this.DataContext as ProjectData) ?? new ProjectData();
            var data = projectData.Issue.Analysis.AFWithBending.Case;
            var sectionType = projectData.Element.ShapeData.SectionType;
        }
        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            TabControl myTabCtrl = sender as TabControl;
            if (myTabCtrl != null)
                foreach (TabItem item in myTabCtrl.Items)
                {
                    // Zero width and height hide each tab header, so the user cannot switch tabs;
                    // the selected tab's content still shows.
                    item.Width = 0;
                    item.Height = 0;
                }
        }
    }
}
