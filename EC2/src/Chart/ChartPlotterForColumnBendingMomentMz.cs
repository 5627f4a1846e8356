/*
 * Does the same for the Mz moment chart, reading the header and both axis titles from the resource
 * set with keys from the helper call. ResourceSet.GetString returns null for a key the set lacks,
 * so a title can end up null.
 */
using EC2.Chart.Base;
namespace EC2.Chart {
    public class ChartPlotterForColumnBendingMomentMz : ChartPlotterForBendingMoment {
        
        public override void InitializeText(System.Resources.ResourceSet resourcesSet) {
            HeaderText = resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34212));
            HorizontalAxisTitle = (string)resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34258));
            VerticalAxisTitle = resourcesSet.GetString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(34292));
        }
    }
}
