/*
 * Rebuilds the beam envelope chart from the page's ProjectData. It empties every LowVFLoadLine
 * series while their updates are suspended, refills them by the issue's envelope type, then
 * resumes the updates and hides the legend.
 */
using EC2.Data;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows;

#pragma warning disable 1591

namespace EC2.Pages
{
    /// <summary>
    /// Interaction logic for BeamLoadsPage.xaml
    /// </summary>
    public partial class BeamLoadsPage : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshEnvelopeChart()
        {
            ProjectData projectData = DataContext as ProjectData;
            // Without a ProjectData DataContext nothing is cleared, so the chart keeps its
            // previous points.
            if (projectData == null)
                return;

            foreach (ObservableDataSource<Point> dataSource in LowVFLoadLine)
            {
                // Updates stay suspended until ResumeUpdate below, so the clearing and refilling
                // reach the chart together.
                dataSource.SuspendUpdate();
                dataSource.Collection.Clear();
            }

            plotter.Legend.Visibility = Visibility.Collapsed;

            BeamEnvelopeType envelopeType = projectData.Issue.Reinforcement.EnvelopeType;
            // Any other envelope type leaves every series empty.
            switch (envelopeType)
            {
                case BeamEnvelopeType.LoadCases:
                    FillLoadCaseEnvelope(projectData);
                    break;
                case BeamEnvelopeType.Manual:
                    FillManualEnvelope(projectData);
                    break;
            }

            // Each series is resumed here even when no fill method ran.
            foreach (ObservableDataSource<Point> dataSource in LowVFLoadLine)
            {
                dataSource.ResumeUpdate();
            }

            plotter.LegendVisible = false;
        }
    }
}
