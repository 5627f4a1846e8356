/*
 * Builds and redraws one annotation mark on a WPF Canvas. The mark can be a weld flag, an angle
 * arc, a leader with text, a section cut with two arrows and labels, or a label over a short line.
 * Each constructor fixes the mark kind from its parameter shape, and mouse handlers are attached
 * once. Draw clears the reused geometry groups and transform groups, builds geometry for the
 * current MType, positions the text, and adds the shapes to the canvas only if they are not
 * already there. Properties for rotation, scale and text size write straight into the shared
 * transforms and font size, while stroke settings wait for the next Draw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using BraveRex.Common.Helpers;

namespace BraveRex.OldControls
{
	/// <summary>
	/// Owns one mark path, one thick section path and two text blocks, which stay the same
	/// instances across Draw calls, so a mark can be redrawn in place.
	/// </summary>
	public class Marks : IDraw
	{
		/// <summary>
		/// ArrowLength and ArrowWidth are the head depth and half-width used by DrawArrow; the weld
		/// flag also uses ArrowLength for its two short legs.
		/// </summary>
		private const double ArrowLength = 10.0;
		private const double ArrowWidth = 5.0;
		private bool isSensitive = true;
		private bool sectionVertical;
		private bool weldOtherSide;
		private double rotationAngle = 0.0;
		private double scaleFactor = 1.0;
		private double textSize = 12.0;
		private double textScale = 1.0;
		private double strokeThickness = 1.0;
		/// <summary>
		/// Length of each section arm, and of each arrow shaft drawn from its end.
		/// </summary>
		private double markLength = 40.0;
		private string markText;
		private Point point1;
		private Point point2;
		private Point point3;
		private Point transformOrigin;
		private Point textTransformOrigin;
		private Point scaleTransOrigin;
		private Point textScaleTransOrigin;
		/// <summary>
		/// Reused list of computed points, cleared and refilled by CalcWeldPoints and
		/// CalcDescriptionPoints; the draw methods read it by fixed index.
		/// </summary>
		private EC3Collection<Point> points = new EC3Collection<Point>();
		private SolidColorBrush strokeColor = Brushes.Black;
		private SolidColorBrush selectedColor = Brushes.Red;
		private Path markPath = new Path();
		private Path sectionPath = new Path();
		private GeometryGroup markGeom = new GeometryGroup();
		private GeometryGroup sectionGeom = new GeometryGroup();
		private TextBlock textBlock = new TextBlock();
		private TextBlock secondTextBlock = new TextBlock();
		private Control textBoxControl;
		private ScaleTransform scaleTransform = new ScaleTransform();
		private RotateTransform rotateTransform = new RotateTransform();
		private TransformGroup transformGroup = new TransformGroup();
		private ScaleTransform textScaleTransform = new ScaleTransform();
		private RotateTransform textRotateTransform = new RotateTransform();
		private TransformGroup textTransformGroup = new TransformGroup();
		private MType markType;
		private Position textPosition;
		/// <summary>
		/// Sign factors of +1 or -1 set by the Calc methods; a value of 1 means the target point
		/// lies left of (X) or above (Y) the reference point.
		/// </summary>
		private int directionY = -1;
		private int directionX = -1;

		/// <summary>
		/// No constructor selects Weld, so a weld mark needs MarkType to be set and P3 to be given
		/// before Draw.
		/// </summary>
		public enum MType
		{
			Angle  = 0,
			Weld   = 1,
			Description = 2,
			Section = 3,
			SectionDesc = 4
		}
		/// <summary>
		/// For Section marks this gives the side the arrows and labels face; for Angle marks it
		/// places the text.
		/// </summary>
		public enum Position
		{
			Left = 0,
			CenterUp = 1,
			CenterDown = 2,
			Right = 3
		}

		/// <summary>
		/// The one-point form makes a SectionDesc mark.
		/// </summary>
		public Marks(Point p1, string text)
		{
			point1 = p1;
			markText = text;
			textBlock.Text = markText;
			textBlock.FontSize = textSize;
			markType = MType.SectionDesc;
			markPath.MouseEnter += new MouseEventHandler(OnMouseEnter);
			markPath.MouseLeave += new MouseEventHandler(OnMouseLeave);
			markPath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
			textBlock.MouseEnter += new MouseEventHandler(OnMouseEnter);
			textBlock.MouseLeave += new MouseEventHandler(OnMouseLeave);
			textBlock.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
		}
		/// <summary>
		/// The two-point form without a Position makes a Description (leader) mark from point p1 to
		/// the text shelf at p2.
		/// </summary>
		public Marks(Point p1, Point p2, string text)
		{
			point1 = p1;
			point2 = p2;
			markText = text;
			textBlock.Text = markText;
			textBlock.FontSize = textSize;
			markType = MType.Description;
			markPath.MouseEnter += new MouseEventHandler(OnMouseEnter);
			markPath.MouseLeave += new MouseEventHandler(OnMouseLeave);
			markPath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
			textBlock.MouseEnter += new MouseEventHandler(OnMouseEnter);
			textBlock.MouseLeave += new MouseEventHandler(OnMouseLeave);
			textBlock.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
		}
		/// <summary>
		/// The text comes before the Position here, which distinguishes this Section constructor
		/// from the Angle one.
		/// </summary>
		public Marks(Point p1, Point p2, string text, Position viewSide)
		{
			point1 = p1;
			point2 = p2;
			markText = text;
			textBlock.Text = markText;
			textBlock.FontSize = textSize;
			markType = MType.Section;
			textPosition = viewSide;
			markPath.MouseEnter += new MouseEventHandler(OnMouseEnter);
			markPath.MouseLeave += new MouseEventHandler(OnMouseLeave);
			markPath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
			textBlock.MouseEnter += new MouseEventHandler(OnMouseEnter);
			textBlock.MouseLeave += new MouseEventHandler(OnMouseLeave);
			textBlock.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
			// This orientation is only provisional, because DrawSection recomputes sectionVertical
			// from whether the two points share an X.
			switch (viewSide)
			{
				case Position.CenterUp:
				case Position.CenterDown:
					sectionVertical = false;
					break;
				default:
					sectionVertical = true;
					break;
			}
		}
		/// <summary>
		/// The Position comes before the text here, which makes an Angle mark; point3 starts at the
		/// origin.
		/// </summary>
		public Marks(Point p1, Point p2, Position textPosition, string text)
		{
			point1 = p1;
			point2 = p2;
			point3 = new Point(0, 0);
			markText = text;
			textBlock.Text = markText;
			textBlock.FontSize = textSize;
			markType = MType.Angle;
			this.textPosition = textPosition;
			markPath.MouseEnter += new MouseEventHandler(OnMouseEnter);
			markPath.MouseLeave += new MouseEventHandler(OnMouseLeave);
			markPath.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
			textBlock.MouseEnter += new MouseEventHandler(OnMouseEnter);
			textBlock.MouseLeave += new MouseEventHandler(OnMouseLeave);
			textBlock.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
		}
		/// <summary>
		/// Each call rebuilds everything from the current fields, so it can be called again after
		/// any property change.
		/// </summary>
		public void Draw(Canvas c)
		{
			// Clearing first stops repeated Draw calls from piling up old lines and duplicate
			// transforms in the reused groups.
			markGeom.Children.Clear();
			sectionGeom.Children.Clear();
			transformGroup.Children.Clear();
			textTransformGroup.Children.Clear();
			markPath.Data = null;
			sectionPath.Data = null;
			markPath.Stroke = strokeColor;
			markPath.StrokeThickness = strokeThickness;
			// In a TransformGroup the children apply in order, so the mark is rotated about its
			// centre first and then scaled.
			transformGroup.Children.Add(rotateTransform);
			transformGroup.Children.Add(scaleTransform);
			textTransformGroup.Children.Add(textRotateTransform);
			textTransformGroup.Children.Add(textScaleTransform);
			// The Tag values mark each shape's role so that code looking at canvas children can
			// tell marks, texts and section lines apart.
			switch (markType)
			{
				case MType.Weld:
					DrawWeld(c);
					markPath.Tag = ShapeNames.WeldMark;
					textBlock.Tag = ShapeNames.WeldText;
					break;
				case MType.Angle:
					DrawAngle();
					markPath.Tag = ShapeNames.Dimmension;
					textBlock.Tag = ShapeNames.DimText;
					break;
				case MType.Description:
					DrawDescription(c);
					markPath.Tag = ShapeNames.WeldMark;
					textBlock.Tag = ShapeNames.WeldText;
					break;
				case MType.Section:
					DrawSection(c);
					markPath.Tag = ShapeNames.WeldMark;
					textBlock.Tag = ShapeNames.SecText;
					sectionPath.Tag = ShapeNames.SecLine;
					secondTextBlock.Tag = ShapeNames.SecText;
					sectionPath.Data = sectionGeom;
					sectionPath.Stroke = strokeColor;
					sectionPath.StrokeThickness = strokeThickness * 3;
					sectionPath.RenderTransform = transformGroup;
					// Section and SectionDesc marks turn hover highlighting and click focus off
					// from the first Draw on, since every mouse handler returns early once this
					// flag is false.
					isSensitive = false;
					// The Contains checks keep a redraw from adding the same element twice, which
					// WPF rejects for an element that already has a parent.
					if (!c.Children.Contains(sectionPath)) c.Children.Add(sectionPath);
					if (!c.Children.Contains(secondTextBlock)) c.Children.Add(secondTextBlock);
					break;
				case MType.SectionDesc:
					DrawSectionDesc(c);
					markPath.Tag = ShapeNames.SecLine;
					textBlock.Tag = ShapeNames.SecText;
					isSensitive = false;
					break;
			}
			markPath.Data = markGeom;
			markPath.RenderTransform = transformGroup;
			// The text turns and scales about the text origins, which are in its own coordinates.
			textRotateTransform.CenterX = textTransformOrigin.X;
			textRotateTransform.CenterY = textTransformOrigin.Y;
			textScaleTransform.CenterX = textScaleTransOrigin.X;
			textScaleTransform.CenterY = textScaleTransOrigin.Y;
			textBlock.RenderTransform = textTransformGroup;
			// These elements are added last, so on the first Draw they sit above the section path
			// and the second label in z-order.
			if (!c.Children.Contains(markPath)) c.Children.Add(markPath);
			if (!c.Children.Contains(textBlock)) c.Children.Add(textBlock);
		}
		/// <summary>
		/// When false, the mouse handlers do nothing.
		/// </summary>
		public bool IsSensitive
		{
			get
			{
				return isSensitive;
			}
			set
			{
				isSensitive = value;
			}
		}
		/// <summary>
		/// Applies immediately to both the mark and the text rotation, with no redraw needed.
		/// </summary>
		public double RotationAngle
		{
			get
			{
				return rotationAngle;
			}
			set
			{
				rotationAngle = value;
				rotateTransform.Angle = value;
				textRotateTransform.Angle = value;
			}
		}
		/// <summary>
		/// Sets uniform scale on both mark and text at once, then passes transformOrigin by
		/// reference to DrawCanvasUtils.ModifyTransPoint.
		/// </summary>
		public double ScaleFactor
		{
			get
			{
				return scaleFactor;
			}
			set
			{
				scaleFactor = value;
				scaleTransform.ScaleX = value;
				scaleTransform.ScaleY = value;
				textScaleTransform.ScaleX = value;
				textScaleTransform.ScaleY = value;
				// This writes the field directly, so rotateTransform's centre keeps its earlier
				// value until TransformOrigin is assigned again.
				DrawCanvasUtils.ModifyTransPoint(point1, ref transformOrigin, scaleFactor);
			}
		}
		/// <summary>
		/// The font size is the base size times TextScale, for example 12 × 1.5 gives 18.
		/// </summary>
		public double TextSize
		{
			get
			{
				return textSize;
			}
			set
			{
				textSize = value;
				textBlock.FontSize = value * textScale;
			}
		}
		/// <summary>
		/// The value is only stored, and takes effect at the next Draw.
		/// </summary>
		public double StrockeThickness
		{
			get
			{
				return strokeThickness;
			}
			set
			{
				strokeThickness = value;
			}
		}
		/// <summary>
		/// Updates the visible text at once; measured positions that depend on text width refresh
		/// only at the next Draw.
		/// </summary>
		public string Text
		{
			get
			{
				return markText;
			}
			set
			{
				markText = value;
				textBlock.Text = value;
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
			}
		}
		public Point P1
		{
			get
			{
				return point1;
			}
			set
			{
				point1 = value;
			}
		}
		public Point P2
		{
			get
			{
				return point2;
			}
			set
			{
				point2 = value;
			}
		}
		public Point P3
		{
			get
			{
				return point3;
			}
			set
			{
				point3 = value;
			}
		}
		/// <summary>
		/// Sets the mark's rotation centre in canvas coordinates; Draw routines convert it into the
		/// text's own coordinates.
		/// </summary>
		public Point TransformOrigin
		{
			get
			{
				return transformOrigin;
			}
			set
			{
				// Only the mark's rotation centre moves here. The text's rotation centre is set at
				// the next Draw.
				transformOrigin = value;
				rotateTransform.CenterX = value.X;
				rotateTransform.CenterY = value.Y;
			}
		}
		/// <summary>
		/// Draw overwrites this value for Weld, Description and Section marks, because it
		/// recomputes the text origin from TransformOrigin.
		/// </summary>
		public Point TextTransformOrigin
		{
			get
			{
				return textTransformOrigin;
			}
			set
			{
				textTransformOrigin = value;
			}
		}
		/// <summary>
		/// Sets the mark's scale centre immediately, while the text's scale centre is derived from
		/// it during Draw.
		/// </summary>
		public Point ScaleTransOrigin
		{
			get
			{
				return scaleTransOrigin;
			}
			set
			{
				scaleTransOrigin = value;
				scaleTransform.CenterX = value.X;
				scaleTransform.CenterY = value.Y;
			}
		}
		/// <summary>
		/// Used by Draw and by OnMouseLeave to restore the stroke after a hover.
		/// </summary>
		public SolidColorBrush StrokeColor
		{
			get
			{
				return strokeColor;
			}
			set
			{
				strokeColor = value;
			}
		}
		public SolidColorBrush SelectedColor
		{
			get
			{
				return selectedColor;
			}
			set
			{
				selectedColor = value;
			}
		}
		/// <summary>
		/// The mouse handlers were attached to the instance created by the constructor, so a
		/// replacement path or text block set here has none.
		/// </summary>
		public Path MarkPath
		{
			get
			{
				return markPath;
			}
			protected set
			{
				markPath = value;
			}
		}
		public GeometryGroup MarkGeom
		{
			get
			{
				return markGeom;
			}
			protected set
			{
				markGeom = value;
			}
		}
		public TextBlock TextBlock
		{
			get
			{
				return textBlock;
			}
			protected set
			{
				textBlock = value;
			}
		}
		public Control TextBoxControl
		{
			get
			{
				return textBoxControl;
			}
			set
			{
				textBoxControl = value;
			}
		}
		/// <summary>
		/// Changing the kind only takes effect at the next Draw, which picks the drawing routine
		/// from this value.
		/// </summary>
		public MType MarkType
		{
			get
			{
				return markType;
			}
			set
			{
				markType = value;
			}
		}
		public Position TextPosition
		{
			get
			{
				return textPosition;
			}
			set
			{
				textPosition = value;
			}
		}
		/// <summary>
		/// Keeps the font size equal to TextSize × TextScale, the same product the draw routines
		/// use.
		/// </summary>
		public double TextScale
		{
			get
			{
				return textScale;
			}
			set
			{
				textScale = value;
				TextBlock scaledText = textBlock;
				scaledText.FontSize = textSize * value;
			}
		}
		/// <summary>
		/// Draws a weld flag: a leader from the far point to point3, a flag beside point3, and text
		/// whose bottom-right corner sits at points[8].
		/// </summary>
		private void DrawWeld(Canvas canvas)
		{
			CalcWeldPoints();
			// The leader runs from points[0], the end nearer point3, to point3 itself.
			markGeom.Children.Add(new LineGeometry(points[0], points[2]));
			if (weldOtherSide)
			{
				markGeom.Children.Add(new LineGeometry(points[2], points[4]));
				markGeom.Children.Add(new LineGeometry(points[5], points[6]));
			}
			else
			{
				markGeom.Children.Add(new LineGeometry(points[1], points[3]));
				markGeom.Children.Add(new LineGeometry(points[3], points[2]));
			}
			markGeom.Children.Add(new LineGeometry(points[6], points[7]));
			markPath.Data = markGeom;
			// Bottom and Right are measured from the far canvas edges, so a point is turned into
			// distances using canvas.Height and canvas.Width.
			Canvas.SetBottom(textBlock, canvas.Height - points[8].Y);
			Canvas.SetRight(textBlock, canvas.Width - points[8].X);
			textBlock.Padding = new Thickness(5);
			textBlock.Text = markText;
			textBlock.FontSize = textSize * textScale;
			textBlock.Foreground = Brushes.Black;
			// The text's render transform works in its own coordinates, so the mark's canvas
			// origins are shifted by the text's top-left corner. For example, an origin of
			// (120,100) and a corner of (85,80) give a text origin of (35,20).
			Point textCorner = GetTextCorner(canvas);
			textScaleTransOrigin.X = scaleTransOrigin.X - textCorner.X;
			textScaleTransOrigin.Y = scaleTransOrigin.Y - textCorner.Y;
			textTransformOrigin.X = transformOrigin.X - textCorner.X;
			textTransformOrigin.Y = transformOrigin.Y - textCorner.Y;
		}
		/// <summary>
		/// Draws an elliptical arc from point2 to point1 whose X radius is twice the point
		/// distance, rotated 90°, as the small clockwise arc.
		/// </summary>
		private void DrawAngle()
		{
			double radius = Distance(point1, point2);
			PathFigure figure = new PathFigure();
			PathGeometry geometry = new PathGeometry();
			// With the points 100 apart, the arc size is (200,100).
			ArcSegment arc = new ArcSegment(point1, new Size(radius * 2, radius), 90, false, SweepDirection.Clockwise, true);
			figure.StartPoint = point2;
			figure.Segments.Add(arc);
			geometry.Figures.Add(figure);
			markGeom.Children.Add(geometry);
			Point insertPoint = GetTextInsertPoint();
			// The angle text is placed by Margin rather than by Canvas offsets, and its text
			// origins are not recomputed.
			textBlock.Margin = new Thickness(insertPoint.X, insertPoint.Y, 0, 0);
			textBlock.Text = markText;
			textBlock.FontSize = textSize * textScale;
			textBlock.Foreground = Brushes.Black;
		}
		/// <summary>
		/// Draws a leader from point1 to point2 and then a horizontal shelf as long as the text,
		/// with the text resting on the shelf.
		/// </summary>
		private void DrawDescription(Canvas canvas)
		{
			// CalcDescriptionPoints measures the text block as it currently stands, before its
			// text and font are reset below.
			CalcDescriptionPoints();
			markGeom.Children.Add(new LineGeometry(points[0], points[1]));
			markGeom.Children.Add(new LineGeometry(points[1], points[2]));
			markPath.Data = markGeom;
			Canvas.SetBottom(textBlock, canvas.Height - points[1].Y);
			// When the leader heads left (directionX is 1), the text's right edge is pinned at
			// point2, so it sits over the shelf on the left. Otherwise its left edge is pinned
			// there.
			if (directionX == 1)
			{
				Canvas.SetRight(textBlock, canvas.Width - points[1].X);
			}
			else
			{
				Canvas.SetLeft(textBlock, points[1].X);
			}
			textBlock.Text = markText;
			textBlock.Padding = new Thickness(5);
			textBlock.FontSize = textSize * textScale;
			textBlock.Foreground = Brushes.Black;
			Point textCorner = GetTextCorner(canvas);
			textScaleTransOrigin.X = scaleTransOrigin.X - textCorner.X;
			textScaleTransOrigin.Y = scaleTransOrigin.Y - textCorner.Y;
			textTransformOrigin.X = transformOrigin.X - textCorner.X;
			textTransformOrigin.Y = transformOrigin.Y - textCorner.Y;
		}
		/// <summary>
		/// Draws a section cut: a thick arm and an arrow at each end point, plus a label near each
		/// end.
		/// </summary>
		private void DrawSection(Canvas canvas)
		{
			// Points with different X values give a horizontal cut, and equal X values give a
			// vertical one. The first label starts 35 units before point1 and the second ends 35
			// units past point2.
			if (point1.X != point2.X)
			{
				sectionVertical = false;
				DrawSectionArrow(point1, 1);
				DrawSectionArrow(point2, -1);
				// For example, point1 at X = 100 puts the first label's left edge at 65.
				Canvas.SetLeft(textBlock, point1.X - (markLength - 5));
				Canvas.SetRight(secondTextBlock, canvas.Width - (point2.X + markLength - 5));
				if (TextPosition == Position.CenterUp)
				{
					Canvas.SetBottom(textBlock, canvas.Height - point1.Y);
					Canvas.SetBottom(secondTextBlock, canvas.Height - point2.Y);
				}
				else
				{
					Canvas.SetTop(textBlock, point1.Y);
					Canvas.SetTop(secondTextBlock, point2.Y);
				}
			}
			else
			{
				sectionVertical = true;
				DrawSectionArrow(point1, 1);
				DrawSectionArrow(point2, -1);
				Canvas.SetTop(textBlock, point1.Y - (markLength - 5));
				Canvas.SetBottom(secondTextBlock, canvas.Height - (point2.Y + markLength - 5));
				if (TextPosition == Position.Right)
				{
					Canvas.SetLeft(textBlock, point1.X);
					Canvas.SetLeft(secondTextBlock, point2.X);
				}
				else
				{
					Canvas.SetRight(textBlock, canvas.Width - point1.X);
					Canvas.SetRight(secondTextBlock, canvas.Width - point2.X);
				}
			}
			textBlock.Text = markText;
			textBlock.Padding = new Thickness(3);
			textBlock.FontSize = textSize * textScale;
			textBlock.Foreground = Brushes.Black;
			secondTextBlock.Text = markText;
			secondTextBlock.Padding = new Thickness(3);
			secondTextBlock.FontSize = textSize * textScale;
			secondTextBlock.Foreground = Brushes.Black;
			Point textCorner = GetTextCorner(canvas);
			textScaleTransOrigin.X = scaleTransOrigin.X - textCorner.X;
			textScaleTransOrigin.Y = scaleTransOrigin.Y - textCorner.Y;
			textTransformOrigin.X = transformOrigin.X - textCorner.X;
			textTransformOrigin.Y = transformOrigin.Y - textCorner.Y;
		}
		private void DrawSectionDesc(Canvas canvas)
		{
			double textWidth = 0;
			double textHeight = 0;
			DrawCanvasUtils.GetTextBlockSize(textBlock, ref textWidth, ref textHeight);
			// The text origins are not recomputed here, so they keep whatever values they last
			// had.
			Point start = new Point(point1.X - textWidth, point1.Y);
			Point end = new Point(point1.X + textWidth, point1.Y);
			markGeom.Children.Add(new LineGeometry(start, end));
			Canvas.SetLeft(textBlock, start.X);
			Canvas.SetBottom(textBlock, canvas.Height - start.Y);
			textBlock.Text = markText;
			textBlock.FontSize = textSize * textScale;
			textBlock.Foreground = Brushes.Black;
		}
		/// <summary>
		/// A direction of 1 sends the arm toward smaller X (or Y), and -1 toward larger. From the
		/// arm's end, an arrow shaft rises markLength to the label side and points back at the arm.
		/// </summary>
		private void DrawSectionArrow(Point point, int direction)
		{
			Point arrowStart;
			Point arrowEnd;
			if (!sectionVertical)
			{
				// For example, point (100,200), direction 1 and CenterUp give the arm
				// (100,200)–(60,200), and an arrow from (60,160) down to (60,200).
				sectionGeom.Children.Add(new LineGeometry(point, new Point(point.X - markLength * direction, point.Y)));
				arrowEnd = new Point(point.X - markLength * direction, point.Y);
				if (TextPosition == Position.CenterDown)
				{
					arrowStart = new Point(point.X - markLength * direction, point.Y + markLength);
				}
				else
				{
					arrowStart = new Point(point.X - markLength * direction, point.Y - markLength);
				}
			}
			else
			{
				sectionGeom.Children.Add(new LineGeometry(point, new Point(point.X, point.Y - markLength * direction)));
				arrowEnd = new Point(point.X, point.Y - markLength * direction);
				if (TextPosition == Position.Right)
				{
					arrowStart = new Point(point.X + markLength, point.Y - markLength * direction);
				}
				else
				{
					arrowStart = new Point(point.X - markLength, point.Y - markLength * direction);
				}
			}
			DrawArrow(arrowStart, arrowEnd);
		}
		/// <summary>
		/// If Left is unset (NaN), the corner's X is found from Right and the measured width. For
		/// example, canvas width 500, Right 385 and width 30 give 85; Top is found from Bottom the
		/// same way.
		/// </summary>
		private Point GetTextCorner(Canvas canvas)
		{
			// The text block's top-left corner on the canvas, the zero of its own coordinates.
			// Canvas takes Left before Right and Top before Bottom.
			double textWidth = 0;
			double textHeight = 0;
			DrawCanvasUtils.GetTextBlockSize(textBlock, ref textWidth, ref textHeight);
			double left = Canvas.GetLeft(textBlock);
			double top = Canvas.GetTop(textBlock);
			return new Point(double.IsNaN(left) ? canvas.Width - Canvas.GetRight(textBlock) - textWidth : left,
				double.IsNaN(top) ? canvas.Height - Canvas.GetBottom(textBlock) - textHeight : top);
		}
		/// <summary>
		/// Straight-line distance between two points.
		/// </summary>
		private double Distance(Point a, Point b)
		{
			return Math.Sqrt(Math.Pow(a.X - b.X, 2) + Math.Pow(a.Y - b.Y, 2));
		}
		/// <summary>
		/// Fills points with point1 and point2, and then the shelf end, which is point2 shifted by
		/// the text width away from point1 horizontally. For example, (100,100) and (50,40) with
		/// width 30 give (20,40).
		/// </summary>
		private void CalcDescriptionPoints()
		{
			double textWidth = 0;
			double textHeight = 0;
			DrawCanvasUtils.GetTextBlockSize(textBlock, ref textWidth, ref textHeight);
			points.Clear();
			directionX = -1;
			directionY = -1;
			points.Add(point1);
			points.Add(point2);
			// A tie in X leaves directionX at -1, so the shelf extends to the right.
			if (points[1].X < points[0].X)
			{
				directionX = 1;
			}
			if (points[1].Y < points[0].Y)
			{
				directionY = 1;
			}
			points.Add(new Point(points[1].X - textWidth * directionX, points[1].Y));
		}
		/// <summary>
		/// Fills nine points in a fixed order, read by index in DrawWeld: the nearer end, the
		/// farther end, point3, a foot offset from the farther end, the text-side end, the flag
		/// base, the two flag tips, and the text anchor.
		/// </summary>
		private void CalcWeldPoints()
		{
			points.Clear();
			directionX = -1;
			directionY = -1;
			// The end nearer point3 goes first; on equal distances point2 is taken as the nearer
			// one.
			if (Distance(point3, point1) < Distance(point3, point2))
			{
				points.Add(point1);
				points.Add(point2);
				points.Add(point3);
			}
			else
			{
				points.Add(point2);
				points.Add(point1);
				points.Add(point3);
			}
			// Directions compare point3 with the farther end. For example, far end (0,0) and
			// point3 (100,100) give directionX = directionY = -1.
			if (points[2].X < points[1].X)
			{
				directionX = 1;
			}
			if (points[2].Y < points[1].Y)
			{
				directionY = 1;
			}
			// points[3] is 10 units off the farther end along each axis, for example (10,-10) in
			// the case above.
			Point point = new Point(points[1].X, points[1].Y);
			point.X -= 10 * directionX;
			point.Y += 10 * directionY;
			points.Add(point);
			double textWidth = 0;
			double textHeight = 0;
			DrawCanvasUtils.GetTextBlockSize(textBlock, ref textWidth, ref textHeight);
			// With text width 30 and point3 (100,100), points[4] is (150,100) and points[5] is
			// (120,100).
			double offset = 20 + textWidth;
			point = new Point(points[2].X, points[2].Y);
			point.X -= offset * directionX;
			points.Add(point);
			point = new Point(points[2].X, points[2].Y);
			point.X -= 20 * directionX;
			points.Add(point);
			// From points[5] at (120,100), the flag tips are (120,90) and (130,100), and the text
			// anchor is (115,95).
			point = new Point(points[5].X, points[5].Y);
			point.Y -= ArrowLength;
			points.Add(point);
			point = new Point(points[5].X, points[5].Y);
			point.X += ArrowLength;
			points.Add(point);
			point = new Point(points[5].X, points[5].Y);
			point.X -= 5;
			point.Y -= 5;
			points.Add(point);
		}
		/// <summary>
		/// Returns the top-left for the angle text. Centred positions use half the point distance
		/// along X, for example p1 (0,0), p2 (60,80) and width 20 give (40,5) for CenterUp or
		/// (40,25) for CenterDown.
		/// </summary>
		private Point GetTextInsertPoint()
		{
			Point insertPoint = new Point();
			double textWidth = 0;
			double textHeight = 0;
			DrawCanvasUtils.GetTextBlockSize(textBlock, ref textWidth, ref textHeight);
			double length = Distance(point1, point2);
			// Right puts the text 5 below point2, and Left ends it at point1's X.
			switch (textPosition)
			{
				case Position.CenterUp:
					insertPoint.X = point1.X + length / 2 - textWidth / 2;
					insertPoint.Y = point1.Y + 5;
					break;
				case Position.CenterDown:
					insertPoint.X = point1.X + length / 2 - textWidth / 2;
					insertPoint.Y = point1.Y + length / 4;
					break;
				case Position.Right:
					insertPoint.X = point2.X;
					insertPoint.Y = point2.Y + 5;
					break;
				case Position.Left:
					insertPoint.X = point1.X - textWidth;
					insertPoint.Y = point1.Y + 5;
					break;
			}
			return new Point(insertPoint.X, insertPoint.Y);
		}
		/// <summary>
		/// Draws the shaft from start to end, then two head lines back from the tip; which way they
		/// open is chosen from textPosition.
		/// </summary>
		private void DrawArrow(Point start, Point end)
		{
			Point side1;
			Point side2;
			// The head opens toward the shaft's start, for example CenterUp with tip (60,200)
			// gives sides (65,190) and (55,190).
			switch (textPosition)
			{
				case Position.CenterDown:
					side1 = new Point(end.X - ArrowWidth, end.Y + ArrowLength);
					side2 = new Point(end.X + ArrowWidth, end.Y + ArrowLength);
					break;
				case Position.Right:
					side1 = new Point(end.X + ArrowLength, end.Y - ArrowWidth);
					side2 = new Point(end.X + ArrowLength, end.Y + ArrowWidth);
					break;
				case Position.CenterUp:
					side1 = new Point(end.X + ArrowWidth, end.Y - ArrowLength);
					side2 = new Point(end.X - ArrowWidth, end.Y - ArrowLength);
					break;
				default:
					side1 = new Point(end.X - ArrowLength, end.Y - ArrowWidth);
					side2 = new Point(end.X - ArrowLength, end.Y + ArrowWidth);
					break;
			}
			markGeom.Children.Add(new LineGeometry(start, end));
			markGeom.Children.Add(new LineGeometry(end, side1));
			markGeom.Children.Add(new LineGeometry(end, side2));
		}
		/// <summary>
		/// Highlights both the path and the text, because the same handler is attached to each.
		/// </summary>
		private void OnMouseEnter(object sender, MouseEventArgs e)
		{
			if (!isSensitive)
			{
				return;
			}
			markPath.Stroke = selectedColor;
			textBlock.Foreground = selectedColor;
		}
		/// <summary>
		/// Restores the stroke and resets the text to black, not to any earlier colour.
		/// </summary>
		private void OnMouseLeave(object sender, MouseEventArgs e)
		{
			if (!isSensitive)
			{
				return;
			}
			markPath.Stroke = strokeColor;
			textBlock.Foreground = Brushes.Black;
		}
		/// <summary>
		/// A click on the mark or its text moves keyboard focus to the linked control, if one has
		/// been set.
		/// </summary>
		private void OnMouseLeftButtonUp(object sender, MouseEventArgs e)
		{
			if (!isSensitive)
			{
				return;
			}
			if (textBoxControl == null)
			{
				return;
			}
			textBoxControl.Focus();
			if (textBoxControl.GetType().Name.CompareTo("") == 0)
			{
				((TextBox)textBoxControl).SelectAll();
			}
			else if (textBoxControl.GetType().Name.CompareTo("") == 0)
			{
				((ComboBox)textBoxControl).Focusable = true;
			}
		}
	}
}
