/*
 * Plots the N–My interaction diagram. Its titles come from the resource set, and the points for
 * the selected section come from InteractionMethods.StrenghtIssueForMomentInYDirection. Every
 * vertical value is drawn with its sign reversed.
 */
using System.Collections.Generic;
using System.Windows;
using EC2.Chart.Base;
namespace EC2.Chart {
    public class ChartPlotterForInteractionDiagramNMy : ChartPlotterForInteractionDiagram {
        
        public ChartPlotterForInteractionDiagramNMy() : base() {
        }
        
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34402));
            HorizontalAxisTitle = resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34434));
            VerticalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34468));
        }
        
        /// <summary>
        /// The calculation takes a section list, so the one selected section is wrapped in a new
        /// one-item list. The computed points are returned unchanged.
        /// </summary>
        protected override IEnumerable<Point> GetSelectedPoints(EC2.Data.ColumnReinforcementSection selectedSection) {
            EC2.Data.ColumnReinforcementSectionList list = new EC2.Data.ColumnReinforcementSectionList();
            list.Items.Add(selectedSection);
            return EC2.Math.InteractionMethods.StrenghtIssueForMomentInYDirection(list);
        }
        
        /// <summary>
        /// Negates each vertical value before it is plotted, so 150 is drawn at -150 and -40 at 40.
        /// </summary>
        protected override double VerticalAxisConverter(double y) {
            return -y;
        }
    }
}
