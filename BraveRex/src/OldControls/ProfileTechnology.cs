/*
 * Builds WPF path outlines for a profile. Each method appends straight and 90-degree arc segments
 * to a supplied PathFigure and records every vertex it reaches in the
 * BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ list. It then places the dashed guide lines from the
 * recorded points. The list is only added to, so indices 0 and 1 read back are this call's first
 * points only if the list was empty on entry. Y grows downward in WPF coordinates.
 */
using System.Windows.Media;
using System.Windows;

namespace BraveRex.OldControls
{
    public partial class Profile:IDraw
    {
        /// <summary>
        /// Traces a closed outline clockwise from InFig.StartPoint. It goes right, then down and
        /// left along the upper half, then mirrors those steps back up along the lower half. Each
        /// arc moves equally in X and Y by LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN with the inside
        /// size, or by ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI with the outside size.
        /// </summary>
        private void CalculateU(PathFigure InFig, Point TP, Size outside, Size inside, 
            double ab, double im, double rn, double o, double r)
        {
            Point A;

            // The caller must set InFig.StartPoint before this call, because the first recorded
            // point and the later crosshair use it.
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(InFig.StartPoint);

            A = new Point(TP.X + im, TP.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X, A.Y + ab);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            // Inside corners sweep clockwise. The outside corner below sweeps counterclockwise,
            // which bends the outline the other way.
            A = new Point(A.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, A.Y + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, inside, 90, false, SweepDirection.Clockwise, true));

            A = new Point(A.X - rn, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, A.Y + ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, outside, 90, false, SweepDirection.Counterclockwise, true));

            // The vertical step o joins the two halves. The same o is climbed again after the
            // bottom corners.
            A = new Point(A.X, A.Y + o);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, A.Y + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, inside, 90, false, SweepDirection.Clockwise, true));

            A = new Point(A.X - r, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            // From here the X and Y deltas mirror the descent in reverse order, so the outline
            // comes back up.
            A = new Point(A.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, A.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, inside, 90, false, SweepDirection.Clockwise, true));

            A = new Point(A.X, A.Y - o);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, A.Y - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, outside, 90, false, SweepDirection.Counterclockwise, true));

            A = new Point(A.X - rn, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, A.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            InFig.Segments.Add(new ArcSegment(A, inside, 90, false, SweepDirection.Clockwise, true));

            // Closing the figure draws the last edge back to StartPoint, so no explicit segment to
            // the start is added.
            InFig.IsClosed = true;

            Point first = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0];
            // Crosshair centred on the first recorded point: a horizontal dash
            // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP wide and a vertical dash
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF tall.
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(
                new Point(first.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, first.Y),
                new Point(first.X + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, first.Y));
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(
                new Point(first.X, first.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2),
                new Point(first.X, first.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2));
        }

        /// <summary>
        /// Sets the figure's start itself and draws an open three-sided bracket: top edge leftward,
        /// left edge down, bottom edge right by Length.
        /// </summary>
        private void CalculateC(PathFigure inFig, Point outsidePoint)
        {
            // Example: outsidePoint (10,20), IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN 5, height 8.
            // Start is (15,16), then (10,16), (10,24) and (10+Length,24).
            Point start = new Point(outsidePoint.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, outsidePoint.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);

            Point A = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            inFig.StartPoint = start;
            inFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X, A.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            inFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X + Length, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            inFig.Segments.Add(new LineSegment(A, true));

            // Left open, so the right side between the two ends is not drawn.
            inFig.IsClosed = false;

            Point second = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1];
            Point first = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0];
            // Offsetting points 1 and 0 down by half the height puts the dash on outsidePoint's Y.
            // In the example it runs from (10,20) to (15,20).
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(
                new Point(second.X, second.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2),
                new Point(first.X, first.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2));
        }

        /// <summary>
        /// Same bracket as CalculateC in outFig, plus a single leftward line in inFig,
        /// IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN long.
        /// </summary>
        private void CalculateFlat(PathFigure outFig, PathFigure inFig, Point outsidePoint)
        {
            Point start = new Point(outsidePoint.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, outsidePoint.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);

            Point A = new Point(start.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            outFig.StartPoint = start;
            outFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X, A.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            outFig.Segments.Add(new LineSegment(A, true));

            A = new Point(A.X + Length, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            outFig.Segments.Add(new LineSegment(A, true));

            outFig.IsClosed = false;

            // The inner line starts below the bracket's start point, not below the last vertex, by
            // GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG.
            A = new Point(start.X, start.Y + GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            inFig.StartPoint = A;

            A = new Point(A.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, A.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(A);
            inFig.Segments.Add(new LineSegment(A, true));

            inFig.IsClosed = false;

            // The inner points were appended after the outer ones, so indices 0 and 1 still hold
            // the bracket's first two vertices. The dash therefore matches CalculateC.
            Point second = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1];
            Point first = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0];
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(
                new Point(second.X, second.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2),
                new Point(first.X, first.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2));
        }
    }
}
