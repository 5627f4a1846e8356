/*
 * Traces three profile outlines into WPF PathFigure objects: a rounded pair mirrored left and
 * right, a split pair stacked around a gap, and a stepped outer and inner pair. Each builder moves
 * a single current point through fixed relative steps, records every vertex in
 * BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ and passes each new LineSegment or ArcSegment to ug. Each
 * figure is started with AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL before any segment is passed for it.
 * The split and stepped builders read the points at indices 0 and 1 back out to place a DashedLine
 * in EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.OldControls.Common;
namespace BraveRex.OldControls {
	public partial class Profile:IDraw {
		#region Private methods
		/// <summary>
		/// Build path from points of rounded profile.
		/// </summary>
		private void BuildRoundedProfile(PathFigure leftFigure,PathFigure rightFigure,Point center,double size,double offset,double bottomOffset,double depth,double step) {
			// The starts are the top-left and top-right corners of a box
			// ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP wide and IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF
			// high, centred on center; for example, center (100,100), width 40 and height 20 give
			// (80,90) and (120,90).
			Point leftStart=new Point(center.X-ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP/2d,center.Y-IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF/2d);
			Point rightStart=new Point(center.X+ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP/2d,center.Y-IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF/2d);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(leftFigure,leftStart);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(rightFigure,rightStart);
			// Both sizes are square, so the 90 degree rotation given to every ArcSegment below has
			// no visible effect.
			Size arcSize=new Size(ra,ra);
			Size smallArcSize=new Size(rs,rs);
			LineSegment line;
			ArcSegment arc;

			// WPF's y axis grows downward, so adding to Y moves down; the left outline goes inward
			// by offset, then down the full height.
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(leftStart);
			Point current=new Point(leftStart.X+offset,leftStart.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(leftFigure),line);

			current=new Point(current.X,current.Y+IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(leftFigure),line);

			// Continuing the example with offset 5 and step 3: (85,90), then down to (85,110),
			// then back to (82,110).
			current=new Point(current.X-step,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(leftFigure),line);

			// Each arc ends at a diagonal move with equal X and Y parts, here up and to the left;
			// with LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN of 2 the example reaches (80,108).
			current=new Point(current.X-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN,current.Y-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,smallArcSize,90d,false,SweepDirection.Clockwise,true);
			ug(ti(leftFigure),arc);

			// After climbing by depth, the larger arc turns with the opposite sweep to the small
			// arcs, giving an S-shaped step.
			current=new Point(current.X,current.Y-depth);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(leftFigure),line);

			current=new Point(current.X-ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI,current.Y-ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,arcSize,90d,false,SweepDirection.Counterclockwise,true);
			ug(ti(leftFigure),arc);

			// bottomOffset is a horizontal run leftward, followed by a last small arc that again
			// uses the clockwise sweep.
			current=new Point(current.X-bottomOffset,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(leftFigure),line);

			current=new Point(current.X-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN,current.Y-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,smallArcSize,90d,false,SweepDirection.Clockwise,true);
			ug(ti(leftFigure),arc);
			uq(leftFigure,true);

			// The right outline mirrors the left one: every X move has its sign flipped and every
			// arc's sweep is swapped, because reflecting across a vertical line reverses the
			// turning sense. The Y moves are the same, so both outlines reach the same heights.
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(rightStart);
			current=new Point(rightStart.X-offset,rightStart.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(rightFigure),line);

			current=new Point(current.X,current.Y+IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(rightFigure),line);

			current=new Point(current.X+step,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(rightFigure),line);

			current=new Point(current.X+LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN,current.Y-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,smallArcSize,90d,false,SweepDirection.Counterclockwise,true);
			ug(ti(rightFigure),arc);

			current=new Point(current.X,current.Y-depth);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(rightFigure),line);

			current=new Point(current.X+ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI,current.Y-ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,arcSize,90d,false,SweepDirection.Clockwise,true);
			ug(ti(rightFigure),arc);

			current=new Point(current.X+bottomOffset,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(rightFigure),line);

			current=new Point(current.X+LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN,current.Y-LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			arc=new ArcSegment(current,smallArcSize,90d,false,SweepDirection.Counterclockwise,true);
			ug(ti(rightFigure),arc);
			// Closing adds the edge from the last arc end back to rightStart.
			rightFigure.IsClosed=true;
		}
		/// <summary>
		/// Build path from points of split profile.
		/// </summary>
		private void BuildSplitProfile(PathFigure upperFigure,PathFigure lowerFigure,Point center,double size) {
			// The two bands sit size/2 plus half of ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF above and
			// below center; with center.Y 50, size 10 and gap 4, the upper band spans y 38 to 48
			// and the lower one spans 52 to 62, which leaves exactly the gap between them.
			Point upperPoint=new Point(center.X,center.Y-size/2d-ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF/2d);
			Point lowerPoint=new Point(center.X,center.Y+size/2d+ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF/2d);
			LineSegment line;

			// Each band starts IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN to the right of center.X at
			// its top edge. It runs left to center.X, down by size, then right by Length, and so
			// is left as an open path.
			Point firstPoint=new Point(upperPoint.X+IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,upperPoint.Y-size/2d);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(firstPoint);
			Point current=new Point(firstPoint.X-IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,firstPoint.Y);
			line=new LineSegment(current,true);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(upperFigure,firstPoint);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			ug(ti(upperFigure),line);

			current=new Point(current.X,current.Y+size);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(upperFigure),line);

			current=new Point(current.X+Length,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(upperFigure),line);
			uq(upperFigure,false);

			firstPoint=new Point(lowerPoint.X+IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,lowerPoint.Y-size/2d);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(firstPoint);
			current=new Point(firstPoint.X-IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,firstPoint.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(lowerFigure,firstPoint);
			ug(ti(lowerFigure),line);

			current=new Point(current.X,current.Y+size);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(lowerFigure),line);

			current=new Point(current.X+Length,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(lowerFigure.Segments,line);
			uq(lowerFigure,false);

			// Index 1 is the point at center.X and index 0 is the start
			// IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN to its right. These are the upper band's top
			// points only if the point list was empty on entry. Both points are lowered by half of
			// ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP.
			Point lineStart=new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X,BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y+ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP/2d);
			Point lineEnd=new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X,BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y+ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP/2d);
			EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE=new DashedLine(lineStart,lineEnd);
		}
		/// <summary>
		/// Build path from points of stepped profile.
		/// </summary>
		private void BuildStepProfile(PathFigure outerFigure,PathFigure innerFigure,Point center) {
			LineSegment line;

			// The outer figure follows the same turn pattern as one split band, but its top edge
			// lies half of IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF above center.Y and it drops by
			// that full height.
			Point upperRight=new Point(center.X+IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,center.Y-IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF/2d);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(upperRight);
			Point current=new Point(upperRight.X-IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,upperRight.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(outerFigure,upperRight);
			ug(ti(outerFigure),line);

			current=new Point(current.X,current.Y+IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(outerFigure),line);

			current=new Point(current.X+Length,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(outerFigure),line);
			uq(outerFigure,false);

			// The inner figure starts GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG below upperRight. It is
			// a single segment running left by IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, parallel to
			// the outer top edge.
			current=new Point(upperRight.X,upperRight.Y+GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(innerFigure,current);
			current=new Point(current.X-IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN,current.Y);
			BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(current);
			line=new LineSegment(current,true);
			ug(ti(innerFigure),line);
			innerFigure.IsClosed=false;

			// Unlike the split profile, the dashed line is lowered by a third of the height, and
			// it again relies on indices 0 and 1 being this call's first two points.
			Point lineStart=new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X,BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y+IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF/3d);
			Point lineEnd=new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X,BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y+IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF/3d);
			EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE=new DashedLine(lineStart,lineEnd);
		}
		#endregion
	}
}
