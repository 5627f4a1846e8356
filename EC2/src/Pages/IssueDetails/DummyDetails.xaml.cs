using System.Windows;
using System.Windows.Controls;

namespace EC2.Pages.IssueDetails
{
    /// <summary>
    /// Interaction logic for DummyDetails.xaml
    /// </summary>
    public partial class DummyDetails : Page
    {
        /// <summary>
        /// Page with no content, returned by the selector for every issue.
        /// </summary>
        public DummyDetails()
        {
            InitializeComponent();
        }
    }
}
