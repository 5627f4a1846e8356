/*
 * Builds WPF path geometry for profile outlines: three-sided open shapes, a section made of three
 * open figures, and a ring made of two ellipses. Each method first calls
 * MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL with its own number and may return before drawing anything.
 * It then records every corner it makes in the shared point collection
 * BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ. Finally it reads the first entries back to place a
 * DashedLine in EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE, and the ring also fills
 * DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC. The fields IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,
 * IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF and Length set the top width, the height and the bottom run
 * of the open shapes.
 */
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls {
    public partial class Profile : IDraw {
        /// <summary>Draws a profile split into three open figures and adds its dashed line</summary>
        /// <param name="first">The outer figure</param>
        /// <param name="second">The upper inner figure</param>
        /// <param name="third">The lower inner figure</param>
        /// <param name="center">The center point</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawSectionProfile(PathFigure first, PathFigure second, PathFigure third, Point center) {
            // When this call returns false, the method ends before it changes any figure, the
            // point collection or the dashed line.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(528)) {
                return;
            }
            // The start lies IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN right of center, at the top
            // edge. For example, with center (100,50), that offset 20 and height
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF 40, the start is (120,30) and the first corner
            // is (100,30).
            Point start = new Point(center.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, center.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            Point point = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            LineSegment segment = new LineSegment(point, true);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(first, start);
            // This corner becomes entry 1 of the collection, and the dashed line below reads that
            // entry.
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(point.X, point.Y));
            ug(ti(first), segment);

            // The left side drops by the full height, so in the example it runs down to (100,70).
            point = new Point(point.X, point.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(first), segment);

            // The bottom runs Length to the right, so with Length 60 it ends at (160,70).
            point = new Point(point.X + Length, point.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(first), segment);
            uq(first, false);

            // The upper inner figure sits GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG below the top edge.
            // With 5 it runs from (120,35) to (100,35).
            Point upper = new Point(start.X, start.Y + GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(upper);
            point = new Point(upper.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, upper.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(second, upper);
            ug(ti(second), segment);
            uq(second, false);

            // The lower inner figure mirrors the upper one, the same distance above the bottom
            // edge. With 5 it runs from (120,65) to (100,65).
            Point lower = new Point(start.X, start.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(lower);
            point = new Point(lower.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, lower.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(third, lower);
            ug(ti(third), segment);
            uq(third, false);

            // Entries 1 and 0 are the first corner and the start only when the collection held no
            // points before the call. Shifting both down by half the height puts the line at
            // center height: in the example it runs from (100,50) to (120,50).
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>Draws an open rectangular profile and adds its dashed line</summary>
        /// <param name="figure">The shape</param>
        /// <param name="center">The center of the figure</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawRectangularProfile(PathFigure figure, Point center) {
            // When this call returns false, nothing is drawn and the collection keeps its
            // contents.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(532)) {
                return;
            }
            // The outline follows the outer figure of the section profile: a top edge
            // IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN wide, a left side of full height, then a bottom
            // of length Length.
            Point start = new Point(center.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, center.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);
            Point point = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            LineSegment segment = new LineSegment(point, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(figure, start);
            ug(figure.Segments, segment);

            point = new Point(point.X, point.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(figure), segment);

            point = new Point(point.X + Length, point.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(figure), segment);
            uq(figure, false);

            // The dashed line reads entries 1 and 0, so it depends on the collection being empty
            // on entry. With the example numbers it runs from (center.X, center.Y) to (center.X +
            // 20, center.Y).
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>Draws an open profile of the given height and adds its dashed line</summary>
        /// <param name="figure">The shape</param>
        /// <param name="center">The center point</param>
        /// <param name="height">The height</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawProfileOfHeight(PathFigure figure, Point center, double height) {
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(536)) {
                return;
            }
            // The vertical extent comes from the height argument, not from
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF. For center (0,0) and height 10, the top edge
            // is at y = -5 and the bottom edge at y = 5.
            Point start = new Point(center.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, center.Y - height / 2d);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);
            Point point = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            LineSegment segment = new LineSegment(point, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(figure, start);
            ug(ti(figure), segment);

            point = new Point(point.X, point.Y + height);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ((PathSegmentCollection)ti(figure)).Add(segment);

            point = new Point(point.X + Length, point.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(figure), segment);
            uq(figure, false);

            // The offset here is half of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP, not half of height.
            // The line is at center height only when the two are equal.
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>Draws an open profile with the given height and adds its dashed line</summary>
        /// <param name="figure">The shape</param>
        /// <param name="center">The center point</param>
        /// <param name="height">The height</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawProfileWithHeight(PathFigure figure, Point center, double height) {
            // When this call returns false, the method ends before it adds any point.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(540)) {
                return;
            }
            // The geometry matches DrawProfileOfHeight: the top starts half of height above
            // center, and the left side drops by the full height.
            Point start = new Point(center.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, center.Y - height / 2d);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);
            Point point = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            LineSegment segment = new LineSegment(point, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(figure, start);
            ug(ti(figure), segment);

            point = new Point(point.X, point.Y + height);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ug(ti(figure), segment);

            point = new Point(point.X + Length, point.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(point);
            segment = new LineSegment(point, true);
            ((PathSegmentCollection)ti(figure)).Add(segment);
            uq(figure, false);

            // As in DrawProfileOfHeight, the dashed line is offset by half of
            // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP from entries 1 and 0.
            Point lineStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d);
            Point lineEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(lineStart, lineEnd);
        }

        /// <summary>Builds a round ring profile around the given center and adds its dashed lines</summary>
        /// <param name="center">The center of the shape</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawRoundProfile(Point center) {
            // When this call returns false, the zero defaults below are not applied and the fields
            // keep their values.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(544)) {
                return;
            }
            // A zero ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP is replaced by
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF, which gives equal radii and a circle. These
            // defaults are written back to the fields, so they persist after the call.
            if (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP == 0d) {
                ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP = IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF;
            }
            if (GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG == 0d) {
                GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG = KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG;
            }
            // The X radius is half of IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF and the Y radius is
            // half of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP. For example, 40 and 40 give a radius
            // of 20.
            EllipseGeometry outer = new EllipseGeometry(center, IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d, ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d);
            // The inner ellipse shrinks both radii by KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG, so
            // with 3 it has radius 17. That value is the wall thickness of the ring.
            EllipseGeometry inner = new EllipseGeometry(center, IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d - KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG, ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d - KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(center);
            // With GeometryCombineMode.Xor, only the area inside exactly one of the two ellipses
            // remains. When the inner ellipse is smaller, that area is the ring between them.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(OAMBFJBHEMDIIGIAOEJGFNHGKHJKMGFJJFNF, GeometryCombineMode.Xor);
            tu(OAMBFJBHEMDIIGIAOEJGFNHGKHJKMGFJJFNF, outer);
            tv(OAMBFJBHEMDIIGIAOEJGFNHGKHJKMGFJJFNF, inner);

            // Entry 0 is the center only when the collection was empty on entry. The horizontal
            // dashed line spans half of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP to each side, so with
            // 40 it runs from (-20,0) to (20,0) around center (0,0).
            Point left = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y);
            Point right = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2d, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(left, right);

            // The vertical dashed line spans half of IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF above
            // and below the center. With 40 it runs from (0,-20) to (0,20), and it goes in the
            // second dashed-line field.
            Point top = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            Point bottom = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2d);
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(top, bottom);
        }
    }
}
