/*
 * Plots the N–Mz interaction diagram. Its titles come from the resource set, and the points for
 * the selected section come from InteractionMethods.StrenghtIssueForMomentInZDirection. Every
 * vertical value is drawn with its sign reversed, as in the NMy plotter.
 */
using System.Windows;
using EC2.Chart.Base;
namespace EC2.Chart {
    public class ChartPlotterForInteractionDiagramNMz : ChartPlotterForInteractionDiagram {
        
        public ChartPlotterForInteractionDiagramNMz() : base() {
        }
        
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34586));
            HorizontalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34618));
            VerticalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34652));
        }
        
        /// <summary>
        /// The calculation takes a section list, so the selected section goes into a new one-item
        /// list. Its computed points are returned as they are.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Windows.Point> GetSelectedPoints(EC2.Data.ColumnReinforcementSection selectedSection) {
            EC2.Data.ColumnReinforcementSectionList list = new EC2.Data.ColumnReinforcementSectionList();
            list.Items.Add(selectedSection);
            return EC2.Math.InteractionMethods.StrenghtIssueForMomentInZDirection(list);
        }
        
        /// <summary>
        /// Flips the sign of each vertical value before plotting, so 80 is drawn at -80 and -25 at
        /// 25.
        /// </summary>
        protected override double VerticalAxisConverter(double y) {
            return -y;
        }
    }
}
