/*
 * Draws keyed geometries and text labels on a WPF element, with separate brushes and pens for the
 * hovered state and a bubbling ElementClick event that carries a drawing name. Each dependency
 * property is registered with a static callback that casts the sender to VisualLayer and forwards
 * typed old and new values to a protected virtual instance hook, so subclasses and other parts of
 * this partial class react by overriding that hook. Replacing Geometries or Labels clears the
 * children built from the old lookup before building children from the new one. The static
 * constructor freezes a shared 90-degree rotation, derives the drag threshold from it and
 * registers class-level mouse handlers. Those handlers share the pressPoint field: a press stores
 * it, a move beyond the threshold clears it, and a release with no stored point is marked handled,
 * so a drag ends without counting as a click.
 */
using BraveRex.Controls.DrawingExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// A visual layer element support draw geometry. 
    /// </summary>
    public partial class VisualLayer : FrameworkElement
    {
        #region members
        /// <summary>
        /// 90-degree rotate transform
        /// </summary>
        protected static RotateTransform rotate90;

        /// <summary>
        /// Per-axis drag threshold, shared by all instances and compared by absolute value in
        /// OnMouseMove; only the magnitude of each component matters, not its sign.
        /// </summary>
        private static readonly Vector dragVector;

        /// <summary>
        /// Runs once for the type, before any instance exists, so the shared transform, the
        /// threshold and the class handlers are ready for every VisualLayer.
        /// </summary>
        static VisualLayer()
        {
            // The rotation is frozen because it is a static object shared by every instance; a
            // frozen Freezable cannot be changed and can be read from any thread.
            rotate90 = new RotateTransform(90);
            if (rotate90.CanFreeze)
                rotate90.Freeze();

            // Multiplying by the matrix of a 90-degree rotation turns (1, 1) into (-1, 1): x' =
            // 1*0 + 1*(-1) = -1 and y' = 1*1 + 1*0 = 1.
            Vector xyVector = new Vector(1.0, 1.0) * rotate90.Value;
            // Scaling by the system drag distance d gives (-d, d), so each axis gets a threshold
            // of d once Math.Abs is applied; with d = 4 the vector is (-4, 4).
            dragVector = xyVector * SystemParameters.MinimumVerticalDragDistance;

            // Class handlers run before handlers attached to instances. This lets the press, move
            // and release bookkeeping happen before any other code sees the mouse event.
            EventManager.RegisterClassHandler(typeof(VisualLayer), MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseButtonDown));
            EventManager.RegisterClassHandler(typeof(VisualLayer), MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseButtonUp));
            EventManager.RegisterClassHandler(typeof(VisualLayer), MouseMoveEvent, new System.Windows.Input.MouseEventHandler(OnMouseMove));

            AnimationsList.RegisterForAnimations(typeof(VisualLayer));
        }
        #endregion

        #region drawing properties
        private DrawingGroup buttonChildrenDrawingGroup = new DrawingGroup();
        private DrawingGroup supportDrawingGroup = new DrawingGroup();

        /// <summary>
        /// Contains all visual children. Main place to draw.
        /// </summary>
        protected readonly Dictionary<DrawingVisual, string> _childrenGeometries = new Dictionary<DrawingVisual, string>();
        /// <summary>
        /// Maps each label visual to its string key, in the same way _childrenGeometries maps
        /// geometry visuals.
        /// </summary>
        protected readonly Dictionary<DrawingVisual, string> _childrenLabels = new Dictionary<DrawingVisual, string>();

        /// <summary>
        /// Not created here, so it stays null until some code assigns it; readers must not assume
        /// an instance exists.
        /// </summary>
        protected Dictionary<Geometry, GeometryDrawing> _geometryDrawingByGeometry;

        /// <summary>
        /// Also left null here, like _geometryDrawingByGeometry, until it is assigned elsewhere.
        /// </summary>
        protected Dictionary<LabelDescription, DrawingGroup> _glyphDrawingByLabel;
        #endregion

        #region stored drawings
        /// <summary>
        /// Built drawings, looked up by their string key; label drawings are kept apart from
        /// geometry drawings.
        /// </summary>
        protected Dictionary<string, DrawingGroup> _geometryDrawings = new Dictionary<string, DrawingGroup>();

        protected Dictionary<string, DrawingGroup> _labelDrawings = new Dictionary<string, DrawingGroup>();

        /// <summary>
        /// Pens and brushes are stored per string key, so each keyed drawing can carry its own
        /// stroke and fill.
        /// </summary>
        protected Dictionary<string, Pen> _pens = new Dictionary<string, Pen>();

        protected Pen fakePen;

        /// <summary>
        /// Readonly and set to 2 in its initializer, so every instance uses the same thickness for
        /// its fakePen.
        /// </summary>
        protected readonly double fakePenThikness = 2;

        protected Pen hoverPen;

        protected Pen hoveredPen;

        protected Brush hoveredBrush;

        protected Brush hoveredForegroundBrush;

        protected Dictionary<string, Brush> _brushes = new Dictionary<string, Brush>();

        protected Dictionary<string, Brush> _foregroundBrushes = new Dictionary<string, Brush>();
        #endregion

        #region routed events
        /// <summary>
        /// Registered under the name "Click" with a bubbling strategy, so the event travels up the
        /// element tree from this layer and ancestors can handle it. Handlers receive
        /// LayerDrawingEventArgs.
        /// </summary>
        public static readonly RoutedEvent ElementClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(EventHandler<LayerDrawingEventArgs>), typeof(VisualLayer));

        public event EventHandler<LayerDrawingEventArgs> ElementClick
        {
            add { AddHandler(ElementClickEvent, value); }
            remove { RemoveHandler(ElementClickEvent, value); }
        }

        /// <summary>
        /// Builds the args from the routed event, the given source and the drawing name, then
        /// raises the event on this element. Overrides can replace or extend this before the event
        /// is raised.
        /// </summary>
        protected virtual void OnClick(object source, string drawingName)
        {
            LayerDrawingEventArgs newEventArgs = new LayerDrawingEventArgs(ElementClickEvent, source, drawingName);
            RaiseEvent(newEventArgs);
        }
        #endregion

        #region dependency properties

        #region GeometriesProperty

        /// <summary>
        /// A lookup allows several geometries under one key. The default is null, and
        /// AffectsMeasure plus AffectsRender make any new value trigger a new layout and render
        /// pass.
        /// </summary>
        public static readonly DependencyProperty GeometriesProperty = DependencyProperty.Register(
              "Geometries",
              typeof(ILookup<string, Geometry>),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  default(ILookup<string, Geometry>),                 // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure |
                  FrameworkPropertyMetadataOptions.AffectsRender,     // Options
                  OnGeometriesChanged                                 // PropertyChangedCallback
              )
        );

        /// <summary>
        /// Every static callback in this file follows the same pattern. It returns quietly if the
        /// object is not a VisualLayer, otherwise it casts the boxed values and calls the virtual
        /// instance hook.
        /// </summary>
        private static void OnGeometriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnGeometriesChanged(
                (ILookup<string, Geometry>)e.OldValue, (ILookup<string, Geometry>)e.NewValue
            );
        }

        /// <summary>
        /// A collection of Geometry to draw on a layer. Each geometry linked with string key.
        /// </summary>
        public ILookup<string, Geometry> Geometries
        {
            get { return (ILookup<string, Geometry>)GetValue(GeometriesProperty); }
            set { SetValue(GeometriesProperty, value); }
        }

        /// <summary>
        /// Old children are cleared before the new ones are added, so the two sets never coexist. A
        /// null new value only clears, which leaves the layer without geometry children.
        /// </summary>
        protected virtual void OnGeometriesChanged(ILookup<string, Geometry> oldValue, ILookup<string, Geometry> newValue)
        {
            ClearChildrenGeometries(oldValue);
            if (newValue != null)
                AddChildrenGeometries(newValue);
        }
        #endregion

        #region GuideLinesProperty

        /// <summary>
        /// Plain PropertyMetadata with a null default and no options, so setting guidelines by
        /// itself schedules no measure or render pass.
        /// </summary>
        public static readonly DependencyProperty GuideLinesProperty = DependencyProperty.Register(
              "Guidelines",
              typeof(IDictionary<string, GuidelineSet>),
              typeof(VisualLayer),
              new PropertyMetadata(null, OnGuideLinesChanged)
        );

        private static void OnGuideLinesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnGuideLinesChanged(
                (IDictionary<string, GuidelineSet>)e.OldValue, (IDictionary<string, GuidelineSet>)e.NewValue
            );
        }

        /// <summary>
        /// A collection of GuidelineSet. Each guidline referenced with string key.
        /// </summary>
        public IDictionary<string, GuidelineSet> Guidelines
        {
            get { return (IDictionary<string, GuidelineSet>)GetValue(GuideLinesProperty); }
            set { SetValue(GuideLinesProperty, value); }
        }

        /// <summary>
        /// The base implementation does nothing with the new guidelines; subclasses override it to
        /// act on the change.
        /// </summary>
        protected virtual void OnGuideLinesChanged(IDictionary<string, GuidelineSet> oldValue, IDictionary<string, GuidelineSet> newValue)
        {
        }
        #endregion

        #region LabelsProperty
        /// <summary>
        /// Labels use plain PropertyMetadata, so unlike Geometries a change does not itself mark
        /// the element for measure or render.
        /// </summary>
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
              "Labels",
              typeof(ILookup<string, LabelDescription>),
              typeof(VisualLayer),
              new PropertyMetadata(null, OnLabelsChanged)
        );

        private static void OnLabelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnLabelsChanged(
                (ILookup<string, LabelDescription>)e.OldValue, (ILookup<string, LabelDescription>)e.NewValue
            );
        }

        public ILookup<string, LabelDescription> Labels
        {
            get { return (ILookup<string, LabelDescription>)GetValue(LabelsProperty); }
            set { SetValue(LabelsProperty, value); }
        }

        /// <summary>
        /// Old label children are always cleared. UpdateLabelWidth runs only after new labels were
        /// added, so setting Labels to null clears without recomputing any width.
        /// </summary>
        protected virtual void OnLabelsChanged(ILookup<string, LabelDescription> oldValue, ILookup<string, LabelDescription> newValue)
        {
            ClearChildrenLabels(oldValue);
            if (newValue != null)
            {
                AddChildrenLabels(newValue);
                UpdateLabelWidth();
            }
        }
        #endregion

        #region LabelPaddingProperty
        /// <summary>
        /// The default is 0.0 and the option is None, so a new padding does not by itself trigger
        /// layout or render. isValueValid rejects NaN and infinities before coercion runs.
        /// </summary>
        public static readonly DependencyProperty LabelPaddingProperty = DependencyProperty.Register(
              "LabelPadding",
              typeof(double),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  0.0,                                    // Default value
                  FrameworkPropertyMetadataOptions.None,  // Options
                  null,                                   // PropertyChangedCallback
                  OnCoerceLabelPadding),                  // CoerceValueCallback
              isValueValid
        );

        /// <summary>
        /// Coercion runs on each set and on CoerceValue calls. For a non-VisualLayer the value
        /// passes through unchanged.
        /// </summary>
        private static object OnCoerceLabelPadding(DependencyObject d, object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceLabelPadding((double)value);
        }

        private static void OnLabelPaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnLabelPaddingChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// The base coercion returns the value unchanged. Overrides can clamp it, for example
        /// mapping -5 to 0, and the property then reports the coerced value.
        /// </summary>
        protected virtual double OnCoerceLabelPadding(double value)
        {
            return value;
        }

        protected virtual void OnLabelPaddingChanged(double oldValue, double newValue)
        {
        }

        /// <summary>
        /// Offset of label from geometries
        /// </summary>
        public double LabelPadding
        {
            get { return (double)GetValue(VisualLayer.LabelPaddingProperty); }
            set { SetValue(VisualLayer.LabelPaddingProperty, value); }
        }
        #endregion

        #region StrokeThiknessTypeProperty
        /// <summary>
        /// The default is ThiknessType.Auto, and AffectsRender makes a change trigger a new render
        /// pass.
        /// </summary>
        public static readonly DependencyProperty StrokeThiknessTypeProperty = DependencyProperty.Register(
              "StrokeThiknessType",
              typeof(ThiknessType),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  ThiknessType.Auto,                               // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,  // Options
                  StrokeThiknessTypeChanged)                       // PropertyChangedCallback
        );

        private static void StrokeThiknessTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnStrokeThiknessTypeChanged(
                (ThiknessType)e.OldValue, (ThiknessType)e.NewValue
            );
        }

        protected virtual void OnStrokeThiknessTypeChanged(ThiknessType oldValue, ThiknessType newValue)
        {
        }

        public ThiknessType StrokeThiknessType
        {
            get { return (ThiknessType)GetValue(StrokeThiknessTypeProperty); }
            set { SetValue(StrokeThiknessTypeProperty, value); }
        }
        #endregion

        #region StrokeThicknessProperty
        /// <summary>
        /// The default thickness is 0.7. The property has no validation callback, so NaN or
        /// negative values are not rejected at registration.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
              "StrokeThickness",
              typeof(double),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  0.7,                                             // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,  // Options
                  StrokeThiknessChanged)                           // PropertyChangedCallback
        );

        private static void StrokeThiknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnStrokeThiknessChanged(
                (double)e.OldValue, (double)e.NewValue
            );
        }

        protected virtual void OnStrokeThiknessChanged(double oldValue, double newValue)
        {
        }

        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }
        #endregion

        #region HoveredStrokeThiknessProperty
        /// <summary>
        /// Defaults to 0.7, the same as StrokeThickness, so hovered outlines match normal ones
        /// until one of them is changed.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeThiknessProperty = DependencyProperty.Register(
              "HoveredStrokeThikness",
              typeof(double),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  0.7,                                             // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,  // Options
                  HoveredStrokeThiknessChanged)                    // PropertyChangedCallback
        );

        private static void HoveredStrokeThiknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnHoveredStrokeThiknessChanged(
                (double)e.OldValue, (double)e.NewValue
            );
        }

        /// <summary>
        /// Writes straight into hoverPen, so hoverPen must already exist and must not be frozen;
        /// setting Thickness on a frozen Pen throws InvalidOperationException.
        /// </summary>
        protected virtual void OnHoveredStrokeThiknessChanged(double oldValue, double newValue)
        {
            hoverPen.Thickness = newValue;
        }

        public double HoveredStrokeThikness
        {
            get { return (double)GetValue(HoveredStrokeThiknessProperty); }
            set { SetValue(HoveredStrokeThiknessProperty, value); }
        }
        #endregion

        #region StrokeProperty
        /// <summary>
        /// The default Brushes.Black is a frozen system brush, so OnCoerceStroke passes it through
        /// without cloning.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
              "Stroke",
              typeof(Brush),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  Brushes.Black,                                          // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,         // Options
                  StrokeChanged,                                          // PropertyChangedCallback
                  OnCoerceStroke))                                        // CoerceValueCallback
        ;

        private static object OnCoerceStroke(DependencyObject d, Object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceStroke((Brush)value);
        }

        private static void StrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnStrokeChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        /// <summary>
        /// A null or frozen brush is stored as is. Any other brush is cloned, so later changes to
        /// the caller's brush do not reach this layer, and changes made through the layer's copy do
        /// not reach the caller.
        /// </summary>
        protected virtual Brush OnCoerceStroke(Brush value)
        {
            if (value == null || value.IsFrozen)
                return value;
            return value.Clone();
        }

        protected virtual void OnStrokeChanged(Brush oldValue, Brush newValue)
        {
        }

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }
        #endregion

        #region HoveredStrokeProperty
        /// <summary>
        /// Same default, options and callback shape as Stroke. The coerce and change work happens
        /// in OnCoerceHoveredStroke and OnHoveredStrokeChanged on the instance.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeProperty = DependencyProperty.Register(
            "HoveredStroke",
            typeof(Brush),
            typeof(VisualLayer),
            new FrameworkPropertyMetadata(
                Brushes.Black,                                          // Default value
                FrameworkPropertyMetadataOptions.AffectsRender,         // Options
                OnHoveredStrokeChanged,                                 // PropertyChangedCallback
                OnCoerceHoveredStroke)                                  // CoerceValueCallback
        );

        private static object OnCoerceHoveredStroke(DependencyObject d, Object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceHoveredStroke((Brush)value);
        }

        private static void OnHoveredStrokeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnHoveredStrokeChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        #endregion

        #region FillProperty

        /// <summary>
        /// Filled shapes default to gray. The instance hooks OnCoerceFill and OnFillChanged receive
        /// the brush after the VisualLayer check.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register(
              "Fill",
              typeof(Brush),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  Brushes.Gray,                                           // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,         // Options
                  FillChanged,                                            // PropertyChangedCallback
                  OnCoerceFill)                                           // CoerceValueCallback
        );

        private static object OnCoerceFill(DependencyObject d, object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceFill((Brush)value);
        }

        private static void FillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFillChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        #endregion
        #region HoveredFillProperty
        /// <summary>
        /// Hover fill also defaults to gray, so hovering shows no colour change until HoveredFill
        /// is set.
        /// </summary>
        public static readonly DependencyProperty HoveredFillProperty = DependencyProperty.Register(
            "HoveredFill",
            typeof(Brush),
            typeof(VisualLayer),
            new FrameworkPropertyMetadata(
                Brushes.Gray,                                           // Default value
                FrameworkPropertyMetadataOptions.AffectsRender,         // Options
                OnHoveredFillChanged,                                   // PropertyChangedCallback
                OnCoerceHoveredFill)                                    // CoerceValueCallback
        );

        private static object OnCoerceHoveredFill(DependencyObject d, object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceHoveredFill((Brush)value);
        }

        private static void OnHoveredFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnHoveredFillChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        #endregion
        #region ForegroundProperty

        /// <summary>
        /// The default is white. The coerce and change hooks follow the same forwarding pattern as
        /// Stroke.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(
              "Foreground",
              typeof(Brush),
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  Brushes.White,                                          // Default value
                  FrameworkPropertyMetadataOptions.AffectsRender,         // Options
                  ForegroundChanged,                                      // PropertyChangedCallback
                  OnCoerceForeground)                                     // CoerceValueCallback
        );

        private static object OnCoerceForeground(DependencyObject d, object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceForeground((Brush)value);
        }

        private static void ForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnForegroundChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        #endregion

        #region HoveredForegroundProperty
        /// <summary>
        /// Mirrors Foreground, defaulting to white, with its own coerce and change hooks.
        /// </summary>
        public static readonly DependencyProperty HoveredForegroundProperty = DependencyProperty.Register(
            "HoveredForeground",
            typeof(Brush),
            typeof(VisualLayer),
            new FrameworkPropertyMetadata(
                Brushes.White,                                          // Default value
                FrameworkPropertyMetadataOptions.AffectsRender,                // Options
                OnHoveredForegroundChanged,                             // PropertyChangedCallback
                OnCoerceHoveredForeground)                              // CoerceValueCallback
        );

        private static object OnCoerceHoveredForeground(DependencyObject d, object value)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return value;

            return vl.OnCoerceHoveredForeground((Brush)value);
        }

        private static void OnHoveredForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnHoveredForegroundChanged(
                (Brush)e.OldValue, (Brush)e.NewValue
            );
        }

        #endregion

        #region FontFamilyProperty
        /// <summary>
        /// AddOwner reuses the identifier of TextElement.FontFamilyProperty, so this element and
        /// TextElement share one property. The default here is Segoe UI, and AffectsMeasure makes a
        /// font change trigger a new layout pass.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner(
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  new FontFamily("Segoe UI"),                      // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure, // Options
                  FontFamilyChanged)                               // PropertyChangedCallback
        );

        private static void FontFamilyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFontFamilyChanged(
                (FontFamily)e.OldValue, (FontFamily)e.NewValue
            );
        }

        #endregion

        #region FontSizeProperty
        /// <summary>
        /// Shares the TextElement font size identifier. isValueValid rejects NaN and infinities,
        /// while zero and negative sizes pass this check.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = TextElement.FontSizeProperty.AddOwner(
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  12.0,                                            // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure, // Options
                  FontSizeChanged),                                // PropertyChangedCallback
              isValueValid
        );

        #endregion

        #region FontStretchProperty
        /// <summary>
        /// Stretch, style and weight also affect measure only, and each is validated by its own
        /// check in Types.
        /// </summary>
        public static readonly DependencyProperty FontStretchProperty = TextElement.FontStretchProperty.AddOwner(
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  FontStretches.Normal,                            // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure, // Options
                  FontStretchChanged),                             // PropertyChangedCallback
              Types.IsValueValidFontStretch
        );

        #endregion

        #region FontStyleProperty
        public static readonly DependencyProperty FontStyleProperty = TextElement.FontStyleProperty.AddOwner(
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  FontStyles.Normal,                               // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure, // Options
                  FontStyleChanged),                               // PropertyChangedCallback
              Types.IsValueValidFontStyle
        );

        #endregion

        #region FontWeightProperty
        public static readonly DependencyProperty FontWeightProperty = TextElement.FontWeightProperty.AddOwner(
              typeof(VisualLayer),
              new FrameworkPropertyMetadata(
                  FontWeights.Normal,                              // Default value
                  FrameworkPropertyMetadataOptions.AffectsMeasure, // Options
                  FontWeightChanged),                              // PropertyChangedCallback
              Types.IsValueValidFontWeight
        );

        #endregion
        #endregion

        #region internals members
        /// <summary>
        /// Private fields, kept apart from the values held by the Geometries and Labels dependency
        /// properties.
        /// </summary>
        private ILookup<string, Geometry> geometries;
        private ILookup<string, LabelDescription> labels;

        /// <summary>
        /// The shape and label drawings under the pointer, set on enter and cleared on leave.
        /// </summary>
        private DrawingGroup hoveredGeometryDrawing;
        private DrawingGroup hoveredLabelDrawing;

        /// <summary>
        /// The reference direction of upright labels, the X axis.
        /// </summary>
        private static readonly Vector referenceDirection = new Vector(1.0, 0.0);

        /// <summary>
        /// Where the left button went down; cleared when the pointer moves farther than the system
        /// drag distance, so that a drag is not reported as a click.
        /// </summary>
        private Point? pressPoint;
        #endregion

        #region private helpers
        /// <summary>
        /// Used as the validation callback for LabelPadding and FontSize. It unboxes a double, so
        /// it only fits double properties. A false result makes the property system refuse the
        /// value with an ArgumentException, for example for double.NaN, while 0.0 or -3.0 pass.
        /// </summary>
        private static bool isValueValid(object value)
        {
            double d = (double)value;
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }

        /// <summary>
        /// Records where the press happened in this element's own coordinates; OnMouseMove measures
        /// the drag from this point.
        /// </summary>
        private static void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            VisualLayer vl;
            if ((vl = sender as VisualLayer) == null) return;

            vl.pressPoint = e.GetPosition(vl);
        }

        /// <summary>
        /// Does nothing unless a press is pending, so plain hovering costs only the type check.
        /// </summary>
        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            VisualLayer vl;
            if ((vl = sender as VisualLayer) == null || vl.pressPoint == null) return;

            Vector moved = e.GetPosition(vl) - vl.pressPoint.Value;
            // Clears the press once either axis moves past the threshold. With a threshold of 4, a
            // move of (5, 0) clears it and a move of (3, -4) does not, because neither component
            // exceeds 4.
            if (Math.Abs(moved.X) > Math.Abs(dragVector.X) || Math.Abs(moved.Y) > Math.Abs(dragVector.Y))
                vl.pressPoint = null;
        }

        /// <summary>
        /// Ends the press. Marking the event handled stops later handlers that do not ask for
        /// handled events from treating the release as a click.
        /// </summary>
        private static void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            VisualLayer vl;
            if ((vl = sender as VisualLayer) == null) return;

            // A release without a press on this layer, or after a drag, is no click.
            if (vl.pressPoint == null)
                e.Handled = true;
            // Reset in both cases, so each release ends the press and the next click needs a new
            // press.
            vl.pressPoint = null;
        }

        /// <summary>
        /// Builds the glyphs of the label's text in the given font, with its origin at (0,0).
        /// </summary>
        protected static GlyphRun CreateGlyphRun(LabelDescription label, FontFamily fontFamily, FontStyle fontStyle, FontStretch fontStretch, FontWeight fontWeight, double fontSize)
        {
            // Returns null when the font has no glyph typeface for this family, style, weight and
            // stretch, so callers must handle a null run.
            GlyphTypeface glyphTypeface;
            if (!new Typeface(fontFamily, fontStyle, fontWeight, fontStretch).TryGetGlyphTypeface(out glyphTypeface))
                return null;

            // Null or empty text becomes a single space, so the run has at least one glyph and a
            // measurable width.
            string text = string.IsNullOrEmpty(label.Text) ? " " : label.Text;
            var glyphIndexes = new ushort[text.Length];
            var advanceWidths = new double[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                ushort glyphIndex;
                // A character missing from the font's map leaves glyphIndex at 0, so it is drawn
                // with the font's glyph 0 rather than being skipped.
                glyphTypeface.CharacterToGlyphMap.TryGetValue(text[i], out glyphIndex);
                glyphIndexes[i] = glyphIndex;
                // Advance widths in the typeface are in em units and are scaled by fontSize. For
                // example, an advance of 0.5 at size 12 gives 6 device-independent units.
                advanceWidths[i] = glyphTypeface.AdvanceWidths[glyphIndex] * fontSize;
            }

            // Bidi level 0 and isSideways false lay the glyphs out left to right, horizontally,
            // with the baseline origin at (0, 0). The optional offsets, characters and cluster
            // data are left null.
            return new GlyphRun(glyphTypeface, 0, false, fontSize, glyphIndexes, new Point(), advanceWidths, null, null, null, null, null, null);
        }

        /// <summary>
        /// Places a transform at a base position plus an offset. For x = 10, y = 5 and offset (2,
        /// -3), the transform becomes X = 12 and Y = 2. The passed transform is changed in place,
        /// so it must not be frozen.
        /// </summary>
        private static void SetTransformOffset(TranslateTransform transform, double x, double y, Vector offset)
        {
            transform.X = x + offset.X;
            transform.Y = y + offset.Y;
        }
        #endregion
    }
}
