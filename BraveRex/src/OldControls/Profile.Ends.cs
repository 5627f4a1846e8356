/*
 * Builds open and rounded end outlines as WPF path geometry. Each of four methods adds line and
 * arc segments to one or two PathFigure objects, starting from a given point, and records each
 * vertex it computes in the shared collection BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ. Each method
 * first checks a call to MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL with its own numeric argument and
 * may return before drawing anything. After the outline, each method stores a DashedLine in
 * EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE, placed either from recorded vertices or around
 * OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        #region Methods

        /// <summary>
        /// Draws an open three-sided outline of height l: from corner, left by
        /// IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, down by l, then right by Length. For start (0,0),
        /// IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN = 10, l = 20 and Length = 50, the vertices are
        /// (10,-10), (0,-10), (0,10) and (50,10).
        /// </summary>
        void DrawStraightEnd(PathFigure p, Point start, Double l)
        {
            // When the call with 480 returns false, the method leaves p, the point collection and
            // the dashed line field untouched.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(480))
            {
                return;
            }

            // corner sits IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN to the right of start and half of l
            // above it, so the vertical edge drawn next is centered on start.Y.
            Point corner = new Point(start.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y - l / 2);
            Point current = new Point(corner.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, corner.Y);
            LineSegment p2 = new LineSegment(current, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(p, corner);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(corner);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            ug(ti(p), p2);
            current = new Point(current.X, current.Y + l);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ((PathSegmentCollection)ti(p)).Add(p2);
            current = new Point(current.X + Length, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ((PathSegmentCollection)ti(p)).Add(p2);
            // With IsClosed false, WPF draws no edge from the last point back to corner, so that
            // side of the outline stays open.
            p.IsClosed = false;
            // Indexes 1 and 0 hold this call's first current and corner only if the collection was
            // empty on entry. The dashed line runs between their x values, half of
            // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP below the top edge; with the example above and
            // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP = 8, it runs from (0,-6) to (10,-6).
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>
        /// Traces the rounded outline. It goes down from start by
        /// IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF, right by ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP and
        /// up by w, then alternates arcs with straight runs that go left by l and up by s.
        /// </summary>
        void DrawRoundedEnd(PathFigure p, Point start, Size a, Size b, Double w, Double h, Double l, Double s, Double ss)
        {
            // Returns early when the call with 484 returns true.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(484))
            {
                return;
            }

            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(tq(p));
            // Each point is added to the collection right after it is computed, so the collection
            // follows the segment order after the entry from tq(p).
            Point current = new Point(start.X, start.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            LineSegment p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            current = new Point(current.X + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            current = new Point(current.X, current.Y - w);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ((PathSegmentCollection)ti(p)).Add(p2);
            current = new Point(current.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, current.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            // The arc ends LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN left of and above the previous
            // point. It uses radii b, a rotation of 90 degrees, the small arc and a stroke. Its
            // counterclockwise sweep bends it the other way from the clockwise arc of size a
            // further on.
            ArcSegment p4 = new ArcSegment(current, b, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(p), p4);
            current = new Point(current.X - l, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            current = new Point(current.X - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, current.Y - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p4 = new ArcSegment(current, a, 90.0, false, SweepDirection.Clockwise, true);
            ug(ti(p), p4);
            current = new Point(current.X, current.Y - s);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            current = new Point(current.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, current.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p4 = new ArcSegment(current, b, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(p), p4);
            uq(p, true);
            // Both dashed lines are placed around OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO, not around
            // the drawn vertices. ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3 / 2 is one sixth of it:
            // with 60, the horizontal line runs from X - 30 to X + 30 at Y + 10.
            Point lineStart = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3 / 2);
            Point lineEnd = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3 / 2);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
            // The second line is vertical, one sixth of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP left
            // of X, and spans IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF centered on Y.
            Point crossEnd = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3 / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            Point crossStart = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3 / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(crossStart, crossEnd);
        }

        /// <summary>
        /// Draws in p the same open three-sided outline as DrawStraightEnd. It then adds a separate
        /// figure q made of one leftward line of length IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN.
        /// </summary>
        void DrawSplitEnd(PathFigure p, PathFigure q, Point start, Double l)
        {
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(488))
            {
                return;
            }

            Point corner = new Point(start.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y - l / 2);
            Point current = new Point(corner.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, corner.Y);
            LineSegment p2 = new LineSegment(current, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(p, corner);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(corner);
            ug(p.Segments, p2);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            current = new Point(current.X, current.Y + l);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            current = new Point(current.X + Length, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(p), p2);
            uq(p, false);
            // q starts straight below corner, lower by KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG. For
            // corner (10,-10) and an offset of 6, it runs from (10,-4) to (0,-4).
            current = new Point(corner.X, corner.Y + KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(q, current);
            current = new Point(current.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p2 = new LineSegment(current, true);
            ug(ti(q), p2);
            uq(q, false);
            // The dashed line sits two thirds of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP below the
            // top edge, where DrawStraightEnd uses half. It again relies on indexes 0 and 1 being
            // corner and the first current.
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + 2 * ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + 2 * ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 3);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>
        /// Builds the same two-figure shape as DrawSplitEnd, but the height is
        /// IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF rather than a parameter, and q is measured from the
        /// bottom edge rather than from corner.
        /// </summary>
        void DrawSteppedEnd(PathFigure p, PathFigure q, Point start)
        {
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(492))
            {
                return;
            }

            // The vertical edge is centered on start.Y, half of
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF above and half below.
            Point corner = new Point(start.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            Point current = new Point(corner.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, corner.Y);
            LineSegment p4 = new LineSegment(current, true);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(corner);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(p, corner);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            ug(ti(p), p4);
            current = new Point(current.X, current.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p4 = new LineSegment(current, true);
            ((PathSegmentCollection)ti(p)).Add(p4);
            current = new Point(current.X + Length, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p4 = new LineSegment(current, true);
            ug(ti(p), p4);
            p.IsClosed = false;
            // corner.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF is the bottom edge, so q starts
            // GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG above it. With corner.Y = -10, a height of 20
            // and an offset of 4, q starts at Y = 6.
            current = new Point(corner.X, corner.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(q, current);
            current = new Point(current.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, current.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
            p4 = new LineSegment(current, true);
            ug(ti(q), p4);
            uq(q, false);
            // The dashed line sits two thirds of the height below the top edge and spans from the
            // x of start to the x of corner.
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + 2 * IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 3);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + 2 * IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 3);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        #endregion
    }
}
