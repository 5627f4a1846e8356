/*
 * A WPF shape that draws a line between two points fixed at construction. Its geometry is rebuilt
 * on every read of DefiningGeometry. When IsGapLine is false it is one straight segment. Otherwise
 * the line is lengthened by RectDimension at both ends and crossed at its midpoint by a
 * perpendicular bar four RectDimension long.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls
{
	public partial class GapLine : System.Windows.Shapes.Shape
	{
		private Point _tStart, _tEnd, _tMid;
		private List<Point> _points;
		private PathFigure _pathFigure;
		private System.Windows.Vector _directionVector, _directionInvertedVector;
		private double _midStartLength;
		private double _rectDimension;
		private bool _isZalvaDorGapLine;

		public double RectDimension { get => _rectDimension; set => _rectDimension = value; }
		public bool IsGapLine { get => _isZalvaDorGapLine; set => _isZalvaDorGapLine = value; }

		public GapLine(Point ps, Point pe)
		{
			_points = new List<Point>();
			_pathFigure = new PathFigure();
			_midStartLength = 1.0;
			InitializeShape(this);

			_tStart = ps;
			_tEnd = pe;

			_tMid = MiddlePoint(ps, pe);

			_rectDimension = 10.0;
			IsGapLine = true;
			// The direction vectors are computed only here, so later geometry builds reuse this
			// direction.
			CalcDirVectors();
		}

		/// <summary>
		/// Recomputing the points on each read lets a changed RectDimension or IsGapLine show on
		/// the next render.
		/// </summary>
		protected override Geometry DefiningGeometry
		{
			get
			{
				PathGeometry lGeometry;
				_midStartLength = StrokeThickness;
				if (!IsGapLine)
					DrawStraightLine();
				else
				{
					CalcPoints();
					DrawLine();
				}
				lGeometry = new PathGeometry();
				lGeometry.Figures.Add(_pathFigure);
				Tag = ShapeNames.GapLine;
				return lGeometry;
			}
		}
		/// <summary>
		/// With start (0,0), end (100,0) and dimension 10 the six points are (-10,0), (40,0),
		/// (50,-20), (50,20), (60,0) and (110,0). When the IsLocked call returns true the previous
		/// points are kept.
		/// </summary>
		private void CalcPoints()
		{
			Point lPnt;
			if (restest.RESTEST.IsLocked(320))
				return;
			_points.Clear();
			lPnt = OffsetPoint(_directionVector, _tStart, -_rectDimension);
			_points.Add(lPnt);
			lPnt = OffsetPoint(_directionVector, _tMid, -_rectDimension);
			_points.Add(lPnt);
			lPnt = OffsetPoint(_directionInvertedVector, _tMid, -_rectDimension * 2);
			_points.Add(lPnt);
			lPnt = OffsetPoint(_directionInvertedVector, _tMid, _rectDimension * 2);
			_points.Add(lPnt);
			lPnt = OffsetPoint(_directionVector, _tMid, _rectDimension);
			_points.Add(lPnt);
			lPnt = OffsetPoint(_directionVector, _tEnd, _rectDimension);
			_points.Add(lPnt);
		}
		/// <summary>
		/// Each point is joined to the next in list order, so CalcPoints must have filled the list
		/// first.
		/// </summary>
		private void DrawLine()
		{
			int lIdx;

			if (restest.RESTEST.IsLocked(324))
				return;
			_pathFigure.Segments.Clear();
			_pathFigure.StartPoint = _points[0];
			_pathFigure.IsClosed = false;

			lIdx = 1;
			while (lIdx < _points.Count)
			{
				_pathFigure.Segments.Add(new LineSegment(_points[lIdx], true));
				lIdx++;
			}
			// Being unstroked, this closing segment returns to the start without drawing.
			_pathFigure.Segments.Add(new LineSegment(_points[0], false));
		}
		private void DrawStraightLine()
		{
			_pathFigure.Segments.Clear();
			_pathFigure.StartPoint = _tStart;
			_pathFigure.IsClosed = false;
			_pathFigure.Segments.Add(new LineSegment(_tEnd, true));
		}
		private void CalcDirVectors()
		{
			_directionVector = _tEnd - _tStart;
			_directionVector.Normalize();

			_directionInvertedVector = PerpendicularVector(_directionVector);
		}

		/// <summary>
		/// Rotates the unit vector a quarter turn, so (1,0) becomes (0,1).
		/// </summary>
		private System.Windows.Vector PerpendicularVector(System.Windows.Vector b)
		{
			return new System.Windows.Vector(b.Y * -1, b.X);
		}
		private Point OffsetPoint(System.Windows.Vector b, Point c, double d)
		{
			Point lRes = new Point(c.X + b.X * d, c.Y + b.Y * d);
			return lRes;
		}
		public Point MiddlePoint(Point pnt1, Point pnt2)
		{
			Point lres;
			lres = new Point();
			lres.X = ((pnt1.X + pnt2.X) / 2);
			lres.Y = ((pnt1.Y + pnt2.Y) / 2);
			return lres;
		}
	}
}
