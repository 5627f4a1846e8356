using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using BraveRex.Common;

namespace BraveRex.Controls.Primitives
{
	/// <summary>
	/// A dimensionable <see cref="ShapePartProvider"/>.
	/// </summary>
	public abstract class DimensionableShapePartProvider : ScalableShapePartProvider
	{
		/// <summary>
		/// The default <see cref="DimensionStrokeThickness"/>.
		/// </summary>
		private const double DefaultDimensionStrokeThickness = 4;

		/// <summary>
		/// Default <see cref="DimensionStrokeMiterLimit"/>.
		/// </summary>
		private const double DefaultDimensionStrokeMiterLimit = 20;

		/// <summary>
		/// The default <see cref="DimensionProtuberance"/>.
		/// </summary>
		private const double DefaultDimensionProtuberance = 0;

		/// <summary>
		/// The <see cref="Pen"/> coresponding to the <see cref="DimensionStroke"/>.
		/// </summary>
		private readonly Pen dimensionPen = new Pen();

		/// <summary>
		/// The <see cref="GeometryShapePart"/>s (<see cref="DimensionBase"/>).
		/// </summary>
		protected readonly ShapePartContainer<GeometryShapePart> dimensions;

		/// <summary>
		/// The <see cref="LabelShapePart"/>s (<see cref="DimensionBase.Label"/>).
		/// </summary>
		protected readonly ShapePartContainer<LabelShapePart> dimensionLabels;

		/// <summary>
		/// The <see cref="Pen"/> coresponding to the <see cref="DimensionStroke"/>.
		/// </summary>
		protected DimensionableShapePartProvider()
		{
			dimensions = CreateHitTestableContainer<GeometryShapePart>();
			dimensionLabels = CreateHitTestableContainer<LabelShapePart>();
		}

