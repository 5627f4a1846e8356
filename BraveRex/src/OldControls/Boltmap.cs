/*
 * Builds the WPF drawing of a bolt pattern (a single bolt, a rectangular, polar, irregular or
 * perimeter grid) and places it on a Canvas. Callers set geometry and layout through the
 * properties and then call Draw. Draw clears the previous geometry and picks one layout routine by
 * map type. That routine calls the Add helpers for each bolt position: holes and crosses for the
 * front view, side outlines and axis lines for the left and top views. The helpers append shapes
 * to two geometry groups and record each position in PathPoints, and the two Paths share one
 * scale-then-rotate transform group. When IsSensitive is set, mouse enter and leave recolour the
 * bolt path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using BraveRex.Common;


namespace BraveRex.OldControls
{
	/// <summary>
	/// The drawing entry point is Draw(Canvas). Every setter only stores values, except those that
	/// also move the live transforms, so most changes show only after the next Draw.
	/// </summary>
	public class Boltmap : IDraw
	{

		private bool isSensitive;
		private bool isMirrored;
		private double angle;
		/// <summary>
		/// Start angle of the first bolt in a polar map, passed to GetCirclePoints. It is separate
		/// from angle, which only drives the rotate transform.
		/// </summary>
		private double rotAngle;
		private double scaleFactor;
		private double boltDiam;
		private double holeDiam;
		/// <summary>
		/// Shank length used by the side-view outlines and axis lines. It defaults to zero.
		/// </summary>
		private double length;
		private double radius;
		private double strokeThickness;
		/// <summary>
		/// For anchor bolts, the part of the bolt drawn to the right of the bolt point. The
		/// remaining length - effectiveLength is drawn to its left.
		/// </summary>
		private double effectiveLength;
		private int rows;
		private int columns;
		private int boltCount;
		private string name;
		private Point insertionPoint;
		private Point transformOrigin;
		private Point scaleTransOrigin;
		/// <summary>
		/// Rectangular maps read only entry 0 as a uniform pitch. Irregular and square maps treat
		/// each entry as the next gap, so n entries give n + 1 positions.
		/// </summary>
		private EC3Collection<double> columnDist;
		private EC3Collection<double> rowDist;
		private ViewType view;
		private BoltType boltType;
		private BoltmapType type;
		private SolidColorBrush fillColor;
		private SolidColorBrush strokeColor;
		private SolidColorBrush selectedColor;
		/// <summary>
		/// Holds filled outlines (holes, heads, shanks). linePath holds the blue centre crosses and
		/// axis lines.
		/// </summary>
		private Path boltPath;
		private Path linePath;
		private GeometryGroup boltGeometry;
		private GeometryGroup lineGeometry;
		private ScaleTransform scaleTransform;
		private RotateTransform rotateTransform;
		private TransformGroup transformGroup;
		private TransformGroup lineTransformGroup;
		/// <summary>
		/// Every Add helper appends its point, so a front-view position appears twice, once from
		/// AddHole and once from AddCross.
		/// </summary>
		private EC3Collection<Point> pathPoints;

		/// <summary>
		/// Handlers are attached once here, and Draw reuses the same Path objects. InsertionPoint
		/// is set through its property so that both transform centres start at the origin. Radius,
		/// length and boltCount start at zero, and the distance lists start empty, so a rectangular
		/// map needs columnDist and rowDist entries before drawing.
		/// </summary>
		public Boltmap()
		{
			this.pathPoints = new EC3Collection<Point>();
			this.boltPath = new Path();
			this.boltPath.MouseEnter += new MouseEventHandler(this.BoltPath_MouseEnter);
			this.boltPath.MouseLeave += new MouseEventHandler(this.BoltPath_MouseLeave);
			this.boltPath.MouseLeftButtonUp += new MouseButtonEventHandler(this.BoltPath_MouseLeftButtonUp);
			this.linePath = new Path();
			this.boltGeometry = new GeometryGroup();
			this.lineGeometry = new GeometryGroup();
			this.scaleTransform = new ScaleTransform();
			this.rotateTransform = new RotateTransform();
			this.transformGroup = new TransformGroup();
			this.lineTransformGroup = new TransformGroup();
			this.strokeColor = (SolidColorBrush)Brushes.Black;
			this.fillColor = (SolidColorBrush)Brushes.White;
			this.selectedColor = (SolidColorBrush)Brushes.Red;
			this.strokeThickness = 1.0;
			this.effectiveLength = 100.0;
			this.isSensitive = false;
			this.scaleFactor = 1.0;
			this.boltDiam = 10.0;
			this.holeDiam = 10.0;
			this.InsertionPoint = new Point(0.0, 0.0);
			this.isMirrored = false;
			this.angle = 0.0;
			this.rotAngle = 0.0;
			this.columns = 1;
			this.rows = 1;
			this.columnDist = new EC3Collection<double>();
			this.rowDist = new EC3Collection<double>();
			this.view = ViewType.Front;
			this.boltType = BoltType.SimpleBolt;
			this.type = BoltmapType.SingleBolt;
		}

		public void Draw(Canvas c)
		{
			// Everything is cleared first so that repeated Draw calls rebuild the geometry instead
			// of piling onto the old geometry.
			this.boltGeometry.Children.Clear();
			this.lineGeometry.Children.Clear();
			this.transformGroup.Children.Clear();
			this.lineTransformGroup.Children.Clear();
			this.pathPoints.Clear();
			this.boltPath.Data = null;
			this.linePath.Data = null;
			BoltmapType boltmapType = this.type;
			switch (boltmapType)
			{
				case BoltmapType.SingleBolt:
					this.DrawSingleBolt();
					break;
				case BoltmapType.RectangularMap:
					this.DrawRectangularMap();
					break;
				case BoltmapType.PolarMap:
					this.DrawPolarMap();
					break;
				case BoltmapType.IrregularMap:
					this.DrawIrregularMap();
					break;
				case BoltmapType.SquareMap:
					this.DrawSquareMap();
					break;
			}
			this.boltPath.Data = this.boltGeometry;
			this.boltPath.Stroke = this.strokeColor;
			this.boltPath.Fill = this.fillColor;
			// The outline is drawn at double thickness. The mouse-leave handler restores a fixed
			// 2.0, which matches this value only when strokeThickness is 1.
			this.boltPath.StrokeThickness = this.strokeThickness * 2.0;
			this.boltPath.RenderTransform = this.transformGroup;
			// The group is rebuilt each call so that it always holds scale then rotate, in that
			// order: a point is scaled about its centre first and then rotated.
			this.transformGroup.Children.Add(this.scaleTransform);
			this.transformGroup.Children.Add(this.rotateTransform);
			this.linePath.Data = this.lineGeometry;
			this.linePath.Stroke = Brushes.Blue;
			this.linePath.StrokeThickness = this.strokeThickness;
			// Both paths render with the same transformGroup, so crosses and axis lines stay
			// aligned with the outlines.
			this.linePath.RenderTransform = this.transformGroup;
			this.lineTransformGroup.Children.Add(this.scaleTransform);
			this.lineTransformGroup.Children.Add(this.rotateTransform);
			this.boltPath.Tag = ShapeNames.BoltMap;
			this.linePath.Tag = ShapeNames.BoltMap;
			// The same Path instances are reused, so each is added to a canvas only once. Later
			// Draw calls update them in place.
			if (!c.Children.Contains(this.boltPath))
			{
				c.Children.Add(this.boltPath);
			}
			if (!c.Children.Contains(this.linePath))
			{
				c.Children.Add(this.linePath);
			}
		}

		public bool IsSensitive
		{
			get
			{
				return this.isSensitive;
			}
			set
			{
				this.isSensitive = value;
			}
		}
		/// <summary>
		/// Writes straight into the rotate transform, so rotation takes effect without another
		/// Draw.
		/// </summary>
		public double Angle
		{
			get
			{
				return this.angle;
			}
			set
			{
				this.angle = value;
				this.rotateTransform.Angle = value;
			}
		}
		public double RotAngle
		{
			get
			{
				return this.rotAngle;
			}
			set
			{
				this.rotAngle = value;
			}
		}
		public double BoltDiam
		{
			get
			{
				return this.boltDiam;
			}
			set
			{
				this.boltDiam = value;
			}
		}
		public double HoleDiam
		{
			get
			{
				return this.holeDiam;
			}
			set
			{
				this.holeDiam = value;
			}
		}
		public double Length
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}
		public double Radius
		{
			get
			{
				return this.radius;
			}
			set
			{
				this.radius = value;
			}
		}
		/// <summary>
		/// Rescales at once and passes transformOrigin by reference to
		/// DrawCanvasUtils.ModifyTransPoint, so that helper can rewrite the field. The rotate
		/// centre itself is not touched here.
		/// </summary>
		public double ScaleFactor
		{
			get
			{
				return this.scaleFactor;
			}
			set
			{
				this.scaleFactor = value;
				this.scaleTransform.ScaleX = this.scaleFactor;
				this.scaleTransform.ScaleY = this.scaleFactor;
				DrawCanvasUtils.ModifyTransPoint(this.insertionPoint, ref this.transformOrigin, this.scaleFactor);
			}
		}
		public double StrockeThickness
		{
			get
			{
				return this.strokeThickness;
			}
			set
			{
				this.strokeThickness = value;
			}
		}
		public int Rows
		{
			get
			{
				return this.rows;
			}
			set
			{
				this.rows = value;
			}
		}
		public int Columns
		{
			get
			{
				return this.columns;
			}
			set
			{
				this.columns = value;
			}
		}
		public int BoltCount
		{
			get
			{
				return this.boltCount;
			}
			set
			{
				this.boltCount = value;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		/// <summary>
		/// Recentres both the scale and the rotate transform on the new point. TransformOrigin and
		/// ScaleTransOrigin each override one centre, and whichever setter runs last wins.
		/// </summary>
		public Point InsertionPoint
		{
			get
			{
				return this.insertionPoint;
			}
			set
			{
				this.insertionPoint = value;
				this.scaleTransform.CenterX = value.X;
				this.scaleTransform.CenterY = value.Y;
				this.rotateTransform.CenterX = value.X;
				this.rotateTransform.CenterY = value.Y;
			}
		}
		public Point TransformOrigin
		{
			get
			{
				return this.transformOrigin;
			}
			set
			{
				this.transformOrigin = value;
				this.rotateTransform.CenterX = value.X;
				this.rotateTransform.CenterY = value.Y;
			}
		}
		public Point ScaleTransOrigin
		{
			get
			{
				return this.scaleTransOrigin;
			}
			set
			{
				this.scaleTransOrigin = value;
				this.scaleTransform.CenterX = value.X;
				this.scaleTransform.CenterY = value.Y;
			}
		}
		public EC3Collection<double> ColumnDist
		{
			get
			{
				return this.columnDist;
			}
			set
			{
				// The previous collection is emptied before it is replaced, so anyone still
				// holding the old reference sees it cleared.
				this.columnDist.Clear();
				this.columnDist = value;
			}
		}
		public EC3Collection<double> RowDist
		{
			get
			{
				return this.rowDist;
			}
			set
			{
				this.rowDist.Clear();
				this.rowDist = value;
			}
		}
		public Boltmap.ViewType View
		{
			get
			{
				return this.view;
			}
			set
			{
				this.view = value;
			}
		}
		public Boltmap.BoltmapType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		public SolidColorBrush FillColor
		{
			get
			{
				return this.fillColor;
			}
			set
			{
				this.fillColor = value;
			}
		}
		public SolidColorBrush StrokeColor
		{
			get
			{
				return this.strokeColor;
			}
			set
			{
				this.strokeColor = value;
			}
		}
		public SolidColorBrush SelectedColor
		{
			get
			{
				return this.selectedColor;
			}
			set
			{
				this.selectedColor = value;
			}
		}
		public EC3Collection<Point> PathPoints
		{
			get
			{
				return this.pathPoints;
			}
		}
		public Boltmap.BoltType BoltType1
		{
			get
			{
				return this.boltType;
			}
			set
			{
				this.boltType = value;
			}
		}
		public double EffectiveLength
		{
			get
			{
				return this.effectiveLength;
			}
			set
			{
				this.effectiveLength = value;
			}
		}

		private void DrawSingleBolt()
		{
			switch (this.view)
			{
				case ViewType.Front:
					this.AddHole(this.insertionPoint);
					this.AddCross(this.insertionPoint);
					break;
				case ViewType.Left:
				case ViewType.Top:
					this.AddBoltSide(this.insertionPoint);
					this.AddAxisLine(this.insertionPoint);
					break;
			}
		}

		private void DrawRectangularMap()
		{
			// Total span of the grid from the first pitch value. For example, 3 columns at
			// columnDist[0] = 50 give 100, so the start X is insertion.X - 50 and holes sit at
			// -50, 0 and +50.
			double num = (double)(this.columns - 1) * this.columnDist[0];
			double num2 = (double)(this.rows - 1) * this.rowDist[0];
			Point point = default(Point);
			point.X = this.insertionPoint.X - num / 2.0;
			Point point4 = this.InsertionPoint;
			point.Y = point4.Y - num2 / 2.0;
			switch (this.view)
			{
				case ViewType.Front:
				{
					Point point2 = new Point(point.X, point.Y);
					// Holes are laid out row by row: X advances per column, then resets to the
					// start X while Y steps down by one row pitch.
					for (int j = 0; j < this.rows; j++)
					{
						for (int i = 0; i < this.columns; i++)
						{
							this.AddHole(point2);
							this.AddCross(point2);
							point2.X += this.columnDist[0];
						}
						point2.X = point.X;
						point2.Y += this.rowDist[0];
					}
					break;
				}
				case ViewType.Left:
				{
					// The left view shows one bolt profile per row, stacked vertically.
					for (int j = 0; j < this.rows; j++)
					{
						this.AddBoltSide(point);
						this.AddAxisLine(point);
						point.Y += this.rowDist[0];
					}
					break;
				}
				case ViewType.Top:
				{
					// The top view stacks one profile per column along Y, stepped by the column
					// pitch.
					for (int i = 0; i < this.columns; i++)
					{
						this.AddBoltSide(point);
						this.AddAxisLine(point);
						point.Y += this.columnDist[0];
					}
					break;
				}
			}
		}

		private void DrawPolarMap()
		{
			double radius = this.radius;
			double angle = this.rotAngle;
			Point centerPoint = this.insertionPoint;
			int noOfCircles = this.boltCount;
			// Points are computed for every view, but only the front view draws them. Left and top
			// views produce no geometry for a polar map.
			List<Point> circlePoints = new List<Point>(DrawCanvasUtils.GetCirclePoints(radius, angle, centerPoint, noOfCircles));
			if (this.view != ViewType.Front)
			{
				return;
			}
			int counter = 0;
			while (counter < circlePoints.Count)
			{
				this.AddHole(circlePoints[counter]);
				this.AddCross(circlePoints[counter]);
				counter++;
			}
		}

		private void DrawIrregularMap()
		{
			double width = 0.0;
			double height = 0.0;
			int counter, counter2;
			Point startPoint = default(Point);
			Point activePoint;
			for (counter = 0; counter < this.columnDist.Count; counter++)
			{
				width += this.columnDist[counter];
			}
			for (counter2 = 0; counter2 < this.rowDist.Count; counter2++)
			{
				height += this.rowDist[counter2];
			}
			// Side views zero both spans, so their first bolt sits exactly on the insertion point.
			if (this.view == ViewType.Left)
			{
				width = 0.0;
				height = 0.0;
			}
			if (this.view == ViewType.Top)
			{
				height = 0.0;
				width = 0.0;
			}
			startPoint.X = this.insertionPoint.X - width / 2.0;
			Point point = this.InsertionPoint;
			startPoint.Y = point.Y - height / 2.0;
			// Rows and columns are overwritten with the list sizes, so the Rows and Columns
			// properties reflect the lists after a draw.
			this.columns = this.columnDist.Count;
			this.rows = this.rowDist.Count;
			switch (this.view)
			{
				case ViewType.Left:
					this.AddBoltSide(startPoint);
					this.AddAxisLine(startPoint);
					for (counter2 = 0; counter2 < this.rows; counter2++)
					{
						startPoint.Y += this.rowDist[counter2];
						this.AddBoltSide(startPoint);
						this.AddAxisLine(startPoint);
					}
					break;
				case ViewType.Front:
					// Draws a full grid of (columns + 1) × (rows + 1) holes. For example,
					// columnDist {40, 60} and rowDist {30} centre the grid at X offsets -50, -10
					// and +50 and Y offsets -15 and +15, giving 6 holes.
					activePoint = new Point(startPoint.X, startPoint.Y);
					this.AddHole(activePoint);
					this.AddCross(activePoint);
					for (counter = 0; counter < this.columns; counter++)
					{
						activePoint.X += this.columnDist[counter];
						this.AddHole(activePoint);
						this.AddCross(activePoint);
					}
					activePoint.X = startPoint.X;
					for (counter2 = 0; counter2 < this.rows; counter2++)
					{
						activePoint.Y += this.rowDist[counter2];
						this.AddHole(activePoint);
						this.AddCross(activePoint);
						for (counter = 0; counter < this.columns; counter++)
						{
							activePoint.X += this.columnDist[counter];
							this.AddHole(activePoint);
							this.AddCross(activePoint);
						}
						activePoint.X = startPoint.X;
					}
					break;
				case ViewType.Top:
					this.AddBoltSide(startPoint);
					this.AddAxisLine(startPoint);
					// The top view places columns + 1 profiles down the Y axis, one per column
					// gap.
					for (counter = 0; counter < this.columns; counter++)
					{
						startPoint.Y += this.columnDist[counter];
						this.AddBoltSide(startPoint);
						this.AddAxisLine(startPoint);
					}
					break;
			}
		}

		private void DrawSquareMap()
		{
			this.columns = this.columnDist.Count;
			this.rows = this.rowDist.Count;
			double num = 0.0;
			double num2 = 0.0;
			for (int i = 0; i < this.columnDist.Count; i++)
			{
				num += this.columnDist[i];
			}
			for (int i = 0; i < this.rowDist.Count; i++)
			{
				num2 += this.rowDist[i];
			}
			if (this.view == ViewType.Left)
			{
				num = 0.0;
				num2 = 0.0;
			}
			// Unlike the irregular map, the top view zeroes only the width. Its stack therefore
			// starts half the summed row distances above the insertion point, even though it steps
			// by column gaps.
			if (this.view == ViewType.Top)
			{
				num = 0.0;
			}
			Point point = default(Point);
			point.X = this.insertionPoint.X - num / 2.0;
			Point point2 = this.InsertionPoint;
			point.Y = point2.Y - num2 / 2.0;
			switch (this.view)
			{
				case ViewType.Front:
				{
					Point point3 = new Point(point.X, point.Y);
					// Only the perimeter is drawn: the first row is full, middle rows get just
					// their left and right holes, and the last row is full. For example, 2 column
					// gaps and 2 row gaps give 8 holes instead of 9.
					this.AddHole(point3);
					this.AddCross(point3);
					for (int i = 0; i < this.columns; i++)
					{
						point3.X += this.columnDist[i];
						this.AddHole(point3);
						this.AddCross(point3);
					}
					point3.X = point.X;
					for (int j = 0; j < this.rows; j++)
					{
						point3.Y += this.rowDist[j];
						this.AddHole(point3);
						this.AddCross(point3);
						for (int i = 0; i < this.columns; i++)
						{
							point3.X += this.columnDist[i];
							// Inside a row, a hole is placed only at the last column, or anywhere
							// on the final row.
							if (i >= this.columns - 1 || j == this.rows - 1)
							{
								this.AddHole(point3);
								this.AddCross(point3);
							}
						}
						point3.X = point.X;
					}
					break;
				}
				case ViewType.Left:
				{
					this.AddBoltSide(point);
					this.AddAxisLine(point);
					for (int j = 0; j < this.rows; j++)
					{
						this.isMirrored = false;
						point.Y += this.rowDist[j];
						this.AddBoltSide(point);
						this.AddAxisLine(point);
					}
					break;
				}
				case ViewType.Top:
				{
					this.AddBoltSide(point);
					this.AddAxisLine(point);
					for (int i = 0; i < this.columns; i++)
					{
						point.Y += this.columnDist[i];
						this.AddBoltSide(point);
						this.AddAxisLine(point);
					}
					break;
				}
			}
		}

		private void AddHole(Point b)
		{
			// The hole circle uses holeDiam, while the cross and side outlines use boltDiam.
			EllipseGeometry geometry = new EllipseGeometry(b, this.holeDiam / 2.0, this.holeDiam / 2.0);
			this.boltGeometry.Children.Add(geometry);
			this.pathPoints.Add(b);
		}

		private void AddBoltSide(Point b)
		{
			// Anchor bolts get an 11-wide plate left of the point, boltDiam + 10 tall, and a
			// three-sided shank outline. Its offset reduces to effectiveLength, so with length
			// 120, effectiveLength 100 and boltDiam 20, the outline runs from X + 100 back to X -
			// 20, then up 20, then right to X + 100.
			if (this.boltType != BoltType.SimpleBolt)
			{
				double num = this.length - this.effectiveLength;
				double num2 = this.length;
				double offset = num2 - num;
				Rect rectangle = new Rect(new Point(b.X - 11.0, b.Y - this.boltDiam / 2.0 - 5.0), new Size(11.0, this.boltDiam + 10.0));
				RectangleGeometry geometry = new RectangleGeometry(rectangle, 0.0, 0.0);
				this.boltGeometry.Children.Add(geometry);
				Point toBePoint = new Point(b.X, b.Y);
				toBePoint.X += offset;
				toBePoint.Y += this.boltDiam / 2.0;
				Point fromPoint = new Point(toBePoint.X, toBePoint.Y);
				fromPoint.X -= num2;
				this.boltGeometry.Children.Add(new LineGeometry(new Point(toBePoint.X, toBePoint.Y), new Point(fromPoint.X, fromPoint.Y)));
				toBePoint = new Point(fromPoint.X, fromPoint.Y);
				toBePoint.Y -= this.boltDiam;
				this.boltGeometry.Children.Add(new LineGeometry(new Point(fromPoint.X, fromPoint.Y), new Point(toBePoint.X, toBePoint.Y)));
				fromPoint = new Point(toBePoint.X, toBePoint.Y);
				fromPoint.X += num2;
				this.boltGeometry.Children.Add(new LineGeometry(new Point(toBePoint.X, toBePoint.Y), new Point(fromPoint.X, fromPoint.Y)));
			}
			else
			{
				// A simple bolt is a shank rectangle from X - 11 spanning length + 29, so length
				// 50 ends at X + 68. It has an 11-wide head on the left and an 11-wide block
				// starting at X + length, both 10 taller than the shank.
				Rect rectangle3 = new Rect(new Point(b.X - 11.0, b.Y - this.boltDiam / 2.0), new Size(11.0 + this.length + 11.0 + 7.0, this.boltDiam));
				RectangleGeometry geometry3 = new RectangleGeometry(rectangle3, 0.0, 0.0);
				Rect rectangle = new Rect(new Point(b.X - 11.0, b.Y - this.boltDiam / 2.0 - 5.0), new Size(11.0, this.boltDiam + 10.0));
				RectangleGeometry geometry = new RectangleGeometry(rectangle, 0.0, 0.0);
				Rect rectangle2 = new Rect(new Point(b.X + this.length, b.Y - this.boltDiam / 2.0 - 5.0), new Size(11.0, this.boltDiam + 5.0 + 5.0));
				RectangleGeometry geometry2 = new RectangleGeometry(rectangle2, 0.0, 0.0);
				this.boltGeometry.Children.Add(geometry3);
				this.boltGeometry.Children.Add(geometry);
				this.boltGeometry.Children.Add(geometry2);
			}
			this.pathPoints.Add(b);
		}

		private void AddCross(Point b)
		{
			// Each arm reaches boltDiam / 2 + 5 from the centre, so boltDiam 10 gives a cross 20
			// wide and 20 tall.
			Point point = new Point(b.X, b.Y - (this.boltDiam / 2.0 + 5.0));
			Point point2 = new Point(b.X, b.Y + (this.boltDiam / 2.0 + 5.0));
			LineGeometry verticalLine = new LineGeometry(point, point2);
			Point point3 = new Point(b.X - (this.boltDiam / 2.0 + 5.0), b.Y);
			Point point4 = new Point(b.X + (this.boltDiam / 2.0 + 5.0), b.Y);
			LineGeometry horizontalLine = new LineGeometry(point3, point4);
			this.lineGeometry.Children.Add(verticalLine);
			this.lineGeometry.Children.Add(horizontalLine);
			this.pathPoints.Add(b);
		}

		private void AddAxisLine(Point b)
		{
			Point point;
			Point point2;
			// For anchor bolts the axis runs exactly along the outline, from X - (length -
			// effectiveLength) to X + effectiveLength.
			if (this.boltType != BoltType.SimpleBolt)
			{
				double num = this.length - this.effectiveLength;
				point = new Point(b.X - num, b.Y);
				point2 = new Point(b.X + this.effectiveLength, b.Y);
			}
			else
			{
				// For simple bolts the axis extends 5 beyond the shank at both ends: the shank
				// spans X - 11 to X + length + 18.
				point = new Point(b.X - 11.0 - 5.0, b.Y);
				point2 = new Point(b.X + this.length + 11.0 + 7.0 + 5.0, b.Y);
			}
			LineGeometry geometry = new LineGeometry(point, point2);
			this.lineGeometry.Children.Add(geometry);
			this.pathPoints.Add(b);
		}

		/// <summary>
		/// Only the bolt outline is highlighted, with selectedColor and a 5-wide stroke. The line
		/// path keeps its blue stroke.
		/// </summary>
		private void BoltPath_MouseEnter(object b, MouseEventArgs c)
		{
			if (this.IsSensitive)
			{
				this.boltPath.Stroke = this.selectedColor;
				this.boltPath.Fill = this.selectedColor;
				this.boltPath.StrokeThickness = 5.0;
			}
		}

		private void BoltPath_MouseLeave(object b, MouseEventArgs c)
		{
			// Restores the configured colours. The thickness is reset to a fixed 2.0, not
			// recomputed from strokeThickness.
			if (this.IsSensitive)
			{
				this.boltPath.Stroke = this.strokeColor;
				this.boltPath.Fill = this.fillColor;
				this.boltPath.StrokeThickness = 2.0;
			}
		}

		private void BoltPath_MouseLeftButtonUp(object b, MouseEventArgs c)
		{
		}

		/// <summary>
		/// A simple bolt is drawn with head, shank and end block. An anchor bolt is drawn as a
		/// plate and an open shank outline split by effectiveLength.
		/// </summary>
		public enum BoltType
		{
			SimpleBolt,
			AnchorBolt
		}

		/// <summary>
		/// Selects which layout routine Draw runs. A value outside these five draws nothing but
		/// still assigns the empty geometry.
		/// </summary>
		public enum BoltmapType
		{
			SingleBolt,
			RectangularMap,
			PolarMap,
			IrregularMap,
			SquareMap
		}

		/// <summary>
		/// Front draws holes with crosses. Left and top draw side profiles with axis lines, stacked
		/// along Y.
		/// </summary>
		public enum ViewType
		{
			Front,
			Left,
			Top
		}
	}
}
