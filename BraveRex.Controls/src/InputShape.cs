using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using BraveRex.Controls.Input;
using BraveRex.Controls.Primitives;

namespace BraveRex.Controls
{
    /// <summary>
    /// Renders a shape that can respond to user input. The shape consists of one or more shape parts
    /// that may be regular shape parts or shape part groups. Regular shape parts represent parts of the
    /// shape that are created by geometries, while group shape parts represent arbitrary complex shapes,
    /// for example: color viewer images or complex controls.
    /// </summary>
    public abstract class InputShape : Shape
    {
        /// <summary>
        /// Reupresents a pen used for rendering the geometry-based shape parts.
        /// </summary>
        private readonly Pen pen = new Pen();
        /// <summary>
        /// Represents a collection of containers used for rendering the shape parts.
        /// </summary>
        protected readonly VisualCollection containerVisuals;
        /// <summary>
        /// Represents a collection of shape parts created by geometries.
        /// </summary>
        protected readonly ShapePartContainer<GeometryShapePart> geometries;
        /// <summary>
        /// Represents a collection of shape parts used for representing shape labels.
        /// </summary>
        protected readonly ShapePartContainer<ILabelShapePart> labels;
        /// <summary>
        /// Represents hit-testable shape parts and their visual containers of the shape.
        /// </summary>
        protected readonly Dictionary<ContainerVisual, IShapePartContainer<IShapePart>> hitTestableShapeParts;
        /// <summary>
        /// Represents the offset used to draw the shape at (0, 0) layout slot.
        /// </summary>
        private Vector zeroOffset;

        /// <summary>
        /// Identifies the <see cref="ElementClick"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ElementClickEvent;
        /// <summary>
        /// Identifies the <see cref="HoveredFill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoveredFillProperty;
        /// <summary>
        /// Identifies the <see cref="HoveredStroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeProperty;
        /// <summary>
        /// Identifies the <see cref="HoveredStrokeThikness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoveredStrokeThiknessProperty;
        /// <summary>
        /// Identifies the <see cref="Foreground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty;
        /// <summary>
        /// Identifies the <see cref="HoveredForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoveredForegroundProperty;
        /// <summary>
        /// Identifies the <see cref="FontFamily"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty;
        /// <summary>
        /// Identifies the <see cref="FontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty;
        /// <summary>
        /// Identifies the <see cref="FontStretch"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStretchProperty;
        /// <summary>
        /// Identifies the <see cref="FontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStyleProperty;
        /// <summary>
        /// Identifies the <see cref="FontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty;