		public Pen DimensionPen
		{
			get
			{
				// A fresh copy is returned on every read, so callers cannot change the shared pen
				// through this property. Every dimension part gets its own copy, and the copy does
				// not follow later changes to the pen.
				return this.dimensionPen.Clone();
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStroke"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeProperty =
			DependencyProperty.Register(
			"DimensionStroke",
			typeof(Brush),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(null, DimensionStrokeChanged));

		/// <summary>
		/// Callback for <see cref="DimensionStroke"/> property (static).
		/// </summary>
		private static void DimensionStrokeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			// The static callback forwards to the instance method only for this type, so
			// subclasses can override the virtual hook.
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeChanged(
					(Brush)o.OldValue,
					(Brush)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStroke"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeChanged(Brush oldValue, Brush newValue)
		{
			// The brush goes straight onto the shared pen. The copies already handed out are
			// refreshed by OnDimensionPenChanged in the next line.
			this.dimensionPen.Brush = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The <see cref="Brush"/> that specifies how the dimension is painted.
		/// </summary>
		public Brush DimensionStroke
		{
			get
			{
				return (Brush)GetValue(DimensionStrokeProperty);
			}
			set
			{
				SetValue(DimensionStrokeProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeThickness"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeThicknessProperty =
			DependencyProperty.Register(
			"DimensionStrokeThickness",
			typeof(double),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(0d, DimensionStrokeThicknessChanged, CoerceDimensionStrokeThikness));

		/// <summary>
		/// <see cref="CoerceValueCallback"/> for <see cref="DimensionStrokeThickness"/> (static).
		/// </summary>
		private static object CoerceDimensionStrokeThikness(DependencyObject e, object o)
		{
			var p = e as DimensionableShapePartProvider;
			// When the object is not a DimensionableShapePartProvider, the value passes through
			// unchanged and uncoerced.
			return p == null ? o : p.OnCoerceDimensionStrokeThikness((double)o);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeThickness"/> property (static).
		/// </summary>
		private static void DimensionStrokeThicknessChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeThicknessChanged(
					(double)o.OldValue,
					(double)o.NewValue);
		}
		/// <summary>
		/// <see cref="CoerceValueCallback"/> for <see cref="DimensionStrokeThickness"/>.
		/// </summary>
        protected virtual object OnCoerceDimensionStrokeThikness(double value)
        {
            // The coercion turns a negative thickness into its positive value, for example -3
            // becomes 3, so the pen never receives a negative width.
            return Math.Abs(value.GetValueOrDefault());
        }
		/// <summary>
		/// Callback for <see cref="DimensionStrokeThickness"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeThicknessChanged(double oldValue, double newValue)
		{
			// The value arriving here has already been coerced, so it is never negative.
			this.dimensionPen.Thickness = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The width of the dimension outline.
		/// </summary>
		public double DimensionStrokeThickness
		{
			get
			{
				return (double)GetValue(DimensionStrokeThicknessProperty);
			}
			set
			{
				SetValue(DimensionStrokeThicknessProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeStartLineCap"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeStartLineCapProperty =
			DependencyProperty.Register(
			"DimensionStrokeStartLineCap",
			typeof(PenLineCap),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(PenLineCap.Flat, DimensionStrokeStartLineCapChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeStartLineCap"/> property (static).
		/// </summary>
		private static void DimensionStrokeStartLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeStartLineCapChanged(
					(PenLineCap)o.OldValue,
					(PenLineCap)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeStartLineCap"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
		{
			this.dimensionPen.StartLineCap = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The style of one end of the line, which can be flat, square, or round.
		/// </summary>
		public PenLineCap DimensionStrokeStartLineCap
		{
			get
			{
				return (PenLineCap)GetValue(DimensionStrokeStartLineCapProperty);
			}
			set
			{
				SetValue(DimensionStrokeStartLineCapProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeEndLineCap"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeEndLineCapProperty =
			DependencyProperty.Register(
			"DimensionStrokeEndLineCap",
			typeof(PenLineCap),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(PenLineCap.Flat, DimensionStrokeEndLineCapChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeEndLineCap"/> property (static).
		/// </summary>
		private static void DimensionStrokeEndLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeEndLineCapChanged(
					(PenLineCap)o.OldValue,
					(PenLineCap)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeEndLineCap"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
		{
			this.dimensionPen.EndLineCap = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The style of one end of the line, which can be flat, square, or round.
		/// </summary>
		public PenLineCap DimensionStrokeEndLineCap
		{
			get
			{
				return (PenLineCap)GetValue(DimensionStrokeEndLineCapProperty);
			}
			set
			{
				SetValue(DimensionStrokeEndLineCapProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeLineJoin"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeLineJoinProperty =
			DependencyProperty.Register(
			"DimensionStrokeLineJoin",
			typeof(PenLineJoin),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(PenLineJoin.Miter, DimensionStrokeLineJoinChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeLineJoin"/> property (static).
		/// </summary>
		private static void DimensionStrokeLineJoinChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeLineJoinChanged(
					(PenLineJoin)o.OldValue,
					(PenLineJoin)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeLineJoin"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue)
		{
			this.dimensionPen.LineJoin = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The style applied to the joint between the ends of two segments that belong to a single figure of the dimensions.
		/// </summary>
		public PenLineJoin DimensionStrokeLineJoin
		{
			get
			{
				return (PenLineJoin)GetValue(DimensionStrokeLineJoinProperty);
			}
			set
			{
				SetValue(DimensionStrokeLineJoinProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeMiterLimit"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeMiterLimitProperty =
			DependencyProperty.Register(
			"DimensionStrokeMiterLimit",
			typeof(double),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(4d, DimensionStrokeMiterLimitChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeMiterLimit"/> property (static).
		/// </summary>
		private static void DimensionStrokeMiterLimitChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeMiterLimitChanged(
					(double)o.OldValue,
					(double)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeMiterLimit"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeMiterLimitChanged(double oldValue, double newValue)
		{
			this.dimensionPen.MiterLimit = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// An absolute limit on the ratio of a miter length to half the DimensionStrokeThickness of a Pen.
		/// </summary>
		public double DimensionStrokeMiterLimit
		{
			get
			{
				return (double)GetValue(DimensionStrokeMiterLimitProperty);
			}
			set
			{
				SetValue(DimensionStrokeMiterLimitProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeDashCap"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeDashCapProperty =
			DependencyProperty.Register(
			"DimensionStrokeDashCap",
			typeof(PenLineCap),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(PenLineCap.Flat, DimensionStrokeDashCapChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashCap"/> property (static).
		/// </summary>
		private static void DimensionStrokeDashCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeDashCapChanged(
					(PenLineCap)o.OldValue,
					(PenLineCap)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashCap"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue)
		{
			this.dimensionPen.DashCap = newValue;
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// Specifies how the ends of a dash are drawn.
		/// </summary>
		public PenLineCap DimensionStrokeDashCap
		{
			get
			{
				return (PenLineCap)GetValue(DimensionStrokeDashCapProperty);
			}
			set
			{
				SetValue(DimensionStrokeDashCapProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeDashArray"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeDashArrayProperty =
			DependencyProperty.Register(
			"DimensionStrokeDashArray",
			typeof(DoubleCollection),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(null, DimensionStrokeDashArrayChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashArray"/> property (static).
		/// </summary>
		private static void DimensionStrokeDashArrayChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeDashArrayChanged(
					(DoubleCollection)o.OldValue,
					(DoubleCollection)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashArray"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeDashArrayChanged(DoubleCollection oldValue, DoubleCollection newValue)
		{
			// A null array removes the dashes completely. Any other value builds a new DashStyle
			// that takes the current DimensionStrokeDashOffset, so the offset set earlier carries
			// over into the new pattern.
			if (newValue == null)
				this.dimensionPen.DashStyle = null;
			else
				this.dimensionPen.DashStyle = new DashStyle(newValue, DimensionStrokeDashOffset);
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// The pattern of dashes and gaps used to draw the dimensions.
		/// </summary>
		public DoubleCollection DimensionStrokeDashArray
		{
			get
			{
				return (DoubleCollection)GetValue(DimensionStrokeDashArrayProperty);
			}
			set
			{
				SetValue(DimensionStrokeDashArrayProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionStrokeDashOffset"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionStrokeDashOffsetProperty =
			DependencyProperty.Register(
			"DimensionStrokeDashOffset",
			typeof(double),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(0d, DimensionStrokeDashOffsetChanged));
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashOffset"/> property (static).
		/// </summary>
		private static void DimensionStrokeDashOffsetChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionStrokeDashOffsetChanged(
					(double)o.OldValue,
					(double)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="DimensionStrokeDashOffset"/> property.
		/// </summary>
		protected virtual void OnDimensionStrokeDashOffsetChanged(double oldValue, double newValue)
		{
			// When no dash style exists the offset is not stored on the pen. It is only applied
			// later, when a dash array is set and line 406 reads DimensionStrokeDashOffset again.
			var ds = this.dimensionPen.DashStyle;
			if (ds != null)
				ds.Offset = newValue;
			// The pen is pushed out again even when no dash style exists. This keeps every change
			// path the same: update the shared pen, then refresh all the parts.
			this.OnDimensionPenChanged();
		}
		/// <summary>
		/// Specifies where in the dash pattern to start a dash.
		/// </summary>
		public double DimensionStrokeDashOffset
		{
			get
			{
				return (double)GetValue(DimensionStrokeDashOffsetProperty);
			}
			set
			{
				SetValue(DimensionStrokeDashOffsetProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="DimensionProtuberance"/>.
		/// </summary>
		public static readonly DependencyProperty DimensionProtuberanceProperty =
			DependencyProperty.Register(
			"DimensionProtuberance",
			typeof(double),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(4d, DimensionProtuberanceChanged, CoerceDimensionProtuberance));
		/// <summary>
		/// <see cref="CoerceValueCallback"/> for <see cref="DimensionProtuberance"/> (static).
		/// </summary>
		private static object CoerceDimensionProtuberance(DependencyObject e, object o)
		{
			var p = e as DimensionableShapePartProvider;
			// When the object is not a DimensionableShapePartProvider, the value passes through
			// unchanged.
			return p == null ? o : p.OnCoerceDimensionProtuberance((double)o);
		}
		/// <summary>
		/// Callback for <see cref="DimensionProtuberance"/> property (static).
		/// </summary>
		private static void DimensionProtuberanceChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnDimensionProtuberanceChanged(
					(double)o.OldValue,
					(double)o.NewValue);
		}
		/// <summary>
		/// <see cref="CoerceValueCallback"/> for <see cref="DimensionProtuberance"/>.
		/// </summary>
		protected virtual double OnCoerceDimensionProtuberance(double value)
		{
            // The protuberance is coerced to its absolute value in the same way, for example -2
            // becomes 2, so extension lines always protrude by a length that is not negative.
            return Math.Abs(value.GetValueOrDefault());
		}
		/// <summary>
		/// Callback for <see cref="DimensionProtuberance"/> property.
		/// </summary>
		protected virtual void OnDimensionProtuberanceChanged(double oldValue, double newValue)
		{
			// Unlike the stroke callbacks, this one only updates the drawer and does not call
			// OnDimensionPenChanged, because protuberance is a drawing offset and not a pen
			// setting.
			this.dimensionDrawer.Protuberance = newValue;
		}
		/// <summary>
		/// The amount that the dimension's extension lines protrude below the Dimension Line.
		/// </summary>
		public double DimensionProtuberance
		{
			get
			{
				return (double)GetValue(DimensionProtuberanceProperty);
			}
			set
			{
				SetValue(DimensionProtuberanceProperty, value);
			}
		}

		/// <summary>
		/// The <see cref="DimensionDrawer"/> used to draw <see cref="GeometryShapePart"/> of type <see cref="DimensionBase"/>.
		/// </summary>
		protected readonly DimensionDrawer dimensionDrawer = new DimensionDrawer();

		/// <summary>
		/// The <see cref="DependencyProperty"/> for <see cref="ExtensionLinePadding"/>.
		/// </summary>
		public static readonly DependencyProperty ExtensionLinePaddingProperty =
			DependencyProperty.Register(
			"ExtensionLinePadding",
			typeof(double),
			typeof(DimensionableShapePartProvider),
			new UIPropertyMetadata(0d, ExtensionLinePaddingChanged));
		/// <summary>
		/// Callback for <see cref="ExtensionLinePadding"/> property (static).
		/// </summary>
		private static void ExtensionLinePaddingChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
		{
			var p = e as DimensionableShapePartProvider;
			if (p != null)
				p.OnExtensionLinePaddingChanged(
					(double)o.OldValue,
					(double)o.NewValue);
		}
		/// <summary>
		/// Callback for <see cref="ExtensionLinePadding"/> property.
		/// </summary>
		protected virtual void OnExtensionLinePaddingChanged(double oldValue, double newValue)
		{
			// Only the drawer holds this value. The pen and the existing parts are not touched
			// here.
			this.dimensionDrawer.ExPadding = newValue;
		}
		/// <summary>
		/// Amount that the extension lines of a dimension start from its defining points.
		/// </summary>
		public double ExtensionLinePadding
		{
			get
			{
				return (double)GetValue(ExtensionLinePaddingProperty);
			}
			set
			{
				SetValue(ExtensionLinePaddingProperty, value);
			}
		}

		/// <summary>
		/// Initializes static variables.
		/// </summary>
		static DimensionableShapePartProvider()
		{
			// The inherited Shape stroke properties are rerouted here to the same callbacks as the
			// Dimension* properties. Setting Stroke, StrokeThickness and the rest on this type
			// therefore changes the dimension pen as well. Whichever of the two was set last
			// decides what the pen holds.
			Shape.StrokeThicknessProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(Shape.StrokeThicknessProperty.DefaultMetadata.DefaultValue, DimensionStrokeThicknessChanged, CoerceDimensionStrokeThikness));
			Shape.StrokeProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeChanged));
			Shape.StrokeStartLineCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeStartLineCapChanged));
			Shape.StrokeEndLineCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeEndLineCapChanged));
			Shape.StrokeDashCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeDashCapChanged));
			Shape.StrokeLineJoinProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeLineJoinChanged));
			Shape.StrokeDashArrayProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeDashArrayChanged));
			Shape.StrokeDashOffsetProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeDashOffsetChanged));
			Shape.StrokeMiterLimitProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(DimensionStrokeMiterLimitChanged));
			// Stretch is fixed to None by default, so the shape is not scaled to fit its layout
			// box. This keeps dimension geometry at the coordinates it was built with.
			Shape.StretchProperty.OverrideMetadata(typeof(DimensionableShapePartProvider),
				new FrameworkPropertyMetadata(Stretch.None));
		}

		/// <summary>
		/// Indicates the <see cref="ShapePartContainer{T}"/> of T : (<see cref="GeometryShapePart"/> and <see cref="DimensionBase"/>) is updated.
		/// </summary>
		protected void OnDimensionPenChanged()
		{
			// Pen changes reach the existing dimension parts only through this loop. Each part
			// gets a new copy of the pen, so a part holds the state at the time of the last change
			// and does not pick up later edits on its own.
			foreach (GeometryShapePart dimension in this.dimensions)
				dimension.Pen = this.DimensionPen;
		}

		/// <summary>
		/// Creates derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
			Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
			string name, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = default(Vector?)) where T : DimensionBase
		{
			// The label is created with the dimension's name and added to the container before the
			// dimension exists. This way the label is already registered when the factory receives
			// it.
			var label = new LabelShapePart(name);
			labels.Add(label);
			// The initializer is optional, and it runs before the dimension is built, so any label
			// settings are in place when the dimension first sees the label.
			if (initializeLabel != null)
				initializeLabel(label);
			// The factory delegate decides the concrete dimension type. Dimension and
			// DirectDimension have factories below that match this signature.
			var dimension = createDimension(name, label, pinPoint1, pinPoint2, orientation);
			// The set ignores a dimension that is already present. The label added above stays in
			// the container either way.
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates derived type of <see cref="DimensionBase"/> that supports rotateable <see cref="ILabel"/> (static method).
		/// </summary>
		protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
			Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
			string name, PinPoint pinPoint1, PinPoint pinPoint2) where T : DimensionBase
		{
			var label = new LabelShapePart(name);
			labels.Add(label);
			if (initializeLabel != null)
				initializeLabel(label);
			// This overload always creates a rotateable dimension, so the rotate flag is fixed to
			// true and no orientation can be supplied.
			var dimension = createDimension(name, label, pinPoint1, pinPoint2, true);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
			Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
			string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = default(Vector?)) where T : DimensionBase
		{
			var label = new LabelShapePart(name);
			labels.Add(label);
			if (initializeLabel != null)
				initializeLabel(label);
			var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates rotateable derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
			ISet<DimensionBase> dimensions, string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2) where T : DimensionBase
		{
			// The caller provides the label here, so nothing is added to a label container.
			var dimension = createDimension(name, label, pinPoint1, pinPoint2, true);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
			ISet<DimensionBase> dimensions, string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = default(Vector?)) where T : DimensionBase
		{
			// The caller provides the label and owns its registration. Only the dimension is added
			// to the set.
			var dimension = createDimension(name, label, pinPoint1, pinPoint2, orientation);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates rotateable derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateRotateableDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
			ISet<DimensionBase> dimensions, string name, ILabel label,  string text, PinPoint pinPoint1, PinPoint pinPoint2) where T : DimensionBase
		{
			var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, true);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// Creates derived type of <see cref="DimensionBase"/> (static method).
		/// </summary>
		protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, T> createDimension,
			ISet<DimensionBase> dimensions, string name, ILabel label,  string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = default(Vector?)) where T : DimensionBase
		{
			var dimension = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
			dimensions.Add(dimension);
			return dimension;
		}
		/// <summary>
		/// <see cref="Dimension"/> factory.
		/// </summary>
		protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
		{
			return new Dimension(name, label, pinPoint1, pinPoint2, isRotateable);
		}
		/// <summary>
		/// <see cref="DirectDimension"/> factory.
		/// </summary>
		protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
		{
			return new DirectDimension(name, label, pinPoint1, pinPoint2, isRotateable);
		}
		/// <summary>
		/// <see cref="Dimension"/> factory.
		/// </summary>
		protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
		{
			return new Dimension(name, label, pinPoint1, pinPoint2, orientation);
		}
		/// <summary>
		/// <see cref="DirectDimension"/> factory.
		/// </summary>
		protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
		{
			return new DirectDimension(name, label, pinPoint1, pinPoint2, orientation);
		}
		/// <summary>
		/// <see cref="Dimension"/> factory.
		/// </summary>
		protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
		{
			return new Dimension(name, text, label, pinPoint1, pinPoint2, orientation);
		}
		/// <summary>
		/// <see cref="DirectDimension"/> factory.
		/// </summary>
		protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
		{
			return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation);
		}
		/// <summary>
		/// <see cref="Dimension"/> factory.
		/// </summary>
		protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
		{
			return new Dimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
		}
		/// <summary>
		/// <see cref="DirectDimension"/> factory.
		/// </summary>
		protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
		{
			return new DirectDimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
		}

		/// <summary>
		/// Return <see cref="DimensionableShapePartProvider.dimensions"/>.
		/// </summary>
		public ShapePartContainer<GeometryShapePart> GetHitTestableGeometries()
		{
			// This returns the live container, not a copy, so hit testing sees the current
			// dimension parts.
			return this.dimensions;
		}
		/// <summary>
		/// Returns <see cref="DimensionableShapePartProvider.dimensionLabels"/>.
		/// </summary>
		public ShapePartContainer<LabelShapePart> GetHitTestableLabels()
		{
			// This returns the live label container, not a copy.
			return this.dimensionLabels;
		}
	}
}
