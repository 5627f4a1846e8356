/*
 * Sets the header and both axis titles of an interaction diagram from three resource-set keys, and
 * supplies no points for a selected section.
 */
using EC2.Chart.Base;
using EC2.Data;
using System.Collections.Generic;
using System.Resources;
using System.Windows;

namespace EC2.Chart
{
    public class ChartPlotterForInteractionDiagramForSectionMyMz : ChartPlotterForInteractionDiagram
    {
        public override void InitializeText(ResourceSet resourcesSet)
        {
            HorizontalAxisTitle = resourcesSet.GetString("MaxAxBxReinforcement");
            VerticalAxisTitle = resourcesSet.GetString("MaxAxByReinforcement");
            HeaderText = resourcesSet.GetString("InteractionDiagramForMyMzModule");
        }

        /// <summary>
        /// The selected section is ignored, and null is returned rather than an empty sequence.
        /// </summary>
        protected override IEnumerable<Point> GetSelectedPoints(ColumnReinforcementSection selectedSection) => null;
    }
}
