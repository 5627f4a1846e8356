using System;

namespace EC2.Math
{
	public class LineSeg2d
	{
		private static readonly string SegmentFormat = "{0} - {1}";

		private Point2d startPoint = new Point2d();

		private Point2d endPoint = new Point2d();

		/// <summary>
		/// deltaX and deltaY always hold end minus start. Length, Direction, PointAtParam and
		/// IntersectWith read these rather than endPoint, so every setter updates them together
		/// with the points.
		/// </summary>
		private double deltaX;

		private double deltaY;

		public double Length
		{
			get
			{
				// This is the Euclidean length: for (0,0) to (3,4) it gives 5.
				return System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
			}
		}

		public Vector2d Direction
		{
			get
			{
				return new Vector2d(deltaX, deltaY);
			}
		}

		public LineSeg2d()
		{
		}

		public LineSeg2d(double x1, double y1, double x2, double y2)
		{
			Set(x1, y1, x2, y2);
		}

		public LineSeg2d(Point2d pt1, Point2d pt2)
		{
			Set(pt1, pt2);
		}

		public LineSeg2d(Point2d pt, Vector2d v)
		{
			startPoint.Set(pt);
			// The end is start plus v, and the deltas come straight from v rather than being
			// subtracted back out.
			endPoint = pt + v;
			deltaX = v.X;
			deltaY = v.Y;
		}

		public void Set(double x1, double y1, double x2, double y2)
		{
			startPoint.Set(x1, y1);
			endPoint.Set(x2, y2);
			deltaX = x2 - x1;
			deltaY = y2 - y1;
		}

		public void Set(Point2d pt1, Point2d pt2)
		{
			startPoint.Set(pt1);
			endPoint.Set(pt2);
			deltaX = pt2.X - pt1.X;
			deltaY = pt2.Y - pt1.Y;
		}

		public void CopyFrom(LineSeg2d ls)
		{
			startPoint.Set(ls.startPoint);
			endPoint.Set(ls.endPoint);
			deltaX = ls.deltaX;
			deltaY = ls.deltaY;
		}

		public Point2d StartPoint()
		{
			return new Point2d(startPoint);
		}

		public Point2d EndPoint()
		{
			// The end is rebuilt from start plus delta rather than read from the endPoint field.
			return PointAtParam(1.0);
		}

		public bool Equals(LineSeg2d ls, double tolerance)
		{
			return EndPoint().Equals(ls.EndPoint(), tolerance) && StartPoint().Equals(ls.StartPoint(), tolerance);
		}

		/// <summary>
		/// t=0 gives the start and t=1 the end, and other values extend along the same line: for
		/// (0,0)-(2,4), t=0.5 gives (1,2).
		/// </summary>
		public Point2d PointAtParam(double t)
		{
			return new Point2d(startPoint.X + deltaX * t, startPoint.Y + deltaY * t);
		}

		public Point2d[] GetSamplePoints(int count)
		{
			Point2d[] array = new Point2d[count];
			// The step spreads count points evenly from t=0 to t=1: count 5 gives step 0.25, so t
			// runs 0, 0.25, 0.5, 0.75, 1. Because t is summed, the last value may differ slightly
			// from 1 by rounding.
			double step = 1.0 / (double)(count - 1);
			double param = 0.0;
			for (int i = 0; i < count; i++)
			{
				Point2d pt = PointAtParam(param);
				array[i] = pt;
				param += step;
			}
			return array;
		}

		/// <summary>
		/// The point the given length beyond the end, in the segment's direction.
		/// </summary>
		public Point2d StretchSegmentEnd(double length)
		{
			// The extra length is turned into a parameter: on a segment of length 10, a length of
			// 5 gives t=1.5.
			return PointAtParam(1.0 + length / Length);
		}

		public double ParamOf(Point2d pt)
		{
			return (pt.X - startPoint.X) / deltaX;
		}

		public void Scale(double scale)
		{
			deltaX *= scale;
			deltaY *= scale;
			// The start stays fixed while the direction is scaled, so the end is recomputed from
			// the new deltas.
			endPoint = PointAtParam(1.0);
		}

