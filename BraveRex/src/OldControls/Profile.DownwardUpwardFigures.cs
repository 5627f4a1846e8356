/*
 * Traces two mirrored stepped outlines into a WPF PathFigure: a downward one that descends from
 * the start point and an upward one that climbs. Each method first consults a gate check and
 * returns with nothing changed when it fails. It then walks a single Point cursor through straight
 * runs and quarter-circle arcs, appending every vertex to the shared
 * BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ list beside the segment it hands to the figure. Outer
 * corners use the LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN radius and inner corners the
 * ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI radius. Both methods finish by replacing the same two
 * DashedLine fields with a cross centred on element 0 of the point list.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

using BraveRex.ControlsX;
using BraveRex.OldControls;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildDownwardFigure(PathFigure figure, Point start, double edgeHeight, double offset, double stepWidth, double middleHeight)
        {
            // Returns before anything is built, so the figure, the point list and the dashed-line
            // fields all stay unchanged when this check fails.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(520))
            {
                return;
            }

            // Both arc sizes are square, and each arc step moves the cursor by that same radius on
            // both axes, which makes every arc a 90-degree turn.
            Size outerSize = new Size(LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            Size innerSize = new Size(ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(figure, start);
            // The start vertex goes in first, so element 0 of the list is the start point whenever
            // the list is empty on entry; the cross at the end reads that element.
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);

            // Trace with start (0,0), offset 10, edgeHeight 5, outer radius 4, stepWidth 6, inner
            // radius 2 and middleHeight 8: the vertices run (10,0), (10,5), (6,9), (0,9), (-2,11),
            // (-2,19), (0,21), (6,21), (10,25), (10,30), (0,30).
            Point pos = new Point(start.X + offset, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(pos);
            LineSegment line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.Y += edgeHeight;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X -= LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            pos.Y += LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            // Outer corners sweep clockwise and inner corners counterclockwise, so the outline
            // bends in toward the narrower middle and back out again; swapping a direction bulges
            // that corner the wrong way.
            ArcSegment arc = new ArcSegment(new Point(pos.X, pos.Y), outerSize, 90.0, false, SweepDirection.Clockwise, true);
            ((PathSegmentCollection)ti(figure)).Add(arc);

            pos.X -= stepWidth;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            // This step uses the inner radius field that also sizes the arc below, so the arc
            // lands as a true quarter circle.
            pos.X -= ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            pos.Y += ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            arc = new ArcSegment(new Point(pos.X, pos.Y), innerSize, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(figure), arc);

            // The middle run sits left of the edge runs by outer radius plus stepWidth plus inner
            // radius, which is 12 in the trace.
            pos.Y += middleHeight;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X += ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            pos.Y += ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            arc = new ArcSegment(new Point(pos.X, pos.Y), innerSize, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(figure), arc);

            pos.X += stepWidth;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ((PathSegmentCollection)ti(figure)).Add(line);

            pos.X += LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            pos.Y += LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            arc = new ArcSegment(new Point(pos.X, pos.Y), outerSize, 90.0, false, SweepDirection.Clockwise, true);
            ug(ti(figure), arc);

            pos.Y += edgeHeight;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            // The leftward moves cancel the rightward ones, so this last vertex shares start's X,
            // and closing the figure adds a straight vertical side back to start, from (0,30) to
            // (0,0) in the trace.
            pos.X -= offset;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            figure.IsClosed = true;

            Point first = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0];
            // The horizontal dash spans ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP and is centred on the
            // first point; a width of 20 at (0,0) gives (-10,0) to (10,0).
            Point left = new Point(first.X - (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), first.Y);
            Point right = new Point(first.X + (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), first.Y);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(left, right);

            // The vertical dash spans IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF and is centred on the
            // same point.
            Point top = new Point(first.X, first.Y - (IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
            Point bottom = new Point(first.X, first.Y + (IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(top, bottom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildUpwardFigure(PathFigure figure, Point start, double edgeHeight, double offset, double stepWidth, double middleHeight)
        {
            // Same early return as the downward builder, but with a different argument to the
            // check.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(524))
            {
                return;
            }

            Size outerSize = new Size(LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            Size innerSize = new Size(ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(figure, start);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(start);

            // Trace with start (0,0), offset 10, IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF 40,
            // edgeHeight 5, outer radius 4, stepWidth 6, inner radius 2 and middleHeight 8: the
            // vertices run (10,0), (10,40), (0,40), (0,35), (4,31), (10,31), (12,29), (12,21),
            // (10,19), (4,19), (0,15).
            Point pos = new Point(start.X + offset, start.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            LineSegment line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            // This first drop uses IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF rather than edgeHeight,
            // and the same value later sizes the vertical dash; with 40, this side reaches y 40
            // and the dash spans y -20 to 20.
            pos.Y += IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X -= offset;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            // From here each step is the downward builder's matching step turned half a turn, with
            // both axes negated, which is why the arcs keep the same sweep directions.
            pos.Y -= edgeHeight;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X += LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            pos.Y -= LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            ArcSegment arc = new ArcSegment(new Point(pos.X, pos.Y), outerSize, 90.0, false, SweepDirection.Clockwise, true);
            ug(ti(figure), arc);

            pos.X += stepWidth;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X += ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            pos.Y -= ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            arc = new ArcSegment(new Point(pos.X, pos.Y), innerSize, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(figure), arc);

            pos.Y -= middleHeight;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X -= ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            pos.Y -= ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            arc = new ArcSegment(new Point(pos.X, pos.Y), innerSize, 90.0, false, SweepDirection.Counterclockwise, true);
            ug(ti(figure), arc);

            pos.X -= stepWidth;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            line = new LineSegment(new Point(pos.X, pos.Y), true);
            ug(ti(figure), line);

            pos.X -= LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            pos.Y -= LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(new Point(pos.X, pos.Y));
            // This final arc ends on start's X at Y = start.Y +
            // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF − edgeHeight − 2·outer − 2·inner −
            // middleHeight, which gives 40−5−8−4−8 = 15 in the trace.
            arc = new ArcSegment(new Point(pos.X, pos.Y), outerSize, 90.0, false, SweepDirection.Clockwise, true);
            ug(figure.Segments, arc);

            uq(figure, true);

            // The cross is built exactly as in the downward builder, centred on element 0 of the
            // point list.
            Point first = BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0];
            Point left = new Point(first.X - (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), first.Y);
            Point right = new Point(first.X + (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), first.Y);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(left, right);

            Point top = new Point(first.X, first.Y - (IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
            Point bottom = new Point(first.X, first.Y + (IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(top, bottom);
        }
    }
}
