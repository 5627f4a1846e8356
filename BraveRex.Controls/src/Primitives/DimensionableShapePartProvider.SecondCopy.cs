/*
 * Keeps one shared Pen for dimension lines and rebuilds it from stroke-style dependency
 * properties. These are its own Dimension* properties plus the inherited Shape stroke properties
 * whose metadata it overrides. Every stroke change goes through a static callback to a virtual
 * On...Changed method, which edits the shared pen and then hands a fresh clone of it to every
 * geometry part in the dimensions container. Protuberance and extension-line padding go to the
 * dimension drawer instead of the pen. Static helpers build Dimension and DirectDimension objects,
 * can create and register a label part for each, and add the result to a caller-supplied set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// Abstract, so only subclasses are created; the static callbacks cast the sender to this type
    /// and do nothing for any other object.
    /// </summary>
    public abstract class DimensionableShapePartProvider : ScalableShapePartProvider
    {
        /// <summary>
        /// Geometry parts that receive the dimension pen; each is restyled on every pen change, and
        /// this same container is handed out for hit testing. It is not the
        /// ISet&lt;DimensionBase&gt; taken by the static Create helpers, which collects dimension
        /// objects instead.
        /// </summary>
        protected readonly ShapePartContainer<GeometryShapePart> dimensions;
        /// <summary>
        /// Label parts handed out by GetHitTestableLabels; no stroke callback touches them.
        /// </summary>
        protected readonly ShapePartContainer<LabelShapePart> dimensionLabels;
        /// <summary>
        /// Receives Protuberance and ExPadding from their property callbacks; none of the pen
        /// callbacks use it.
        /// </summary>
        protected readonly DimensionDrawer dimensionDrawer;

        /// <summary>
        /// Single mutable pen that the change callbacks edit in place; outside code only ever gets
        /// clones of it, so it cannot be altered from outside.
        /// </summary>
        private readonly Pen pen;

        public Pen DimensionPen
        {
            // Returns a new clone on every read, so editing the returned pen leaves the shared one
            // unchanged, and each part set in OnDimensionPenChanged gets its own instance.
            get { return pen.Clone(); }
        }

        #region DimensionStroke DP
        /// <summary>
        /// Also wired to Shape.StrokeProperty in the static constructor, so setting either Stroke
        /// or DimensionStroke ends here and replaces the pen brush.
        /// </summary>
        private static void DimensionStrokePropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            // Senders of any other type are ignored; every static callback in this class follows
            // the same pattern.
            if (p != null)
                p.OnDimensionStrokeChanged((Brush)o.OldValue, (Brush)o.NewValue);
        }

        protected virtual void OnDimensionStrokeChanged(Brush oldValue, Brush newValue)
        {
            // A null brush is passed through unchanged, leaving the pen with no brush.
            pen.Brush = newValue;
            OnDimensionPenChanged();
        }

        public Brush DimensionStroke
        {
            get { return (Brush)GetValue(DimensionStrokeProperty); }
            set { SetValue(DimensionStrokeProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeProperty = DependencyProperty.Register(
            "DimensionStroke", typeof(Brush), typeof(DimensionableShapePartProvider), 
            new UIPropertyMetadata(null, DimensionStrokePropertyChanged));
        #endregion

        #region DimensionStrokeThickness DP
        private static void DimensionStrokeThicknessPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeThicknessChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Also registered as the coerce callback for Shape.StrokeThicknessProperty, so both
        /// thickness properties go through the same virtual coercion.
        /// </summary>
        private static object CoerceDimensionStrokeThikness(DependencyObject e, object o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                return p.OnCoerceDimensionStrokeThikness((double)o);
            
            return o;
        }

        /// <summary>
        /// Runs the value through GetValueOrDefault and strips its sign with Math.Abs, so a
        /// thickness of -3 is stored as 3. Derived classes can override this to coerce differently.
        /// The result is boxed as object for the coerce callback.
        /// </summary>
        protected virtual object OnCoerceDimensionStrokeThikness(double value)
        {
            return Math.Abs(value.GetValueOrDefault());
        }

        protected virtual void OnDimensionStrokeThicknessChanged(double oldValue, double newValue)
        {
            // Receives the already coerced value, so the pen never gets a negative thickness from
            // here.
            pen.Thickness = newValue;
            OnDimensionPenChanged();
        }

        public double DimensionStrokeThickness
        {
            get { return (double)GetValue(DimensionStrokeThicknessProperty); }
            set { SetValue(DimensionStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Registered default 0.0; WPF does not call the change callback for a registered default,
        /// so the pen takes a thickness from this property only after a value is set.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeThicknessProperty = DependencyProperty.Register(
            "DimensionStrokeThickness", typeof(double), typeof(DimensionableShapePartProvider), 
            new UIPropertyMetadata(0.0, DimensionStrokeThicknessPropertyChanged, CoerceDimensionStrokeThikness));
        #endregion

        #region DimensionStrokeStartLineCap DP
        private static void DimensionStrokeStartLineCapPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeStartLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        protected virtual void OnDimensionStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.StartLineCap = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeStartLineCap
        {
            get { return (PenLineCap)GetValue(DimensionStrokeStartLineCapProperty); }
            set { SetValue(DimensionStrokeStartLineCapProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeStartLineCapProperty = DependencyProperty.Register(
            "DimensionStrokeStartLineCap", typeof(PenLineCap), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(default(PenLineCap), DimensionStrokeStartLineCapPropertyChanged));
        #endregion

        #region DimensionStrokeEndLineCap DP
        private static void DimensionStrokeEndLineCapPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeEndLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        protected virtual void OnDimensionStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.EndLineCap = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeEndLineCap
        {
            get { return (PenLineCap)GetValue(DimensionStrokeEndLineCapProperty); }
            set { SetValue(DimensionStrokeEndLineCapProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeEndLineCapProperty = DependencyProperty.Register(
            "DimensionStrokeEndLineCap", typeof(PenLineCap), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(default(PenLineCap), DimensionStrokeEndLineCapPropertyChanged));
        #endregion

        #region DimensionStrokeLineJoin DP
        /// <summary>
        /// Static field initializers run before this body, so the properties declared with
        /// initializers already exist here. Only DimensionStrokeLineJoinProperty and
        /// ExtensionLinePaddingProperty are assigned in this body.
        /// </summary>
        static DimensionableShapePartProvider()
        {
            DimensionStrokeLineJoinProperty = DependencyProperty.Register(
                "DimensionStrokeLineJoin", typeof(PenLineJoin), typeof(DimensionableShapePartProvider),
                new UIPropertyMetadata(default(PenLineJoin), DimensionStrokeLineJoinPropertyChanged));

            // Each OverrideMetadata call routes changes of an inherited Shape stroke property on
            // this type to the matching Dimension* callback, so both property sets feed the same
            // pen. Overrides that give only a callback keep Shape's default value through metadata
            // merging.
            Shape.StrokeMiterLimitProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeMiterLimitPropertyChanged)));

            Shape.StrokeDashCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeDashCapPropertyChanged)));

            // Stretch gets default(Stretch), which is Stretch.None, and no callback, so stretching
            // never touches the dimension pen.
            Shape.StretchProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(default(Stretch)));
            Shape.StrokeProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokePropertyChanged)));
            // This overload takes a default value first, so Shape's own default is passed
            // explicitly. It also adds the same absolute-value coercion used by
            // DimensionStrokeThickness.
            Shape.StrokeThicknessProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                Shape.StrokeThicknessProperty.DefaultMetadata.DefaultValue,
                new PropertyChangedCallback(DimensionStrokeThicknessPropertyChanged),
                new CoerceValueCallback(CoerceDimensionStrokeThikness)));
            Shape.StrokeStartLineCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeStartLineCapPropertyChanged)));
            Shape.StrokeEndLineCapProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeEndLineCapPropertyChanged)));
            Shape.StrokeLineJoinProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeLineJoinPropertyChanged)));
            // StrokeDashArray changes share the dash handling below. That handling reads
            // DimensionStrokeDashOffset, not StrokeDashOffset, when it builds a new DashStyle.
            Shape.StrokeDashArrayProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeDashArrayPropertyChanged)));
            Shape.StrokeDashOffsetProperty.OverrideMetadata(typeof(DimensionableShapePartProvider), new FrameworkPropertyMetadata(
                new PropertyChangedCallback(DimensionStrokeDashOffsetPropertyChanged)));

            // ExtensionLinePadding starts at 0.0; its callback only forwards the value to the
            // drawer.
            ExtensionLinePaddingProperty = DependencyProperty.Register(
                "ExtensionLinePadding", typeof(double), typeof(DimensionableShapePartProvider),
                new UIPropertyMetadata(0.0, DimensionExtensionLinePaddingPropertyChanged));
        }

        private static void DimensionStrokeLineJoinPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeLineJoinChanged((PenLineJoin)o.OldValue, (PenLineJoin)o.NewValue);
        }

        protected virtual void OnDimensionStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue)
        {
            pen.LineJoin = newValue;
            OnDimensionPenChanged();
        }

        public PenLineJoin DimensionStrokeLineJoin
        {
            get { return (PenLineJoin)GetValue(DimensionStrokeLineJoinProperty); }
            set { SetValue(DimensionStrokeLineJoinProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeLineJoinProperty;
        #endregion

        #region DimensionStrokeMiterLimit DP
        private static void DimensionStrokeMiterLimitPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeMiterLimitChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// No coercion is registered, so any double, negative included, goes straight to
        /// pen.MiterLimit.
        /// </summary>
        protected virtual void OnDimensionStrokeMiterLimitChanged(double oldValue, double newValue)
        {
            pen.MiterLimit = newValue;
            OnDimensionPenChanged();
        }

        public double DimensionStrokeMiterLimit
        {
            get { return (double)GetValue(DimensionStrokeMiterLimitProperty); }
            set { SetValue(DimensionStrokeMiterLimitProperty, value); }
        }

        /// <summary>
        /// The 4.0 default does not trigger the change callback; the pen gets a miter limit from
        /// here only after a value changes.
        /// </summary>
        public static readonly DependencyProperty DimensionStrokeMiterLimitProperty = DependencyProperty.Register(
            "DimensionStrokeMiterLimit", typeof(double), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(4.0, DimensionStrokeMiterLimitPropertyChanged));
        #endregion

        #region DimensionStrokeDashCap DP
        private static void DimensionStrokeDashCapPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeDashCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        protected virtual void OnDimensionStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.DashCap = newValue;
            OnDimensionPenChanged();
        }

        public PenLineCap DimensionStrokeDashCap
        {
            get { return (PenLineCap)GetValue(DimensionStrokeDashCapProperty); }
            set { SetValue(DimensionStrokeDashCapProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeDashCapProperty = DependencyProperty.Register(
            "DimensionStrokeDashCap", typeof(PenLineCap), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(default(PenLineCap), DimensionStrokeDashCapPropertyChanged));
        #endregion

        #region DimensionStrokeDashArray DP
        private static void DimensionStrokeDashArrayPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeDashArrayChanged((DoubleCollection)o.OldValue, (DoubleCollection)o.NewValue);
        }

        protected virtual void OnDimensionStrokeDashArrayChanged(DoubleCollection oldValue, DoubleCollection newValue)
        {
            // A null array clears the dash style, so the pen draws solid lines. Otherwise a new
            // DashStyle is built from the collection and the current DimensionStrokeDashOffset.
            // For example, {2, 1} with offset 0.5 gives dashes of 2 and gaps of 1, in multiples of
            // the pen thickness, shifted by 0.5.
            pen.DashStyle = newValue == null
                ? null
                : new DashStyle(newValue, DimensionStrokeDashOffset);
            OnDimensionPenChanged();
        }

        public DoubleCollection DimensionStrokeDashArray
        {
            get { return (DoubleCollection)GetValue(DimensionStrokeDashArrayProperty); }
            set { SetValue(DimensionStrokeDashArrayProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeDashArrayProperty = DependencyProperty.Register(
            "DimensionStrokeDashArray", typeof(DoubleCollection), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(null, DimensionStrokeDashArrayPropertyChanged));
        #endregion

        #region DimensionStrokeDashOffset DP
        private static void DimensionStrokeDashOffsetPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionStrokeDashOffsetChanged((double)o.OldValue, (double)o.NewValue);
        }

        protected virtual void OnDimensionStrokeDashOffsetChanged(double oldValue, double newValue)
        {
            // Only an existing dash style is updated in place. With no dash array the offset is
            // just stored, and OnDimensionStrokeDashArrayChanged applies it later when it builds a
            // new DashStyle.
            var dashStyle = pen.DashStyle;
            if (dashStyle != null)
                dashStyle.Offset = newValue;

            // Parts are refreshed even when no dash style exists, which just hands them equal
            // clones again.
            OnDimensionPenChanged();
        }

        public double DimensionStrokeDashOffset
        {
            get { return (double)GetValue(DimensionStrokeDashOffsetProperty); }
            set { SetValue(DimensionStrokeDashOffsetProperty, value); }
        }

        public static readonly DependencyProperty DimensionStrokeDashOffsetProperty = DependencyProperty.Register(
            "DimensionStrokeDashOffset", typeof(double), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(0.0, DimensionStrokeDashOffsetPropertyChanged));

        #endregion

        #region DimensionProtuberance DP
        /// <summary>
        /// Coerce callback registered for DimensionProtuberanceProperty below.
        /// </summary>
        private static object CoerceDimensionProtuberance(DependencyObject e, object o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                return p.OnCoerceDimensionProtuberance((double)o);
            
            return o;
        }

        private static void DimensionProtuberancePropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnDimensionProtuberanceChanged((double)o.OldValue, (double)o.NewValue);
        }

        protected virtual double OnCoerceDimensionProtuberance(double value)
        {
            // Same sign stripping as the thickness coercion, so -5 becomes 5. This version returns
            // double, and CoerceDimensionProtuberance boxes it.
            return Math.Abs(value.GetValueOrDefault());
        }

        protected virtual void OnDimensionProtuberanceChanged(double oldValue, double newValue)
        {
            // Only the drawer is updated; unlike the stroke callbacks, this does not call
            // OnDimensionPenChanged, so the parts are not given a new pen.
            dimensionDrawer.Protuberance = newValue;
        }

        public double DimensionProtuberance
        {
            get { return (double)GetValue(DimensionProtuberanceProperty); }
            set { SetValue(DimensionProtuberanceProperty, value); }
        }

        public static readonly DependencyProperty DimensionProtuberanceProperty = DependencyProperty.Register(
            "DimensionProtuberance", typeof(double), typeof(DimensionableShapePartProvider),
            new UIPropertyMetadata(4.0, DimensionProtuberancePropertyChanged, CoerceDimensionProtuberance));
        #endregion

        #region DimensionExtensionLinePadding DP
        private static void DimensionExtensionLinePaddingPropertyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var p = e as DimensionableShapePartProvider;
            if (p != null)
                p.OnExtensionLinePaddingChanged((double)o.OldValue, (double)o.NewValue);
        }

        protected virtual void OnExtensionLinePaddingChanged(double oldValue, double newValue)
        {
            // No coercion is registered for the padding, so negative values reach ExPadding
            // unchanged.
            dimensionDrawer.ExPadding = newValue;
        }

        public double ExtensionLinePadding
        {
            get { return (double)GetValue(ExtensionLinePaddingProperty); }
            set { SetValue(ExtensionLinePaddingProperty, value); }
        }

        public static readonly DependencyProperty ExtensionLinePaddingProperty;
        #endregion

        /// <summary>
        /// Gives each geometry part its own clone of the current pen. It runs after every stroke
        /// change and walks the whole container, so the work grows with the number of parts; an
        /// empty container makes it a no-op.
        /// </summary>
        protected void OnDimensionPenChanged()
        {
            foreach (var part in dimensions)
                part.Pen = DimensionPen;
        }

        /// <summary>
        /// Creates a LabelShapePart named after the dimension and adds it to labels. An optional
        /// initializeLabel configures it (null skips this step). The factory then receives it as
        /// the ILabel, and the result goes into the set. The label is added before the factory
        /// runs, so if the factory throws the label stays in the container. ISet.Add ignores a
        /// duplicate, but the new object is still returned.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, System.Windows.Vector?, T> createDimension,
            Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, PinPoint pinPoint1, PinPoint pinPoint2, System.Windows.Vector? orientation = null)
            where T : DimensionBase
        {
            var labelPart = new LabelShapePart(name);
            labels.Add(labelPart);

            if (initializeLabel != null)
                initializeLabel(labelPart);

            var result = createDimension(name, labelPart, pinPoint1, pinPoint2, orientation);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Same steps as the label-creating CreateDimension, except the factory always gets true
        /// for its bool argument and no orientation. This fits the CreateDimension and
        /// CreateDirectDimension overloads that take isRotateable.
        /// </summary>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions, ShapePartContainer<LabelShapePart> labels,
            string name, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var labelPart = new LabelShapePart(name);
            labels.Add(labelPart);

            if (initializeLabel != null)
                initializeLabel(labelPart);

            var result = createDimension(name, labelPart, pinPoint1, pinPoint2, true);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Text-carrying variant: the text string goes to the factory right after the name,
        /// together with the new label part.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, System.Windows.Vector?, T> createDimension, 
            Action<LabelShapePart> initializeLabel, ISet<DimensionBase> dimensions,ShapePartContainer<LabelShapePart> labels, 
            string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, System.Windows.Vector? orientation = null)
            where T : DimensionBase
        {
            var labelPart = new LabelShapePart(name);
            labels.Add(labelPart);

            if (initializeLabel != null)
                initializeLabel(labelPart);

            var result = createDimension(name, text, labelPart, pinPoint1, pinPoint2, orientation);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Uses a label the caller already has, so no LabelShapePart is created and no labels
        /// container is touched; the factory always gets true.
        /// </summary>
        protected static T CreateRotateableDimension<T>(Func<string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions, string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var result = createDimension(name, label, pinPoint1, pinPoint2, true);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Takes a caller-supplied label; orientation defaults to null and is passed to the factory
        /// unchanged.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, ILabel, PinPoint, PinPoint, System.Windows.Vector?, T> createDimension, 
            ISet<DimensionBase> dimensions, string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2,
            System.Windows.Vector? orientation = null)
            where T : DimensionBase
        {
            var result = createDimension(name, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// The parameter order differs from the factory's: label comes before text here, but the
        /// factory is called with name, text, label.
        /// </summary>
        protected static T CreateRotateableDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, bool, T> createDimension,
            ISet<DimensionBase> dimensions, string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2)
            where T : DimensionBase
        {
            var result = createDimension(name, text, label, pinPoint1, pinPoint2, true);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Same as above but without forcing rotateability; orientation is passed through as given.
        /// </summary>
        protected static T CreateDimension<T>(Func<string, string, ILabel, PinPoint, PinPoint, System.Windows.Vector?, T> createDimension,
            ISet<DimensionBase> dimensions, string name, ILabel label, string text, PinPoint pinPoint1, PinPoint pinPoint2,
            System.Windows.Vector? orientation = null)
            where T : DimensionBase
        {
            var result = createDimension(name, text, label, pinPoint1, pinPoint2, orientation);
            dimensions.Add(result);

            return result;
        }

        /// <summary>
        /// Method-group target for the Func&lt;string, ILabel, PinPoint, PinPoint, bool, T&gt;
        /// parameters. For example, CreateRotateableDimension(CreateDimension, ...) yields a
        /// Dimension built with isRotateable true.
        /// </summary>
        protected static Dimension CreateDimension(string name, ILabel label,
                                                   PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Same signature, producing a DirectDimension instead.
        /// </summary>
        protected static DirectDimension CreateDirectDimension(string name, ILabel label,
                                                               PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Matches the Func&lt;string, ILabel, PinPoint, PinPoint, Vector?, T&gt; used by the
        /// CreateDimension helpers that take an orientation.
        /// </summary>
        protected static Dimension CreateDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2,
                                                   System.Windows.Vector? orientation)
        {
            return new Dimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(string name, ILabel label,
                                                               PinPoint pinPoint1, PinPoint pinPoint2,
                                                               System.Windows.Vector? orientation)
        {
            return new DirectDimension(name, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// With text; matches the six-argument Func of the text-carrying CreateDimension helpers.
        /// </summary>
        protected static Dimension CreateDimension(string name, string text, ILabel label,
                                                   PinPoint pinPoint1, PinPoint pinPoint2,
                                                   System.Windows.Vector? orientation)
        {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label,
                                                               PinPoint pinPoint1, PinPoint pinPoint2,
                                                               System.Windows.Vector? orientation)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, orientation);
        }

        /// <summary>
        /// Text plus isRotateable; pairs with the text-taking CreateRotateableDimension.
        /// </summary>
        protected static Dimension CreateDimension(string name, string text, ILabel label,
                                                   PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new Dimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }

        protected static DirectDimension CreateDirectDimension(string name, string text, ILabel label,
                                                               PinPoint pinPoint1, PinPoint pinPoint2, bool isRotateable)
        {
            return new DirectDimension(name, text, label, pinPoint1, pinPoint2, isRotateable);
        }

        /// <summary>
        /// Returns the field's container instance itself rather than a copy, the same container
        /// that OnDimensionPenChanged restyles.
        /// </summary>
        public ShapePartContainer<GeometryShapePart> GetHitTestableGeometries()
        {
            return dimensions;
        }

        /// <summary>
        /// Likewise returns the label container instance itself rather than a copy.
        /// </summary>
        public ShapePartContainer<LabelShapePart> GetHitTestableLabels()
        {
            return dimensionLabels;
        }
    }
}
