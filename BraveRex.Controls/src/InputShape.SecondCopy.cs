/*
 * Defines an abstract WPF shape whose drawing is split into named parts held in ShapePartContainer
 * objects, each backed by a ContainerVisual that becomes one of the shape's visual children.
 * Stroke-related dependency properties are routed through change callbacks into one shared Pen,
 * and OnPenChanged pushes that pen onto every part in the geometries container. Measure sizes the
 * shape from DefiningGeometry plus stroke thickness, and Arrange derives ZeroOffset, which shifts
 * every container visual. Mouse, stylus and touch releases run a visual hit test that walks from
 * the hit visual up to a hit-testable container and raises the bubbling ElementClick event with
 * the matched part's name. Subclasses must create or add containers before any part can be drawn
 * or clicked.
 */
namespace BraveRex.Controls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using BraveRex.Controls.Input;
    using BraveRex.Controls.Primitives;

	public abstract class InputShape : Shape
	{
        /// <summary>
        /// Every visual child of the shape; VisualChildrenCount and GetVisualChild read straight
        /// from it, so a container visual is rendered and hit-tested only once it has been added
        /// here.
        /// </summary>
        protected readonly VisualCollection containerVisuals;
        /// <summary>
        /// Geometry parts that OnPenChanged walks to assign the shared pen; parts in other
        /// containers are not touched by pen changes.
        /// </summary>
        protected readonly ShapePartContainer<GeometryShapePart> geometries;
        protected readonly ShapePartContainer<ILabelShapePart> labels;
        /// <summary>
        /// Maps a container's ContainerVisual to the container itself, so the hit-test walk can
        /// recognise a parent visual as a clickable container and ask it which part was hit. Only
        /// containers added through CreateHitTestableContainer or AddHitTestableContainer appear
        /// here.
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<ContainerVisual, IShapePartContainer<IShapePart>> hitTestableShapeParts;

        /// <summary>
        /// Single Pen mirrored from the Stroke* properties by their change callbacks; it is handed
        /// out by reference, so every geometry part given it by OnPenChanged holds the same
        /// instance.
        /// </summary>
        private readonly Pen pen;
        /// <summary>
        /// Offset applied to each container visual; write it through ZeroOffset so the visuals are
        /// updated along with the field.
        /// </summary>
        private System.Windows.Vector zeroOffset;

        #region Routed Events

        #region ElementClickEvent

        /// <summary>
        /// Bubbling routed event raised when a release lands on a named part inside a hit-testable
        /// container; handlers receive ShapeElementEventArgs carrying the hit visual and the part
        /// name.
        /// </summary>
        public static readonly RoutedEvent ElementClickEvent = EventManager.RegisterRoutedEvent("ElementClickEvent", RoutingStrategy.Bubble, typeof(EventHandler<ShapeElementEventArgs>), typeof(InputShape));

        public event EventHandler<ShapeElementEventArgs> ElementClick
        {
            add { AddHandler(ElementClickEvent, value); }
            remove { RemoveHandler(ElementClickEvent, value); }
        }

        /// <summary>
        /// Raises ElementClick with this shape as source; called from the hit-test callback with
        /// the hit visual and the part's name. An override that does not call the base raises no
        /// event.
        /// </summary>
        protected virtual void OnClick(Object originalSource, String elementName)
        {
            var args = new ShapeElementEventArgs(InputShape.ElementClickEvent, this, originalSource, elementName);

            RaiseEvent(args);
        }

        #endregion ElementClickEvent

        #endregion Routed Events

        #region Dependency Properties

        #region HoveredFill Property

        /// <summary>
        /// Brush for a hovered state with a null default; coercion swaps frozen brushes for clones,
        /// and the change hook is empty here, so subclasses decide how it is applied.
        /// </summary>
        public static readonly DependencyProperty HoveredFillProperty = DependencyProperty.Register("HoveredFill", typeof(Brush), typeof(InputShape), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredFillChanged), new CoerceValueCallback(OnCoerceHoveredFill)));

        /// <summary>
        /// Static callbacks forward to the virtual instance hooks; the type check makes them do
        /// nothing when the owner is not an InputShape.
        /// </summary>
        private static void OnHoveredFillChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnHoveredFillChanged((Brush)o.OldValue, (Brush)o.NewValue);
            }
        }

        private static Object OnCoerceHoveredFill(DependencyObject e, Object o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                return shape.OnCoerceHoveredFill((Brush)o);
            }

            return o;
        }

        /// <summary>
        /// A frozen brush, such as a member of Brushes, cannot be modified or animated, so it is
        /// replaced by an unfrozen clone and the property holds the clone rather than the instance
        /// passed in. Null passes through unchanged.
        /// </summary>
        protected virtual Object OnCoerceHoveredFill(Brush value)
        {
            if (value != null)
            {
                if (value.IsFrozen)
                {
                    value = (Brush)value.Clone();
                }
            }

            return value;
        }

        protected virtual void OnHoveredFillChanged(Brush oldValue, Brush newValue)
        {
        }

        public Brush HoveredFill
        {
            get { return (Brush)GetValue(HoveredFillProperty); }
            set { SetValue(HoveredFillProperty, value); }
        }

        #endregion HoveredFill Property

        #region HoveredStroke Property

        /// <summary>
        /// Follows the HoveredFill pattern: null default, frozen values replaced by clones during
        /// coercion, empty change hook.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeProperty = DependencyProperty.Register("HoveredStroke", typeof(Brush), typeof(InputShape), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredStrokeChanged), new CoerceValueCallback(OnCoerceHoveredStroke)));

        private static void OnHoveredStrokeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnHoveredStrokeChanged((Brush)o.OldValue, (Brush)o.NewValue);
            }
        }

        private static Object OnCoerceHoveredStroke(DependencyObject e, Object o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                return shape.OnCoerceHoveredStroke((Brush)o);
            }

            return o;
        }

        protected virtual Object OnCoerceHoveredStroke(Brush value)
        {
            if (value != null)
            {
                if (value.IsFrozen)
                {
                    value = value.Clone();
                }
            }

            return value;
        }

        protected virtual void OnHoveredStrokeChanged(Brush oldValue, Brush newValue)
        {
        }

        public Brush HoveredStroke
        {
            get { return (Brush)GetValue(HoveredStrokeProperty); }
            set { SetValue(HoveredStrokeProperty, value); }
        }

        #endregion HoveredStroke Property

        #region HoveredStrokeThikness Property

        /// <summary>
        /// Double with default 0.0 and no coercion, so unlike StrokeThickness a negative value is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeThiknessProperty = DependencyProperty.Register("HoveredStrokeThikness", typeof(Double), typeof(InputShape), new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnHoveredStrokeThiknessChanged)));

        private static void OnHoveredStrokeThiknessChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnHoveredStrokeThiknessChanged((Double)o.OldValue, (Double)o.NewValue);
            }
        }

        protected virtual void OnHoveredStrokeThiknessChanged(Double oldValue, Double newValue)
        {
        }

        public Double HoveredStrokeThikness
        {
            get { return (Double)GetValue(HoveredStrokeThiknessProperty); }
            set { SetValue(HoveredStrokeThiknessProperty, value); }
        }

        #endregion HoveredStrokeThikness Property

        #region Foreground Property

        /// <summary>
        /// Takes over TextBlock's Foreground property with a default that is a clone of TextBlock's
        /// default brush; that clone is made once here and serves as the default for every
        /// instance.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = System.Windows.Controls.TextBlock.ForegroundProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata((System.Windows.Controls.TextBlock.ForegroundProperty.DefaultMetadata.DefaultValue as Brush).Clone(), new PropertyChangedCallback(OnForegroundChanged), new CoerceValueCallback(OnCoerceForeground)));

        private static void OnForegroundChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnForegroundChanged((Brush)o.OldValue, (Brush)o.NewValue);
            }
        }

        private static Object OnCoerceForeground(DependencyObject e, Object o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                return shape.OnCoerceForeground((Brush)o);
            }

            return o;
        }

        /// <summary>
        /// Frozen brushes are swapped for clones, so a value read back from Foreground may be a
        /// different instance from the one that was set.
        /// </summary>
        protected virtual Brush OnCoerceForeground(Brush value)
        {
            if (value != null)
            {
                if (value.IsFrozen)
                {
                    value = (Brush)value.Clone();
                }
            }

            return value;
        }

        protected virtual void OnForegroundChanged(Brush oldValue, Brush newValue)
        {
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        #endregion Foreground Property

        #region HoveredForeground Property

        /// <summary>
        /// Same pattern as HoveredFill: null default, frozen brushes replaced by clones, empty
        /// change hook.
        /// </summary>
        public static readonly DependencyProperty HoveredForegroundProperty = DependencyProperty.Register("HoveredForeground", typeof(Brush), typeof(InputShape), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredForegroundChanged), new CoerceValueCallback(OnCoerceHoveredForeground)));

        private static void OnHoveredForegroundChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnHoveredForegroundChanged((Brush)o.OldValue, (Brush)o.NewValue);
            }
        }

        private static Object OnCoerceHoveredForeground(DependencyObject e, Object o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                return shape.OnCoerceHoveredForeground((Brush)o);
            }

            return o;
        }

        protected virtual Object OnCoerceHoveredForeground(Brush value)
        {
            if (value != null)
            {
                if (value.IsFrozen)
                {
                    value = (Brush)value.Clone();
                }
            }

            return value;
        }

        protected virtual void OnHoveredForegroundChanged(Brush oldValue, Brush newValue)
        {
        }

        public Brush HoveredForeground
        {
            get { return (Brush)GetValue(HoveredForegroundProperty); }
            set { SetValue(HoveredForegroundProperty, value); }
        }

        #endregion HoveredForeground Property

        #region FontFamily Property

        /// <summary>
        /// Font properties are shared with TextBlock through AddOwner, keeping TextBlock's default
        /// values; only a change callback is added, and its virtual hook is empty here.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = System.Windows.Controls.TextBlock.FontFamilyProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontFamilyChanged)));

        private static void OnFontFamilyChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnFontFamilyChanged((FontFamily)o.OldValue, (FontFamily)o.NewValue);
            }
        }

        protected virtual void OnFontFamilyChanged(FontFamily oldValue, FontFamily newValue)
        {
        }

        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        #endregion FontFamily Property

        #region FontSize Property

        public static readonly DependencyProperty FontSizeProperty = System.Windows.Controls.TextBlock.FontSizeProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontSizeChanged)));

        private static void OnFontSizeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnFontSizeChanged((Double)o.OldValue, (Double)o.NewValue);
            }
        }

        protected virtual void OnFontSizeChanged(Double oldValue, Double newValue)
        {
        }

        public Double FontSize
        {
            get { return (Double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        #endregion FontSize Property

        #region FontStretch Property

        public static readonly DependencyProperty FontStretchProperty = System.Windows.Controls.TextBlock.FontStretchProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontStretchChanged)));

        private static void OnFontStretchChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnFontStretchChanged((FontStretch)o.OldValue, (FontStretch)o.NewValue);
            }
        }

        protected virtual void OnFontStretchChanged(FontStretch oldValue, FontStretch newValue)
        {
        }

        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }

        #endregion FontStretch Property

        #region FontStyle Property

        public static readonly DependencyProperty FontStyleProperty = System.Windows.Controls.TextBlock.FontStyleProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontStyleChanged)));

        private static void OnFontStyleChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnFontStyleChanged((FontStyle)o.OldValue, (FontStyle)o.NewValue);
            }
        }

        protected virtual void OnFontStyleChanged(FontStyle oldValue, FontStyle newValue)
        {
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        #endregion FontStyle Property

        #region FontWeight Property

        public static readonly DependencyProperty FontWeightProperty = System.Windows.Controls.TextBlock.FontWeightProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontWeightChanged)));

        private static void OnFontWeightChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnFontWeightChanged((FontWeight)o.OldValue, (FontWeight)o.NewValue);
            }
        }

        protected virtual void OnFontWeightChanged(FontWeight oldValue, FontWeight newValue)
        {
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        #endregion FontWeight Property

        #region Stroke Property

        /// <summary>
        /// Registers class metadata once per type: Stretch defaults to None, and each stroke
        /// property gets a callback that copies the new value into the shared pen. The callbacks
        /// run only when a value changes, not for defaults, so the pen's starting state is not set
        /// by this code.
        /// </summary>
        static InputShape()
        {
            Shape.StretchProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(Stretch.None));

            Shape.StrokeProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeChanged)));

            // Reads the base default so the overriding metadata keeps the same default thickness
            // while adding the coercion callback.
            var strokesDefault = Shape.StrokeThicknessProperty.DefaultMetadata.DefaultValue;

            Shape.StrokeThicknessProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(strokesDefault, new PropertyChangedCallback(OnStrokeThicknessChanged), new CoerceValueCallback(OnCoerceStrokeThikness)));

            Shape.StrokeStartLineCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeStartLineCapChanged)));
            Shape.StrokeEndLineCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeEndLineCapChanged)));

            Shape.StrokeLineJoinProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeLineJoinChanged)));
            Shape.StrokeMiterLimitProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeMiterLimitChanged)));

            Shape.StrokeDashCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashCapChanged)));
            Shape.StrokeDashArrayProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashArrayChanged)));
            Shape.StrokeDashOffsetProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashOffsetChanged)));
        }

        private static void OnStrokeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeChanged((Brush)o.OldValue, (Brush)o.NewValue);
            }
        }

        /// <summary>
        /// Copies the new stroke brush into the shared pen, null included, and repushes the pen to
        /// every geometry part.
        /// </summary>
        protected virtual void OnStrokeChanged(Brush oldValue, Brush newValue)
        {
            this.pen.Brush = newValue;
            this.OnPenChanged();
        }

        #endregion Stroke Property

        #region StrokeThicknessProperty Property

        private static Object OnCoerceStrokeThikness(DependencyObject e, Object o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                return shape.OnCoerceStrokeThikness((Double)o);
            }

            return o;
        }

        private static void OnStrokeThicknessChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeThicknessChanged((Double)o.OldValue, (Double)o.NewValue);
            }
        }

        /// <summary>
        /// Math.Abs makes the stored thickness non-negative whatever
        /// MathExtensions.GetValueOrDefault returns; for example a result of -4 is stored as 4.
        /// </summary>
        protected virtual Object OnCoerceStrokeThikness(Double value)
        {
            return Math.Abs(MathExtensions.GetValueOrDefault(value));
        }

        /// <summary>
        /// Receives the already coerced, non-negative thickness, so the pen never gets a negative
        /// width from this path.
        /// </summary>
        protected virtual void OnStrokeThicknessChanged(Double oldValue, Double newValue)
        {
            this.pen.Thickness = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeThicknessProperty Property

        #region StrokeStartLineCapProperty Property

        private static void OnStrokeStartLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeStartLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
            }
        }

        protected virtual void OnStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            this.pen.StartLineCap = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeStartLineCapProperty Property

        #region StrokeEndLineCapProperty Property

        private static void OnStrokeEndLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeEndLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
            }
        }

        protected virtual void OnStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            this.pen.EndLineCap = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeEndLineCapProperty Property

        #region StrokeLineJoinProperty Property

        private static void OnStrokeLineJoinChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeLineJoinChanged((PenLineJoin)o.OldValue, (PenLineJoin)o.NewValue);
            }
        }

        protected virtual void OnStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue)
        {
            this.pen.LineJoin = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeLineJoinProperty Property

        #region StrokeMiterLimitProperty Property

        private static void OnStrokeMiterLimitChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeMiterLimitChanged((Double)o.OldValue, (Double)o.NewValue);
            }
        }

        /// <summary>
        /// The miter limit goes to the pen unchanged; no coercion is registered for it.
        /// </summary>
        protected virtual void OnStrokeMiterLimitChanged(Double oldValue, Double newValue)
        {
            this.pen.MiterLimit = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeMiterLimitProperty Property

        #region StrokeDashCapProperty Property

        private static void OnStrokeDashCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeDashCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
            }
        }

        protected virtual void OnStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            this.pen.DashCap = newValue;
            this.OnPenChanged();
        }

        #endregion StrokeDashCapProperty Property

        #region StrokeDashArrayProperty Property

        private static void OnStrokeDashArrayChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeDashArrayChanged((System.Windows.Media.DoubleCollection)o.OldValue, (System.Windows.Media.DoubleCollection)o.NewValue);
            }
        }

        /// <summary>
        /// A new DashStyle is built from the dash array and the current StrokeDashOffset, so an
        /// offset set earlier while there was no dash array is picked up here; a null array removes
        /// dashing from the pen.
        /// </summary>
        protected virtual void OnStrokeDashArrayChanged(System.Windows.Media.DoubleCollection oldValue, System.Windows.Media.DoubleCollection newValue)
        {
            if (newValue != null)
            {
                this.pen.DashStyle = new System.Windows.Media.DashStyle(newValue, this.StrokeDashOffset);
            }
            else
            {
                this.pen.DashStyle = null;
            }

            this.OnPenChanged();
        }

        #endregion StrokeDashArrayProperty Property

        #region StrokeDashOffsetProperty Property

        private static void OnStrokeDashOffsetChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            var shape = e as InputShape;

            if (shape != null)
            {
                shape.OnStrokeDashOffsetChanged((Double)o.OldValue, (Double)o.NewValue);
            }
        }

        /// <summary>
        /// Changes the existing DashStyle's offset in place; with no dash array there is no style,
        /// and the offset only takes effect when a dash array is later set.
        /// </summary>
        protected virtual void OnStrokeDashOffsetChanged(Double oldValue, Double newValue)
        {
            var style = this.pen.DashStyle;

            if (style != null)
            {
                style.Offset = newValue;
            }

            this.OnPenChanged();
        }

        #endregion StrokeDashOffsetProperty Property

        #endregion Dependency Properties

        #region Protected Properties

        /// <summary>
        /// Exposes the shared pen that OnPenChanged hands to the geometry parts.
        /// </summary>
        protected Pen Pen
        {
            get { return this.pen; }
        }

        /// <summary>
        /// The setter stores the value and at once pushes it to every container visual through
        /// OnZeroOffsetChanged; assigning the same value again still re-applies it.
        /// </summary>
        protected System.Windows.Vector ZeroOffset
        {
            get { return this.zeroOffset; }
            set
            {
                this.zeroOffset = value;
                this.OnZeroOffsetChanged(this.zeroOffset);
            }
        }

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// OfType skips any entry of containerVisuals that is not a ContainerVisual, so only
        /// containers are shifted.
        /// </summary>
        protected virtual void OnZeroOffsetChanged(System.Windows.Vector zeroOffset)
        {
            foreach (var item in this.containerVisuals.OfType<ContainerVisual>())
            {
                item.Offset = zeroOffset;
            }
        }

        /// <summary>
        /// Centres the content in finalSize: the spare width and height, each with the stroke
        /// thickness added, are halved. For example finalSize 100x60, DesiredSize 80x40 and
        /// StrokeThickness 2 give (100-80+2)/2 = 11 and (60-40+2)/2 = 11.
        /// </summary>
        protected virtual System.Windows.Vector CalculateZeroOffset(Size finalSize)
        {
            var halfStrokeThickness = this.StrokeThickness;

            var x = (finalSize.Width - this.DesiredSize.Width + halfStrokeThickness) / 2.0;
            var y = (finalSize.Height - this.DesiredSize.Height + halfStrokeThickness) / 2.0;

            return new System.Windows.Vector(x, y);
        }

        /// <summary>
        /// Every part in geometries is given the same pen instance, replacing any per-part clone
        /// assigned by AddShapePart or InsertShapePart.
        /// </summary>
        protected virtual void OnPenChanged()
        {
            foreach (var geom in this.geometries)
            {
                geom.Pen = this.Pen;
            }
        }

        /// <summary>
        /// Widens the protected FrameworkElement methods to protected internal so other types in
        /// this assembly can attach and detach logical children of this shape.
        /// </summary>
        protected internal void AddLogicalChild(Object child)
        {
            base.AddLogicalChild(child);
        }

        protected internal void RemoveLogicalChild(Object child)
        {
            base.RemoveLogicalChild(child);
        }

        #endregion Protected Methods

        #region Overriden Methods

        /// <summary>
        /// The visual children are exactly containerVisuals, so valid indexes run from zero to its
        /// count minus one.
        /// </summary>
        protected override Int32 VisualChildrenCount
        {
            get { return this.containerVisuals.Count; }
        }

        protected override Visual GetVisualChild(Int32 index)
        {
            return this.containerVisuals[index];
        }

        /// <summary>
        /// Desired size is the DefiningGeometry bounds grown by the full stroke thickness in each
        /// direction; bounds of 50x30 with StrokeThickness 2 give 52x32. availableSize is not
        /// consulted.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            var value = this.DefiningGeometry.Bounds;

            var size = value.Size;
            var halfStrokeThickness = this.StrokeThickness;

            size.Width += halfStrokeThickness;
            size.Height += halfStrokeThickness;

            return size;
        }

        /// <summary>
        /// Recomputes ZeroOffset on each arrange, repositioning all container visuals before the
        /// base Shape arrange runs.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            this.ZeroOffset = this.CalculateZeroOffset(finalSize);

            return base.ArrangeOverride(finalSize);
        }

        #endregion Overriden Methods

        #region Protected MMethods

        /// <summary>
        /// Creates a container, makes its ContainerVisual a visual and logical child, and returns
        /// it for the subclass to fill; it is not registered for hit testing, so its parts never
        /// raise ElementClick.
        /// </summary>
        protected ShapePartContainer<T> CreateContainer<T>() where T : class,IShapePart
        {
            var geometryParts = new ShapePartContainer<T>();

            var containerVisual = geometryParts.Container;

            this.containerVisuals.Add(containerVisual);
            this.AddLogicalChild(containerVisual);

            return geometryParts;
        }

        /// <summary>
        /// Like CreateContainer, but also registers the visual in hitTestableShapeParts so releases
        /// over its parts can raise ElementClick.
        /// </summary>
        protected ShapePartContainer<T> CreateHitTestableContainer<T>() where T : class, IShapePart
        {
            var geometryParts = new ShapePartContainer<T>();

            var containerVisual = geometryParts.Container;

            this.containerVisuals.Add(containerVisual);
            this.AddLogicalChild(containerVisual);
            this.hitTestableShapeParts.Add(containerVisual, (IShapePartContainer<IShapePart>)geometryParts);

            return geometryParts;
        }

        /// <summary>
        /// Attaches an existing container for rendering only; it is not added to the hit-test map.
        /// </summary>
        protected void AddContainer(IShapePartContainer<IShapePart> container)
        {
            var containerVisual = container.Container;

            this.containerVisuals.Add(containerVisual);
            this.AddLogicalChild(containerVisual);
        }

        /// <summary>
        /// Attaches an existing container and registers it for hit testing; Dictionary.Add throws
        /// for a ContainerVisual that is already registered.
        /// </summary>
        protected void AddHitTestableContainer(IShapePartContainer<IShapePart> container)
        {
            var containerVisual = container.Container;

            this.containerVisuals.Add(containerVisual);
            this.AddLogicalChild(containerVisual);
            this.hitTestableShapeParts.Add(containerVisual, container);
        }

        protected void RemoveContainer(IShapePartContainer<IShapePart> container)
        {
            var containerVisual = container.Container;

            // Dictionary.Remove returns false for containers that were never hit-testable, so this
            // method serves both kinds. The logical and visual links are then removed in the
            // reverse of the order in which they were added.
            this.hitTestableShapeParts.Remove(containerVisual);

            this.RemoveLogicalChild(containerVisual);
            this.containerVisuals.Remove(containerVisual);
        }

        /// <summary>
        /// Delegates removal by name to the container and returns its result.
        /// </summary>
        protected static Boolean RemoveShapePart(String name, IShapePartContainer<GeometryShapePart> container)
        {
            return container.RemoveByName(name);
        }

        /// <summary>
        /// Adds one GeometryShapePart per group in the lookup, in the lookup's group order, so all
        /// geometries sharing a key become a single part.
        /// </summary>
        protected void AddShapeParts(System.Linq.ILookup<String, Geometry> parts, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            foreach (var item in parts)
            {
                InputShape.AddShapePart(item, pen, brush, geometryParts);
            }
        }

        /// <summary>
        /// Builds one part from a group of geometries sharing a name. Brush and pen are cloned so
        /// each part owns its own copies, and they are applied only when the name is non-empty; a
        /// part with a null or empty name gets neither here.
        /// </summary>
        protected static void AddShapePart(System.Linq.IGrouping<String, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            var key = part.Key;
            var visual = new GeometryShapePart(part);

            var isValidName = !String.IsNullOrEmpty(key);

            if (brush != null && isValidName)
            {
                visual.Brush = brush.Clone();
            }

            if (pen != null && isValidName)
            {
                var cpen = pen.Clone();
                cpen.Thickness = pen.Thickness;
                visual.Pen = cpen;
            }

            geometryParts.Add(visual);
        }

        /// <summary>
        /// Same as the grouped AddShapePart, but inserts the part at index in the container instead
        /// of appending it.
        /// </summary>
        protected static void InsertShapePart(Int32 index, System.Linq.IGrouping<String, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            var key = part.Key;
            var visual = new GeometryShapePart(part);

            var isValidName = !String.IsNullOrEmpty(key);

            if (brush != null && isValidName)
            {
                visual.Brush = brush.Clone();
            }

            if (pen != null && isValidName)
            {
                var cpen = pen.Clone();
                cpen.Thickness = pen.Thickness;
                visual.Pen = cpen;
            }

            geometryParts.Insert(index, visual);
        }

        /// <summary>
        /// Overload for a single named geometry, wrapped in a one-element array before building the
        /// part.
        /// </summary>
        protected static void AddShapePart(System.Collections.Generic.KeyValuePair<String, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            var key = part.Key;
            var visual = new GeometryShapePart(part.Key, new Geometry[] { part.Value });

            var isValidName = !String.IsNullOrEmpty(key);

            if (brush != null && isValidName)
            {
                visual.Brush = brush.Clone();
            }

            if (pen != null && isValidName)
            {
                var cpen = pen.Clone();
                cpen.Thickness = pen.Thickness;
                visual.Pen = cpen;
            }

            geometryParts.Add(visual);
        }

        /// <summary>
        /// Single-geometry counterpart of the indexed insert, with the same rule that only named
        /// parts get a brush and pen.
        /// </summary>
        protected static void InsertShapePart(Int32 index, System.Collections.Generic.KeyValuePair<String, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            var key = part.Key;
            var visual = new GeometryShapePart(part.Key, new Geometry[] { part.Value });

            var isValidName = !String.IsNullOrEmpty(key);

            if (brush != null && isValidName)
            {
                visual.Brush = brush.Clone();
            }

            if (pen != null && isValidName)
            {
                var cpen = pen.Clone();
                cpen.Thickness = pen.Thickness;
                visual.Pen = cpen;
            }

            geometryParts.Insert(index, visual);
        }

        #endregion Protected MMethods

        #region Handle Events Methods

        #region Mouse

        /// <summary>
        /// Hit-tests the release point in this shape's coordinates, which may raise ElementClick.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // Mouse input promoted from stylus or touch is already handled by those handlers.
            if (e.StylusDevice != null)
            {
                return;
            }

            var position = e.GetPosition(this);

            this.HandleMouseUp(new PointHitTestParameters(position));
        }

        #endregion Mouse

        #region Stylus

        /// <summary>
        /// Stylus releases from non-touch devices hit-test at the stylus point through the same
        /// path as the mouse.
        /// </summary>
        protected override void OnStylusUp(StylusEventArgs e)
        {
            base.OnStylusUp(e);

            // Touch contacts are handled by OnTouchUp.
            if (e.StylusDevice.TabletDevice != null && e.StylusDevice.TabletDevice.Type == TabletDeviceType.Touch)
            {
                return;
            }

            var position = e.GetPosition(this);

            this.HandleMouseUp(new PointHitTestParameters(position));
        }

        #endregion Stylus

        /// <summary>
        /// Runs a WPF hit test over this shape's visual subtree with no filter, feeding each hit to
        /// OnHitTestResult; the same path serves point and geometry parameters.
        /// </summary>
        private void HandleMouseUp(HitTestParameters args)
        {
            VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(this.OnHitTestResult), args);
        }

        /// <summary>
        /// WPF reports hits from the topmost visual down, so the first hit visual that belongs to a
        /// part in a hit-testable container wins and Stop ends the test. Hits on the shape itself,
        /// or on visuals in unregistered containers, return Continue so the next hit is tried.
        /// </summary>
        private HitTestResultBehavior OnHitTestResult(HitTestResult result)
        {
            if (result == null)
            {
                return HitTestResultBehavior.Continue;
            }

            DependencyObject visual = result.VisualHit;

            if (visual == this)
            {
                return HitTestResultBehavior.Continue;
            }

            DependencyObject parent = null;

            // Walks upward one parent at a time; at each step visual is a child of parent, so when
            // parent is a registered container, visual is that container's direct child and is
            // looked up as a part. The loop ends when parent reaches this shape.
            while (parent != this)
            {
                parent = VisualTreeHelper.GetParent(visual);

                var containerVisual = parent as ContainerVisual;
                IShapePartContainer<IShapePart> container = null;

                if (containerVisual != null && this.hitTestableShapeParts.TryGetValue(containerVisual, out container))
                {
                    var mvisaul = visual as Visual;

                    if (mvisaul != null)
                    {
                        // When the container returns no part for this visual, the walk carries on
                        // upward.
                        var shapepart = container.FindByVisual(mvisaul);

                        if (shapepart != null)
                        {
                            this.OnClick(mvisaul, shapepart.Name);

                            return HitTestResultBehavior.Stop;
                        }
                    }
                }

                visual = parent;
            }

            return HitTestResultBehavior.Continue;
        }

        #region Touch 

        /// <summary>
        /// A touch release hit-tests with an ellipse filling the contact's bounding rectangle, so
        /// any part intersecting the touch area can be reported, not only the one under its centre.
        /// </summary>
        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);

            var touch = e.GetTouchPoint(this);
            var bounds = touch.Bounds;
            var area = new GeometryHitTestParameters(new EllipseGeometry(bounds));

            this.HandleMouseUp(area);
        }

        #endregion Touch

        #endregion Handle Events Methods
    }
}
