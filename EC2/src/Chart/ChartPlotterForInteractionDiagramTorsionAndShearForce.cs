/*
 * Fills the header and both axis titles of the torsion and shear-force interaction diagram from
 * three resource keys, and returns null instead of points for a selected section.
 */
using EC2.Chart.Base;
using EC2.Data;
using System.Collections.Generic;
using System.Windows;
using System.Resources;

namespace EC2.Chart
{
    public class ChartPlotterForInteractionDiagramTorsionAndShearForce : ChartPlotterForInteractionDiagram
    {
        public override void InitializeText(ResourceSet resourcesSet)
        {
            HorizontalAxisTitle = resourcesSet.GetString("VtdReinforcement");
            HeaderText = resourcesSet.GetString("InteractionDiagramForTorsionAndVerticalShearForceModule");
            VerticalAxisTitle = resourcesSet.GetString("VqdReinforcement");
        }

        /// <summary>
        /// The section argument is not read, so every selection yields the same null result.
        /// </summary>
        protected override IEnumerable<Point> GetSelectedPoints(ColumnReinforcementSection selectedSection) => null;
    }
}