		public bool IntersectWith(LineSeg2d ln, out Point2d pt, out double t1, out double t2)
		{
			double x1 = startPoint.X;
			double y1 = startPoint.Y;
			double dx1 = deltaX;
			double dy1 = deltaY;
			double x2 = ln.startPoint.X;
			double y2 = ln.startPoint.Y;
			double dx2 = ln.deltaX;
			double dy2 = ln.deltaY;
			double offsetX = x2 - x1;
			double offsetY = y2 - y1;
			pt = new Point2d();
			t1 = 0.0;
			t2 = 0.0;
			// det is the cross product of the two directions. Near zero means the segments are
			// parallel or collinear, and that is reported as no intersection.
			double det = dy1 * dx2 - dx1 * dy2;
			if (!(System.Math.Abs(det) > 1E-08))
			{
				return false;
			}
			double numerator1 = offsetY * dx2 - offsetX * dy2;
			double numerator2 = offsetY * dx1 - offsetX * dy1;
			// Cramer's rule solves start1 + t1*d1 = start2 + t2*d2. For (0,0)-(2,0) against
			// (1,-1)-(1,1), det is -4, both numerators are -2, so t1 = t2 = 0.5 and the point is
			// (1,0).
			t1 = numerator1 / det;
			t2 = numerator2 / det;
			// Both parameters must lie in [0,1], so touching at an endpoint counts. On failure t1
			// and t2 still hold the infinite-line parameters.
			if (!(0.0 <= t1 && t1 <= 1.0 && 0.0 <= t2 && t2 <= 1.0))
			{
				return false;
			}
			pt = PointAtParam(t1);
			return true;
		}

		public bool IsIntersect(Line2d line)
		{
			// The product is non-positive when the two endpoint values of line.Function differ in
			// sign or one is zero. The internal variant below uses strict < and excludes zero.
			return line.Function(startPoint) * line.Function(endPoint) <= 0.0;
		}

		public bool IsInternalIntersect(Line2d line)
		{
			return line.Function(startPoint) * line.Function(endPoint) < 0.0;
		}

		public bool IsInternalIntersect(LineSeg2d seg)
		{
			Line2d thisLine = new Line2d(startPoint, endPoint);
			Line2d otherLine = new Line2d(seg.startPoint, seg.endPoint);
			// Each segment must strictly straddle the other's line.
			return IsInternalIntersect(otherLine) && seg.IsInternalIntersect(thisLine);
		}

		public Point2d LineIntersect(Line2d l)
		{
			Line2d line = new Line2d(startPoint, endPoint);
			return l.LineIntersect(line);
		}

		public void ShiftBy(Vector2d vShift)
		{
			// Translation leaves deltaX and deltaY unchanged.
			startPoint = startPoint + vShift;
			endPoint = endPoint + vShift;
		}

		public bool IsPointOn(Point2d p, bool checkOnLine = true)
		{
			double maxX = System.Math.Max(startPoint.X, endPoint.X);
			double maxY = System.Math.Max(startPoint.Y, endPoint.Y);
			double minX = System.Math.Min(startPoint.X, endPoint.X);
			double minY = System.Math.Min(startPoint.Y, endPoint.Y);
			Line2d line = new Line2d(startPoint, endPoint);
			// This is a bounding-box test. With checkOnLine false, only the box is checked.
			if (!(p.X <= maxX && p.X >= minX && p.Y <= maxY && p.Y >= minY))
			{
				return false;
			}
			if (checkOnLine)
			{
				return line.IsPointOn(p);
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			LineSeg2d a = obj as LineSeg2d;
			if (a == null)
			{
				return false;
			}
			// Unlike the tolerance overload, this compares points exactly. A segment with its ends
			// swapped is not equal.
			return EndPoint().Equals(a.EndPoint()) && StartPoint().Equals(a.StartPoint());
		}

		public override int GetHashCode()
		{
			return StartPoint().GetHashCode() ^ ~EndPoint().GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(SegmentFormat, StartPoint(), EndPoint());
		}
	}
}
