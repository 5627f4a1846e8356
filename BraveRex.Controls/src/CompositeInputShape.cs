/*
 * An abstract WPF Shape that hosts a collection of part providers as its visual children and turns
 * mouse, stylus and touch releases into a bubbling ElementClick event that carries the name of the
 * geometry part that was hit. The constructor creates the collection. ArrangeOverride lays out
 * every provider in one rectangle. The pointer handlers run a hit test whose callback matches the
 * hit DrawingVisual or TextBlock against each DimensionableShapePartProvider's hit-testable
 * geometries. On mouse enter the matched geometry's pen and its label's foreground are swapped for
 * highlight colors, and the originals are kept in shared fields that ClearHover puts back on mouse
 * leave.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.TextFormatting;
using System.Windows.Input;

using BraveRex.Controls.Input;
using System.Windows.Markup;
using BraveRex.Controls.Primitives;

namespace BraveRex.Controls
{
    /// <summary>
    /// Child elements written in XAML inside this shape go into PartProviders.
    /// </summary>
    [ContentProperty("PartProviders")]
    public abstract class CompositeInputShape : Shape
    {
        // Events ///////////////////////////////////////////////////////////////////////
        public static readonly RoutedEvent ElementClickEvent =
            EventManager.RegisterRoutedEvent(
                "ElementClick",
                RoutingStrategy.Bubble,
                typeof(EventHandler<ShapeElementEventArgs>),
                typeof(CompositeInputShape));
        /// <summary>
        /// CLR wrapper over the routed event, so handlers added here also receive bubbled clicks.
        /// </summary>
        public event EventHandler<ShapeElementEventArgs> ElementClick
        {
            add => AddHandler(ElementClickEvent, value);
            remove => RemoveHandler(ElementClickEvent, value);
        }

        /// <summary>
        /// Called from the hit-test callback with the matched DrawingVisual and the part's Name;
        /// raising it on this shape starts the bubble here.
        /// </summary>
        protected virtual void OnClick(object originalSource, string elementName)
        {
            var e = new ShapeElementEventArgs(ElementClickEvent, this, originalSource, elementName);
            RaiseEvent(e);
        }

        // Properties ///////////////////////////////////////////////////////////////////
        protected static readonly DependencyPropertyKey PartProvidersPropertyKey = DependencyProperty.RegisterReadOnly("PartProviders", typeof(ShapePartProviderCollection), typeof(CompositeInputShape), new UIPropertyMetadata(null, PartProvidersChangedCallback, CoercePartProvidersCallback));
        /// <summary>
        /// The setter key is protected, so only this class and derived classes can replace the
        /// collection; the default is null, and coercion and change notification go to the virtual
        /// hooks below.
        /// </summary>
        public static readonly DependencyProperty PartProvidersProperty = PartProvidersPropertyKey.DependencyProperty;

        [System.ComponentModel.Category("Common Properties")]
        public ShapePartProviderCollection PartProviders
        {
            get => (ShapePartProviderCollection)GetValue(PartProvidersProperty);
            protected set => SetValue(PartProvidersPropertyKey, value);
        }

        /// <summary>
        /// Forwards coercion to the instance hook; for any object that is not a CompositeInputShape
        /// the value passes through unchanged.
        /// </summary>
        private static object CoercePartProvidersCallback(DependencyObject e, object o)
        {
            CompositeInputShape shape = e as CompositeInputShape;
            return shape != null ? shape.OnCoercePartProviders((ShapePartProviderCollection)o) : o;
        }

        /// <summary>
        /// Forwards both the previous and the new collection to the instance hook, so an override
        /// can detach from the old one and attach to the new one.
        /// </summary>
        private static void PartProvidersChangedCallback(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            CompositeInputShape shape = e as CompositeInputShape;
            if (shape != null)
            {
                shape.OnPartProvidersChanged((ShapePartProviderCollection)o.OldValue, (ShapePartProviderCollection)o.NewValue);
            }
        }

        // Event Handlers ///////////////////////////////////////////////////////////////
        protected virtual ShapePartProviderCollection OnCoercePartProviders(ShapePartProviderCollection value)
        {
            // By default the assigned collection is kept as is; overrides may validate it or
            // substitute another.
            return value;
        }

        /// <summary>
        /// No-op hook for derived classes; it also runs once from the base constructor.
        /// </summary>
        protected virtual void OnPartProvidersChanged(ShapePartProviderCollection oldValue, ShapePartProviderCollection newValue)
        {
        }

        // Methods //////////////////////////////////////////////////////////////////////
        protected Pen hoverPen;
        /// <summary>
        /// The pen to put back on the highlighted geometry when hover clears; it is taken from a
        /// provider's DimensionPen.
        /// </summary>
        protected Pen hoveredPen;

        /// <summary>
        /// Highlight foreground for labels, set once in the constructor.
        /// </summary>
        protected Brush hoverBrush;
        /// <summary>
        /// A clone of the hovered label's original foreground, restored by ClearHover.
        /// </summary>
        protected Brush hoveredBrush;

        /// <summary>
        /// The visual and label currently highlighted; both are null when nothing is highlighted.
        /// </summary>
        protected DrawingVisual hoveredGeometry;
        protected TextBlock hoveredLabel;

        /// <summary>
        /// Assigning PartProviders here runs the coerce and changed callbacks, so overrides in
        /// derived classes execute before the derived constructor body has run.
        /// </summary>
        public CompositeInputShape()
        {
            hoverPen = new Pen()
            {
                Brush = Brushes.Orange,
                Thickness = 1.0
            };
            hoverBrush = Brushes.OrangeRed;
            PartProviders = new ShapePartProviderCollection(this, this);
        }

        /// <summary>
        /// By default the providers are placed at the centre of the arranged area; for example, a
        /// final size of 200x100 gives (100, 50).
        /// </summary>
        protected virtual Point CalculateZeroOffset(Size finalSize)
        {
            return new Point(finalSize.Width / 2, finalSize.Height / 2);
        }

        /// <summary>
        /// Re-exposes the protected FrameworkElement method as protected internal so that other
        /// types in this assembly can add logical children to this shape.
        /// </summary>
        protected internal void AddLogicalChild(object child)
        {
            base.AddLogicalChild(child);
        }

        protected internal void RemoveLogicalChild(object child)
        {
            base.RemoveLogicalChild(child);
        }

        /// <summary>
        /// Every provider counts as a visual child, and GetVisualChild indexes the same collection,
        /// so the two must stay in step.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return PartProviders.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return PartProviders[index];
        }

        /// <summary>
        /// Every provider is arranged into the same rectangle, anchored at the zero offset and
        /// sized to the defining geometry's bounds; for example, a final size of 200x100 with
        /// bounds of 40x30 gives a rectangle at (100,50) that is 40 wide and 30 high.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Point basePosition = CalculateZeroOffset(finalSize);
            Size zero = DefiningGeometry.Bounds.Size;
            Rect rect = new Rect(basePosition, zero);
            foreach (ShapePartProvider arrangious in PartProviders)
            {
                arrangious.Arrange(rect);
            }
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // A mouse event promoted from a stylus carries a StylusDevice; it is skipped here
            // because OnStylusUp already handles that input, which avoids a second click.
            if (e.StylusDevice != null)
            {
                return;
            }
            Point position = e.GetPosition(this);
            HitTestElements(new PointHitTestParameters(position));
        }

        protected override void OnStylusUp(StylusEventArgs e)
        {
            base.OnStylusUp(e);
            // Stylus input coming from a touch tablet is left to OnTouchUp, so a touch does not
            // raise a click twice.
            if (e.StylusDevice.TabletDevice != null && e.StylusDevice.TabletDevice.Type == TabletDeviceType.Touch)
            {
                return;
            }
            Point point = e.GetPosition(this);
            HitTestElements(new PointHitTestParameters(point));
        }

        private void HitTestElements(HitTestParameters hitTestParams)
        {
            // No filter is given, so the callback sees each visual under the point or geometry
            // until it returns Stop.
            VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(OnElementHitTest), hitTestParams);
        }

        /// <summary>
        /// Only a DrawingVisual match returns Stop, after a single click. A TextBlock hit raises a
        /// click for each provider that has a part named like the label text, and testing then
        /// continues with further visuals. Hits on this shape itself, or on unmatched visuals,
        /// return Continue.
        /// </summary>
        private HitTestResultBehavior OnElementHitTest(HitTestResult e)
        {
            DependencyObject dependencyObject = null;
            if (e != null)
            {
                if ((dependencyObject = e.VisualHit) != this)
                {
                    if (dependencyObject is DrawingVisual)
                    {
                        foreach (ShapePartProvider shapePartProvider in PartProviders)
                        {
                            string clickedName = null;
                            DrawingVisual drawingVisual = null;
                            // Only dimensionable providers expose hit-testable geometries; other
                            // providers are skipped.
                            DimensionableShapePartProvider returningProvider = shapePartProvider as DimensionableShapePartProvider;
                            if (returningProvider == null)
                            {
                                continue;
                            }
                            ShapePartContainer<GeometryShapePart> container = returningProvider.GetHitTestableGeometries();
                            // The hit visual must be one of the container's own children;
                            // FindByVisual then gives the part whose Name is reported.
                            foreach (DrawingVisual v in container.Container.Children)
                            {
                                if (v.Equals(e.VisualHit as DrawingVisual))
                                {
                                    GeometryShapePart geometryShapePart = container.FindByVisual(e.VisualHit as Visual);
                                    drawingVisual = v;
                                    clickedName = geometryShapePart.Name;
                                    break;
                                }
                            }
                            if (drawingVisual != null)
                            {
                                OnClick(drawingVisual, clickedName);
                                return HitTestResultBehavior.Stop;
                            }
                        }
                    }
                    else
                    {
                        if (dependencyObject is TextBlock)
                        {
                            foreach (ShapePartProvider shapePartProvider in PartProviders)
                            {
                                DimensionableShapePartProvider returningProvider = shapePartProvider as DimensionableShapePartProvider;
                                if (returningProvider == null)
                                {
                                    continue;
                                }
                                ShapePartContainer<GeometryShapePart> container = returningProvider.GetHitTestableGeometries();
                                // The label text serves as the lookup key, so a label matches only
                                // when its text equals a geometry part's Name.
                                GeometryShapePart clickedGeometry = container.FindByName((e.VisualHit as TextBlock).Text);

                                if (clickedGeometry != null)
                                {
                                    int clickedIndex = container.IndexOf(clickedGeometry);
                                    // Relies on the part's index in the container matching the
                                    // position of its visual in Container.Children.
                                    DrawingVisual dv = container.Container.Children[clickedIndex] as DrawingVisual;
                                    OnClick(dv, clickedGeometry.Name);
                                }
                            }
                        }
                    }
                }
            }
            return HitTestResultBehavior.Continue;
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            TouchPoint touchPoint = e.GetTouchPoint(this);
            // Touch uses a geometry hit test over an ellipse covering the contact bounds, so a
            // finger can hit parts that the centre point alone would miss.
            HitTestElements(new GeometryHitTestParameters(new EllipseGeometry(touchPoint.Bounds)));
        }

        /// <summary>
        /// Hover is worked out only on entry, because no mouse-move handler is shown; the highlight
        /// reflects the entry point until the mouse leaves.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            Point position = e.GetPosition(this);
            UpdateHover(position);
        }

        private void UpdateHover(Point p)
        {
            // A point hit test returns only the topmost visual at that position.
            HitTestResult result = VisualTreeHelper.HitTest(this, p);
            UpdateHover(result);
        }

        private void UpdateHover(HitTestResult result)
        {
            if (result != null)
            {
                if (result.VisualHit is DrawingVisual)
                {
                    foreach (ShapePartProvider shapePartProvider in PartProviders)
                    {
                        DimensionableShapePartProvider dimensionableShapePartProvider = shapePartProvider as DimensionableShapePartProvider;
                        if (dimensionableShapePartProvider != null)
                        {
                            ShapePartContainer<GeometryShapePart> geometries = dimensionableShapePartProvider.GetHitTestableGeometries();
                            ShapePartContainer<LabelShapePart> labels = dimensionableShapePartProvider.GetHitTestableLabels();
                            // Set for each dimensionable provider visited, before the hit is
                            // matched, so the value restored later is the pen of the last provider
                            // visited.
                            hoveredPen = dimensionableShapePartProvider.DimensionPen;
                            foreach (DrawingVisual visual in geometries.Container.Children)
                            {
                                if (visual.Equals(result.VisualHit as DrawingVisual))
                                {
                                    GeometryShapePart geometryShapePart = geometries.FindByVisual(result.VisualHit as Visual);
                                    int geometryIndex = geometries.IndexOf(geometryShapePart);
                                    hoveredGeometry = visual;
                                    BeginInit();
                                    SetGeometryPen(hoveredGeometry, hoverPen);
                                    EndInit();
                                    // Labels are looked up by the geometry's index: the labels
                                    // container holds Decorators wrapping TextBlocks, in the same
                                    // order as the geometries.
                                    Decorator labelDecorator = labels.Container.Children[geometryIndex] as Decorator;
                                    hoveredLabel = labelDecorator.Child as TextBlock;
                                    // Cloned before the foreground is replaced, so ClearHover has
                                    // the original brush to put back.
                                    hoveredBrush = hoveredLabel.Foreground.Clone();
                                    BeginInit();
                                    hoveredLabel.Foreground = hoverBrush;
                                    EndInit();
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (result.VisualHit is TextBlock)
                    {
                        // The label and its original brush are stored first; its text then selects
                        // the geometry by name in each provider.
                        hoveredLabel = result.VisualHit as TextBlock;
                        hoveredBrush = hoveredLabel.Foreground.Clone();
                        foreach (ShapePartProvider shapePartProvider in PartProviders)
                        {
                            DimensionableShapePartProvider dimensionableShapePartProvider = shapePartProvider as DimensionableShapePartProvider;
                            if (dimensionableShapePartProvider != null)
                            {
                                ShapePartContainer<GeometryShapePart> geometries = dimensionableShapePartProvider.GetHitTestableGeometries();
                                GeometryShapePart geometry = geometries.FindByName(hoveredLabel.Text);
                                hoveredPen = dimensionableShapePartProvider.DimensionPen;
                                if (geometry != null)
                                {
                                    BeginInit();
                                    hoveredLabel.Foreground = hoverBrush;
                                    EndInit();
                                    int geometryIndex = geometries.IndexOf(geometry);
                                    DrawingVisual dv = geometries.Container.Children[geometryIndex] as DrawingVisual;
                                    hoveredGeometry = dv;
                                    BeginInit();
                                    SetGeometryPen(hoveredGeometry, hoverPen);
                                    EndInit();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Captures the current drawing before RenderOpen replaces the content, then sets the pen
        /// on each GeometryDrawing and redraws every child; any other kind of drawing is redrawn
        /// unchanged.
        /// </summary>
        private static void SetGeometryPen(DrawingVisual visual, Pen pen)
        {
            DrawingGroup content = visual.Drawing;
            using (DrawingContext dc = visual.RenderOpen())
            {
                foreach (Drawing child in content.Children)
                {
                    GeometryDrawing geometryDrawing = child as GeometryDrawing;
                    if (geometryDrawing != null)
                    {
                        geometryDrawing.Pen = pen;
                    }
                    dc.DrawDrawing(child);
                }
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ClearHover();
        }

        /// <summary>
        /// Restores the stored pen and brush, then nulls both references so that a repeated clear
        /// does nothing; hoveredLabel is nulled even when it was already null.
        /// </summary>
        private void ClearHover()
        {
            if (hoveredGeometry != null)
            {
                BeginInit();
                SetGeometryPen(hoveredGeometry, hoveredPen);
                EndInit();
                hoveredGeometry = null;
            }
            if (hoveredLabel != null)
            {
                BeginInit();
                hoveredLabel.Foreground = hoveredBrush;
                EndInit();
            }
            hoveredLabel = null;
        }
    }
}
