/*
 * These private helpers write drawing instructions into a StringBuilder that the caller owns, and
 * each call adds to the end of it. The lines that come out are format strings fetched by number
 * through FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI, filled with coordinates. Each double is formatted
 * with the invariant culture. OnBeamSections calls DrawSection once for each section and then
 * closes its block. Because everything goes into one builder, the order in which the caller
 * invokes these methods is the order of the script.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using BraveRex.Common;
using BraveRex.Controls;
using BraveRex.Data;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        #region private method(s)

        /// <summary>
        /// Writes an opening line, one formatted line for each of the three vertices, and a closing
        /// line. The points are not checked, so coincident or collinear vertices are written as
        /// given.
        /// </summary>
        private void CreateTriangle(double i_f4X, double i_f4Y, double i_f5X, double i_f5Y, double i_f6X, double i_f6Y, StringBuilder i_sbScript)
        {
            StringBuilder sbScript = i_sbScript;

            sbScript.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60550));
            // The invariant culture keeps the decimal point a dot, so 1.5 is written as "1.5" and
            // not "1,5" under a comma-decimal locale.
            sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60592), i_f4X.ToString(CultureInfo.InvariantCulture), i_f4Y.ToString(CultureInfo.InvariantCulture));
            sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60698), i_f5X.ToString(CultureInfo.InvariantCulture), i_f5Y.ToString(CultureInfo.InvariantCulture));
            sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60804), i_f6X.ToString(CultureInfo.InvariantCulture), i_f6Y.ToString(CultureInfo.InvariantCulture));
            sbScript.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60910));
        }

        /// <summary>
        /// Writes a header, the start point and the end point, then the annotation at the end
        /// point. Unlike CreateTriangle, it appends no closing line.
        /// </summary>
        private void CreateLineWithAnnotation(double i_f0X, double i_f0Y, double i_f1X, double i_f1Y, string annotation, System.Text.StringBuilder i_sbScript)
        {
            i_sbScript.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60940));
            i_sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(60978), i_f0X.ToString(CultureInfo.InvariantCulture), i_f0Y.ToString(CultureInfo.InvariantCulture));
            i_sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61018), i_f1X.ToString(CultureInfo.InvariantCulture), i_f1Y.ToString(CultureInfo.InvariantCulture));
            // The end point is passed a second time so the text is anchored there. The annotation
            // is a format argument, so braces inside it are copied literally and not parsed.
            i_sbScript.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61058), i_f1X.ToString(CultureInfo.InvariantCulture), i_f1Y.ToString(CultureInfo.InvariantCulture), annotation);
        }

        private void OnZoneList(StringBuilder sb)
        {
            // When this check on 2640 is true, nothing at all is appended, not even the line
            // below.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2640))
            {
                return;
            }
            sb.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61438));
            // The line from the previous step is still written when IsVFCalculated is false or
            // ZoneList is null or empty. Only the zone data is left out.
            if (!IsVFCalculated || ZoneList == null || ZoneList.Count <= 0)
            {
                return;
            }

            // Defaults to 1 when MainRods is null. A non-null empty list gives 0.
            int rodCount = 1;
            if (MainRods != null)
            {
                rodCount = MainRods.Count;
            }
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61504), rodCount.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61610));

            // Y coordinates are negative downwards. For example, BeamHeight 0.5 and
            // LeaderOffsetBottomRod 0.3 give -(0.5 + 0.4 + 0.3) = -1.2.
            double stirrupsPosY = -(BeamHeight + 0.4 + LeaderOffsetBottomRod);
            // Runs from X = 0 to BeamLength at the bottom-rod level, -BeamHeight +
            // DistanceToBottomRod. For example, 0.5 and 0.05 give -0.45. The last pair is (0,
            // stirrupsPosY).
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61674), 0, (-BeamHeight + DistanceToBottomRod).ToString(CultureInfo.InvariantCulture), BeamLength.ToString(CultureInfo.InvariantCulture), (-BeamHeight + DistanceToBottomRod).ToString(CultureInfo.InvariantCulture), 0, stirrupsPosY.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61786), ExtremeStirrupsPosition.ToString(CultureInfo.InvariantCulture));

            foreach (var zone in ZoneList)
            {
                // The first zone is written with one stirrup fewer, so a first zone with
                // Number 5 prints 4; a count of 0 would print -1.
                int stirrupCount = zone.Number;
                if (zone.Index == 1)
                {
                    stirrupCount--;
                }
                sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61838), stirrupCount, zone.Spacing.Value.ToString(CultureInfo.InvariantCulture));
            }

            // The depth between the bottom and top rod levels. For example, 0.5 - 0.05 - 0.05 =
            // 0.4.
            double t_sideReinCover = BeamHeight - DistanceToBottomRod - DistanceToTopRod;
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61878), t_sideReinCover.ToString(CultureInfo.InvariantCulture));

            // Mid-height, for example -0.25 for a beam 0.5 high. It is passed twice, filling two
            // slots of the format.
            double middlePosY = -BeamHeight / 2d;
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61950), middlePosY.ToString(CultureInfo.InvariantCulture), middlePosY.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sections are drawn only when the list is non-empty and IsBMCalculated is true. The
        /// closing line at the end is appended in every case, even when nothing was drawn.
        /// </summary>
        private void OnBeamSections(StringBuilder sb)
        {
            if (BeamSections != null && BeamSections.Count > 0 && IsBMCalculated)
            {
                foreach (var section in BeamSections)
                {
                    DrawSection(section.Position.Value, section.Name, sb);
                }
            }
            sb.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61136));
        }

        /// <summary>
        /// i_fMom is used as the first coordinate of each point the marker writes, paired with posY
        /// and then with posX.
        /// </summary>
        private void DrawSection(double i_fMom, string i_sText, System.Text.StringBuilder sb)
        {
            // Returns early when this check on 2636 is false. OnBeamSections still writes its
            // closing line afterwards.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2636))
            {
                return;
            }
            double posY = 0.6;
            // For example, BeamHeight 0.5 and LeaderOffsetTopRod 0.2 give about -(0.5 + 0.9 + 0.2)
            // = -1.6. The marker then spans from 0.6 down to -1.6.
            double posX = -(BeamHeight + 0.8999999999999999 + LeaderOffsetTopRod);

            sb.AppendLine(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61214));
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61262), i_fMom.ToString(CultureInfo.InvariantCulture), posY.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61302), i_fMom.ToString(CultureInfo.InvariantCulture), posX.ToString(CultureInfo.InvariantCulture));
            // The label sits 0.05 past i_fMom at the posX level.
            sb.AppendFormat(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(61342), (i_fMom + 0.05).ToString(CultureInfo.InvariantCulture), posX.ToString(CultureInfo.InvariantCulture), i_sText);
        }

        #endregion private method(s)
    }
}