        /// <summary>
        /// Registers the routed event and the dependency properties of the <see cref="InputShape" /> class.
        /// </summary>
        static InputShape()
        {
            // Bubble routing lets handlers on ancestors receive clicks from any part of this
            // shape.
            ElementClickEvent = EventManager.RegisterRoutedEvent(nameof(ElementClick), RoutingStrategy.Bubble, typeof(EventHandler<ShapeElementEventArgs>), typeof(InputShape));

            HoveredFillProperty = DependencyProperty.Register(nameof(HoveredFill), typeof(Brush), typeof(InputShape),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredFillChanged), new CoerceValueCallback(OnCoerceHoveredFill)));
            HoveredStrokeProperty = DependencyProperty.Register(nameof(HoveredStroke), typeof(Brush), typeof(InputShape),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredStrokeChanged), new CoerceValueCallback(OnCoerceHoveredStroke)));
            // Unlike StrokeThickness, this property has no coerce callback, so a negative value is
            // stored as given.
            HoveredStrokeThiknessProperty = DependencyProperty.Register(nameof(HoveredStrokeThikness), typeof(double), typeof(InputShape),
                new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(OnHoveredStrokeThiknessChanged)));
            // AddOwner reuses TextBlock's property identifier, so the metadata given here is
            // merged with TextBlock's, and this is the same property TextBlock exposes.
            ForegroundProperty = TextBlock.ForegroundProperty.AddOwner(typeof(InputShape),
                new FrameworkPropertyMetadata((TextBlock.ForegroundProperty.DefaultMetadata.DefaultValue as Brush).Clone(), new PropertyChangedCallback(OnForegroundChanged), new CoerceValueCallback(OnCoerceForeground)));
            HoveredForegroundProperty = DependencyProperty.Register(nameof(HoveredForeground), typeof(Brush), typeof(InputShape),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHoveredForegroundChanged), new CoerceValueCallback(OnCoerceHoveredForeground)));

            // Only a change callback is supplied, so the default value and the rest of the
            // metadata come from TextBlock's registration.
            FontFamilyProperty = TextBlock.FontFamilyProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontFamilyProperty)));
            FontSizeProperty = TextBlock.FontSizeProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontSizeChanged)));
            FontStretchProperty = TextBlock.FontStretchProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontStretchChanged)));
            FontStyleProperty = TextBlock.FontStyleProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontStyleChanged)));
            FontWeightProperty = TextBlock.FontWeightProperty.AddOwner(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFontWeightChanged)));

            //Shape inherited properties
            StretchProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(Stretch.None));
            // These overrides add change callbacks so the private pen follows Shape's stroke
            // properties. The pen picks up a value only when that value changes through these
            // callbacks. With Stretch set to None, the geometry is drawn at its own size.
            StrokeProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeChanged)));
            // The base default is kept, and only the coercion and change callback are added.
            StrokeThicknessProperty.OverrideMetadata(typeof(InputShape),
                new FrameworkPropertyMetadata(StrokeThicknessProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnStrokeThicknessChanged), new CoerceValueCallback(OnCoerceStrokeThikness)));
            StrokeStartLineCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeStartLineCapChanged)));
            StrokeEndLineCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeEndLineCapChanged)));
            StrokeLineJoinProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeLineJoinChanged)));
            StrokeMiterLimitProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeMiterLimitChanged)));
            StrokeDashCapProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashCapChanged)));
            StrokeDashArrayProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashArrayChanged)));
            StrokeDashOffsetProperty.OverrideMetadata(typeof(InputShape), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStrokeDashOffsetChanged)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputShape" /> class.
        /// </summary>
        public InputShape()
        {
            // This must exist before the CreateHitTestableContainer calls below, because they add
            // to this dictionary and to containerVisuals.
            hitTestableShapeParts = new Dictionary<ContainerVisual, IShapePartContainer<IShapePart>>();
           
            // Creating the collection with this as parent makes every container added to it a
            // visual child of the shape. That is what lets rendering and VisualTreeHelper.HitTest
            // reach the parts.
            containerVisuals = new VisualCollection(this);

            geometries = CreateHitTestableContainer<GeometryShapePart>();
            // Containers are added in creation order, and later visual children render above
            // earlier ones. Labels are created after geometries, so where the two overlap, labels
            // are drawn on top and hit testing reaches them first.
            labels = CreateHitTestableContainer<ILabelShapePart>();
        }

        /// <summary>
        /// Gets a pen used for rendering shape parts that are created by geometries.
        /// </summary>
        protected Pen Pen { get { return pen.Clone(); } }
        /// <summary>
        /// Gets or sets the zero offset value.
        /// </summary>
        protected Vector ZeroOffset
        {
            get { return zeroOffset; }

            set
            {
                zeroOffset = value;
                // The change hook runs on every assignment, even when the value is unchanged. Each
                // arrange pass therefore re-applies the offset to all current containers.
                OnZeroOffsetChanged(zeroOffset);
            }
        }

        /// <summary>
        /// Occurs when shape element is clicked.
        /// </summary>
        public event EventHandler<ShapeElementEventArgs> ElementClick
        {
            add { AddHandler(ElementClickEvent, value); }
            remove { RemoveHandler(ElementClickEvent, value); }
        }

        /// <summary>
        /// Raises <see cref="ElementClick" />.
        /// </summary>
        /// <param name="originalSource">
        /// Represents the original source of the event. This may or may not be the visual or parent container of the shape element:
        /// for example: color viewer image is rendered using <see cref="T:System.Windows.Media.DrawingVisual">drawing visual</see>
        /// that is the parent visual to the element, but an image inside it is rendered using inner <see cref="T:System.Windows.Media.DrawingVisual" />.
        /// </param>
        /// <param name="elementName">The element name.</param>
        protected virtual void OnClick(object originalSource, string elementName)
        {
            // The shape is the source and the matched visual is the original source, so handlers
            // can tell which inner visual the part was found through.
            ShapeElementEventArgs e = new ShapeElementEventArgs(ElementClickEvent, this, originalSource, elementName);

            //Raise the attached event
            RaiseEvent(e);
        }

        /// <summary>
        /// Gets or sets a brush to use rendering the hover highlighted areas.
        /// This is specified as a dependency property.
        /// </summary>
        /// <returns>The brush to use to render the hover highlight. The default is null.</returns>
        public Brush HoveredFill
        {
            get { return (Brush)GetValue(HoveredFillProperty); }
            set { SetValue(HoveredFillProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="HoveredFillProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data contatining the values of the old and new brush values.</param>
        private static void OnHoveredFillChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            // The static callbacks only forward to protected virtual methods. Derived shapes react
            // to a change by overriding those methods rather than registering their own metadata.
            if ((t = e as InputShape) != null) t.OnHoveredFillChanged(o.OldValue as Brush, o.NewValue as Brush);
        }

        private static object OnCoerceHoveredFill(DependencyObject e, object o)
        {
            InputShape t = e as InputShape;
            // For an object of another type, the value is returned unchanged. The cast accepts
            // null.
            return t != null ? t.OnCoerceHoveredFill((Brush)o) : o;
        }

        /// <summary>
        /// Determines whether to accept a brush as a new value for <see cref="HoveredFill"/>. Brush clone is accepted as a new value.
        /// </summary>
        /// <param name="value">The new value for <see cref="HoveredFillProperty"/>.</param>
        /// <returns>A brush clone if the value was frozen; otherwise the original value.</returns>
        protected virtual object OnCoerceHoveredFill(Brush value)
        {
            // A frozen brush cannot be modified, so a frozen value is replaced by a modifiable
            // clone. The property stores that clone, and later changes to it do not reach the
            // caller's brush. An unfrozen brush is stored as given and stays shared with the
            // caller.
            return value != null && value.IsFrozen ? value.Clone() : value;
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="HoveredFillProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnHoveredFillChanged(Brush oldValue, Brush newValue) { }

        /// <summary>
        /// Gets or sets a brush to use rendering the hover highlighted areas.
        /// This is specified as a dependency property.
        /// </summary>
        /// <returns>The brush to use to render the hover highlight. The default is null.</returns>
        public Brush HoveredStroke
        {
            get { return (Brush)GetValue(HoveredStrokeProperty); }
            set { SetValue(HoveredStrokeProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="HoveredStrokeProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data contatining the values of the old and new brush values.</param>
        private static void OnHoveredStrokeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnHoveredStrokeChanged(o.OldValue as Brush, o.NewValue as Brush);
        }

        private static object OnCoerceHoveredStroke(DependencyObject e, object o)
        {
            InputShape t = e as InputShape;
            return t != null ? t.OnCoerceHoveredStroke((Brush)o) : o;
        }

        /// <summary>
        /// Determines whether to accept a brush as a new value for <see cref="HoveredStroke"/>. Brush clone is accepted as a new value.
        /// </summary>
        /// <param name="value">The new value for <see cref="HoveredStrokeProperty"/>.</param>
        /// <returns>A brush clone if the value was frozen; otherwise the original value.</returns>
        protected virtual object OnCoerceHoveredStroke(Brush value)
        {
            // Same rule as OnCoerceHoveredFill: frozen brushes are replaced by a modifiable clone.
            return value != null && value.IsFrozen ? value.Clone() : value;
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="HoveredStrokeProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnHoveredStrokeChanged(Brush oldValue, Brush newValue) { }

        /// <summary>
        /// Gets or sets a thikness of the <see cref="HoveredStroke">hovered stroke</see>.
        /// This is specified as a dependency property.
        /// </summary>
        /// <returns>Determines thikness of the brush used to render the hover highlight.</returns>
        public double HoveredStrokeThikness
        {
            get { return (double)GetValue(HoveredStrokeThiknessProperty); }
            set { SetValue(HoveredStrokeThiknessProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="HoveredStrokeThiknessProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data contatining the old and new thikness values.</param>
        private static void OnHoveredStrokeThiknessChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnHoveredStrokeThiknessChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="HoveredStrokeThiknessProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnHoveredStrokeThiknessChanged(double oldValue, double newValue) { }

        /// <summary>
        /// Gets or sets the forground brush that is used to render the shape labels.
        /// This is specified as a dependency property.
        /// </summary>
        /// <returns>The brush to use to render the labels. The default is Black.</returns>
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="ForegroundProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new brush values.</param>
        private static void OnForegroundChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnForegroundChanged(o.OldValue as Brush, o.NewValue as Brush);
        }

        private static object OnCoerceForeground(DependencyObject e, object o)
        {
            InputShape t = e as InputShape;
            return t != null ? t.OnCoerceForeground((Brush)o) : o;
        }

        /// <summary>
        /// Determines whether to accept a brush as a new value for <see cref="Foreground"/>. Brush clone is accepted as a new value.
        /// </summary>
        /// <param name="value">The new value for <see cref="ForegroundProperty"/>.</param>
        /// <returns>A brush clone if the value was frozen; otherwise the original value.</returns>
        protected virtual Brush OnCoerceForeground(Brush value)
        {
            // Same rule as OnCoerceHoveredFill, applied to the label brush.
            return value != null && value.IsFrozen ? value.Clone() : value;
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="ForegroundProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnForegroundChanged(Brush oldValue, Brush newValue) { }

        /// <summary>
        /// Gets or sets a brush used to render the <see cref="ILabelShapePart">label</see> text, which is under the cursor.
        /// This is specified as a dependency property.
        /// </summary>
        /// <returns>The brush to use to render the highlight text. The default is null.</returns>
        public Brush HoveredForeground
        {
            get { return (Brush)GetValue(HoveredForegroundProperty); }
            set { SetValue(HoveredForegroundProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="HoveredForegroundProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new brush values.</param>
        private static void OnHoveredForegroundChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnHoveredForegroundChanged(o.OldValue as Brush, o.NewValue as Brush);
        }

        private static object OnCoerceHoveredForeground(DependencyObject e, object o)
        {
            InputShape t = e as InputShape;
            return t != null ? t.OnCoerceHoveredForeground((Brush)o) : o;
        }

        /// <summary>
        /// Determines whether to accept a brush as a new value for <see cref="HoveredForeground"/>. Brush clone is accepted as a new value.
        /// </summary>
        /// <param name="value">The new value for <see cref="HoveredForegroundProperty"/>.</param>
        /// <returns>A brush clone if the value was frozen; otherwise the original value.</returns>
        protected virtual object OnCoerceHoveredForeground(Brush value)
        {
            // Same rule as OnCoerceHoveredFill, applied to the hovered label brush.
            return value != null && value.IsFrozen ? value.Clone() : value;
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="HoveredForegroundProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnHoveredForegroundChanged(Brush oldValue, Brush newValue) { }

        #region Font properties

        /// <summary>
        /// Gets or sets the font used to display the shape labels.
        /// </summary>
        /// <returns>Specifies the font to use. By default, this property inherits the value of its parent. </returns>
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="FontFamilyProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new font family values.</param>
        private static void OnFontFamilyProperty(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnFontFamilyChanged(o.OldValue as FontFamily, o.NewValue as FontFamily);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="FontFamilyProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFontFamilyChanged(FontFamily oldValue, FontFamily newValue) { }

        /// <summary>
        /// Gets or sets the font size used to display the shape labels.
        /// </summary>
        /// <returns>Specifies the font size to use. By default, this property inherits the value of its parent. </returns>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set {  SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="FontSizeProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new shape labels font size values.</param>
        private static void OnFontSizeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnFontSizeChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="FontSizeProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFontSizeChanged(double oldValue, double newValue) { }

        /// <summary>
        /// Gets or sets the degree to which a font is condensed or expanded on the screen.
        /// </summary>
        /// <returns>
        /// Specifies the degree to which a font is condensed or expanded on the screen.
        /// The default is <see cref="FontStretches.Normal"/> .
        /// </returns>
        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="FontStretchProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new font stretch values.</param>
        private static void OnFontStretchChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnFontStretchChanged((FontStretch)o.OldValue, (FontStretch)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="FontStretchProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFontStretchChanged(FontStretch oldValue, FontStretch newValue) { }

        /// <summary>
        /// Gets or sets the font style to apply when rendering shape labels.
        /// </summary>
        /// <returns>
        /// Specifies the font slant style to use. This may be one of the <see cref="FontStyle"/> values.
        /// The default is <see cref="FontStyles.Normal"/>  .
        /// </returns>
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="FontStyleProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new font style values.</param>
        private static void OnFontStyleChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnFontStyleChanged((FontStyle)o.OldValue, (FontStyle)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="FontStyleProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFontStyleChanged(FontStyle oldValue, FontStyle newValue) { }

        /// <summary>
        /// Gets or sets the weight or thickness of the specified font.
        /// </summary>
        /// <returns>
        /// Specifies the weight, or thickness, of the rendered text. This may be one of the <see cref="FontWeight"/> values.
        /// Font weight can be queried using the Name property of the FontWeight value, or the FontWeight properties.
        /// The default is <see cref="FontWeights.Normal"/>.
        /// </returns>
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        /// <summary>
        /// Called when the value of the <see cref="FontWeightProperty"/> property is changed.
        /// </summary>
        /// <param name="e">The shape whose property was changed.</param>
        /// <param name="o">The event data that contatains the old and new font weight values.</param>
        private static void OnFontWeightChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnFontWeightChanged((FontWeight)o.OldValue, (FontWeight)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="FontWeightProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnFontWeightChanged(FontWeight oldValue, FontWeight newValue) { }
        #endregion

        #region Shape inherited properties
        private static void OnStrokeChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeChanged(o.OldValue as Brush, o.NewValue as Brush);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="Shape.StrokeProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeChanged(Brush oldValue, Brush newValue)
        {
            // The private pen is updated and then copied into each geometry part by OnPenChanged.
            pen.Brush = newValue;
            OnPenChanged();
        }

        private static object OnCoerceStrokeThikness(DependencyObject e, object o)
        {
            InputShape t = e as InputShape;
            return t != null ? t.OnCoerceStrokeThikness((double)o) : o;
        }

        private static void OnStrokeThicknessChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeThicknessChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// Determines whether to accept a value as a new value for <see cref="InputShape.StrokeThicknessProperty"/>.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>A new value for <see cref="InputShape.StrokeThicknessProperty"/>.</returns>
        protected virtual object OnCoerceStrokeThikness(double value)
        {
            // Math.Abs keeps the stored thickness from being negative. This matters because the
            // thickness is added to the measured size and to the zero offset, and a negative value
            // would shrink both.
            return Math.Abs(value.GetValueOrDefault());
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="Shape.StrokeThicknessProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeThicknessChanged(double oldValue, double newValue)
        {
            // newValue has already passed OnCoerceStrokeThikness.
            pen.Thickness = newValue;
            OnPenChanged();
        }

        private static void OnStrokeStartLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeStartLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeStartLineCapProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeStartLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.StartLineCap = newValue;
            OnPenChanged();
        }

        private static void OnStrokeEndLineCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeEndLineCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeEndLineCapProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeEndLineCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.EndLineCap = newValue;
            OnPenChanged();
        }

        private static void OnStrokeLineJoinChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeLineJoinChanged((PenLineJoin)o.OldValue, (PenLineJoin)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeLineJoinProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeLineJoinChanged(PenLineJoin oldValue, PenLineJoin newValue)
        {
            pen.LineJoin = newValue;
            OnPenChanged();
        }

        private static void OnStrokeMiterLimitChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeMiterLimitChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeMiterLimitProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeMiterLimitChanged(double oldValue, double newValue)
        {
            pen.MiterLimit = newValue;
            OnPenChanged();
        }

        private static void OnStrokeDashCapChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeDashCapChanged((PenLineCap)o.OldValue, (PenLineCap)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeDashCapProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeDashCapChanged(PenLineCap oldValue, PenLineCap newValue)
        {
            pen.DashCap = newValue;
            OnPenChanged();
        }

        private static void OnStrokeDashArrayChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeDashArrayChanged(o.OldValue as DoubleCollection, o.NewValue as DoubleCollection);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="InputShape.StrokeDashArrayProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeDashArrayChanged(DoubleCollection oldValue, DoubleCollection newValue)
        {
            if (newValue != null)
                pen.DashStyle = new DashStyle(newValue, StrokeDashOffset);
            else
                pen.DashStyle = null;
            
            OnPenChanged();
        }

        private static void OnStrokeDashOffsetChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            InputShape t;
            if ((t = e as InputShape) != null) t.OnStrokeDashOffsetChanged((double)o.OldValue, (double)o.NewValue);
        }

        /// <summary>
        /// A callback method that is called when the value in the <see cref="Shape.StrokeDashOffsetProperty"/> is changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnStrokeDashOffsetChanged(double oldValue, double newValue)
        {
            DashStyle style = pen.DashStyle;
            // Without a dash array, the offset is held only in the property and is applied the
            // next time an array is set.
            if (style != null) style.Offset = newValue;
            
            OnPenChanged();
        }
        #endregion

        /// <summary>
        /// Called when <see cref="ZeroOffset"/> was changed.
        /// </summary>
        protected virtual void OnZeroOffsetChanged(Vector zeroOffset)
        {
            // Update the visuals' containers
            foreach (ContainerVisual containerVisual in containerVisuals.OfType<ContainerVisual>())
                containerVisual.Offset = zeroOffset;
        }

        /// <summary>
        /// Calculates offset of the composition to properly draw the shape at (0, 0) layout slot.
        /// </summary>
        /// <param name="finalSize">The size of the render area.</param>
        /// <returns>The offset vector used to shift the shape.</returns>
        protected virtual Vector CalculateZeroOffset(Size finalSize)
        {
            // This centres the desired size inside the final size and adds half the stroke
            // thickness, which moves the outer half of the stroke into the slot. For example, a
            // final size of 200×100, a desired size of 110×60 and a thickness of 10 give ((200 −
            // 110 + 10) / 2, (100 − 60 + 10) / 2) = (50, 25). A final size smaller than the
            // desired size can make the offset negative: a width of 100 against a desired width of
            // 120 with a thickness of 2 gives (100 − 120 + 2) / 2 = −9.
            double thikness = StrokeThickness; //Shape inherited property
            //We need to shift the shape using positive sign
            //otherwise shape not be visible
            return new Vector((finalSize.Width - DesiredSize.Width + thikness) / 2,
                              (finalSize.Height - DesiredSize.Height + thikness) / 2);
        }

        /// <summary>
        /// Called when <see cref="Pen" /> was changed.
        /// </summary>
        protected virtual void OnPenChanged()
        {
            // Each part gets its own clone from the Pen getter, so a later change to one part's
            // pen does not reach other parts or the shape's pen. Every part in geometries receives
            // one, including parts added with an empty name that got no pen when created. Parts
            // kept in other containers are not updated here.
            foreach (GeometryShapePart part in geometries)
            {
                //Just update the pen reference
                //when pen changes all shape parts using
                //that pen should receive the reference
                part.Pen = Pen;
            }
        }

        /// <summary>
        /// Adds element to logical tree.
        /// </summary>
        /// <param name="child">The child element.</param>
        protected internal void AddLogicalChild(object child)
        {
            // This hides the base method with protected internal access, so other types in this
            // assembly can add logical children to the shape.
            base.AddLogicalChild(child);
        }

        /// <summary>
        /// Removes element from the logical tree.
        /// </summary>
        /// <param name="child">The child element.</param>
        protected internal void RemoveLogicalChild(object child)
        {
            base.RemoveLogicalChild(child);
        }

        /// <summary>
        /// Gets the number of containers contained in <see cref="containerVisuals"/> collection.
        /// In addition to shape containers, the <paramref name="containerVisuals"/> collection contains
        /// also the containers that are used for additional shape interaction, for example: underlaying polygon
        /// that responds to mouse and touch device events.
        /// </summary>
        protected override int VisualChildrenCount
        {
            // The count covers every container added, hit-testable or not, so all of them are
            // rendered.
            get { return containerVisuals.Count; }
        }

        /// <summary>
        /// Overrides <see cref="System.Windows.Media.Visual.GetVisualChild" />, and returns a child at the specified index from a collection of child elements.
        /// </summary>
        /// <param name="index">The zero-based index of the requested child element in the collection.</param>
        /// <returns>The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.</returns>
        protected override Visual GetVisualChild(int index)
        {
            // VisualCollection throws ArgumentOutOfRangeException for an index outside 0 to
            // VisualChildrenCount − 1.
            return containerVisuals[index];
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system.
        /// This method is called by the layout system as of a part of the arrange pass.
        /// </summary>
        /// <param name="availableSize">The computed size that is used to determine the final size of the element.</param>
        /// <returns>The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The derived class supplies DefiningGeometry. Its Bounds cover the geometry only,
            // without any stroke.
            Rect bounds = DefiningGeometry.Bounds; //Inherited property
            Size result = bounds.Size;

            // The full thickness is added to each dimension because the stroke straddles the
            // geometry edge, with half outside on each side. For example, geometry bounds of
            // 100×50 with a thickness of 4 request 104×54. The available size is not consulted, so
            // the shape asks for this size however much room it is offered.
            double thikness = StrokeThickness; //Shape inherited property
            //We need to support all available size
            result.Width += thikness;
            result.Height += thikness;

            //We have still minimal requested size
            return result;
        }

        /// <summary>
        /// Overrides <see cref="Shape.ArrangeOverride" />, and arranges and sizes a <see cref="Shape" />.
        /// </summary>
        /// <param name="finalSize">The area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used once the element is arranged for layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The offset is computed before the base arrange, so the setter pushes it to every
            // container visual during this pass. The DesiredSize used in the calculation comes
            // from the preceding measure pass.
            ZeroOffset = CalculateZeroOffset(finalSize);
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Creates shape part container and adds it to visual contaners and logical tree.
        /// </summary>
        /// <typeparam name="T">The type of the <see cref="IShapePart"/>.</typeparam>
        protected ShapePartContainer<T> CreateContainer<T>() where T: class, IShapePart
        {
            // Unlike CreateHitTestableContainer, this container is not mapped, so its parts render
            // but are not reported through ElementClick.
            ShapePartContainer<T> container = new ShapePartContainer<T>();
            ContainerVisual containerVisual = container.Container;
            
            //Add the container visual to child visuals
            containerVisuals.Add(containerVisual);
            //Add to logical tree on the shape
            AddLogicalChild(containerVisual);
            
            return container;
        }

        /// <summary>
        /// Creates new container that is a composition of shape parts that could potentially be hit-tested.
        /// </summary>
        /// <typeparam name="T">The type of the supported shape part.</typeparam>
        protected ShapePartContainer<T> CreateHitTestableContainer<T>() where T: class, IShapePart
        {
            ShapePartContainer<T> container = new ShapePartContainer<T>();
            ContainerVisual containerVisual = container.Container;
            
            //Add the container visual to child visuals
            containerVisuals.Add(containerVisual);
            //Add to logical tree on the shape
            AddLogicalChild(containerVisual);
            //Map the visual and shape part container together
            hitTestableShapeParts.Add(containerVisual, container);
            
            return container;
        }

        /// <summary>
        /// Adds the specified container visual and the associated logical child.
        /// </summary>
        protected void AddContainer(IShapePartContainer<IShapePart> container)
        {
            // Containers added this way are drawn but not mapped. The hit-test walk passes over
            // them, so their parts never raise ElementClick.
            ContainerVisual containerVisual = container.Container;
            
            //Add the container visual to child visuals
            containerVisuals.Add(containerVisual);
            //Add to logical tree on the shape
            AddLogicalChild(containerVisual);
        }

        /// <summary>
        /// Adds the specified container visual and the associated logical child and
        /// maps the a container visual to the container.
        /// </summary>
        protected void AddHitTestableContainer(IShapePartContainer<IShapePart> container)
        {
            ContainerVisual containerVisual = container.Container;

            //Add the container visual to child visuals
            containerVisuals.Add(containerVisual);
            //Add to logical tree on the shape
            AddLogicalChild(containerVisual);
            //Map the visual and shape part container together
            hitTestableShapeParts.Add(containerVisual, container);
        }

        /// <summary>
        /// Removes the containerVisual and the logical child from the shape. The containerVisual could be a label
        /// or some additional visual content. Removes the shape part container and associated container visual.
        /// </summary>
        /// <param name="container">The shape part container to remove.</param>
        protected void RemoveContainer(IShapePartContainer<IShapePart> container)
        {
            ContainerVisual containerVisual = container.Container;

            // Dictionary.Remove returns false for a visual that was never mapped, so containers
            // added without hit testing can also be removed here. Removing the visual from
            // containerVisuals detaches it from the shape's visual tree.
            hitTestableShapeParts.Remove(containerVisual);
            RemoveLogicalChild(containerVisual);
            containerVisuals.Remove(containerVisual);
        }

        /// <summary>
        /// Tries to remove shape part with the specified name.
        /// </summary>
        /// <param name="name">The name of the shape part.</param>
        /// <param name="container">A container with shape parts.</param>
        /// <returns><c>true</c> if shape part was found with the specified name and removed; otherwise <c>false</c>.</returns>
        protected static bool RemoveShapePart(string name, IShapePartContainer<GeometryShapePart> container)
        {
            // The container does the name matching, and its result is returned as given.
            return container.RemoveByName(name);
        }

        /// <summary>
        /// Creates and adds actual shape parts.
        /// </summary>
        /// <param name="parts">The parts.</param>
        /// <param name="pen">The pen that determines shape stroke and thikness.</param>
        /// <param name="brush">The brush that determines shape part fill.</param>
        /// <param name="geometryParts">The named shape parts.</param>
        protected void AddShapeParts(ILookup<string, Geometry> parts, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            // The lookup groups geometries by name, and each group becomes one part that holds
            // every geometry with that key.
            foreach(var part in parts)
                AddShapePart(part, pen, brush, geometryParts);
        }

        /// <summary>
        /// Creates and adds actual shape part.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="pen">The pen that determines shape stroke and thikness.</param>
        /// <param name="brush">The brush that determines shape part fill.</param>
        /// <param name="geometryParts">The named shape parts.</param>
        protected static void AddShapePart(IGrouping<string, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            string name = part.Key;//Actual name of the shape part
            GeometryShapePart shapePart = new GeometryShapePart(name, part);//Create new shape part
            // Only parts with a non-empty name get a brush and a pen here, and each is a clone.
            // Changing one part's brush or pen therefore leaves other parts and the passed-in
            // instances unchanged. A part whose name is null or empty gets neither from this
            // method.
            bool nameIsNullOrEmpty = string.IsNullOrEmpty(name); 

            //We need shape part brushes to be different instances
            if (brush != null && !nameIsNullOrEmpty)
                shapePart.Brush = brush.Clone();
            //We need shape part pens to be different instances
            if (pen != null && !nameIsNullOrEmpty)
            {
                Pen newPen = pen.Clone();
                newPen.Thickness = pen.Thickness;

                shapePart.Pen = newPen;
            }

            geometryParts.Add(shapePart); //Add new shape part to shape parts
        }

        /// <summary>
        /// Creates and inserts actual shape part at the specified index.
        /// </summary>
        /// <param name="index">The index to insert the shape part at.</param>
        /// <param name="part">The part.</param>
        /// <param name="pen">The pen that determines shape stroke and thikness.</param>
        /// <param name="brush">The brush that determines shape part fill.</param>
        /// <param name="geometryParts">The named shape parts.</param>
        protected static void InsertShapePart(int index, IGrouping<string, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            string name = part.Key;//Actual name of the shape part
            GeometryShapePart shapePart = new GeometryShapePart(name, part);//Create new shape part
            // Same naming rule as AddShapePart: only named parts get their own cloned brush and
            // pen.
            bool nameIsNullOrEmpty = string.IsNullOrEmpty(name);

            //We need shape part brushes to be different instances
            if (brush != null && !nameIsNullOrEmpty)
                shapePart.Brush = brush.Clone();
            //We need shape part pens to be different instances
            if (pen != null && !nameIsNullOrEmpty)
            {
                Pen newPen = pen.Clone();
                newPen.Thickness = pen.Thickness;

                shapePart.Pen = newPen;
            }

            geometryParts.Insert(index, shapePart); //Add new shape part to shape parts
        }

        /// <summary>
        /// Creates and adds actual shape part.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="pen">The pen that determines shape stroke and thikness.</param>
        /// <param name="brush">The brush that determines shape part fill.</param>
        /// <param name="geometryParts">The named shape parts.</param>
        protected static void AddShapePart(KeyValuePair<string, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            string name = part.Key;//Actual name of the shape part
            // The single geometry is wrapped in an array so it forms a part of its own under the
            // pair's key.
            GeometryShapePart shapePart = new GeometryShapePart(part.Key, new Geometry[] { part.Value });//Create new shape part
            // Same naming rule: a null or empty key leaves the part without a brush or pen from
            // this method.
            bool nameIsNullOrEmpty = string.IsNullOrEmpty(name);

            //We need shape part brushes to be different instances
            if (brush != null && !nameIsNullOrEmpty)
                shapePart.Brush = brush.Clone();
            //We need shape part pens to be different instances
            if (pen != null && !nameIsNullOrEmpty)
            {
                Pen newPen = pen.Clone();
                newPen.Thickness = pen.Thickness;

                shapePart.Pen = newPen;
            }

            geometryParts.Add(shapePart); //Add new shape part to shape parts
        }

        /// <summary>
        /// Creates and inserts actual shape part at the specified index.
        /// </summary>
        /// <param name="index">The index to insert the shape part at.</param>
        /// <param name="part">The part.</param>
        /// <param name="pen">The pen that determines shape stroke and thikness.</param>
        /// <param name="brush">The brush that determines shape part fill.</param>
        /// <param name="geometryParts">The named shape parts.</param>
        protected static void InsertShapePart(int index, KeyValuePair<string, Geometry> part, Pen pen, Brush brush, ShapePartContainer<GeometryShapePart> geometryParts)
        {
            string name = part.Key;//Actual name of the shape part
            GeometryShapePart shapePart = new GeometryShapePart(part.Key, new Geometry[] { part.Value });//Create new shape part
            // Same naming rule as the other overloads; unnamed parts get no brush or pen here.
            bool nameIsNullOrEmpty = string.IsNullOrEmpty(name);

            //We need shape part brushes to be different instances
            if (brush != null && !nameIsNullOrEmpty)
                shapePart.Brush = brush.Clone();
            //We need shape part pens to be different instances
            if (pen != null && !nameIsNullOrEmpty)
            {
                Pen newPen = pen.Clone();
                newPen.Thickness = pen.Thickness;

                shapePart.Pen = newPen;
            }

            geometryParts.Insert(index, shapePart); //Add new shape part to shape parts
        }

        #region Mouse/Pen support
        /// <summary>
        /// Invoked when an unhandled System.Windows.UIElement.MouseLeftButtonUp routed
        /// event reaches an element in its route that is derived from this class. Implement 
        /// this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The System.Windows.Input.MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The click is reported on release. Any left button release over a part raises
            // ElementClick, wherever the press began.
            base.OnMouseLeftButtonUp(e); //Notify the base type

            // Mouse input promoted from stylus or touch is already handled by those handlers.
            if (e.StylusDevice != null) return;

            // The position is taken relative to the shape because the hit test below runs in the
            // shape's own coordinate space.
            Point hitPoint = e.GetPosition(this);//to be relative to the shape

            EmulateHitTest(new PointHitTestParameters(hitPoint)); //Emulate hit test and call event handlers
        }

        /// <summary>
        /// Provides class handling for the System.Windows.UIElement.Stylus.StylusUp routed
        /// event that occurs when the stylus is raised while over this element.
        /// </summary>
        /// <param name="e">The System.Windows.Input.StylusEventArgs that contains the event data.</param>
        protected override void OnStylusUp(StylusEventArgs e)
        {
            base.OnStylusUp(e); //Notify the base type

            // Touch contacts are handled by OnTouchUp.
            if (e.StylusDevice.TabletDevice != null && e.StylusDevice.TabletDevice.Type == TabletDeviceType.Touch) return;

            // As for the mouse, the point must be relative to the shape to match the hit test's
            // coordinate space.
            Point hitPoint = e.GetPosition(this);//to be relative to the shape

            EmulateHitTest(new PointHitTestParameters(hitPoint)); //Emulate hit test and call event handlers
        }

        /// <summary>
        /// Performs hit testing on the shape using <see cref="VisualTreeHelper"/> and calls the
        /// appropriate event.
        /// </summary>
        /// <param name="parameters">The hit test parameters that specify this hit testing.</param>
        private void EmulateHitTest(HitTestParameters parameters)
        {
            // With no filter, every visual in the subtree is offered to the callback. The
            // parameters must be in the shape's own coordinate space, so callers take positions
            // relative to this.
            VisualTreeHelper.HitTest(this, null, HitTestCallback, parameters);
        }

        /// <summary>
        /// The hit-test callback handler.
        /// </summary>
        private HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            //Nothing was hit
            if (result == null) return HitTestResultBehavior.Continue;

            // parent starts as null, so the walk below runs at least once.
            DependencyObject visualHit = result.VisualHit, parent = null;
            ContainerVisual containerHit = null;
            IShapePartContainer<IShapePart> shapePartContainer = null;
            Visual visualPart = null;
            IShapePart shapePart = null;

            //The shape itself was hit, so there are no parts
            if (visualHit == this) return HitTestResultBehavior.Continue;

            //Walk up the visual tree until the shape is reached
            while (parent != this)
            {
                // The walk climbs one parent per step until it reaches the shape. A part is found
                // at the first step where the parent is a container visual registered in
                // hitTestableShapeParts and that container knows the current child visual. A
                // visual nested deeper inside a part, such as an image drawn by an inner
                // DrawingVisual, is matched through its ancestor that sits directly under the
                // container.
                parent = VisualTreeHelper.GetParent(visualHit);

                //We got a hit-testable container visual with a part
                if ((containerHit = parent as ContainerVisual) != null
                    && hitTestableShapeParts.TryGetValue(containerHit, out shapePartContainer)
                    && (visualPart = visualHit as Visual) != null
                    && (shapePart = shapePartContainer.FindByVisual(visualPart)) != null)
                {
                    // The original source is the child of the matching container. It may be an
                    // ancestor of the visual that was actually hit.
                    OnClick(visualPart, shapePart.Name);

                    // Stopping here means one up event raises at most one ElementClick. Hit
                    // testing reports visuals from the top of the z-order down, so where parts
                    // overlap the topmost part under the point wins.
                    return HitTestResultBehavior.Stop;
                }

                visualHit = parent;
            }

            //we couldn't get any part
            return HitTestResultBehavior.Continue;
        }
        #endregion

        #region Touch support
        /// <summary>
        /// Invoked when an unhandled System.Windows.UIElement.TouchUp routed event is
        /// raised on this element. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The System.Windows.Input.TouchEventArgs that contains the event data.</param>
        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);//Notify the base type

            // The touch bounds are taken relative to the shape, matching the coordinate space of
            // the hit test.
            TouchPoint touchPoint = e.GetTouchPoint(this); //to be relative to the shape
            // Touch is tested against an ellipse that fills the contact bounds rather than a
            // single point, so a part that is only partly under the finger still counts. Geometry
            // hit testing can report several visuals, and the callback stops at the first one that
            // maps to a part.
            EmulateHitTest(new GeometryHitTestParameters(new EllipseGeometry(touchPoint.Bounds))); //Emulate hit test
        }
        #endregion
    }
}
