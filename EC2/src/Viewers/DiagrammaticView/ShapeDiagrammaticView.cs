/*
 * Defines a templated view that draws a structural section in separate layers: outline,
 * reinforcement, shear hatching and dimensions. It also acts as a command source with a Click
 * routed event. Dependency properties hold the section and calculation data, styling values, and
 * the geometry, pens, labels and guideline sets that the layers display. When the drawer
 * dictionary is replaced or gains entries, the view pushes its section and dimension settings into
 * every ShapeDrawer it holds. When Section changes, the view moves its PropertyChanged
 * subscription to the new section and passes the new section to a stored callback.
 */
namespace EC2.Viewers.DiagrammaticView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using EC2.Data;
    using EC2.Data.Core;
    using BraveRex.Collections.Specialized;
    using BraveRex.OldControls;
    using BraveRex.OldControls.Primitives;

    [TemplatePart(Name = ElementShearLayer, Type = typeof(ScalableLayer))]
    [TemplatePart(Name = ElementReinforcementLayer, Type = typeof(ReinforcementLayer))]
    [TemplatePart(Name = ElementOutlineLayer, Type = typeof(ScalableLayer))]
    [TemplatePart(Name = "PART_Panel", Type = typeof(Grid))]
    [TemplatePart(Name = ElementDimensionLayer, Type = typeof(ScalableLayer))]
    public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
    {
        /// <summary>
        /// The TemplatePart attributes above use these names, so a control template must give its
        /// parts these exact strings to be found. The grid panel's name is written there as a
        /// literal instead.
        /// </summary>
        protected const string ElementOutlineLayer = "PART_OutlineLayer";
        protected const string ElementReinforcementLayer = "PART_ReinforcementLayer";
        protected const string ElementShearLayer = "PART_ShearLayer";
        protected const string ElementDimensionLayer = "PART_DimensionLayer";

        /// <summary>
        /// References to the template's layer parts. The outline and shear layers are only typed as
        /// ScalableLayer, while the dimension layer is held as the more specific DimensionsLayer.
        /// </summary>
        private ScalableLayer shearLayer;
        private ReinforcementLayer reinforcementLayer;
        private ScalableLayer outlineLayer;
        private DimensionsLayer dimensionLayer;
        /// <summary>
        /// Row and column definitions splitting a grid into a three by three arrangement, one field
        /// per band.
        /// </summary>
        private RowDefinition topRow;
        private RowDefinition centerRow;
        private RowDefinition bottomRow;
        private ColumnDefinition leftColumn;
        private ColumnDefinition centerColumn;
        private ColumnDefinition rightColumn;
        /// <summary>
        /// Invoked by OnSectionChanged with each new section value, including null.
        /// </summary>
        private Action<ShapeSettings> sectionChangedAction;

        /// <summary>
        /// Private CLR wrapper over a private dependency property. Each wrapper in this group has
        /// this shape: the getter casts the result of GetValue, so a stored value of another type
        /// throws InvalidCastException on read, and the setter writes through SetValue so
        /// property-change handling still runs.
        /// </summary>
        private ILookup<string, Geometry> ElementDimensionLines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, Geometry>)(this.GetValue(ElementDimensionLinesProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementDimensionLinesProperty, value); }
        }

        /// <summary>
        /// Guideline sets are keyed by string and held as a dictionary, unlike the geometry data,
        /// which is held as lookups that allow several entries per key.
        /// </summary>
        private IDictionary<string, GuidelineSet> ElementDimensionGuidelines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((IDictionary<string, GuidelineSet>)(this.GetValue(ElementDimensionGuidelinesProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementDimensionGuidelinesProperty, value); }
        }

        private ILookup<string, Geometry> ElementShearHatch
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, Geometry>)(this.GetValue(ElementShearHatchProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementShearHatchProperty, value); }
        }

        private IDictionary<string, GuidelineSet> ElementShearHatchGuidelines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((IDictionary<string, GuidelineSet>)(this.GetValue(ElementShearHatchGuidelinesProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementShearHatchGuidelinesProperty, value); }
        }

        private ILookup<string, Geometry> ElementSectionOutline
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, Geometry>)(this.GetValue(ElementSectionOutlineProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementSectionOutlineProperty, value); }
        }

        /// <summary>
        /// Reinforcement is stored as pens rather than geometry, grouped by string key.
        /// </summary>
        private ILookup<string, Pen> ElementReinforcement
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, Pen>)(this.GetValue(ElementReinforcementProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementReinforcementProperty, value); }
        }

        private ILookup<string, LabelDescription> ElementDimensionLabels
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, LabelDescription>)(this.GetValue(ElementDimensionLabelsProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementDimensionLabelsProperty, value); }
        }

        private ILookup<string, Geometry> ElementSectionPropertyLines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, Geometry>)(this.GetValue(ElementSectionPropertyLinesProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementSectionPropertyLinesProperty, value); }
        }

        private IDictionary<string, GuidelineSet> ElementSectionPropertyGuidelines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((IDictionary<string, GuidelineSet>)(this.GetValue(ElementSectionPropertyGuidelinesProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementSectionPropertyGuidelinesProperty, value); }
        }

        private ILookup<string, LabelDescription> ElementSectionPropertyLabels
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((ILookup<string, LabelDescription>)(this.GetValue(ElementSectionPropertyLabelsProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementSectionPropertyLabelsProperty, value); }
        }

        /// <summary>
        /// Unlike the lookups above, this wrapper unboxes a double from GetValue.
        /// </summary>
        private double ElementScale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ((double)(this.GetValue(ElementScaleProperty))); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.SetValue(ElementScaleProperty, value); }
        }

        private const double DefaultScaleFactor = 1.6666666666666667;
        /// <summary>
        /// Private keys for the drawing data above. Only the wrappers in this class can read or
        /// write these values by name.
        /// </summary>
        private static readonly DependencyProperty ElementDimensionLinesProperty;
        private static readonly DependencyProperty ElementDimensionGuidelinesProperty;
        private static readonly DependencyProperty ElementShearHatchProperty;
        private static readonly DependencyProperty ElementShearHatchGuidelinesProperty;
        private static readonly DependencyProperty ElementSectionOutlineProperty;
        private static readonly DependencyProperty ElementReinforcementProperty;
        private static readonly DependencyProperty ElementDimensionLabelsProperty;
        private static readonly DependencyProperty ElementSectionPropertyLinesProperty;
        private static readonly DependencyProperty ElementSectionPropertyGuidelinesProperty;
        private static readonly DependencyProperty ElementSectionPropertyLabelsProperty;
        private static readonly DependencyProperty ElementScaleProperty;
        /// <summary>
        /// Public properties for data, styling and layout. Section and CalcGroup route their
        /// changes through OnDataPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SectionProperty;
        public static readonly DependencyProperty CalcGroupProperty;
        public static readonly DependencyProperty SectionStrokeProperty;
        public static readonly DependencyProperty SectionStrokeThiknessProperty;
        public static readonly DependencyProperty SectionFillProperty;
        public static readonly DependencyProperty ReinforcementStrokeProperty;
        public static readonly DependencyProperty ShearHatchProperty;
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty RodsProperty;
        public static readonly DependencyProperty DefaultRodThicknessProperty;
        public static readonly DependencyProperty StirrupsThicknessProperty;
        public static readonly DependencyProperty DimensionStrokeProperty;
        public static readonly DependencyProperty DimensionStrokeThiknessProperty;
        public static readonly DependencyProperty DimensionPaddingProperty;
        public static readonly DependencyProperty DimensionProtuberanceProperty;
        public static readonly DependencyProperty LabelPaddingProperty;
        public static readonly DependencyProperty PixelScaleProperty;
        /// <summary>
        /// Command, CommandParameter and CommandTarget back the ICommandSource members.
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        /// <summary>
        /// A DependencyPropertyKey is what allows writing a read-only dependency property, so
        /// keeping this key protected limits writes to this class and its subclasses.
        /// </summary>
        protected static readonly DependencyPropertyKey CommandParameterPropertyKey;

        public static readonly DependencyProperty CommandParameterProperty;
        public static readonly DependencyProperty CommandTargetProperty;
        /// <summary>
        /// Routed event for clicks on the view. The two flags below hold press and mouse-capture
        /// state for the control.
        /// </summary>
        public static readonly RoutedEvent ClickEvent;
        private bool isPressed;
        private bool isMouseCaptured;
    }

    public partial class ShapeDiagrammaticView
    {
        /// <summary>
        /// Static change callback that forwards to the instance method. A sender of another type is
        /// ignored. Both values are cast to DrawerDictionary, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnDrawersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view == null)
            {
                return;
            }

            view.OnDrawersChanged((DrawerDictionary)e.OldValue, (DrawerDictionary)e.NewValue);
        }

        /// <summary>
        /// Moves the change subscription from the old dictionary to the new one, then configures
        /// the drawers already present. Unsubscribing first means the replaced dictionary no longer
        /// pushes settings into this view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnDrawersChanged(DrawerDictionary oldValue, DrawerDictionary newValue)
        {
            try
            {
                // A null old value is skipped, since there is nothing to detach.
                if (oldValue != null)
                {
                    oldValue.DrawersChanged -= this.OnDrawerDictionaryChanged;
                }
            }
            catch (NullReferenceException)
            {
            }

            // Like the old value, the new value may be null when the drawers are cleared; nothing
            // is attached or configured then.
            if (newValue == null)
            {
                return;
            }

            // After this, drawers added to the new dictionary later are configured through
            // OnDrawerDictionaryChanged.
            newValue.DrawersChanged += this.OnDrawerDictionaryChanged;

            // Settings are taken from the base Drawers collection. OfType keeps only ShapeDrawer
            // entries and skips nulls, so other drawer types are left untouched.
            foreach (ShapeDrawer shapeDrawer in base.Drawers.Values.OfType<ShapeDrawer>())
            {
                this.ApplyDrawerSettings(shapeDrawer);
            }
        }

        /// <summary>
        /// Only Add and Replace bring in new drawers that need settings. Remove, Reset and other
        /// actions return early, so nothing is done to drawers leaving the dictionary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDrawerDictionaryChanged(object sender, NotifyDictionaryChangedEventArgs e)
        {
            if (e.Action != NotifyDictionaryChangedAction.Add && e.Action != NotifyDictionaryChangedAction.Replace)
            {
                return;
            }

            // For a Replace, only the incoming drawers are configured.
            foreach (ShapeDrawer shapeDrawer in e.NewItems.Values.OfType<ShapeDrawer>())
            {
                this.ApplyDrawerSettings(shapeDrawer);
            }
        }

        /// <summary>
        /// Copies the view's current Section, DimensionPadding, DimensionProtuberance, CornerRadius
        /// and PixelScale into the drawer. The values are read at the moment of the call, when a
        /// drawer is attached or added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyDrawerSettings(ShapeDrawer sectionDrawer)
        {
            sectionDrawer.Section = this.Section;
            sectionDrawer.DimensionPadding = this.DimensionPadding;
            sectionDrawer.DimensionProtuberance = this.DimensionProtuberance;
            sectionDrawer.CornerRadius = this.CornerRadius;
            sectionDrawer.PixelScale = this.PixelScale;
        }

        /// <summary>
        /// One static callback shared by Section and CalcGroup, dispatching on which property
        /// changed. A change to any other property that uses this callback does nothing. The two
        /// checks are independent, but one change can match only one of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The old and new values are cast to ShapeSettings for the typed handler.
            if (e.Property == SectionProperty)
            {
                (d as ShapeDiagrammaticView).OnSectionChanged((ShapeSettings)e.OldValue, (ShapeSettings)e.NewValue);
            }

            // CalcGroup changes go to OnCalculationChanged with both values cast to
            // CalculationGroup.
            if (e.Property == CalcGroupProperty)
            {
                (d as ShapeDiagrammaticView).OnCalculationChanged((CalculationGroup)e.OldValue, (CalculationGroup)e.NewValue);
            }
        }

        /// <summary>
        /// Keeps exactly one PropertyChanged subscription, on the current section. The handler is
        /// attached to the new section and detached from the old one, so the replaced section stops
        /// notifying this view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnSectionChanged(ShapeSettings oldValue, ShapeSettings newValue)
        {
            if (newValue != null)
            {
                newValue.PropertyChanged += new PropertyChangedEventHandler(this.OnSectionPropertyChanged);
            }

            // Removal works with a freshly created delegate because delegates compare equal when
            // they have the same target and method.
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= new PropertyChangedEventHandler(this.OnSectionPropertyChanged);
            }

            // The callback is invoked after the subscriptions are updated. It receives null when
            // the section is cleared.
            this.sectionChangedAction(newValue);
        }
    }
}
