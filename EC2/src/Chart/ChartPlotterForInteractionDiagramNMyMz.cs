/*
 * Plots the combined N–My–Mz interaction diagram, with its text read from resources and the
 * selected section's points taken from InteractionMethods.StrenghtIssueForMomentInBothDirection.
 * Unlike the NMy and NMz plotters, it keeps the base VerticalAxisConverter rather than negating
 * the vertical value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EC2.Chart.Base;
using System.Windows;
namespace EC2.Chart {
    public class ChartPlotterForInteractionDiagramNMyMz : ChartPlotterForInteractionDiagram {
        
        public ChartPlotterForInteractionDiagramNMyMz() : base() {
        }
        
        /// <summary>
        /// Each title is looked up with a key from the helper call, and a key missing from the set
        /// yields null.
        /// </summary>
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34496));
            HorizontalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34518));
            VerticalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34552));
        }
        
        /// <summary>
        /// Wraps the single selected section in a one-item list, since the calculation works on
        /// lists, and returns the resulting points directly.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Windows.Point> GetSelectedPoints(EC2.Data.ColumnReinforcementSection selectedSection) {
            EC2.Data.ColumnReinforcementSectionList list = new EC2.Data.ColumnReinforcementSectionList();
            list.Items.Add(selectedSection);
            return EC2.Math.InteractionMethods.StrenghtIssueForMomentInBothDirection(list);
        }
    }
}
