/*
 * Draws a straight force arrow or a curved moment arrow, each with a text label, on a WPF Canvas,
 * building the mark as a Path over a GeometryGroup and the label as a TextBlock. Properties set
 * beforehand choose the kind, direction, length, text and colours, and Draw then clears and
 * rebuilds the geometry, fixes the label's Canvas position and adds both elements to the canvas
 * once. The rotation, scale and origin setters write straight into transform objects that Draw
 * attaches as render transforms, so such changes show without another Draw. Mouse handlers on the
 * mark and the label highlight them and focus an attached editing control, all gated by
 * IsSensitive.
 */
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraveRex.OldControls
{
	public class Forces : IDraw
	{
		/// <summary>
		/// When false, all three mouse handlers return at once, so the shape neither highlights nor
		/// moves focus.
		/// </summary>
		bool isSensitive = true;
		public bool IsSensitive
		{
			get { return isSensitive; }
			set { isSensitive = value; }
		}

		bool isDashed = false;
		public bool IsDashed
		{
			get { return isDashed; }
			set { isDashed = value; }
		}

		/// <summary>
		/// Applied only in the TextSize setter; Draw later sets FontSize to textSize directly, so
		/// this factor only lasts until the next Draw.
		/// </summary>
		double fontScale = 1;

		/// <summary>
		/// Multiplied by Thickness in Draw, so Thickness 3 and StrockeThickness 2 give a stroke
		/// width of 6.
		/// </summary>
		double strockeThickness = 1;
		public double StrockeThickness
		{
			get { return strockeThickness; }
			set { strockeThickness = value; }
		}

		double rotationAngle;
		public double RotationAngle
		{
			get { return rotationAngle; }
			set
			{
				// The mark and label rotate transforms share one angle, so they always turn
				// together.
				rotationAngle = value;
				this.markRotateTransform.Angle = rotationAngle;
				this.textRotateTransform.Angle = rotationAngle;
			}
		}

		double scaleFactor = 1;
		public double ScaleFactor
		{
			get { return scaleFactor; }
			set
			{
				scaleFactor = value;
				this.markScaleTransform.ScaleX = this.markScaleTransform.ScaleY = value;
				this.textScaleTransform.ScaleX = this.textScaleTransform.ScaleY = value;
			}
		}

		double textSize = 20;
		public double TextSize
		{
			get { return textSize; }
			set
			{
				textSize = value;
				TextBlock.FontSize = value * fontScale;
			}
		}

		/// <summary>
		/// The shaft length of a line force, and for a moment the distance from the arc's start to
		/// its end, which makes the arc radius size / 2.
		/// </summary>
		double size = 60;
		public double Size
		{
			get { return size; }
			set { size = value; }
		}

		double thickness = 3;
		public double Thickness
		{
			get { return thickness; }
			set { thickness = value; }
		}

		List<double> dashArray;
		public List<double> DashArray
		{
			get { return dashArray; }
			set { dashArray = value; }
		}

		string text;
		public string Text
		{
			get { return text; }
			set
			{
				// Writes the TextBlock at once, so the label changes without a redraw.
				this.TextBlock.Text = text = value; this.TextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center; this.TextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			}
		}

		Point start;
		public Point Start
		{
			get { return start; }
			set { start = value; }
		}

		Point transformOrigin;
		public Point TransformOrigin
		{
			get { return transformOrigin; }
			set
			{
				// Used as the mark's rotation centre, and also by the geometry builders to derive
				// the label's rotation centre.
				transformOrigin = value;
				this.markRotateTransform.CenterX = value.X;
				this.markRotateTransform.CenterY = value.Y;
			}
		}

		Point textTransformOrigin;
		public Point TextTransformOrigin
		{
			get { return textTransformOrigin; }
			set
			{
				// Draw recomputes this field from TransformOrigin and the label position, so a
				// value set here only lasts until the next Draw.
				textTransformOrigin = value;
				this.textRotateTransform.CenterX = value.X;
				this.textRotateTransform.CenterY = value.Y;
			}
		}

		SolidColorBrush strokeColor = Brushes.Black;
		public SolidColorBrush StrokeColor
		{
			get { return strokeColor; }
			set { strokeColor = value; }
		}

		SolidColorBrush selectedColor = Brushes.Red;
		public SolidColorBrush SelectedColor
		{
			get { return selectedColor; }
			set { selectedColor = value; }
		}

		public enum FType { Moment, LineForce };
		FType fType;
		public FType ForceType
		{
			get { return fType; }
			set { fType = value; }
		}

		public enum Position { Left, Right, Up, Down };

		Position textPosition;
		public Position TextPosition
		{
			get { return textPosition; }
			set { textPosition = value; }
		}

		public enum Direction { Left, Right, Up, Down };
		Direction direction;

		public Direction ForceDirection
		{
			get { return direction; }
			set { direction = value; }
		}

		/// <summary>
		/// Gives the arc's sweep, and Draw uses it to pick the sign of xRotVector and yRotVector.
		/// </summary>
		SweepDirection direction1 = SweepDirection.Clockwise;
		public SweepDirection MomentDirection
		{
			get { return direction1; }
			set { direction1 = value; }
		}

		SolidColorBrush fTextColor;
		public SolidColorBrush ForceTextColor
		{
			get { return fTextColor; }
			set { fTextColor = value; }
		}

		Path markPath = new Path();
		public Path MarkPath
		{
			get { return markPath; }
			protected set { markPath = value; }
		}

		GeometryGroup markGeom = new GeometryGroup();
		public GeometryGroup MarkGeom
		{
			get { return markGeom; }
			protected set { markGeom = value; }
		}

		TextBlock textBlock = new TextBlock();
		public TextBlock TextBlock
		{
			get { return textBlock; }
			protected set { textBlock = value; }
		}

		/// <summary>
		/// Gets focus when the mark or label is clicked.
		/// </summary>
		Control textBoxControl;
		public Control TextBoxControl
		{
			get { return textBoxControl; }
			set { textBoxControl = value; }
		}

		ScaleTransform markScaleTransform = new ScaleTransform();
		RotateTransform markRotateTransform = new RotateTransform();
		TransformGroup markTransformGroup = new TransformGroup();

		ScaleTransform textScaleTransform = new ScaleTransform();
		RotateTransform textRotateTransform = new RotateTransform();
		TransformGroup textTransformGroup = new TransformGroup();

		/// <summary>
		/// Draw sets both to 1 for a clockwise moment and to -1 otherwise, which mirrors the
		/// moment's arrowhead offsets.
		/// </summary>
		int xRotVector = -1;
		int yRotVector = -1;

		/// <summary>
		/// The direction is not set, so it stays at the enum default Left and the arrow points
		/// left.
		/// </summary>
		public Forces(Point start)
		{
			this.start = start;
			this.text = "Force";
			this.fType = FType.LineForce;

			AttachMouseHandlers();
		}

		public Forces(Point start, FType type)
		{
			this.start = start;
			this.fType = type;

			// Moments point Down by default and line forces point Right.
			switch(type)
			{
				case FType.Moment:

					this.text = "Moment";
					this.direction = Direction.Down;
					break;
				case FType.LineForce:

					this.text = "Force";
					this.direction = Direction.Right;
					break;
			}

			AttachMouseHandlers();
		}

		public Forces(Point start, Direction dir, FType type, string text)
		{
			this.start = start;
			this.direction = dir;
			this.fType = type;
			this.text = text;

			AttachMouseHandlers();
		}

		private void AttachMouseHandlers()
		{
			// The label gets the same handlers, so hovering over either one highlights both.
			markPath.MouseEnter += SForce_MouseEnter;
			markPath.MouseLeave += SForce_MouseLeave;
			markPath.MouseLeftButtonUp += SForce_MouseLeftButtonUp;

			textBlock.MouseEnter += SForce_MouseEnter;
			textBlock.MouseLeave += SForce_MouseLeave;
			textBlock.MouseLeftButtonUp += SForce_MouseLeftButtonUp;
		}

		/// <summary>
		/// The arc runs from start to p0, and with a chord of size and a radius of size / 2 it is a
		/// half circle. For example, start (100,100), Down, size 60 and clockwise give p0
		/// (100,160), p1 (112,150) and p2 (115,165).
		/// </summary>
		private void CreateGeometryForMomentForce(Canvas c)
		{
			// Label width estimated as one textSize per character, so "Moment" at 20 gives 120; it
			// is used only in the Right case.
			double l = textSize * text.Length;

			Point p0 = new Point(start.X, start.Y);
			Point textPos = new Point(start.X, start.Y);
			Point p1, p2;

			// The Left and Up cases give the label no Canvas position, so it keeps whatever
			// attached values it already has.
			switch(direction)
			{
				case Direction.Left:

					p0.X -= size;

					p1 = new Point(p0.X + 12 * xRotVector, p0.Y - 10 * yRotVector);
					p2 = new Point(p0.X + 15 * xRotVector, p0.Y + 5 * yRotVector);
					break;
				case Direction.Down:

					p0.Y += size;

					p1 = new Point(p0.X + 12 * xRotVector, p0.Y - 10 * yRotVector);
					p2 = new Point(p0.X + 15 * xRotVector, p0.Y + 5 * yRotVector);

					textPos.X += size / 2;
					textPos.Y += size;
					textPos.Y -= textSize / 2;

					Canvas.SetLeft(textBlock, textPos.X);
					// A bottom value of c.Height − y puts the label's bottom edge at canvas y.
					Canvas.SetBottom(textBlock, c.Height - textPos.Y);
					break;
				case Direction.Up:

					p0.Y -= size;

					p1 = new Point(p0.X + 12 * xRotVector, p0.Y - 10 * yRotVector);
					p2 = new Point(p0.X + 15 * xRotVector, p0.Y + 5 * yRotVector);
					break;
				case Direction.Right:

					p0.X += size;

					// Only yRotVector flips these heads, so the x offsets stay fixed for both
					// sweeps.
					p1 = new Point(p0.X - 10, p0.Y - 12 * yRotVector);
					p2 = new Point(p0.X + 5, p0.Y - 15 * yRotVector);

					textPos.X += size / 2 + l / 2;

					// Clockwise puts the label's bottom edge size / 2 above start.
					// Counter-clockwise has yRotVector −1, so Y grows by size / 2 and the label's
					// top edge sits there.
					if(direction1 == SweepDirection.Clockwise)
					{
						textPos.Y -= size / 2;
						Canvas.SetBottom(textBlock, c.Height - textPos.Y);
					}
					else
					{
						textPos.Y -= size / 2 * yRotVector;
						Canvas.SetTop(textBlock, textPos.Y);
					}

					Canvas.SetRight(textBlock, c.Width - textPos.X);
					break;
				// Reached only by a Direction value outside the four named ones, and this branch
				// sets no Canvas position for the label.
				default:

					p0.X += size;

					p1 = new Point(p0.X + 12 * xRotVector, p0.Y - 10 * yRotVector);
					p2 = new Point(p0.X + 15 * xRotVector, p0.Y + 5 * yRotVector);

					textPos.X += size / 2 + 5;
					textPos.Y += size / 2;
					textPos.Y -= textSize / 2;
					break;
			}

			System.Windows.Size arcsize = new System.Windows.Size(size / 2, size / 2);
			// The arguments are end point, radii, x-axis rotation 180, small arc, sweep, and
			// stroked.
			ArcSegment arc = new ArcSegment(p0, arcsize, 180, false, direction1, true);

			PathFigure pf = new PathFigure();
			PathGeometry pg = new PathGeometry();

			pf.StartPoint = start;
			pf.Segments.Add(arc);
			pg.Figures.Add(pf);

			markGeom.Children.Add(pg);
			markGeom.Children.Add(new LineGeometry(p0, p1));
			markGeom.Children.Add(new LineGeometry(p0, p2));

			markPath.Data = markGeom;

			textBlock.Text = text;
			textBlock.FontSize = textSize;
			textBlock.Foreground = Brushes.Black;

			// The label's rotation centre is made relative to its own position, so it turns about
			// the same point as the mark; the extra + size is applied only for moments.
			textTransformOrigin.X = transformOrigin.X - textPos.X;
			textTransformOrigin.Y = transformOrigin.Y - textPos.Y + size;
		}

		/// <summary>
		/// Builds a shaft of length size from start to p0, plus two head lines set 15 back along
		/// the shaft and 7 to either side.
		/// </summary>
		private void CreateGeometryForLineForce(Canvas c)
		{
			Point p0 = new Point(start.X, start.Y);
			Point textPos = new Point(start.X, start.Y);
			Point p1, p2;

			switch(direction)
			{
				case Direction.Left:

					p0.X -= size;

					p1 = new Point(p0.X + 15, p0.Y - 7);
					p2 = new Point(p0.X + 15, p0.Y + 7);

					// The label's right edge sits at mid-shaft and its bottom edge on the shaft
					// line, so the text lies above the left half.
					textPos.X -= size / 2;

					Canvas.SetRight(textBlock, c.Width - textPos.X);
					Canvas.SetBottom(textBlock, c.Height - textPos.Y);
					break;
				case Direction.Up:

					p0.Y -= size;

					p1 = new Point(p0.X - 7, p0.Y + 15);
					p2 = new Point(p0.X + 7, p0.Y + 15);

					// The label is 5 right of the shaft, centred vertically about half a text
					// height above its midpoint.
					textPos.X += 5;
					textPos.Y -= size / 2;
					textPos.Y -= textSize / 2;

					Canvas.SetLeft(textBlock, textPos.X);
					Canvas.SetTop(textBlock, textPos.Y);
					break;
				case Direction.Down:

					p0.Y += size;

					p1 = new Point(p0.X - 7, p0.Y - 15);
					p2 = new Point(p0.X + 7, p0.Y - 15);

					textPos.X += 5;
					textPos.Y += size / 2;
					// Shifted up by a full textSize from the shaft midpoint.
					textPos.Y -= textSize;

					Canvas.SetLeft(textBlock, textPos.X);
					Canvas.SetTop(textBlock, textPos.Y);
					break;
				case Direction.Right:
				default:

					p0.X += size;

					p1 = new Point(p0.X - 15, p0.Y - 7);
					p2 = new Point(p0.X - 15, p0.Y + 7);

					textPos.X += size / 2;

					Canvas.SetRight(textBlock, c.Width - textPos.X);
					Canvas.SetBottom(textBlock, c.Height - textPos.Y);
					break;
			}

			markGeom.Children.Add(new LineGeometry(start, p0));
			markGeom.Children.Add(new LineGeometry(p0, p1));
			markGeom.Children.Add(new LineGeometry(p0, p2));

			markPath.Data = markGeom;

			textBlock.Text = text;
			textBlock.FontSize = textSize;
			textBlock.Foreground = Brushes.Black;

			textTransformOrigin.X = transformOrigin.X - textPos.X;
			textTransformOrigin.Y = transformOrigin.Y - textPos.Y;
		}

		private void SForce_MouseEnter(object sender, MouseEventArgs e)
		{
			if(!isSensitive) return;

			MarkPath.Stroke = SelectedColor;
			TextBlock.Foreground = SelectedColor;
		}

		private void SForce_MouseLeave(object sender, MouseEventArgs e)
		{
			if(!isSensitive) return;

			MarkPath.Stroke = StrokeColor;
			// The label goes back to black rather than to ForceTextColor.
			TextBlock.Foreground = Brushes.Black;
		}

		private void SForce_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if(!isSensitive) return;

			if(TextBoxControl != null)
			{
				TextBoxControl.Focus();

				// Matches the exact runtime type name, so a class derived from TextBox or ComboBox
				// takes neither branch.
				if(TextBoxControl.GetType().Name == typeof(TextBox).Name)

					((TextBox)TextBoxControl).SelectAll();

				else if(TextBoxControl.GetType().Name == typeof(ComboBox).Name)

					((ComboBox)TextBoxControl).Focusable = true;
			}
		}

		/// <summary>
		/// Can be called again after property changes; each call rebuilds the geometry and
		/// transforms from the current fields.
		/// </summary>
		public void Draw(Canvas b)
		{
			// Clearing these collections keeps repeated Draw calls from stacking geometry or
			// transforms.
			markGeom.Children.Clear();
			markTransformGroup.Children.Clear();
			textTransformGroup.Children.Clear();

			MarkPath.Data = null;

			switch(fType)
			{
				case FType.LineForce:

					CreateGeometryForLineForce(b); break;
				case FType.Moment:

					// The rotation vectors are reset to -1 on each Draw and set to 1 for a
					// clockwise moment, so a redraw follows the current MomentDirection.
					xRotVector = yRotVector = -1;
					// Resetting first means a change of MomentDirection between draws takes
					// effect.
					if(direction1 == SweepDirection.Clockwise)
					{
						xRotVector = 1;
						yRotVector = 1;
					}

					CreateGeometryForMomentForce(b); break;
			}

			MarkPath.Data = markGeom;
			MarkPath.Stroke = strokeColor;
			// The stroke colour is reset here, so a highlight left by hovering ends at the next
			// Draw.
			MarkPath.StrokeThickness = thickness * strockeThickness;

			if(dashArray != null)
			{
				for(int i = 0; i < dashArray.Count; i++)
					MarkPath.StrokeDashArray.Add(dashArray[i]);
			}

			// Copies the freshly computed label origin into the transform, which overrides any
			// earlier TextTransformOrigin set.
			textRotateTransform.CenterX = textTransformOrigin.X;
			textRotateTransform.CenterY = textTransformOrigin.Y;

			// Children of a TransformGroup apply in order, so the shape rotates about its set
			// centre first and is then scaled about (0,0).
			markTransformGroup.Children.Add(markRotateTransform);
			markTransformGroup.Children.Add(markScaleTransform);

			textTransformGroup.Children.Add(textRotateTransform);
			textTransformGroup.Children.Add(textScaleTransform);

			this.MarkPath.RenderTransform = markTransformGroup;
			this.TextBlock.RenderTransform = textTransformGroup;

			// The tags let other canvas code tell the mark and its label apart from other shapes.
			MarkPath.Tag = ShapeNames.Forces;
			TextBlock.Tag = ShapeNames.ForcesText;

			// WPF throws if an element that already has a parent is added again, so these checks
			// let Draw run more than once.
			if(!b.Children.Contains(MarkPath))
				b.Children.Add(MarkPath);
			if(!b.Children.Contains(TextBlock))
				b.Children.Add(TextBlock);
		}
	}
}
