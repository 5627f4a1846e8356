/*
 * Sets the header, horizontal-axis title and vertical-axis title of the bending-moment chart for
 * the column's My moment. Each label is read from the supplied resource set, using a key returned
 * by the helper call for its own number.
 */
using EC2.Chart.Base;
namespace EC2.Chart {
    public class ChartPlotterForColumnBendingMomentMy : ChartPlotterForBendingMoment {
        
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34124));
            HorizontalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34170));
            VerticalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34204));
        }
    }
}
