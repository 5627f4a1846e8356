/*
 * Draws a linear dimension annotation on a WPF canvas: two extension lines, a dimension line with
 * slash ticks at both ends, and a text label. Draw clears the shared geometry group and transform
 * groups, then DrawDimension calls AdjustTextLocation. It then dispatches on the DimmLocation
 * value to one of four builders, which add line geometries and position the label with Canvas
 * attached properties. Rotation and scale transforms are kept as fields so that angle and scale
 * changes apply to an already-drawn path and label. Their centres are recomputed on each Draw: in
 * canvas coordinates for the path, and relative to the label's top-left corner for the text. Mouse
 * handlers on both the path and the label highlight them together and, on click, move focus to an
 * attached editing control, unless IsSensitive is false.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Input;

namespace BraveRex.OldControls
{
    // ReSharper disable once InconsistentNaming
    public class Dimension : IDraw
    {
        /// <summary>
        /// Read on each Draw for the path stroke, so a colour changed here shows only after the
        /// next Draw. The hover handlers replace the stroke with their own brushes until the next
        /// Draw.
        /// </summary>
        public SolidColorBrush StrokeColor { get; set; }

        /// <summary>
        /// These visual and transform objects are created once per instance and reused across
        /// draws. Draw empties the collections, not the objects, so transforms set through
        /// properties keep their angle and scale between draws.
        /// </summary>
        private readonly TextBlock _textBlock = new TextBlock();
        private readonly Path _pathDimmension = new Path();
        private readonly GeometryGroup _gmgGeometry = new GeometryGroup();
        private readonly PathGeometry _dimensionLine = new PathGeometry();
        /// <summary>
        /// The "tip" transforms are applied to the whole dimension path in Draw, not only to the
        /// ticks.
        /// </summary>
        private readonly ScaleTransform _tipScaleTransform = new ScaleTransform();
        private readonly RotateTransform _tipRotateTransform = new RotateTransform();
        private readonly TransformGroup _tipTransformGroup = new TransformGroup();
        private readonly ScaleTransform _textScaleTransform = new ScaleTransform();
        private readonly RotateTransform _textRotateTransform = new RotateTransform();
        private readonly TransformGroup _textTransformGroup = new TransformGroup();
        /// <summary>
        /// When false, the three mouse handlers return at once, so hovering neither highlights the
        /// dimension nor does a click move focus.
        /// </summary>
        private bool _isSensitive = true;
        /// <summary>
        /// Default gaps in canvas units. The offset from the origin is where extension lines begin,
        /// measured from the measured points.
        /// </summary>
        private double _offsetFromOrigin = 10.0;
        private double _distants;
        private double _extBeyondTicks = 10.0;
        private double _textSize = 12.0;
        private double _extBeyondDimLine = 10.0;
        private double _extFromDimLine = 5.0;
        private double _rotationAngle;
        private double _scaleF = 1.0;
        private double _textScale = 1.0;
        private double _strInkeThickness = 1.0;
        private string _text;
        private Position _textPosition;
        private Location _textLocation;
        private DimmLocation _locationDim;
        /// <summary>
        /// Point the dimension line passes through. For horizontal dimensions only its Y sets the
        /// line's height; for vertical ones its X sets the line's position. Its other coordinate
        /// also marks the start end of the line.
        /// </summary>
        private Point _dimmPoint;
        /// <summary>
        /// Canvas point the path rotates about; it is turned into label-local coordinates on each
        /// Draw so the text rotates about the same spot.
        /// </summary>
        private Point _transOrigin;
        private Point _scaleTransOrigin;
        /// <summary>
        /// Rotation (and in some builders scale) centre for the label, expressed relative to the
        /// label's computed left and top, because RenderTransform centres are in the element's own
        /// coordinates.
        /// </summary>
        private Point _textTransPoint;
        private Point _textScalePoint;
        private Point _endPoint;
        private Point _startPoint;
        private Control _textBox;
        /// <summary>
        /// Where the label sits along the dimension line: at its start end, its midpoint, or its
        /// far end.
        /// </summary>
        public enum Position
        {
            Left,
            Center,
            Right,
        }

        /// <summary>
        /// Which side of the dimension line the label is drawn on; the vertical builders read it as
        /// left or right of the line.
        /// </summary>
        public enum Location
        {
            Up,
            Down,
        }

        /// <summary>
        /// Which side of the measured points the dimension line is drawn on, and whether it
        /// measures horizontally or vertically.
        /// </summary>
        public enum DimmLocation
        {
            HorizontUp,
            HorizontDown,
            VerticalLeft,
            VerticalRight,
        }

        /// <summary>
        /// The label starts with the default text size and text scale 1. Handlers on both path and
        /// label share one set of methods, so either element triggers the same highlight and click
        /// behaviour.
        /// </summary>
        public Dimension(Point startP, Point endP, Point dimmensionP, string text)
        {
            StrokeColor = Brushes.Black;
            StartPoint = startP;
            EndPoint = endP;
            _dimmPoint = dimmensionP;
            _text = text;
            this._textBlock.Text = text;
            this._textBlock.FontSize = this._textSize;
            _locationDim = DimmLocation.HorizontUp;
            _textLocation = Location.Up;
            _textPosition = Position.Center;
            _transOrigin = _startPoint;

            this._pathDimmension.MouseEnter += this.DimensionMouseEnter;
            this._pathDimmension.MouseLeave += this.DimensionMouseLeave;
            this._pathDimmension.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
            this._textBlock.MouseEnter += this.DimensionMouseEnter;
            this._textBlock.MouseLeave += this.DimensionMouseLeave;
            this._textBlock.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
        }

        /// <summary>
        /// Same as the first constructor but with the dimension side chosen by the caller rather
        /// than defaulting to HorizontUp.
        /// </summary>
        public Dimension(Point startP, Point endP, Point dimmensionP, String text, DimmLocation location)
        {
            StrokeColor = Brushes.Black;
            this.StartPoint = startP;
            this.EndPoint = endP;
            _dimmPoint = dimmensionP;
            _text = text;
            this._textBlock.Text = text;
            this._textBlock.FontSize = this._textSize;
            _locationDim = location;
            this._textLocation = Location.Up;
            _textPosition = Position.Center;
            _transOrigin = _startPoint;

            this._pathDimmension.MouseEnter += this.DimensionMouseEnter;
            this._pathDimmension.MouseLeave += this.DimensionMouseLeave;
            this._pathDimmension.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
            this._textBlock.MouseEnter += this.DimensionMouseEnter;
            this._textBlock.MouseLeave += this.DimensionMouseLeave;
            this._textBlock.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
        }

        // With distance from Origin
        public Dimension(Point startP, Point endP, double dist, string text, DimmLocation location)
        {
            // This constructor derives the dimension point from a distance instead of taking it
            // directly.
            StrokeColor = Brushes.Black;
            this.StartPoint = startP;
            this.EndPoint = endP;
            _text = text;
            this._textBlock.Text = text;
            this._textBlock.FontSize = this._textSize;
            _locationDim = location;
            this._textLocation = Location.Up;
            _textPosition = Position.Center;
            _transOrigin = _startPoint;

            this._pathDimmension.MouseEnter += this.DimensionMouseEnter;
            this._pathDimmension.MouseLeave += this.DimensionMouseLeave;
            this._pathDimmension.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;
            this._textBlock.MouseEnter += this.DimensionMouseEnter;
            this._textBlock.MouseLeave += this.DimensionMouseLeave;
            this._textBlock.MouseLeftButtonUp += this._textBlock_MouseLeftButtonUp;

            // Must stay after the location and start point are set, because the Distants setter
            // reads both to place the dimension point.
            this.Distants = dist;
        }

        /// <summary>
        /// Checked first by every mouse handler.
        /// </summary>
        public bool IsSensitive
        {
            get { return this._isSensitive; }
            set { this._isSensitive = value; }
        }

        /// <summary>
        /// Setting this recomputes the dimension point from the current start point and location;
        /// changing either afterwards does not move it again. Example: HorizontUp, start (0,100),
        /// distance 30 gives dimension point (0,70); VerticalRight with the same input gives
        /// (30,100).
        /// </summary>
        public double Distants
        {
            get { return this._distants; }
            set
            {
                this._distants = value;
                switch (this._locationDim)
                {
                    case DimmLocation.VerticalRight:
                        this._dimmPoint.X = this.StartPoint.X + value;
                        this._dimmPoint.Y = this.StartPoint.Y;
                        break;
                    case DimmLocation.VerticalLeft:
                        this._dimmPoint.X = this.StartPoint.X - value;
                        this._dimmPoint.Y = this.StartPoint.Y;
                        break;
                    case DimmLocation.HorizontUp:
                        this._dimmPoint.X = this.StartPoint.X;
                        this._dimmPoint.Y = this.StartPoint.Y - value;
                        break;
                    case DimmLocation.HorizontDown:
                        this._dimmPoint.X = this.StartPoint.X;
                        this._dimmPoint.Y = this.StartPoint.Y + value;
                        break;
                    // Every DimmLocation value has a case, so the default branch leaves the
                    // dimension point unchanged only for a value outside the enum.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// How far extension lines run past the dimension line. AdjustTextLocation also uses it to
        /// set the label gap when the text does not fit.
        /// </summary>
        public double ExtBeyondDimLine
        {
            get { return this._extBeyondDimLine; }
            set { this._extBeyondDimLine = value; }
        }

        /// <summary>
        /// How far the dimension line runs past each tick.
        /// </summary>
        public double ExtBeyondTicks
        {
            get { return this._extBeyondTicks; }
            set { this._extBeyondTicks = value; }
        }

        /// <summary>
        /// Gap between the dimension line and the label. Each builder changes it temporarily, and
        /// DrawDimension puts back the value it saved.
        /// </summary>
        public double ExtFromDimLine
        {
            get { return this._extFromDimLine; }
            set { this._extFromDimLine = value; }
        }

        /// <summary>
        /// Gap left between each measured point and the start of its extension line.
        /// </summary>
        public double OffsetFromOrigin
        {
            get { return this._offsetFromOrigin; }
            set { this._offsetFromOrigin = value; }
        }

        /// <summary>
        /// Updates the live rotate transforms of both path and label at once, so a drawn dimension
        /// turns without a new Draw. The centres stay where the last Draw or setter put them.
        /// </summary>
        public double RotationAngle
        {
            get { return this._rotationAngle; }
            set
            {
                this._rotationAngle = value;
                this._tipRotateTransform.Angle = value;
                this._textRotateTransform.Angle = value;
            }
        }

        /// <summary>
        /// Sets both axes to one value on the path and label, so scaling is always uniform.
        /// </summary>
        public double ScaleFactor
        {
            get { return this._scaleF; }
            set
            {
                this._scaleF = value;
                this._tipScaleTransform.ScaleX = this._tipScaleTransform.ScaleY = value;
                this._textScaleTransform.ScaleX = this._textScaleTransform.ScaleY = value;
                // _transOrigin moves to where the scale about _startPoint takes it.
                DrawCanvasUtils.ModifyTransPoint(this._startPoint, ref this._transOrigin, this._scaleF);
            }
        }

        public double TextScale
        {
            get { return this._textScale; }
            set
            {
                this._textScale = value;
                // The font size is the base size times the scale, as in the TextSize setter, so
                // setting 2 twice on size 12 gives 24.
                this._textBlock.FontSize = this._textSize * value;
            }
        }

        /// <summary>
        /// Font size is this base size times TextScale. Example: size 12 with scale 1.5 gives 18.
        /// </summary>
        public double TextSize
        {
            get { return this._textSize; }
            set
            {
                this._textSize = value;
                this._textBlock.FontSize = value * this._textScale;
            }
        }

        /// <summary>
        /// Sets the path stroke width on the next Draw and also the tick size, which is twice this
        /// value.
        /// </summary>
        public double StrockeThickness
        {
            get { return this._strInkeThickness; }
            set { this._strInkeThickness = value; }
        }

        /// <summary>
        /// Updates the label at once. Its position is only recalculated on the next Draw, so a
        /// longer string keeps the old placement until then.
        /// </summary>
        public string Text
        {
            get { return this._text; }
            set
            {
                this._text = value;
                this._textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                this._textBlock.Text = this._text;
                this._textBlock.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Setting this directly bypasses Distants, and the stored distance is not updated to
        /// match.
        /// </summary>
        public Point DimmensionPoint
        {
            get { return this._dimmPoint; }
            set { this._dimmPoint = value; }
        }

        /// <summary>
        /// Moves only the path's rotation centre. The label's rotation centre follows on the next
        /// Draw. Setting StartPoint afterwards overwrites this.
        /// </summary>
        public Point TransformOrigin
        {
            get { return this._transOrigin; }
            set
            {
                this._transOrigin = value;
                this._tipRotateTransform.CenterX = value.X;
                this._tipRotateTransform.CenterY = value.Y;
            }
        }

        /// <summary>
        /// Moves only the path's scale centre. The label's scale centre is derived from it only in
        /// DrawHorizontalUp. StartPoint also resets this centre.
        /// </summary>
        public Point ScaleTransOrigin
        {
            get { return this._scaleTransOrigin; }
            set
            {
                this._scaleTransOrigin = value;
                this._tipScaleTransform.CenterX = value.X;
                this._tipScaleTransform.CenterY = value.Y;
            }
        }

        /// <summary>
        /// Only stored; it takes effect on the next Draw.
        /// </summary>
        public Point EndPoint
        {
            get { return this._endPoint; }
            set { this._endPoint = value; }
        }

        /// <summary>
        /// Also resets the path's rotation and scale centres and the transform origin to this
        /// point, so any custom origin must be set after the start point.
        /// </summary>
        public Point StartPoint
        {
            get { return this._startPoint; }
            set
            {
                this._startPoint = value;
                this._tipRotateTransform.CenterX = value.X;
                this._tipRotateTransform.CenterY = value.Y;
                this._tipScaleTransform.CenterX = value.X;
                this._tipScaleTransform.CenterY = value.Y;
                this._transOrigin = value;
            }
        }

        public Position TextPosition
        {
            get { return this._textPosition; }
            set { this._textPosition = value; }
        }

        public Location TextLocation
        {
            get { return this._textLocation; }
            set { this._textLocation = value; }
        }

        /// <summary>
        /// Changing the side does not recompute the dimension point. Set Distants again to place it
        /// for the new side.
        /// </summary>
        public DimmLocation Location1
        {
            get { return this._locationDim; }
            set { this._locationDim = value; }
        }

        /// <summary>
        /// Control that receives focus when the path or label is clicked. Null leaves the click
        /// with no effect.
        /// </summary>
        public Control TextBoxControl
        {
            get { return this._textBox; }
            set { this._textBox = value; }
        }

        #region Drawing
        /// <summary>
        /// Rebuilds everything from scratch on each call. Shared geometry and transform collections
        /// are cleared first, so a repeated Draw does not stack duplicate lines or transforms. The
        /// path and text block are then added to the given canvas unless already on it. They are
        /// not removed from an earlier canvas, so that is the caller's job before drawing on another.
        /// </summary>
        public void Draw(Canvas c)
        {
            this._dimensionLine.Clear();
            this._gmgGeometry.Children.Clear();
            this._tipTransformGroup.Children.Clear();
            this._textTransformGroup.Children.Clear();
            // The path data is detached before the geometry group is refilled and is set again
            // once it is complete.
            this._pathDimmension.Data = null;

            this.DrawDimension(c);

            // The same geometry group object is reattached on every Draw, so the path shows the
            // lines just rebuilt.
            this._pathDimmension.Data = _gmgGeometry;

            this._pathDimmension.Stroke = StrokeColor;
            this._pathDimmension.StrokeThickness = this._strInkeThickness;

            // A TransformGroup applies its children in order, so rotation is applied before
            // scaling for both path and label.
            this._tipTransformGroup.Children.Add(this._tipRotateTransform);
            this._tipTransformGroup.Children.Add(this._tipScaleTransform);
            this._textTransformGroup.Children.Add(this._textRotateTransform);
            this._textTransformGroup.Children.Add(this._textScaleTransform);
            this._pathDimmension.RenderTransform = this._tipTransformGroup;
            this._textBlock.RenderTransform = this._textTransformGroup;
            this._textBlock.Foreground = Brushes.Black;

            // Tags mark the two elements so canvas-level code can tell dimension parts from other
            // shapes.
            this._pathDimmension.Tag = ShapeNames.Dimmension;
            this._textBlock.Tag = ShapeNames.DimText;

            // The contains check lets Draw be called repeatedly on the same canvas without adding
            // the elements twice.
            if (!c.Children.Contains(this._pathDimmension)) c.Children.Add(this._pathDimmension);
            if (!c.Children.Contains(this._textBlock)) c.Children.Add(this._textBlock);
        }

        /// <summary>
        /// The gap value is saved after AdjustTextLocation runs, so a gap that method sets stays in
        /// effect. Only the builders' temporary sign and size changes are undone.
        /// </summary>
        private void DrawDimension(Canvas c)
        {
            // May flip the text side and enlarge the gap when the label is wider or taller than
            // the measured span.
            this.AdjustTextLocation();
            double extFromDimLine = this._extFromDimLine;

            switch (this._locationDim)
            {
                case DimmLocation.HorizontUp:
                    this.DrawHorizontalUp(c);
                    break;
                case DimmLocation.HorizontDown:
                    this.DrawHorizontalDown(c);
                    break;
                case DimmLocation.VerticalLeft:
                    this.DrawVerticalLeft(c);
                    break;
                case DimmLocation.VerticalRight:
                    this.DrawVerticalRight(c);
                    break;
            }

            this._extFromDimLine = extFromDimLine;
        }

        /// <summary>
        /// Builds a dimension above the measured points, with extension lines running upward.
        /// Example: start (0,100), end (80,100), dimension point (0,70) and default gaps give
        /// extension lines from Y 90 to Y 60 and a dimension line from (-10,70) to (90,70).
        /// </summary>
        private void DrawHorizontalUp(Canvas c)
        {
            // Tick half-extent; with thickness 1 each tick runs from (x+2, y-2) to (x-2, y+2), a
            // slash through the line end.
            double tick = this._strInkeThickness * 2d;

            // The far end of the dimension line takes the end point's X and the dimension point's
            // Y, so the line stays horizontal even when start and end differ in height.
            Point dimEnd = new Point(this._endPoint.X, this._dimmPoint.Y);
            // Extension lines start OffsetFromOrigin above each measured point and stop
            // ExtBeyondDimLine above the dimension line, so they cross it.
            Point extStart1 = new Point(this._startPoint.X, this._startPoint.Y - this._offsetFromOrigin);
            Point extStart2 = new Point(this._startPoint.X, this._dimmPoint.Y - this._extBeyondDimLine);
            Point extEnd1 = new Point(this._endPoint.X, this._endPoint.Y - this._offsetFromOrigin);
            Point extEnd2 = new Point(this._endPoint.X, this._dimmPoint.Y - this._extBeyondDimLine);
            Point dimLineStart = new Point(this._dimmPoint.X - this._extBeyondTicks, this._dimmPoint.Y);
            Point dimLineEnd = new Point(dimEnd.X + this._extBeyondTicks, dimEnd.Y);

            LineGeometry lg1 = new LineGeometry(extStart1, extStart2);
            LineGeometry lg2 = new LineGeometry(extEnd1, extEnd2);
            LineGeometry lg3 = new LineGeometry(dimLineStart, dimLineEnd);
            LineGeometry tickStart = new LineGeometry(new Point(this._dimmPoint.X + tick, this._dimmPoint.Y - tick), new Point(this._dimmPoint.X - tick, this._dimmPoint.Y + tick));
            LineGeometry tickEnd = new LineGeometry(new Point(dimEnd.X + tick, dimEnd.Y - tick), new Point(dimEnd.X - tick, dimEnd.Y + tick));

            this._gmgGeometry.Children.Add(lg1);
            this._gmgGeometry.Children.Add(lg2);
            this._gmgGeometry.Children.Add(lg3);
            this._gmgGeometry.Children.Add(tickStart);
            this._gmgGeometry.Children.Add(tickEnd);

            this._textBlock.Foreground = StrokeColor;

            // Signed span along X; it is negative when the end point is left of the dimension
            // point, and the centre label then lands to the left.
            double dimLength = dimEnd.X - this._dimmPoint.X;
            double textX = 0;
            double textY = 0;

            // The label's current size gives the width for centring and the height for placing
            // text below the line.
            DrawCanvasUtils.GetTextBlockSize(this._textBlock, ref textX, ref textY);

            if (this._textLocation != Location.Up)
            {
                // For text below the line, the offset becomes negative and includes the text
                // height, so subtracting it from the line's Y moves the label down. Example:
                // offset 5 and text height 16 give -21, so the label point sits 21 units below the
                // dimension line. The new value is stored in the property for this Draw only and
                // is restored afterwards.
                ExtFromDimLine = -(ExtFromDimLine + textY);
            }

            Point textPoint = new Point();
            double textLeft = 0d;

            switch (this._textPosition)
            {
                case Position.Left:
                    textPoint = new Point(this._dimmPoint.X - (textX / 2 + 5), this._dimmPoint.Y - ExtFromDimLine);
                    textLeft = textPoint.X;
                    // The right edge is anchored at the dimension point, so the label ends at the
                    // line's start. Canvas.Width must be a real value, since the default NaN would
                    // give a NaN position.
                    Canvas.SetRight(this._textBlock, c.Width - this._dimmPoint.X);
                    break;

                case Position.Center:
                    // Midpoint of the line; textLeft shifts it left by half the text width.
                    // Example: span 80 and width 30 give a left edge 25 units from the start.
                    textPoint = new Point(this._dimmPoint.X + dimLength / 2, this._dimmPoint.Y - ExtFromDimLine);
                    textLeft = textPoint.X - (textX / 2);
                    Canvas.SetLeft(this._textBlock, textLeft);
                    break;

                case Position.Right:
                    textPoint = new Point(dimEnd.X + 5, this._dimmPoint.Y - ExtFromDimLine);
                    textLeft = textPoint.X;
                    Canvas.SetLeft(this._textBlock, dimEnd.X);
                    break;
            }

            // Label top derived from the label point and text height. It feeds only the transform
            // centres; the on-canvas position comes from the attached properties.
            double textTop = textPoint.Y - textY;

            // Places the label's bottom edge on the dimension line's Y. Canvas.Height must be set
            // explicitly for the same reason as the width.
            Canvas.SetBottom(this._textBlock, c.Height - this._dimmPoint.Y);
            this._textBlock.Padding = new Thickness(5);

            // Subtracting the label's left and top turns canvas-space origins into label-local
            // centres, so path and label rotate and scale about the same canvas point.
            this._textTransPoint.X = this._transOrigin.X - textLeft;
            this._textTransPoint.Y = this._transOrigin.Y - textTop;
            this._textScalePoint.X = this._scaleTransOrigin.X - textLeft;
            this._textScalePoint.Y = this._scaleTransOrigin.Y - textTop;

            this._textBlock.HorizontalAlignment = HorizontalAlignment.Center;

            this._textRotateTransform.CenterX = this._textTransPoint.X;
            this._textRotateTransform.CenterY = this._textTransPoint.Y;
            this._textScaleTransform.CenterX = this._textScalePoint.X;
            this._textScaleTransform.CenterY = this._textScalePoint.Y;

            this._textBlock.Text = this._text;
        }

        /// <summary>
        /// Mirror of DrawHorizontalUp: extension lines run downward from the measured points, past
        /// a dimension line below them.
        /// </summary>
        private void DrawHorizontalDown(Canvas c)
        {
            double tick = this._strInkeThickness * 2d;

            Point dimEnd = new Point(this._endPoint.X, this._dimmPoint.Y);
            // Offsets are added instead of subtracted, so extension lines start below each point
            // and end ExtBeyondDimLine below the dimension line.
            Point extStart1 = new Point(this._startPoint.X, this._startPoint.Y + this._offsetFromOrigin);
            Point extStart2 = new Point(this._startPoint.X, this._dimmPoint.Y + this._extBeyondDimLine);
            Point extEnd1 = new Point(this._endPoint.X, this._endPoint.Y + this._offsetFromOrigin);
            Point extEnd2 = new Point(this._endPoint.X, this._dimmPoint.Y + this._extBeyondDimLine);
            Point dimLineStart = new Point(this._dimmPoint.X - this._extBeyondTicks, this._dimmPoint.Y);
            Point dimLineEnd = new Point(dimEnd.X + this._extBeyondTicks, dimEnd.Y);

            LineGeometry lg1 = new LineGeometry(extStart1, extStart2);
            LineGeometry lg2 = new LineGeometry(extEnd1, extEnd2);
            LineGeometry lg3 = new LineGeometry(dimLineStart, dimLineEnd);
            LineGeometry tickStart = new LineGeometry(new Point(this._dimmPoint.X + tick, this._dimmPoint.Y - tick), new Point(this._dimmPoint.X - tick, this._dimmPoint.Y + tick));
            LineGeometry tickEnd = new LineGeometry(new Point(dimEnd.X + tick, dimEnd.Y - tick), new Point(dimEnd.X - tick, dimEnd.Y + tick));

            this._gmgGeometry.Children.Add(lg1);
            this._gmgGeometry.Children.Add(lg2);
            this._gmgGeometry.Children.Add(lg3);
            this._gmgGeometry.Children.Add(tickStart);
            this._gmgGeometry.Children.Add(tickEnd);

            this._textBlock.Foreground = StrokeColor;

            double dimLength = dimEnd.X - this._dimmPoint.X;
            double textX = 0;
            double textY = 0;

            DrawCanvasUtils.GetTextBlockSize(this._textBlock, ref textX, ref textY);

            if (this._textLocation != Location.Up)
            {
                // For text below, the text height is added to the offset, which is then added to
                // the line's Y. Example: offset 5 and height 16 put the label point 21 units below
                // the line. The changed value is used for this Draw only and is restored afterwards.
                ExtFromDimLine += textY;
            }
            else
            {
                // For text above, the offset is negated so that adding it to the line's Y moves
                // the label upward. The stored value is restored after the Draw.
                ExtFromDimLine = -ExtFromDimLine;
            }

            Point textPoint = new Point();
            double textLeft = 0d;

            switch (this._textPosition)
            {
                case Position.Left:
                    textPoint = new Point(this._dimmPoint.X - (textX / 2 + 5), this._dimmPoint.Y + ExtFromDimLine);
                    textLeft = textPoint.X;
                    Canvas.SetRight(this._textBlock, c.Width - this._dimmPoint.X);
                    break;

                case Position.Center:
                    textPoint = new Point(this._dimmPoint.X + dimLength / 2, this._dimmPoint.Y + ExtFromDimLine);
                    textLeft = textPoint.X - (textX / 2);
                    Canvas.SetLeft(this._textBlock, textLeft);
                    break;

                case Position.Right:
                    textPoint = new Point(dimEnd.X + 5, this._dimmPoint.Y + ExtFromDimLine);
                    textLeft = textPoint.X;
                    Canvas.SetLeft(this._textBlock, dimEnd.X);
                    break;
            }

            // With text above and gap 5, the label point is 5 units above the line and the top a
            // further text height up.
            double textTop = textPoint.Y - textY;

            Canvas.SetBottom(this._textBlock, c.Height - this._dimmPoint.Y);
            this._textBlock.Padding = new Thickness(5);

            // Here the scale centre reuses the rotation centre; ScaleTransOrigin is not read.
            this._textTransPoint.X = this._transOrigin.X - textLeft;
            this._textTransPoint.Y = this._transOrigin.Y - textTop;

            this._textBlock.HorizontalAlignment = HorizontalAlignment.Center;

            this._textRotateTransform.CenterX = this._textTransPoint.X;
            this._textRotateTransform.CenterY = this._textTransPoint.Y;
            this._textScaleTransform.CenterX = this._textTransPoint.X;
            this._textScaleTransform.CenterY = this._textTransPoint.Y;

            this._textBlock.Text = this._text;
        }

        /// <summary>
        /// Builds a vertical dimension to the left of the measured points. The dimension line is at
        /// the dimension point's X, and extension lines run leftward from each point.
        /// </summary>
        private void DrawVerticalLeft(Canvas c)
        {
            double tick = this._strInkeThickness * 2d;

            // The far end keeps the dimension line vertical at the dimension point's X, using the
            // end point's Y.
            Point dimEnd = new Point(this._dimmPoint.X, this._endPoint.Y);
            Point extStart1 = new Point(this._startPoint.X - this._offsetFromOrigin, this._startPoint.Y);
            Point extStart2 = new Point(this._dimmPoint.X - this._extBeyondDimLine, this._startPoint.Y);
            Point extEnd1 = new Point(this._endPoint.X - this._offsetFromOrigin, this._endPoint.Y);
            Point extEnd2 = new Point(dimEnd.X - this._extBeyondDimLine, this._endPoint.Y);
            // The line overshoots by ExtBeyondTicks at each end. Since the dimension point lies
            // below the end here, the start gets plus and the end minus.
            Point dimLineStart = new Point(this._dimmPoint.X, this._dimmPoint.Y + this._extBeyondTicks);
            Point dimLineEnd = new Point(dimEnd.X, dimEnd.Y - this._extBeyondTicks);

            LineGeometry lg1 = new LineGeometry(extStart1, extStart2);
            LineGeometry lg2 = new LineGeometry(extEnd1, extEnd2);
            LineGeometry lg3 = new LineGeometry(dimLineStart, dimLineEnd);
            LineGeometry tickStart = new LineGeometry(new Point(this._dimmPoint.X + tick, this._dimmPoint.Y + tick), new Point(this._dimmPoint.X - tick, this._dimmPoint.Y - tick));
            LineGeometry tickEnd = new LineGeometry(new Point(dimEnd.X + tick, dimEnd.Y + tick), new Point(dimEnd.X - tick, dimEnd.Y - tick));

            this._gmgGeometry.Children.Add(lg1);
            this._gmgGeometry.Children.Add(lg2);
            this._gmgGeometry.Children.Add(lg3);
            this._gmgGeometry.Children.Add(tickStart);
            this._gmgGeometry.Children.Add(tickEnd);

            this._textBlock.Foreground = StrokeColor;

            // Positive when the end is above the dimension point. Example: dimension Y 100 and end
            // Y 40 give 60, so the centre label is placed around Y 70.
            double dimLength = this._dimmPoint.Y - dimEnd.Y;
            double textX = 0;
            double textY = 0;

            DrawCanvasUtils.GetTextBlockSize(this._textBlock, ref textX, ref textY);

            if (this._textLocation == Location.Up)
            {
                // For text on the Up side, the text width is added to the offset, so the label
                // clears the vertical line by its full width. The result is used for this Draw
                // only and is restored afterwards.
                ExtFromDimLine += textX;
            }
            else
            {
                ExtFromDimLine = -ExtFromDimLine;
            }

            Point textPoint = new Point();
            double textLeft = 0d;

            switch (this._textPosition)
            {
                case Position.Left:
                    // Label at the dimension point's Y. On the Up side with gap 5 and width 40,
                    // its left edge is 45 units left of the line; otherwise it sits 5 units to the
                    // right.
                    textPoint = new Point(this._dimmPoint.X - ExtFromDimLine, this._dimmPoint.Y);
                    textLeft = textPoint.X;
                    Canvas.SetTop(this._textBlock, this._dimmPoint.Y);
                    break;
                case Position.Center:
                    // Vertical midpoint of the line, raised by half the base text size so the text
                    // centres on it.
                    textPoint = new Point(dimEnd.X - ExtFromDimLine, this._dimmPoint.Y - dimLength / 2 - this._textSize / 2);
                    textLeft = textPoint.X;
                    Canvas.SetBottom(this._textBlock, c.Height - (this._dimmPoint.Y - dimLength / 2 + textY / 2));
                    break;
                case Position.Right:
                    textPoint = new Point(dimEnd.X - ExtFromDimLine, dimEnd.Y - this._textSize - 5);
                    textLeft = textPoint.X;
                    Canvas.SetBottom(this._textBlock, c.Height - dimEnd.Y);
                    break;
            }

            double textTop = textPoint.Y;

            // The right edge is anchored at the line's X, which puts the label to the left of the
            // dimension line on the canvas.
            Canvas.SetRight(this._textBlock, c.Width - this._dimmPoint.X);

            this._textTransPoint.X = this._transOrigin.X - textLeft;
            this._textTransPoint.Y = this._transOrigin.Y - textTop;

            this._textBlock.Padding = new Thickness(5);
            this._textBlock.HorizontalAlignment = HorizontalAlignment.Center;

            this._textRotateTransform.CenterX = this._textTransPoint.X;
            this._textRotateTransform.CenterY = this._textTransPoint.Y;
            this._textScaleTransform.CenterX = this._textTransPoint.X;
            this._textScaleTransform.CenterY = this._textTransPoint.Y;

            this._textBlock.Text = this._text;
            this._textBlock.TextAlignment = TextAlignment.Right;
        }

        /// <summary>
        /// Mirror of DrawVerticalLeft: extension lines run rightward and the dimension line sits to
        /// the right of the points.
        /// </summary>
        private void DrawVerticalRight(Canvas c)
        {
            double tick = this._strInkeThickness * 2d;

            Point dimEnd = new Point(this._dimmPoint.X, this._endPoint.Y);
            Point extStart1 = new Point(this._startPoint.X + this._offsetFromOrigin, this._startPoint.Y);
            Point extStart2 = new Point(this._dimmPoint.X + this._extBeyondDimLine, this._startPoint.Y);
            Point extEnd1 = new Point(this._endPoint.X + this._offsetFromOrigin, this._endPoint.Y);
            Point extEnd2 = new Point(dimEnd.X + this._extBeyondDimLine, this._endPoint.Y);
            // Line ends overshoot by ExtBeyondTicks in the opposite sense to DrawVerticalLeft,
            // going up from the dimension point and down from the far end.
            Point dimLineStart = new Point(this._dimmPoint.X, this._dimmPoint.Y - this._extBeyondTicks);
            Point dimLineEnd = new Point(dimEnd.X, dimEnd.Y + this._extBeyondTicks);

            LineGeometry lg1 = new LineGeometry(extStart1, extStart2);
            LineGeometry lg2 = new LineGeometry(extEnd1, extEnd2);
            LineGeometry lg3 = new LineGeometry(dimLineStart, dimLineEnd);
            LineGeometry tickStart = new LineGeometry(new Point(this._dimmPoint.X + tick, this._dimmPoint.Y + tick), new Point(this._dimmPoint.X - tick, this._dimmPoint.Y - tick));
            LineGeometry tickEnd = new LineGeometry(new Point(dimEnd.X + tick, dimEnd.Y + tick), new Point(dimEnd.X - tick, dimEnd.Y - tick));

            this._gmgGeometry.Children.Add(lg1);
            this._gmgGeometry.Children.Add(lg2);
            this._gmgGeometry.Children.Add(lg3);
            this._gmgGeometry.Children.Add(tickStart);
            this._gmgGeometry.Children.Add(tickEnd);

            this._textBlock.Foreground = StrokeColor;

            double dimLength = this._dimmPoint.Y - dimEnd.Y;
            double textX = 0;
            double textY = 0;

            DrawCanvasUtils.GetTextBlockSize(this._textBlock, ref textX, ref textY);

            if (this._textLocation != Location.Up)
            {
                // For text not on the Up side, the offset becomes negative and includes the text
                // width, so adding it to the line's X moves the label left by its width plus the
                // gap. The stored value is restored after the Draw.
                ExtFromDimLine = -(textX + ExtFromDimLine);
            }

            Point textPoint = new Point();
            double textLeft = 0d;

            switch (this._textPosition)
            {
                case Position.Left:
                    // The Left and Right positions are mirrored relative to DrawVerticalLeft: Left
                    // sits near the far end and Right at the dimension point.
                    textPoint = new Point(dimEnd.X + ExtFromDimLine, dimEnd.Y - this._textSize - 5);
                    textLeft = textPoint.X;
                    Canvas.SetTop(this._textBlock, this._dimmPoint.Y);
                    break;
                case Position.Center:
                    // Same midpoint rule as DrawVerticalLeft. Example: dimension Y 100, end Y 40
                    // and text size 12 give Y 64.
                    textPoint = new Point(dimEnd.X + ExtFromDimLine, this._dimmPoint.Y - dimLength / 2 - this._textSize / 2);
                    textLeft = textPoint.X;
                    Canvas.SetBottom(this._textBlock, c.Height - (this._dimmPoint.Y - dimLength / 2 + this._textSize / 2));
                    break;
                case Position.Right:
                    textPoint = new Point(this._dimmPoint.X + ExtFromDimLine, this._dimmPoint.Y);
                    textLeft = textPoint.X;
                    Canvas.SetBottom(this._textBlock, c.Height - dimEnd.Y);
                    break;
            }

            double textTop = textPoint.Y;

            // The left edge is anchored at the line's X, so on the canvas the label starts to the
            // right of the dimension line.
            Canvas.SetLeft(this._textBlock, this._dimmPoint.X);

            this._textTransPoint.X = this._transOrigin.X - textLeft;
            this._textTransPoint.Y = this._transOrigin.Y - textTop;

            this._textBlock.Padding = new Thickness(5);
            this._textBlock.HorizontalAlignment = HorizontalAlignment.Center;

            this._textRotateTransform.CenterX = this._textTransPoint.X;
            this._textRotateTransform.CenterY = this._textTransPoint.Y;
            this._textScaleTransform.CenterX = this._textTransPoint.X;
            this._textScaleTransform.CenterY = this._textTransPoint.Y;

            this._textBlock.Text = this._text;
            // Left alignment keeps the text hugging the line on its right side, matching the right
            // alignment used for the left-side variant.
            this._textBlock.TextAlignment = TextAlignment.Left;
        }

        #endregion 

        #region Auxilary functions

        /// <summary>
        /// Runs before every build. Horizontal dimensions compare the label width with the
        /// horizontal span between start and end; vertical ones compare the label height with the
        /// vertical span.
        /// </summary>
        private void AdjustTextLocation()
        {
            double textX = 0d;
            double textY = 0d;
            double length = 0d;

            DrawCanvasUtils.GetTextBlockSize(this._textBlock, ref textX, ref textY);

            if (this._locationDim == DimmLocation.HorizontDown)
            {
                // Absolute span, so the order of start and end does not matter. Example: X 10 and
                // 40 give 30; a label 35 wide counts as too wide.
                length = StartPoint.X - EndPoint.X;
                if (textX > Math.Abs(length))
                {
                    if (this._textLocation == Location.Up)
                    {
                        TextLocation = Location.Down;
                    }

                    // When too wide, a HorizontDown label is moved to the Down side and the gap
                    // becomes ExtBeyondDimLine plus 1, which is 11 by default. Both changes
                    // outlast this Draw.
                    ExtFromDimLine = ExtBeyondDimLine + 1d;
                }
            }
            else if (this._locationDim == DimmLocation.HorizontUp)
            {
                length = StartPoint.X - EndPoint.X;
                if (textX > Math.Abs(length))
                {
                    if (this._textLocation == Location.Down)
                    {
                        TextLocation = Location.Up;
                    }

                    ExtFromDimLine = ExtBeyondDimLine + 1d;
                }
            }

            if (this._locationDim == DimmLocation.VerticalRight || this._locationDim == DimmLocation.VerticalLeft)
            {
                // The vertical case changes only the gap, never the text side.
                length = StartPoint.Y - EndPoint.Y;
                if (textY > Math.Abs(length))
                {
                    ExtFromDimLine = ExtBeyondDimLine + 1d;
                }
            }
        }

        #endregion 

        #region Event handlers

        /// <summary>
        /// Shared click handler for path and label; it does nothing when insensitive or when no
        /// control is attached.
        /// </summary>
        void _textBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this._isSensitive)
            {
                return;
            }

            if (this._textBox == null)
            {
                return;
            }

            // Focus is requested first; a TextBox then has its whole content selected, so typing
            // replaces the old value.
            this._textBox.Focus();

            if (this._textBox is TextBox)
            {
                ((TextBox)this._textBox).SelectAll();
            }
            else if (this._textBox is ComboBox)
            {
                ((ComboBox)this._textBox).Focusable = true;
            }
        }

        /// <summary>
        /// Hovering either the path or the label paints both with the active brush, and the fill
        /// covers any closed area in the geometry.
        /// </summary>
        void DimensionMouseEnter(object sender, MouseEventArgs e)
        {
            if (!this._isSensitive)
            {
                return;
            }

            this._pathDimmension.Stroke = DrawSettings.DimLineBrushActive;
            this._pathDimmension.Fill = DrawSettings.DimLineBrushActive;
            this._textBlock.Foreground = DrawSettings.DimLineBrushActive;
        }

        /// <summary>
        /// Leaving resets to the plain dimension brush from DrawSettings, not to StrokeColor;
        /// StrokeColor comes back only on the next Draw.
        /// </summary>
        void DimensionMouseLeave(object sender, MouseEventArgs e)
        {
            if (!this._isSensitive)
            {
                return;
            }

            this._pathDimmension.Stroke = DrawSettings.DimLineBrush;
            this._pathDimmension.Fill = DrawSettings.DimLineBrush;
            this._textBlock.Foreground = DrawSettings.DimLineBrush;
        }
        #endregion
    }
}
