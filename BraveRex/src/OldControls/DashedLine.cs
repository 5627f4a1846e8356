/*
 * Draws a straight line from a start point to an end point as a repeating pattern of a long bar, a
 * gap, a short bar and a gap. The constructor fixes the endpoints and the step direction. Each
 * time WPF asks for the geometry, the code rescales the bar and gap lengths from StrokeThickness,
 * recomputes where each pattern cycle starts, and rebuilds one shared PathFigure from stroked and
 * unstroked line segments. Every step moves along the direction and is clamped at the end point.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;
using BraveRex.OldControls;
using System.Runtime.CompilerServices;
using BraveRex_WPF.EPlan;

namespace BraveRex.OldControls
{
    public partial class DashedLine : Shape
    {
        private  Point startPoint;
		private  Point endPoint;
		/// <summary>
		/// Start point of each whole pattern cycle, beginning with the line's start point.
		/// </summary>
		private  List<Point> points;
		private  PathFigure figure;
		/// <summary>
		/// Unit vector pointing from the start point toward the end point.
		/// </summary>
		private  Vector direction;
		/// <summary>
		/// Number of whole cycles that fit in the line's length.
		/// </summary>
		private  int patternCount;
		private  double thickness;
		private  double length;
		private  double longBarLength;
		private  double shortBarLength;
		private  double gapLength;
        public Point StartPoint
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.startPoint; }
        }
        public Point EndPoint
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.endPoint; }
        }
        public double LongBarLength
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.longBarLength; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.longBarLength = value; }
        }
        public double ShortBarLength
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.shortBarLength; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.shortBarLength = value; }
        }
        public double GapLength
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.gapLength; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.gapLength = value; }
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DashedLine(Point ps, Point pe)
		{
			this.points = new List<Point>();
			this.figure = new PathFigure();
			// Sizes the bars until the real StrokeThickness is read when the geometry is built.
			this.thickness = 1.0;
			InitializeShape(this);
			this.startPoint = ps;
			this.endPoint = pe;
			this.length = this.Distance(this.startPoint, this.endPoint);
			// The direction must be set before the pattern points, because MovePoint steps along
			// it.
			this.ComputeDirection();
			this.ComputeBarLengths();
			this.ComputePatternPoints();
		}
        protected override Geometry DefiningGeometry
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				// The order matters: thickness sets the bar lengths, the bar lengths set the cycle
				// size and points, and the points set the figure.
				this.length = this.Distance(this.startPoint, this.endPoint);
				this.thickness = this.StrokeThickness;
				this.ComputeBarLengths();
				this.ComputePatternPoints();
				this.BuildFigure();
				PathGeometry geometry = new PathGeometry();
				this.figure.IsClosed = false;
				geometry.Figures.Add(this.figure);
				this.Tag = ShapeNames.DesLine;
				return geometry;
			}
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddPattern(Point b)
		{
			// MovePoint clamps each step, so near the end the bars shrink and later steps have
			// zero length.
			Point point = this.MovePoint(this.direction, b, LongBarLength);
			this.figure.Segments.Add(new LineSegment(point, true));
			point = this.MovePoint(this.direction, point, GapLength);
			// An unstroked segment moves the pen without drawing, which forms the gap.
			this.figure.Segments.Add(new LineSegment(point, false));
			point = this.MovePoint(this.direction, point, ShortBarLength);
			this.figure.Segments.Add(new LineSegment(point, true));
			point = this.MovePoint(this.direction, point, GapLength);
			this.figure.Segments.Add(new LineSegment(point, false));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildFigure()
		{
			this.figure.Segments.Clear();
			this.figure.StartPoint = this.points[0];
			// The loop runs through patternCount inclusive, so the last cycle starts at the final
			// pattern point; MovePoint stops at the end point, so that cycle is cut off there.
			for (int i = 0; i <= this.patternCount; i++)
			{
				this.AddPattern(this.points[i]);
			}
			// This unstroked move back to the start draws nothing visible.
			this.figure.Segments.Add(new LineSegment(this.points[0], false));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeBarLengths()
		{
			// Lengths scale with thickness. For thickness 1 they are 15, 3 and 2, giving a 23-unit
			// cycle. Values set through the public properties are replaced here.
			this.longBarLength = this.thickness * 15.0;
			this.gapLength = this.thickness * 3.0;
			this.shortBarLength = this.thickness * 2.0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeDirection()
		{
			double x = this.startPoint.X - this.endPoint.X;
			double y = this.startPoint.Y - this.endPoint.Y;
			this.direction = new Vector();
			this.direction.X = x;
			this.direction.Y = y;
			this.direction.Normalize();
			// Start minus end points backward, so negating the vector makes it point toward the
			// end.
			this.direction.Negate();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputePatternPoints()
		{
			double x = this.longBarLength + this.gapLength + this.shortBarLength + this.gapLength;
			// For a length of 100 and a 23-unit cycle, the remainder is 8 and the count is 4, so
			// the points lie at distances 0, 23, 46, 69 and 92.
			double remainder = this.length % x;
			this.patternCount = (int)((this.length - remainder) / x);
			this.points.Clear();
			this.points.Add(this.startPoint);
			Point point = new Point(this.startPoint.X, this.startPoint.Y);
			for (int i = 1; i <= this.patternCount; i++)
			{
				point = this.MovePoint(this.direction, point, x);
				this.points.Add(point);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Vector Perpendicular(Vector b)
		{
			return new Vector(b.Y * -1.0, b.X);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Point MovePoint(Vector b, Point c, double d)
		{
			// Clamping to the remaining distance stops any point from passing the end point, as
			// long as the point c lies on the line before it.
			d = Math.Min(d, this.Distance(c, this.endPoint));
			Point result = new Point(c.X + b.X * d, c.Y + b.Y * d);
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double Distance(Point b, Point c)
		{
			return Math.Sqrt(Math.Pow(b.X - c.X, 2.0) + Math.Pow(b.Y - c.Y, 2.0));
		}
	}
}
