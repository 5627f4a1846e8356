/*
 * Places a text label along a line segment in WPF and keeps it readable. Text styling lives in
 * dependency properties borrowed from TextBlock, and each is bound into an owned TextBlock that
 * sits inside a rotatable Decorator exposed as Visual. Any change to StartPoint, EndPoint,
 * AreaHeight or ShiftDirection reruns UpdateLocation. That method picks a rotation angle, computes
 * an axis-aligned rectangle beside the segment, arranges the Decorator into it and stores it as
 * Bounds. When the measured text does not fit, the segment used for the rectangle is stretched or
 * moved along the line, and for any direction other than None the Shifted event reports the offset
 * used.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

using BraveRex.Extensions;

namespace BraveRex.Controls.Primitives {
	/// <summary>
	/// Being a DependencyObject rather than an element, it is not itself drawn; the Decorator
	/// returned by Visual is the part that is measured, arranged and rendered.
	/// </summary>
	public class LabelShapePart : DependencyObject, ILabelShapePart, IShapePart, ILabel {

		#region Fields

		/// <summary>
		/// Reference direction for Vector.AngleBetween in UpdateLocation. Because screen y grows
		/// downward, a segment pointing straight down measures +90.
		/// </summary>
		protected static readonly Vector axisXVector = new Vector(1, 0);
		/// <summary>
		/// Shared by all instances and set once in the static constructor. A -90 degree rotation
		/// maps (x, y) to (y, -x), so a rightward segment gets its padding band above it.
		/// </summary>
		protected static RotateTransform rotate90;
		/// <summary>
		/// The Decorator's own rotation; UpdateLocation sets its Angle so the text follows the
		/// segment's slope without reading upside down.
		/// </summary>
		readonly RotateTransform _rotate;
		/// <summary>
		/// Receives every text property above only through the bindings made in the constructor.
		/// </summary>
		readonly TextBlock _textBlock;
		/// <summary>
		/// Carries the rotation and is measured and arranged directly by UpdateLocation.
		/// </summary>
		readonly Decorator _root;
		event EventHandler<LabelShiftedEventArgs> _shifted;

		#endregion

		#region Dependency properties

		/// <summary>
		/// AddOwner reuses the TextBlock property and its default metadata, so these values start
		/// with the same defaults as the TextBlock they are bound into.
		/// </summary>
		public readonly static DependencyProperty TextProperty = TextBlock.TextProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty PaddingProperty = TextBlock.PaddingProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty BackgroundProperty = TextBlock.BackgroundProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty ForegroundProperty = TextBlock.ForegroundProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty BaseLineOffsetProperty = TextBlock.BaselineOffsetProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty FontFamilyProperty = TextBlock.FontFamilyProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty FontSizeProperty = TextBlock.FontSizeProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty FontStretchProperty = TextBlock.FontStretchProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty FontStyleProperty = TextBlock.FontStyleProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty FontWeightProperty = TextBlock.FontWeightProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty LineHeightProperty = TextBlock.LineHeightProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty LineStackingStrategyProperty = TextBlock.LineStackingStrategyProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty TextAlignmentProperty = TextBlock.TextAlignmentProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty TextDecorationsProperty = TextBlock.TextDecorationsProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty TextEffectsProperty = TextBlock.TextEffectsProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty TextTrimmingProperty = TextBlock.TextTrimmingProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty TextWrappingProperty = TextBlock.TextWrappingProperty.AddOwner(typeof(LabelShapePart));
		/// <summary>
		/// These four properties drive placement; each change callback calls UpdateLocation with
		/// the new value, and WPF skips the callback when the value set equals the current one.
		/// </summary>
		public readonly static DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(LabelShapePart), new UIPropertyMetadata(default(Point), (o, e) => ((LabelShapePart)o).OnStartPointChanged((Point)e.OldValue, (Point)e.NewValue)));
		public readonly static DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(LabelShapePart), new UIPropertyMetadata(default(Point), (o, e) => ((LabelShapePart)o).OnEndPointChanged((Point)e.OldValue, (Point)e.NewValue)));
		public readonly static DependencyProperty AreaHeightProperty = DependencyProperty.Register("AreaHeight", typeof(double), typeof(LabelShapePart), new UIPropertyMetadata(0d, (o, e) => ((LabelShapePart)o).OnAreaHeightChanged((double)e.OldValue, (double)e.NewValue)));
		public readonly static DependencyProperty ShiftDirectionProperty = DependencyProperty.Register("ShiftDirection", typeof(ShiftDirection), typeof(LabelShapePart), new PropertyMetadata(ShiftDirection.None, (o, e) => ((LabelShapePart)o).OnShiftDirectionChanged((ShiftDirection)e.OldValue, (ShiftDirection)e.NewValue)));
		/// <summary>
		/// Forwarded to the TextBlock, so they position the text inside the Decorator rather than
		/// the Decorator itself.
		/// </summary>
		public readonly static DependencyProperty HorizontalAlignmentProperty = FrameworkElement.HorizontalAlignmentProperty.AddOwner(typeof(LabelShapePart));
		public readonly static DependencyProperty VerticalAlignmentProperty = FrameworkElement.VerticalAlignmentProperty.AddOwner(typeof(LabelShapePart));

		#endregion

		#region Properties

		string _name;
		public string Name {
			get { return _name; }
			private set { _name = value; }
		}
		public Visual Visual {
			get { return _root; }
		}
		/// <summary>
		/// Last rectangle the Decorator was arranged into; it stays a zero rect until a segment
		/// with distinct end points is set.
		/// </summary>
		Rect _bounds;
		public Rect Bounds {
			get { return _bounds; }
			private set { _bounds = value; }
		}
		/// <summary>
		/// Direct access to the hosted TextBlock's inline content, not mirrored by a dependency
		/// property here.
		/// </summary>
		public InlineCollection Inlines {
			get { return _textBlock.Inlines; }
		}
		[Localizability(LocalizationCategory.Text)]
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		public Thickness Padding {
			get { return (Thickness)GetValue(PaddingProperty); }
			set { SetValue(PaddingProperty, value); }
		}
		public Brush Background {
			get { return (Brush)GetValue(BackgroundProperty); }
			set { SetValue(BackgroundProperty, value); }
		}
		public Brush Foreground {
			get { return (Brush)GetValue(ForegroundProperty); }
			set { SetValue(ForegroundProperty, value); }
		}
		public double BaseLineOffset {
			get { return (double)GetValue(BaseLineOffsetProperty); }
			set { SetValue(BaseLineOffsetProperty, value); }
		}
		[Localizability(LocalizationCategory.Font)]
		public FontFamily FontFamily {
			get { return (FontFamily)GetValue(FontFamilyProperty); }
			set { SetValue(FontFamilyProperty, value); }
		}
		[Localizability(LocalizationCategory.None), TypeConverter(typeof(FontSizeConverter))]
		public double FontSize {
			get { return (double)GetValue(FontSizeProperty); }
			set { SetValue(FontSizeProperty, value); }
		}
		public FontStretch FontStretch {
			get { return (FontStretch)GetValue(FontStretchProperty); }
			set { SetValue(FontStretchProperty, value); }
		}
		public FontStyle FontStyle {
			get { return (FontStyle)GetValue(FontStyleProperty); }
			set { SetValue(FontStyleProperty, value); }
		}
		public FontWeight FontWeight {
			get { return (FontWeight)GetValue(FontWeightProperty); }
			set { SetValue(FontWeightProperty, value); }
		}
		[TypeConverter(typeof(LengthConverter))]
		public double LineHeight {
			get { return (double)GetValue(LineHeightProperty); }
			set { SetValue(LineHeightProperty, value); }
		}
		public LineStackingStrategy LineStackingStrategy {
			get { return (LineStackingStrategy)GetValue(LineStackingStrategyProperty); }
			set { SetValue(LineStackingStrategyProperty, value); }
		}
		public TextAlignment TextAlignment {
			get { return (TextAlignment)GetValue(TextAlignmentProperty); }
			set { SetValue(TextAlignmentProperty, value); }
		}
		public TextDecorationCollection TextDecorations {
			get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); }
			set { SetValue(TextDecorationsProperty, value); }
		}
		public TextEffectCollection TextEffects {
			get { return (TextEffectCollection)GetValue(TextEffectsProperty); }
			set { SetValue(TextEffectsProperty, value); }
		}
		public TextTrimming TextTrimming {
			get { return (TextTrimming)GetValue(TextTrimmingProperty); }
			set { SetValue(TextTrimmingProperty, value); }
		}
		public TextWrapping TextWrapping {
			get { return (TextWrapping)GetValue(TextWrappingProperty); }
			set { SetValue(TextWrappingProperty, value); }
		}

		public Point StartPoint {
			get { return (Point)GetValue(StartPointProperty); }
			set { SetValue(StartPointProperty, value); }
		}

		public Point EndPoint {
			get { return (Point)GetValue(EndPointProperty); }
			set { SetValue(EndPointProperty, value); }
		}
		/// <summary>
		/// Used as the padding distance in CalculateLocation. At the default 0 the band is just the
		/// segment's bounding box, so a horizontal segment yields a zero-height rect and any text
		/// with height takes the shifting path.
		/// </summary>
		public double AreaHeight {
			get { return (double)GetValue(AreaHeightProperty); }
			set { SetValue(AreaHeightProperty, value); }
		}
		public ShiftDirection ShiftDirection {
			get { return (ShiftDirection)GetValue(ShiftDirectionProperty); }
			set { SetValue(ShiftDirectionProperty, value); }
		}
		/// <summary>
		/// Placement is recomputed on every single change, so setting StartPoint and then EndPoint
		/// lays out twice; while both points are equal the pass exits early.
		/// </summary>
		protected virtual void OnStartPointChanged(Point oldValue, Point newValue) {
			UpdateLocation(newValue, EndPoint, ShiftDirection, AreaHeight);
		}
		protected virtual void OnEndPointChanged(Point oldValue, Point newValue) {
			UpdateLocation(StartPoint, newValue, ShiftDirection, AreaHeight);
		}
		protected virtual void OnAreaHeightChanged(double oldValue, double newValue) {
			UpdateLocation(StartPoint, EndPoint, ShiftDirection, newValue);
		}
		protected virtual void OnShiftDirectionChanged(ShiftDirection oldValue, ShiftDirection newValue) {
			UpdateLocation(StartPoint, EndPoint, newValue, AreaHeight);
		}

		public HorizontalAlignment HorizontalAlignment {
			get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }
			set { SetValue(HorizontalAlignmentProperty, value); }
		}
		public VerticalAlignment VerticalAlignment {
			get { return (VerticalAlignment)GetValue(VerticalAlignmentProperty); }
			set { SetValue(VerticalAlignmentProperty, value); }
		}

		#endregion

		#region Events

		/// <summary>
		/// Explicit interface event forwards to the internal one, so both ways of subscribing share
		/// the single _shifted handler list.
		/// </summary>
		event EventHandler<LabelShiftedEventArgs> ILabel.Shifted {
			add { Shifted += value; }
			remove { Shifted -= value; }
		}
		internal event EventHandler<LabelShiftedEventArgs> Shifted {
			add { _shifted += value; }
			remove { _shifted -= value; }
		}
		/// <summary>
		/// Called only from the shifting CalculateLocation, with the offset vector and whether
		/// UpdateLocation swapped the end points.
		/// </summary>
		void OnShifted(Vector direction, bool swap) {
			if (_shifted != null)
				_shifted(this, new LabelShiftedEventArgs(direction, swap));
		}

		#endregion

		static LabelShapePart() {
			rotate90 = new RotateTransform(-90);
		}

		#region LabelShapePart

		/// <summary>
		/// Supplies a fresh TextBlock.
		/// </summary>
		public LabelShapePart(string name)
			: this(name, new TextBlock()) {
		}
		/// <summary>
		/// A supplied TextBlock has its text properties overwritten by bindings to this object, and
		/// because it becomes the Decorator's child it must not already have a parent element.
		/// </summary>
		public LabelShapePart(string name, TextBlock textBlock) {
			Name = name;

			_root = new Decorator();
			// Rotation pivots about the centre of the arranged rectangle, so the text turns in
			// place inside Bounds.
			_root.RenderTransform = _rotate = new RotateTransform();
			_root.RenderTransformOrigin = new Point(0.5, 0.5);
			var content = _textBlock = textBlock;

			// Each binding uses this object as Source with a path from Constants, so values set on
			// the label reach the TextBlock only if those paths resolve to the properties here.
			content.SetBinding(TextBlock.TextProperty, new Binding(Constants.LabelText) { Source = this });
			content.SetBinding(TextBlock.PaddingProperty, new Binding(Constants.LabelPadding) { Source = this });
			content.SetBinding(TextBlock.BackgroundProperty, new Binding(Constants.LabelBackground) { Source = this });

			content.SetBinding(TextBlock.ForegroundProperty, new Binding(Constants.LabelForeground) { Source = this });
			content.SetBinding(TextBlock.BaselineOffsetProperty, new Binding(Constants.LabelBaseLineOffset) { Source = this });
			content.SetBinding(TextBlock.FontFamilyProperty, new Binding(Constants.LabelFontFamily) { Source = this });
			content.SetBinding(TextBlock.FontSizeProperty, new Binding(Constants.LabelFontSize) { Source = this });
			content.SetBinding(TextBlock.FontStretchProperty, new Binding(Constants.LabelFontStretch) { Source = this });
			content.SetBinding(TextBlock.FontStyleProperty, new Binding(Constants.LabelFontStyle) { Source = this });
			content.SetBinding(TextBlock.FontWeightProperty, new Binding(Constants.LabelFontWeight) { Source = this });
			content.SetBinding(TextBlock.LineHeightProperty, new Binding(Constants.LabelLineHeight) { Source = this });
			content.SetBinding(TextBlock.LineStackingStrategyProperty, new Binding(Constants.LabelLineStackingStrategy) { Source = this });
			content.SetBinding(TextBlock.TextAlignmentProperty, new Binding(Constants.LabelTextAlignment) { Source = this });
			content.SetBinding(TextBlock.TextDecorationsProperty, new Binding(Constants.LabelTextDecorations) { Source = this });
			content.SetBinding(TextBlock.TextEffectsProperty, new Binding(Constants.LabelTextEffects) { Source = this });
			content.SetBinding(TextBlock.TextTrimmingProperty, new Binding(Constants.LabelTextTrimming) { Source = this });
			content.SetBinding(TextBlock.TextWrappingProperty, new Binding(Constants.LabelTextWrapping) { Source = this });

			content.SetBinding(FrameworkElement.HorizontalAlignmentProperty, new Binding(Constants.LabelHorizontalAlignment) { Source = this });
			content.SetBinding(FrameworkElement.VerticalAlignmentProperty, new Binding(Constants.LabelVerticalAlignment) { Source = this });

			// The Decorator's Height follows a property on this object, so an explicit height
			// changes the DesiredSize that UpdateLocation compares against.
			_root.SetBinding(FrameworkElement.HeightProperty, new Binding(Constants.LabelHeight) { Source = this });

			_root.Child = content;
		}

		void UpdateLocation(Point start, Point end, ShiftDirection shift, double areaHeight) {
			// Equal points give no direction, so the method returns and keeps the previous
			// rotation, arrangement and Bounds.
			if (end == start)
				return;

			Vector shiftDirection = end - start;
			// AngleBetween yields degrees in (-180, 180]; the rounding happens before the range
			// test, so it decides which side values near ±90 fall on.
			var angle = Math.Round(Vector.AngleBetween(axisXVector, shiftDirection), Constants.RoundFactor);

			Point from, to;
			bool swap;
			// Rightward segments and straight-up ones (-90) keep their order; the rest are
			// reversed and turned by 180. For example, (-10, 0) gives 180, which becomes 0 with
			// swap true; -135 becomes -315, the same turn as 45; straight down, 90, becomes -90.
			if (angle < 90 && angle >= -90) {
				from = start;
				to = end;
				swap = false;
			}
			else {
				angle -= 180;
				from = end;
				to = start;
				swap = true;
			}

			// Render transforms do not affect layout, so the DesiredSize read below is the
			// unrotated text size.
			_rotate.Angle = angle;
			var rect = CalculateLocation(from, to, areaHeight);
			// Unlimited space lets the text report its full natural size, with no wrapping forced
			// by width.
			_root.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			Size size = _root.DesiredSize;

			// If either dimension of the unrotated text exceeds the axis-aligned rect, placement
			// is redone by the shifting overload, which takes the unswapped segment vector.
			if (size.Width > rect.Width || size.Height > rect.Height)
				rect = CalculateLocation(from, to, areaHeight, shiftDirection, swap, shift);

			_root.Arrange(rect);
			Bounds = rect;
		}
		/// <summary>
		/// Returns the bounding box of the band between the segment and a copy moved by padding to
		/// its rotated side. With start (0,0), end (100,0) and padding 20, if Normalise gives (1,0)
		/// the offset is (0,-20), and both rects span x 0..100, y -20..0. For a slanted segment the
		/// box encloses the whole parallelogram, so it is larger than the band.
		/// </summary>
		protected virtual Rect CalculateLocation(Point start, Point end, double padding) {
			var shiftDirection = (end - start).Normalise();
			var orientation = rotate90.Transform(padding * shiftDirection).Round(Constants.RoundFactor);

			var startShift = start + orientation;
			var endShift = end + orientation;
			var location = new Rect(startShift, end);
			return Rect.Union(location, new Rect(endShift, start));
		}
		/// <summary>
		/// Works from end - start and from shiftDirection, the raw segment vector before any swap
		/// (opposite to end - start when swap is true), then delegates to the three-argument
		/// overload.
		/// </summary>
		protected virtual Rect CalculateLocation(Point start, Point end, double padding, Vector shiftDirection, bool swap, ShiftDirection shift) {
			var direction = end - start;
			var offset = shiftDirection;
			Size size = _root.DesiredSize;
			var sizeVector = new Vector(size.Width, _root.DesiredSize.Height);

			// When the diagonal of the text's desired size is longer than the segment, both
			// vectors go through Lenghten with that diagonal length. A 60 by 80 text has diagonal
			// 100, so a segment of length 50 takes this branch.
			double offsetSquared = sizeVector.LengthSquared;
			if (offsetSquared > offset.LengthSquared) {
				var length = Math.Sqrt(offsetSquared);
				direction = direction.Lenghten(length);
				offset = offset.Lenghten(length);
			}

			// None stretches the segment by half of direction at each end and raises no event. For
			// example, start (0,0) and end (10,0), with the branch above skipped, become (-5,0)
			// and (15,0).
			if (shift == ShiftDirection.None) {
				direction = direction / 2;
				end = end + direction;
				start = start - direction;
				return CalculateLocation(start, end, padding);
			}

			// These cases build a segment of the same length as direction, lying wholly before
			// start (Left, Bottom) or wholly after end (Top, Right), so the label moves off the
			// segment rather than overlapping it. Since start and end may have been swapped, the
			// side follows the reading direction. A value matched by no case keeps the segment but
			// still raises Shifted.
			switch (shift) {
				case ShiftDirection.Left:
					end = start;
					start = start - direction;
					break;
				case ShiftDirection.Top:
					start = end;
					end = end + direction;
					break;
				case ShiftDirection.Right:
					start = end;
					end = end + direction;
					break;
				case ShiftDirection.Bottom:
					end = start;
					start = start - direction;
					break;
			}

			// Listeners get the offset, which Lenghten may have changed, and the swap flag before
			// the final rectangle is computed.
			OnShifted(offset, swap);
			return CalculateLocation(start, end, padding);
		}

		#endregion

	}
}
