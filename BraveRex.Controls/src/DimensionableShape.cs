namespace BraveRex.Controls {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using BraveRex.Controls.Primitives;
    using netDxf;
    using netDxf.Tables;
    using System.Text;

    /// <summary>
    /// Represents a base class for any type of dimensionable <see cref="Shape"/>.
    /// </summary>
    public abstract class DimensionableShape : ScalableShape {
        #region constants

        private const double DEFAULT_DIMENSION_STROKE_MITER_LIMIT = 4d;
        private const double DEFAULT_DIMENSION_PROTUBERANCE = 20d;
        private const double DEFAULT_EXTENSION_LINE_PADDING = 0d;
        #endregion

        #region fields

        /// <summary>
        /// The coefficient for scaling of dimensions.
        /// </summary>
        protected double coeff;

        /// <summary>
        /// The <see cref="ShapePartContainer"/> of <see cref="GeometryShapePart"/>s.
        /// </summary>
        protected readonly ShapePartContainer<GeometryShapePart> dimensions;

        /// <summary>
        /// The <see cref="ShapePartContainer"/> of <see cref="LabelShapePart"/>s.
        /// </summary>
        protected readonly ShapePartContainer<LabelShapePart> dimensionLabels;

        /// <summary>
        /// The <see cref="DimensionDrawer"/>.
        /// </summary>
        protected readonly DimensionDrawer dimensionDrawer;
        private readonly Pen dimensionPen;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionableShape"/> class.
        /// </summary>
        protected DimensionableShape(
        ) {
            // DXF export writes the drawing at its own size, as the beam drawings' own export does.
            coeff = 1d;
            dimensions = CreateHitTestableContainer<GeometryShapePart>();
            dimensionLabels = CreateHitTestableContainer<LabelShapePart>();
            dimensionDrawer = new DimensionDrawer();
            // The pen is built from the properties' current values. During construction these are
            // their registered defaults, so the change callbacks keep it in step afterwards.
            dimensionPen = new Pen(DimensionStroke, DimensionStrokeThickness);
            dimensionPen.StartLineCap = DimensionStrokeStartLineCap;
            dimensionPen.EndLineCap = DimensionStrokeEndLineCap;
            dimensionPen.LineJoin = DimensionStrokeLineJoin;
            dimensionPen.MiterLimit = DimensionStrokeMiterLimit;
            dimensionPen.DashCap = DimensionStrokeDashCap;
            // A null or empty dash array leaves the pen solid.
            if ((DimensionStrokeDashArray != null) && (DimensionStrokeDashArray.Count > 0))
                dimensionPen.DashStyle = new DashStyle(DimensionStrokeDashArray, DimensionStrokeDashOffset);
            else
                dimensionPen.DashStyle = null;
        }

        /// <summary>
        /// A <see cref="Pen"/> of <see cref="DimensionableShape"/>.
        /// </summary>
        protected Pen DimensionPen {
            // Each caller gets its own clone, so a dimension holding one is not affected by later
            // edits to the master pen. This is also why OnDimensionPenChanged must hand out fresh
            // clones.
            get { return dimensionPen.Clone(); }
        }

        #region mutable probs

        #region Stroke

        /// <summary>
        /// Identifies the <see cref="DimensionStroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeProperty =
            DependencyProperty.Register("DimensionStroke", typeof(Brush), typeof(DimensionableShape),
                                        new UIPropertyMetadata(null, DimensionStrokePropertyChangedCallback));

        private static void DimensionStrokePropertyChangedCallback(DependencyObject e,
                                                             DependencyPropertyChangedEventArgs o) {
            // The cast guards against the callback firing on an object of another type, and in
            // that case nothing happens.
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeChanged((Brush)o.OldValue, (Brush)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStroke"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeChanged(Brush oldValue, Brush newValue) {
            // Every stroke change edits the single master pen and then pushes fresh clones to all
            // dimensions. Skipping OnDimensionPenChanged would leave the existing dimensions drawn
            // with the old style.
            dimensionPen.Brush = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Canvas, Stroke, using for dimensions
        /// </summary>
        public Brush DimensionStroke {
            get { return (Brush)GetValue(DimensionStrokeProperty); }
            set { SetValue(DimensionStrokeProperty, value); }
        }

        #endregion
        #region StrokeThickness

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeThicknessProperty =
            DependencyProperty.Register("DimensionStrokeThickness", typeof(double), typeof(DimensionableShape),
                                        new UIPropertyMetadata(0d, DimensionStrokeThicknessPropertyChangedCallback,
                                                               DimensionStrokeThicknessCoerceValueCallback));

        /// <summary>
        /// For objects of other types the value is returned uncoerced.
        /// </summary>
        private static object DimensionStrokeThicknessCoerceValueCallback(DependencyObject e, object o) {
            var c = e as DimensionableShape;
            if (c != null)
                return c.OnCoerceDimensionStrokeThikness((double)o);
            return o;
        }

        private static void DimensionStrokeThicknessPropertyChangedCallback(DependencyObject e,
                                                               DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeThicknessChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeThickness"/> property coerced.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual object OnCoerceDimensionStrokeThikness(double value) {
            // A negative thickness is mirrored, so -2 becomes 2 and the pen never gets a negative
            // width.
            return Math.Abs(MathExtensions.GetValueOrDefault(value));
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeThickness"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeThicknessChanged(double oldValue, double newValue) {
            dimensionPen.Thickness = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Canvas, Stroke, using for dimensions thickness
        /// </summary>
        public double DimensionStrokeThickness {
            get { return (double)GetValue(DimensionStrokeThicknessProperty); }
            set { SetValue(DimensionStrokeThicknessProperty, value); }
        }

        #endregion
        #region StrokeStartLineCap

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeStartLineCap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeStartLineCapProperty =
            DependencyProperty.Register("DimensionStrokeStartLineCap", typeof(PenLineCap),
                                        typeof(DimensionableShape),
                                        new UIPropertyMetadata(PenLineCap.Flat,
                                                               DimensionStrokeStartLineCapPropertyChangedCallback));

        private static void DimensionStrokeStartLineCapPropertyChangedCallback(DependencyObject e,
                                                                     DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeStartLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeStartLineCap"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue) {
            dimensionPen.StartLineCap = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Represents the start shape that is drawn at the start of a Pen object.
        /// </summary>
        public PenLineCap DimensionStrokeStartLineCap {
            get { return (PenLineCap)GetValue(DimensionStrokeStartLineCapProperty); }
            set { SetValue(DimensionStrokeStartLineCapProperty, value); }
        }

        #endregion
        #region StrokeEndLineCap

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeEndLineCap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeEndLineCapProperty =
            DependencyProperty.Register("DimensionStrokeEndLineCap", typeof(PenLineCap), typeof(DimensionableShape),
                                        new UIPropertyMetadata(PenLineCap.Flat,
                                                               DimensionStrokeEndLineCapPropertyChangedCallback));

        private static void DimensionStrokeEndLineCapPropertyChangedCallback(DependencyObject e,
                                                                   DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeEndLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeEndLineCap"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue) {
            dimensionPen.EndLineCap = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Represents the end shape that is drawn at the end of a Pen object.
        /// </summary>
        public PenLineCap DimensionStrokeEndLineCap {
            get { return (PenLineCap)GetValue(DimensionStrokeEndLineCapProperty); }
            set { SetValue(DimensionStrokeEndLineCapProperty, value); }
        }

        #endregion
        #region StrokeLineJoin

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeLineJoin"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeLineJoinProperty =
            DependencyProperty.Register("DimensionStrokeLineJoin", typeof(PenLineJoin),
                                        typeof(DimensionableShape),
                                        new UIPropertyMetadata(PenLineJoin.Miter,
                                                               DimensionStrokeLineJoinPropertyChangedCallback));

        private static void DimensionStrokeLineJoinPropertyChangedCallback(DependencyObject e,
                                                                 DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeLineJoinChanged((PenLineJoin)o.OldValue, (PenLineJoin)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeLineJoin"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue) {
            dimensionPen.LineJoin = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Specifies the type of join that is used at the vertices of a Shape element
        /// </summary>
        public PenLineJoin DimensionStrokeLineJoin {
            get { return (PenLineJoin)GetValue(DimensionStrokeLineJoinProperty); }
            set { SetValue(DimensionStrokeLineJoinProperty, value); }
        }

        #endregion
        #region StrokeMiterLimit

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeMiterLimit"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeMiterLimitProperty =
            DependencyProperty.Register("DimensionStrokeMiterLimit", typeof(double), typeof(DimensionableShape),
                                        new UIPropertyMetadata(DEFAULT_DIMENSION_STROKE_MITER_LIMIT,
                                                               DimensionStrokeMiterLimitPropertyChangedCallback));

        private static void DimensionStrokeMiterLimitPropertyChangedCallback(DependencyObject e,
                                                                   DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeMiterLimitChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeMiterLimit"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeMiterLimitChanged(double oldValue, double newValue) {
            dimensionPen.MiterLimit = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Gets or sets a limit on the ratio of the miter length to half the <see cref="DimensionStrokeThickness"/> of the Pen. 
        /// </summary>
        /// <remarks> The default is 4.</remarks>
        public double DimensionStrokeMiterLimit {
            get { return (double)GetValue(DimensionStrokeMiterLimitProperty); }
            set { SetValue(DimensionStrokeMiterLimitProperty, value); }
        }

        #endregion
        #region StrokeDashCap

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeDashCap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeDashCapProperty =
            DependencyProperty.Register("DimensionStrokeDashCap", typeof(PenLineCap), typeof(DimensionableShape),
                                        new UIPropertyMetadata(PenLineCap.Flat,
                                                               DimensionStrokeDashCapPropertyChangedCallback));

        private static void DimensionStrokeDashCapPropertyChangedCallback(DependencyObject e,
                                                               DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeDashCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeDashCap"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue) {
            dimensionPen.DashCap = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Represents the shape that is drawn at the start and end of individual dashes of a Pen object.
        /// </summary>
        public PenLineCap DimensionStrokeDashCap {
            get { return (PenLineCap)GetValue(DimensionStrokeDashCapProperty); }
            set { SetValue(DimensionStrokeDashCapProperty, value); }
        }

        #endregion
        #region StrokeDashArray

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeDashArray"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeDashArrayProperty =
            DependencyProperty.Register("DimensionStrokeDashArray", typeof(DoubleCollection),
                                        typeof(DimensionableShape),
                                        new UIPropertyMetadata(null,
                                                               DimensionStrokeDashArrayPropertyChangedCallback));

        private static void DimensionStrokeDashArrayPropertyChangedCallback(DependencyObject e,
                                                                   DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeDashArrayChanged((DoubleCollection)o.OldValue, (DoubleCollection)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeDashArray"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeDashArrayChanged(DoubleCollection oldValue,
                                                             DoubleCollection newValue) {
            // Unlike the constructor, a non-null empty collection still installs a DashStyle here.
            // The current DimensionStrokeDashOffset is applied at the same time, so an offset set
            // earlier takes effect now.
            if (newValue != null)
                dimensionPen.DashStyle = new DashStyle(newValue, DimensionStrokeDashOffset);
            else
                dimensionPen.DashStyle = null;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Gets or sets the collection of n values that specify the pattern of dashes and gaps that is used by the Pen.
        /// </summary>
        /// <remarks> The default is null.</remarks>
        public DoubleCollection DimensionStrokeDashArray {
            get { return (DoubleCollection)GetValue(DimensionStrokeDashArrayProperty); }
            set { SetValue(DimensionStrokeDashArrayProperty, value); }
        }

        #endregion
        #region StrokeDashOffset

        /// <summary>
        /// Identifies the <see cref="DimensionStrokeDashOffset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeDashOffsetProperty =
            DependencyProperty.Register("DimensionStrokeDashOffset", typeof(double), typeof(DimensionableShape),
                                        new UIPropertyMetadata(0.0,
                                                               DimensionStrokeDashOffsetPropertyChangedCallback));

        private static void DimensionStrokeDashOffsetPropertyChangedCallback(DependencyObject e,
                                                                   DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionStrokeDashOffsetChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionStrokeDashOffset"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionStrokeDashOffsetChanged(double oldValue, double newValue) {
            // With no dash style in place the new offset lives only in the property. It reaches
            // the pen when a dash array is set next.
            var dashStyle = dimensionPen.DashStyle;
            if (dashStyle != null)
                dashStyle.Offset = newValue;
            OnDimensionPenChanged();
        }

        /// <summary>
        /// Gets or sets a Double that specifies the distance within the dash pattern where a dash begins.
        /// </summary>
        public double DimensionStrokeDashOffset {
            get { return (double)GetValue(DimensionStrokeDashOffsetProperty); }
            set { SetValue(DimensionStrokeDashOffsetProperty, value); }
        }

        #endregion
        #region Protuberance

        /// <summary>
        /// Identifies the <see cref="DimensionProtuberance"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionProtuberanceProperty =
            DependencyProperty.Register("DimensionProtuberance", typeof(double), typeof(DimensionableShape),
                                        new UIPropertyMetadata(4d,
                                                               DimensionProtuberancePropertyChangedCallback,
                                                               DimensionProtuberanceCoerceValueCallback));

        /// <summary>
        /// For objects of other types the value is returned uncoerced.
        /// </summary>
        private static object DimensionProtuberanceCoerceValueCallback(DependencyObject e, object o) {
            var c = e as DimensionableShape;
            if (c != null)
                return c.OnCoerceDimensionProtuberance((double)o);
            return o;
        }

        private static void DimensionProtuberancePropertyChangedCallback(DependencyObject e,
                                                               DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnDimensionProtuberanceChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="DimensionProtuberance"/> property coerced.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The coerced value.</returns>
        protected virtual double OnCoerceDimensionProtuberance(double value) {
            // A negative protuberance is mirrored into its positive value before it reaches the
            // drawer.
            return Math.Abs(MathExtensions.GetValueOrDefault(value));
        }

        /// <summary>
        /// Called when <see cref="DimensionProtuberance"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnDimensionProtuberanceChanged(double oldValue, double newValue) {
            // Protuberance and padding go to the drawer rather than the pen, so no pen update
            // follows them.
            dimensionDrawer.Protuberance = newValue;
        }

        /// <summary>
        /// Gets or sets a Double that specifies the protuberance of <see cref="Dimension">dimensions</see>. 
        /// </summary>
        public double DimensionProtuberance {
            get { return (double)GetValue(DimensionProtuberanceProperty); }
            set { SetValue(DimensionProtuberanceProperty, value); }
        }

        #endregion
        #region ExtensionLinePadding

        /// <summary>
        /// Identifies the <see cref="ExtensionLinePadding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ExtensionLinePaddingProperty =
            DependencyProperty.Register("ExtensionLinePadding", typeof(double), typeof(DimensionableShape),
                new UIPropertyMetadata(DEFAULT_EXTENSION_LINE_PADDING,
                    ExtensionLinePaddingPropertyChangedCallback));

        private static void ExtensionLinePaddingPropertyChangedCallback(DependencyObject e,
                                                                       DependencyPropertyChangedEventArgs o) {
            var c = e as DimensionableShape;
            if (c != null)
                c.OnExtensionLinePaddingChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Called when <see cref="ExtensionLinePadding"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnExtensionLinePaddingChanged(double oldValue, double newValue) {
            dimensionDrawer.ExPadding = newValue;
        }

        /// <summary>
        /// Gets or sets a Double that specifies the padding of the extension lines. 
        /// </summary>
        public double ExtensionLinePadding {
            get { return (double)GetValue(ExtensionLinePaddingProperty); }
            set { SetValue(ExtensionLinePaddingProperty, value); }
        }

        #endregion

        /// <summary>
        /// Called when dimension pen changed.
        /// </summary>
        protected virtual void OnDimensionPenChanged() {
            // Every dimension gets its own pen clone, which keeps dimensions from sharing one
            // mutable pen.
            foreach (var dim in dimensions)
                dim.Pen = DimensionPen;
        }
        #endregion

        #region primitives

        /// <summary>
        /// Gets geometries to <see cref="DxfDocument">DXF document</see>
        /// </summary>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see></param>
        /// <param name="horizontalOffset">The horizontal offset, default is 0.0</param>
        public virtual void GetGeometriesToDXF(DxfDocument dxf, double horizontalOffset = 0.0){
            // The four layers are written in this order: outlines, dimension lines, shape labels
            // and dimension labels. None of them uses the dash-dot line type.
            ContainerToDxf(geometries, dxf, "Geometries", false, horizontalOffset);
            ContainerToDxf(dimensions, dxf, "Dimensions", false, horizontalOffset);
            TextContainerToDxf(labels, dxf, "Labels", horizontalOffset);
            TextContainerToDxf(dimensionLabels, dxf, "DimensionLabels", horizontalOffset);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="initializeLabel">The initialize label action.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="labels">The <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart">labels</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?,
                                             T> createDimension, Action<LabelShapePart> initializeLabel,
                                              ISet<DimensionBase> dimensions,
                                              ShapePartContainer<LabelShapePart> labels,
                                              string name, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase {
            // The label is created under the dimension's name and added to the container before
            // initializeLabel runs. So the initializer sees a label that is already registered.
            var label = new LabelShapePart(name);
            labels.Add(label);
            if (initializeLabel != null)
                initializeLabel(label);
            // The dimension is built after its label is initialised. Because dimensions is a set,
            // adding a dimension equal to one already present leaves the set unchanged, yet the
            // new dimension is still returned and its label stays in the container.
            var dim = createDimension(name, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the rotateable dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="initializeLabel">The initialize label action.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="labels">The <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart">labels</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool,
                                             T> createDimension, Action<LabelShapePart> initializeLabel,
                                              ISet<DimensionBase> dimensions,
                                              ShapePartContainer<LabelShapePart> labels,
                                              string name, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase {
            var label = new LabelShapePart(name);
            labels.Add(label);
            if (initializeLabel != null)
                initializeLabel(label);
            // This rotateable variant always passes true as the last argument of the factory.
            var dim = createDimension(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="initializeLabel">The initialize label action.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="labels">The <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart">labels</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?,
                                             T> createDimension, Action<LabelShapePart> initializeLabel,
                                              ISet<DimensionBase> dimensions,
                                              ShapePartContainer<LabelShapePart> labels,
                                              string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase {
            var label = new LabelShapePart(name);
            labels.Add(label);
            if (initializeLabel != null)
                initializeLabel(label);
            var dim = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="initializeLabel">The initialize label action.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="labels">The <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart">labels</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="isRotateable">Is <see cref="Dimension"/> can be rotated.</param>
        /// <param name="isDirect">Is <see cref="Dimension"/> is direct.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?, bool, bool,
                                             T> createDimension, Action<LabelShapePart> initializeLabel,
                                              ISet<DimensionBase> dimensions,
                                              ShapePartContainer<LabelShapePart> labels,
                                              string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation,
                                              bool isRotateable, bool isDirect)
            where T : DimensionBase {
            // The caller's isRotateable and isDirect are passed through unchanged, with the same
            // label-first order as the other overloads.
            var label = new LabelShapePart(name);
            labels.Add(label);
            if (initializeLabel != null)
                initializeLabel(label);
            var dim = createDimension(name, text, label, pinPoint1, pinPoint2, orientation, isRotateable, isDirect);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the rotateable dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="initializeLabel">The initialize label action.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="labels">The <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart">labels</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateRotateableDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, bool,
                                             T> createDimension, Action<LabelShapePart> initializeLabel,
                                              ISet<DimensionBase> dimensions,
                                              ShapePartContainer<LabelShapePart> labels,
                                              string name, string text, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase {
            var label = new LabelShapePart(name);
            labels.Add(label);
            if (initializeLabel != null)
                initializeLabel(label);
            // The same order applies here: the label is registered and initialised, then the
            // dimension is built with true for rotation.
            var dim = createDimension(name, text, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the rotateable dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool,
                                             T> createDimension, ISet<DimensionBase> dimensions,
                                             string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase {
            // The given label is not added to any container. The caller must already hold it where
            // it will be drawn and exported.
            var dim = createDimension(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, Vector?,
                                             T> createDimension,
                                              ISet<DimensionBase> dimensions,
                                              string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase {
            // As above, only the dimension is registered here. Placing the label is up to the
            // caller.
            var dim = createDimension(name, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the rotateable dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateRotateableDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, bool,
                                             T> createDimension,
                                              ISet<DimensionBase> dimensions,
                                              string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase {
            // Text is passed before label to the factory, although this method takes label before
            // text.
            var dim = createDimension(name, text, label, pinPoint1, pinPoint2, true);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <typeparam name="T">The type of dimension.</typeparam>
        /// <param name="createDimension">The create dimension function.</param>
        /// <param name="dimensions">The set of <see cref="DimensionBase">dimensions</see>.</param>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new <see cref="DimensionBase">dimension</see> of type <typeparamref name="T"/>.
        /// </returns>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, Vector?,
                                             T> createDimension,
                                              ISet<DimensionBase> dimensions,
                                              string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            where T : DimensionBase {
            var dim = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(dim);
            return dim;
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="isRotateable">Is dimension can be rotated.</param>
        /// <returns>
        /// A new instance of <see cref="Dimension"/>.
        /// </returns>
        protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable) {
            return new Dimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="isRotateable">Is dimension can be rotated.</param>
        /// <returns>
        /// A new instance of <see cref="DirectDimension"/>.
        /// </returns>
        protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable) {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new instance of <see cref="Dimension"/>.
        /// </returns>
        protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation) {
            return new Dimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new instance of <see cref="DirectDimension"/>.
        /// </returns>
        protected static DirectDimension CreateDirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation) {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new instance of <see cref="Dimension"/>.
        /// </returns>
        protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation) {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>
        /// A new instance of <see cref="DirectDimension"/>.
        /// </returns>
        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation) {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="isRotateable">Is <see cref="Dimension"/> can be rotated.</param>
        /// <param name="isDirect">Is <see cref="Dimension"/> is direct.</param>
        /// <returns>
        /// A new instance of <see cref="DirectDimension"/>.
        /// </returns>
        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation,
            bool isRotateable, bool isDirect) {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation, isRotateable, isDirect);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="isRotateable">Is dimension can be rotated.</param>
        /// <returns>
        /// A new instance of <see cref="Dimension"/>.
        /// </returns>
        protected static Dimension CreateDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable) {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="name">The name of dimesion and label.</param>
        /// <param name="text">The text of label.</param>
        /// <param name="label">The instance of <see cref="ILabel">label</see>.</param>
        /// <param name="pinPoint1">The <see cref="PinPoint">pin point</see> for begin new dimension.</param>
        /// <param name="pinPoint2">The <see cref="PinPoint">pin point</see> for end new dimension.</param>
        /// <param name="isRotateable">Is dimension can be rotated.</param>
        /// <returns>
        /// A new instance of <see cref="DirectDimension"/>.
        /// </returns>
        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable) {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }
        #endregion

        #region primitives support

        /// <summary>
        /// Converts the <see cref="ShapePartContainer">container</see> of <see cref="GeometryShapePart"/> to <see cref="DxfDocument">DXF document</see>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="isDashDot">Is layer has DashDot line type.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void ContainerToDxf(ShapePartContainer<GeometryShapePart> container, DxfDocument dxf,
            string layerName, bool isDashDot = false, double horizontalOffset = 0.0) {
            // Every drawing of every part is exported with that drawing's own pen. A drawing whose
            // pen or geometry is null is skipped inside AddGeometryToDxf.
            foreach (var part in container)
                foreach (var drawing in part.Drawings)
                    AddGeometryToDxf(drawing.Geometry, drawing.Pen,
                        dxf, layerName, isDashDot, horizontalOffset);
        }

        /// <summary>
        /// Converts the <see cref="ShapePartContainer">container</see> of <see cref="IShapePart"/> to <see cref="DxfDocument">DXF document</see>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="isDashDot">Is layer has DashDot line type.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void ContainerToDxf(ShapePartContainer<IShapePart> container, DxfDocument dxf,
            string layerName, bool isDashDot = false, double horizontalOffset = 0.0) {
            // Only geometry parts and visual parts are exported. Parts of any other type are
            // ignored.
            foreach (var part in container) {
                if (part is GeometryShapePart)
                    GeometryShapePartToDXF(part as GeometryShapePart, dxf, layerName, isDashDot, horizontalOffset);
                else if (part is VisualShapePart)
                    VisualShapePartToDXF(part as VisualShapePart, dxf, layerName, horizontalOffset);
            }
        }

        /// <summary>
        /// Converts the <see cref="GeometryShapePart"/> to <see cref="DxfDocument">DXF document</see>.
        /// </summary>
        /// <param name="shapePart">The shape part.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="isDashDot">Is layer has DashDot line type.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void GeometryShapePartToDXF(GeometryShapePart shapePart, DxfDocument dxf,
            string layerName, bool isDashDot, double horizontalOffset) {
            // A null part exports nothing instead of throwing.
            if (shapePart == null)
                return;
            foreach (var drawing in shapePart.Drawings)
                AddGeometryToDxf(drawing.Geometry, drawing.Pen,
                    dxf, layerName, isDashDot, horizontalOffset);
        }

        /// <summary>
        /// Converts a <see cref="VisualShapePart">visual shape part</see> to <see cref="DxfDocument"/>
        /// </summary>
        /// <param name="shapePart">The source <see cref="VisualShapePart"/>.</param>
        /// <param name="dxf">The conversion <see cref="DxfDocument"/>.</param>
        /// <param name="layerName">Name of layer</param>
        /// <param name="horizontalOffset">The horizontal offset of shape part</param>
        protected void VisualShapePartToDXF(VisualShapePart shapePart, DxfDocument dxf,
            string layerName, double horizontalOffset) {
            if (shapePart == null)
                return;
            // A visual part exports its two labels as text of height 6. A null label is skipped
            // inside AddTextToDxf.
            AddTextToDxf(shapePart.Label1, dxf, layerName, 6d, horizontalOffset);
            AddTextToDxf(shapePart.Label2, dxf, layerName, 6d, horizontalOffset);
        }

        /// <summary>
        /// Converts a <see cref="Geometry"/> to <see cref="DxfDocument">DXF document</see>.
        /// </summary>
        /// <param name="geometry">The <see cref="Geometry"/>.</param>
        /// <param name="pen">The <see cref="Pen"/>.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="isDashDot">Is layer has DashDot line type.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        /// <param name="verticalOffset">The vertical offset.</param>
        protected void AddGeometryToDxf(Geometry geometry, Pen pen, DxfDocument dxf,
            string layerName, bool isDashDot = false, double horizontalOffset = 0.0,
            double verticalOffset = 0.0) {
            // A drawing without a pen or geometry adds nothing to the DXF.
            if (pen == null)
                return;
            if (geometry == null)
                return;
            // The pen's brush must be a SolidColorBrush, because its colour becomes the DXF entity
            // colour. Any other brush type makes this cast throw InvalidCastException.
            var scolor = ((SolidColorBrush)pen.Brush).Color;
            // Each call creates its own Layer object, and entities are grouped only by the layer
            // name.
            var layer = new Layer(layerName);
            // Dash-dot is set on the layer, and for lines also on the entity itself.
            if (isDashDot)
                layer.LineType = LineType.DashDot;
            // Every coordinate below maps the same way: x becomes (x + horizontalOffset) * coeff
            // and y becomes -coeff * (y - verticalOffset). The sign flips because WPF's y axis
            // points down and DXF's points up. For example, with coeff 2, horizontalOffset 10 and
            // verticalOffset 0, the point (5, 3) becomes (30, -6).
            if (geometry is LineGeometry) {
                var line = geometry as LineGeometry;
                var startP = new Vector3f(
                    (line.StartPoint.X + horizontalOffset) * coeff,
                    -1d * coeff * (line.StartPoint.Y - verticalOffset),
                    0.0);
                var endP = new Vector3f(
                    (line.EndPoint.X + horizontalOffset) * coeff,
                    -1d * coeff * (line.EndPoint.Y - verticalOffset),
                    0.0);
                var dxfLine = new netDxf.Entities.Line(startP, endP);
                dxfLine.Layer = layer;
                dxfLine.Thickness = pen.Thickness;
                dxfLine.Color = new AciColor(scolor.R, scolor.G, scolor.B);
                if (isDashDot)
                    dxfLine.LineType = LineType.DashDot;
                dxf.AddEntity(dxfLine);
            } else if (geometry is EllipseGeometry) {
                var ellipse = geometry as EllipseGeometry;
                // Only RadiusX is read, so every ellipse is exported as a circle of that radius.
                var center = ellipse.Center;
                var circle = new netDxf.Entities.Circle(
                    new Vector3f(
                        (center.X + horizontalOffset) * coeff,
                        -1d * coeff * (center.Y - verticalOffset),
                        0.0),
                    ellipse.RadiusX * coeff);
                circle.Layer = layer;
                circle.Color = new AciColor(scolor.R, scolor.G, scolor.B);
                circle.Thickness = pen.Thickness;
                dxf.AddEntity(circle);
            } else if (geometry is GeometryGroup) {
                var group = (GeometryGroup)geometry;
                foreach (var innerGeometry in group.Children)
                    AddGeometryToDxf(innerGeometry, pen, dxf,
                        layerName, isDashDot, horizontalOffset, verticalOffset);
            } else if (geometry is StreamGeometry) {
                // The outline is taken first. If it has no figures, the geometry is widened by the
                // shape's Pen and then outlined, so that a stroke-only path still yields figures
                // to export.
                var path = geometry.GetOutlinedPathGeometry();
                if (path.Figures.Count == 0)
                    path = geometry.GetWidenedPathGeometry(Pen).GetOutlinedPathGeometry();
                // Each figure becomes its own DXF polyline. A polyline starts at the figure's
                // start point and gets one vertex per segment point.
                foreach (var figure in path.Figures) {
                    var polyline = new netDxf.Entities.Polyline();
                    polyline.Layer = layer;
                    polyline.Color = new AciColor(scolor.R, scolor.G, scolor.B);
                    polyline.Thickness = pen.Thickness;
                    polyline.Vertexes.Add(
                        new netDxf.Entities.PolylineVertex(
                            (figure.StartPoint.X + horizontalOffset) * coeff,
                            -1d * coeff * (figure.StartPoint.Y - verticalOffset)));
                    for (int i = 0; i < figure.Segments.Count; i++) {
                        var segment = figure.Segments[i];
                        if (segment is LineSegment) {
                            var lineSegment = segment as LineSegment;
                            polyline.Vertexes.Add(
                                new netDxf.Entities.PolylineVertex(
                                    (lineSegment.Point.X + horizontalOffset) * coeff,
                                    -1d * coeff * (lineSegment.Point.Y - verticalOffset)));
                        }
                        else if (segment is PolyLineSegment) {
                            var polylineSegment = segment as PolyLineSegment;
                            foreach (var point in polylineSegment.Points) {
                                polyline.Vertexes.Add(
                                    new netDxf.Entities.PolylineVertex(
                                        (point.X + horizontalOffset) * coeff,
                                        -1d * coeff * (point.Y - verticalOffset)));
                            }
                        }
                        else if (segment is PolyBezierSegment) {
                            // Bezier control points are added as plain vertices, so the curve
                            // comes out as the polygon through its control points rather than a
                            // sampled curve.
                            var polyBezierSegment = segment as PolyBezierSegment;
                            foreach (var point in polyBezierSegment.Points) {
                                polyline.Vertexes.Add(
                                    new netDxf.Entities.PolylineVertex(
                                        (point.X + horizontalOffset) * coeff,
                                        -1d * coeff * (point.Y - verticalOffset)));
                            }
                        }
                        else if (segment is BezierSegment) {
                            // A single BezierSegment adds its two control points and its end
                            // point, in order, as three straight vertices.
                            var bsegment = segment as BezierSegment;
                            polyline.Vertexes.Add(
                                new netDxf.Entities.PolylineVertex(
                                    (bsegment.Point1.X + horizontalOffset) * coeff,
                                    -1d * coeff * (bsegment.Point1.Y - verticalOffset)));
                            polyline.Vertexes.Add(
                                new netDxf.Entities.PolylineVertex(
                                    (bsegment.Point2.X + horizontalOffset) * coeff,
                                    -1d * coeff * (bsegment.Point2.Y - verticalOffset)));
                            polyline.Vertexes.Add(
                                new netDxf.Entities.PolylineVertex(
                                    (bsegment.Point3.X + horizontalOffset) * coeff,
                                    -1d * coeff * (bsegment.Point3.Y - verticalOffset)));
                        }
                        else
                            throw new NotSupportedException();
                    }
                    dxf.AddEntity(polyline);
                }
            } else {
                // All remaining geometry types go into one polyline built from every figure of the
                // flattened outline. From each figure it takes the start point, plus the points of
                // each of its line and polyline segments.
                var path = geometry.GetOutlinedPathGeometry().GetFlattenedPathGeometry();
                var polyline = new netDxf.Entities.Polyline();
                polyline.Layer = layer;
                polyline.Color = new AciColor(scolor.R, scolor.G, scolor.B);
                polyline.Thickness = pen.Thickness;
                foreach (var figure in path.Figures) {
                    polyline.Vertexes.Add(
                        new netDxf.Entities.PolylineVertex(
                            (figure.StartPoint.X + horizontalOffset) * coeff,
                            -1d * coeff * (figure.StartPoint.Y - verticalOffset)));
                    foreach (var segment in figure.Segments) {
                        var points = segment is LineSegment line ? new PointCollection { line.Point } : (segment as PolyLineSegment)?.Points;
                        if (points != null) {
                            foreach (var point in points)
                                polyline.Vertexes.Add(
                                    new netDxf.Entities.PolylineVertex(
                                        (point.X + horizontalOffset) * coeff,
                                        -1d * coeff * (point.Y - verticalOffset)));
                        }
                    }
                }
                dxf.AddEntity(polyline);
            }
        }

        /// <summary>
        /// Converts the <see cref="ShapePartContainer">container</see> of <see cref="ILabelShapePart"/> to <see cref="DxfDocument">DXF document</see> as texts.
        /// </summary>
        /// <param name="labelsContainer">The labels container.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void TextContainerToDxf(ShapePartContainer<ILabelShapePart> labelsContainer, DxfDocument dxf,
            string layerName, double horizontalOffset = 0.0) {
            // Container labels are unpacked only one level deep. A child that is not a
            // LabelShapePart becomes null and is skipped.
            foreach (var label in labelsContainer)
                if (label is LabelContainerShapePart) {
                    var container = label as LabelContainerShapePart;
                    foreach (var innerLabel in container.Children)
                        AddTextToDxf(innerLabel as LabelShapePart, dxf, layerName,
                            6d, horizontalOffset);
                } else
                    AddTextToDxf(label as LabelShapePart, dxf, layerName,
                        6d, horizontalOffset);
        }

        /// <summary>
        /// Converts the <see cref="ShapePartContainer">container</see> of <see cref="LabelShapePart"/> to <see cref="DxfDocument">DXF document</see> as texts.
        /// </summary>
        /// <param name="labelsContainer">The labels container.</param>
        /// <param name="dxf">The <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void TextContainerToDxf(ShapePartContainer<LabelShapePart> labelsContainer, DxfDocument dxf,
            string layerName, double horizontalOffset = 0.0) {
            // Every label uses text height 6, whatever its size on screen.
            foreach (var label in labelsContainer)
                AddTextToDxf(label, dxf, layerName, 6d, horizontalOffset);
        }

        /// <summary>
        /// Converts a <see cref="LabelShapePart">label</see> to <see cref="DxfDocument">DXF document</see>.
        /// </summary>
        /// <param name="label">The source label.</param>
        /// <param name="dxf">The conversion <see cref="DxfDocument">DXF document</see>.</param>
        /// <param name="layerName">Name of layer.</param>
        /// <param name="textHeight">The height of text.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        protected void AddTextToDxf(LabelShapePart label, DxfDocument dxf,
            string layerName, double textHeight, double horizontalOffset = 0.0) {
            if (label == null)
                return;
            // EscapeText reads text.Length, so a label whose Text is null throws here.
            var text = EscapeText(label.Text);
            var p = label.StartPoint;
            // A label is treated as a line from StartPoint to EndPoint. The text is anchored at
            // its midpoint, lowered by half the text height. For example, start (0,0), end (40,0)
            // and height 6 give ox = 20 and oy = -3, which is (20, 3) in DXF units when coeff is 1
            // and the offset is 0.
            var orient = label.EndPoint - label.StartPoint;
            var ox = (p.X + label.EndPoint.X) / 2d;
            var oy = (p.Y + label.EndPoint.Y) / 2d - textHeight / 2d;
            var alignment = netDxf.TextAlignment.BottomCenter;
            // Any vertical component, however small, switches the anchor to MiddleRight and moves
            // it 3 units left. Only an exactly horizontal label keeps BottomCenter.
            if (Math.Abs(orient.Y) > 0d) {
                alignment = netDxf.TextAlignment.MiddleRight;
                ox -= 3;
            }
            // Only x receives horizontalOffset. Labels have no vertical offset, unlike geometries.
            var dxftext = new netDxf.Entities.Text(text,
                new Vector3f((ox + horizontalOffset) * coeff, -1d * coeff * oy, 0d),
                textHeight);
            dxftext.Alignment = alignment;
            dxftext.Layer = new Layer(layerName);
            dxf.AddEntity(dxftext);
        }

        /// <summary>
        /// Escapes the characters of the text that are not ASCII by their codes.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Visible text</returns>
        private string EscapeText(string text) {
            // Characters below 127 are copied unchanged. Every other character is written as "?"
            // followed by its numeric code formatted by the format string below.
            var length = text.Length;
            var result = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                if (IsAscii(text[i]))
                    result.Append(text[i]);
                else {
                    result.Append("?");
                    result.Append(((int)text[i]).ToString("CPJ1"));
                }
            return result.ToString();
        }

        /// <summary>
        /// Determines whether the character is an ASCII character.
        /// </summary>
        /// <param name="c">The character.</param>
        /// <returns><c>true</c> if the character code is less than 127.</returns>
        private bool IsAscii(char c) {
            // Code 127 and everything above it count as non-ASCII here, so 127 itself is escaped.
            return c < 127;
        }

        #endregion
    }
}
