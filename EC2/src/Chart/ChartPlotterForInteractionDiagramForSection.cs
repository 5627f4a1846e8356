/*
 * Interaction-diagram plotter for a reinforcement section that differs from
 * ChartPlotterForInteractionDiagram only in the chart text it sets and in its own
 * GetSelectedPoints override.
 */
using System.Collections.Generic;
using System.Text;
using EC2.Chart.Base;
using System.Windows;
using System.Resources;
namespace EC2.Chart {
    public class ChartPlotterForInteractionDiagramForSection : ChartPlotterForInteractionDiagram {
        
        /// <summary>
        /// Adds no setup of its own, so all initialisation comes from the base constructor.
        /// </summary>
        public ChartPlotterForInteractionDiagramForSection() : base() {
        }
        
        /// <summary>
        /// Fills the header and both axis titles from the resource set. Each key comes from the
        /// helper call with a distinct number, and a key missing from the set gives a null title.
        /// </summary>
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34300));
            HorizontalAxisTitle = resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34340));
            VerticalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34376));
        }
        
        protected override System.Collections.Generic.IEnumerable<System.Windows.Point> GetSelectedPoints(EC2.Data.ColumnReinforcementSection selectedSection) {
            return null;
        }
    }
}
