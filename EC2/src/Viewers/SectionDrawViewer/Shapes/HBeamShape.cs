/*
 * Renders a beam cross-section as a WPF shape whose outline comes from an HGeometry built from six
 * dimensions: H, B, Hf, Bf, Hf1 and Bf1. Each dimension is a two-way dependency property. A change
 * runs through an overridable coercion hook, is passed through the base class's ScaleValue, is
 * stored in the private sd struct, and is then written to the geometry through an overridable
 * On…Changed hook. Setting Section rescales all six stored values and copies them to the geometry,
 * in that order. Layout centres the geometry in the arranged area and measures from the geometry's
 * bounds.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using EC2.Data;
using EC2.Viewers.SectionDrawViewer.Geometries;
using BraveRex.Controls.Primitives;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
    /// <summary>
    /// Holds two copies of the dimensions. The dependency properties keep the unscaled values, and
    /// sd and the geometry keep the values returned by ScaleValue.
    /// </summary>
    public class HBeamShape : ScalableShapePartProvider, EC2.Viewers.SectionDrawViewer.Shapes.ISection
    {
        #region Data

        /// <summary>
        /// These defaults seed the geometry in the constructor. Only H and Bf also serve as
        /// dependency-property defaults; the B, Hf, Hf1 and Bf1 registrations use defaultHf1 or a
        /// literal 30.
        /// </summary>
        protected const double defaultB = 30d, defaultH = 80d;
        protected const double defaultBf = 60d, defaultHf = 30d;
        protected const double defaultBf1 = 30d, defaultHf1 = 30d;

        /// <summary>
        /// This is assigned once in the constructor and returned as DefiningGeometry. Every
        /// dimension change mutates this same instance rather than replacing it.
        /// </summary>
        protected readonly HGeometry geometry;
        /// <summary>
        /// sd is a struct held in a field, so assignments such as sd.H = a change the field in
        /// place. The Apply methods read the old value from here before overwriting it.
        /// </summary>
        private Data sd;
        private ShapeSettings section;

        public ShapeSettings Section
        {
            get { return section; }
            // UpdateScaledData must run before UpdateGeometry, because UpdateGeometry copies from
            // sd. Reversing the two calls would push stale scaled values to the geometry.
            set
            {
                section = value;
                UpdateScaledData();
                UpdateGeometry();
            }
        }

        #endregion

        #region Dependend Properties

        /// <summary>
        /// Each of the six properties is registered the same way: coercion callback, change
        /// callback, and two-way binding by default. The pattern below repeats for B, Hf, Bf, Hf1
        /// and Bf1.
        /// </summary>
        public static readonly DependencyProperty HProperty = DependencyProperty.Register("H",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(defaultH, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                HChanged, CoerceH));
        /// <summary>
        /// WPF runs coercion before the change callback, so whatever OnCoerceH returns becomes
        /// NewValue in HChanged. If the object is not an HBeamShape, the value is returned
        /// unchanged.
        /// </summary>
        private static object CoerceH(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceH((double)b);
            }
            return b;
        }
        /// <summary>
        /// This fires only when the effective value actually changes. Setting H to its current
        /// value leaves sd and the geometry untouched.
        /// </summary>
        private static void HChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            HBeamShape hbShape = a as HBeamShape;
            if (hbShape != null)
            {
                hbShape.ApplyH((double)b.NewValue);
            }
        }
        /// <summary>
        /// The base implementation accepts any double. A derived class can clamp here, and the
        /// clamped value is what gets scaled and drawn.
        /// </summary>
        protected virtual double OnCoerceH(double value) { return value; }
        /// <summary>
        /// Overrides of OnHChanged receive scaled values, not the raw property value. The old value
        /// is sd.H as it stood before this change, which is whatever ScaleValue produced last time.
        /// </summary>
        private void ApplyH(double value)
        {
            double a = ScaleValue(value);
            double b = sd.H;
            sd.H = a;
            OnHChanged(b, a);
        }
        /// <summary>
        /// The argument is already scaled, so an override that skips the base call leaves the
        /// geometry's H unchanged even though sd.H has been updated.
        /// </summary>
        protected virtual void OnHChanged(double oldValue, double newValue)
        {
            geometry.H = newValue;
        }
        /// <summary>
        /// Высота стенки.
        /// </summary>
        public double H
        {
            get
            {
                return (double)GetValue(HProperty);
            }
            set
            {
                SetValue(HProperty, value);
            }
        }

        /// <summary>
        /// The default here is defaultHf1 rather than defaultB. Both equal 30, so the unscaled B
        /// starts equal to the geometry's initial B.
        /// </summary>
        public static readonly DependencyProperty BProperty = DependencyProperty.Register("B",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(defaultHf1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                BChanged, CoerceB));
        private static object CoerceB(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceB((double)b);
            }
            return b;
        }
        private static void BChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            HBeamShape d = a as HBeamShape;
            if (d != null)
            {
                d.ApplyB((double)b.NewValue);
            }
        }
        protected virtual double OnCoerceB(double value) { return value; }
        private void ApplyB(double value)
        {
            double a = ScaleValue(value);
            double b = sd.B;
            sd.B = a;
            OnBChanged(b, a);
        }
        protected virtual void OnBChanged(double oldValue, double newValue)
        {
            geometry.B = newValue;
        }
        /// <summary>
        /// Ширина стенки.
        /// </summary>
        public double B
        {
            get
            {
                return (double)GetValue(BProperty);
            }
            set
            {
                SetValue(BProperty, value);
            }
        }

        /// <summary>
        /// This uses the literal 30 instead of defaultHf, whose value is also 30.
        /// </summary>
        public static readonly DependencyProperty HfProperty = DependencyProperty.Register("Hf",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(30d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                HfChanged, CoerceHf));
        private static object CoerceHf(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceHf((double)b);
            }
            return b;
        }
        private static void HfChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            HBeamShape hbShape = a as HBeamShape;
            if (hbShape != null)
            {
                hbShape.ApplyHf((double)b.NewValue);
            }
        }
        protected virtual double OnCoerceHf(double value) { return value; }
        private void ApplyHf(double value)
        {
            double a = ScaleValue(value);
            double b = sd.Hf;
            sd.Hf = a;
            OnHfChanged(b, a);
        }
        protected virtual void OnHfChanged(double oldValue, double newValue)
        {
            geometry.Hf = newValue;
        }

        /// <summary>
        /// Толщина полки.
        /// </summary>
        public double Hf
        {
            get
            {
                return (double)GetValue(HfProperty);
            }
            set
            {
                SetValue(HfProperty, value);
            }
        }

        /// <summary>
        /// The flow matches H: coerce, scale, store the old and new values in sd, then set
        /// geometry.Bf through OnBfChanged.
        /// </summary>
        public static readonly DependencyProperty BfProperty = DependencyProperty.Register("Bf",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(defaultBf, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                BfChanged, CoerceBf));
        private static object CoerceBf(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceBf((double)b);
            }
            return b;
        }
        private static void BfChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            HBeamShape hbShape = a as HBeamShape;
            if (hbShape != null)
            {
                hbShape.ApplyBf((double)b.NewValue);
            }
        }
        protected virtual double OnCoerceBf(double value) { return value; }
        private void ApplyBf(double value)
        {
            double a = ScaleValue(value);
            double b = sd.Bf;
            sd.Bf = a;
            OnBfChanged(b, a);
        }
        protected virtual void OnBfChanged(double oldValue, double newValue)
        {
            geometry.Bf = newValue;
        }

        /// <summary>
        /// Ширина полки.
        /// </summary>
        public double Bf
        {
            get
            {
                return (double)GetValue(BfProperty);
            }
            set
            {
                SetValue(BfProperty, value);
            }
        }

        /// <summary>
        /// Hf1 and Bf1 feed the geometry's second flange pair independently of Hf and Bf, so the
        /// two flanges can differ.
        /// </summary>
        public static readonly DependencyProperty Hf1Property = DependencyProperty.Register("Hf1",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(defaultHf1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                Hf1Changed, CoerceHf1));
        private static object CoerceHf1(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceHf1((double)b);
            }
            return b;
        }
        private static void Hf1Changed(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            HBeamShape hbShape = a as HBeamShape;
            if (hbShape != null)
            {
                hbShape.ApplyHf1((double)b.NewValue);
            }
        }
        protected virtual double OnCoerceHf1(double value) { return value; }
        private void ApplyHf1(double value)
        {
            double a = ScaleValue(value);
            double b = sd.Hf1;
            sd.Hf1 = a;
            OnHf1Changed(b, a);
        }
        protected virtual void OnHf1Changed(double oldValue, double newValue)
        {
            geometry.Hf1 = newValue;
        }

        /// <summary>
        /// Толщина левой полки тавра.
        /// </summary>
        public double Hf1
        {
            get
            {
                return (double)GetValue(Hf1Property);
            }
            set
            {
                SetValue(Hf1Property, value);
            }
        }

        /// <summary>
        /// The default is defaultHf1, which has the same value (30) as defaultBf1, used for the
        /// geometry.
        /// </summary>
        public static readonly DependencyProperty Bf1Property = DependencyProperty.Register("Bf1",
            typeof(double), typeof(HBeamShape),
            new FrameworkPropertyMetadata(defaultHf1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                Bf1Changed, CoerceBf1));
        private static object CoerceBf1(DependencyObject a, object b)
        {
            HBeamShape c = a as HBeamShape;
            if (c != null)
            {
                return c.OnCoerceBf1((double)b);
            }
            return b;
        }
        private static void Bf1Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HBeamShape hbShape = d as HBeamShape;
            if (hbShape != null)
            {
                hbShape.ApplyBf1((double)e.NewValue);
            }
        }
        protected virtual double OnCoerceBf1(double value) { return value; }
        private void ApplyBf1(double value)
        {
            double a = ScaleValue(value);
            double b = sd.Bf1;
            sd.Bf1 = a;
            OnBf1Changed(b, a);
        }
        protected virtual void OnBf1Changed(double oldValue, double newValue)
        {
            geometry.Bf1 = newValue;
        }

        /// <summary>
        /// Ширина левой полки тавра.
        /// </summary>
        public double Bf1
        {
            get
            {
                return (double)GetValue(Bf1Property);
            }
            set
            {
                SetValue(Bf1Property, value);
            }
        }

        /// <summary>
        /// Overriding the default style key lets a theme style targeting HBeamShape apply to
        /// instances of this class instead of the base class's style.
        /// </summary>
        static HBeamShape()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HBeamShape), new FrameworkPropertyMetadata(typeof(HBeamShape)));
        }

        /// <summary>
        /// The geometry is filled directly with the unscaled defaults, while sd receives scaled
        /// values. The geometry keeps the unscaled defaults until Section is set or a dimension
        /// property changes.
        /// </summary>
        public HBeamShape()
        {
            HGeometry g = new HGeometry();
            g.B = defaultB;
            g.H = defaultH;
            g.Bf = defaultBf;
            g.Hf = defaultHf;
            g.Bf1 = defaultBf1;
            g.Hf1 = defaultHf1;
            geometry = g;
            section = new ShapeSettings();
            UpdateScaledData();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The geometry is re-centred on every arrange pass. For example, a final size of 100×200
        /// puts the centre at (50,100), so the drawn section follows the element's size.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            geometry.Center = new Rect(finalSize).GetCenter();
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// The same geometry instance is returned every time, so in-place changes to its dimensions
        /// are what the shape renders.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                return (Geometry)geometry;
            }
        }

        /// <summary>
        /// availableSize is not consulted. The desired size depends only on the geometry's bounds
        /// and the stroke.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size;
            Rect rect = geometry.Bounds;
            double sw = this.StrokeThickness;
            size = rect.Size;
            // The stroke thickness is added once to each dimension. For example, bounds of 60×80
            // with a stroke of 2 give a desired size of 62×82.
            size.Height += sw;
            size.Width += sw;
            return size;
        }

        #endregion

        #region Logic

        /// <summary>
        /// This reads the current unscaled property values, which are the defaults if none were
        /// set, and stores their scaled form. It does not touch the geometry and raises no
        /// On…Changed hooks.
        /// </summary>
        protected void UpdateScaledData()
        {
            sd.B = ScaleValue(B);
            sd.H = ScaleValue(H);
            sd.Bf = ScaleValue(Bf);
            sd.Hf = ScaleValue(Hf);
            sd.Bf1 = ScaleValue(Bf1);
            sd.Hf1 = ScaleValue(Hf1);
        }

        /// <summary>
        /// This copies all six scaled values without calling the On…Changed hooks, so overrides of
        /// those hooks are bypassed when Section is assigned.
        /// </summary>
        protected void UpdateGeometry()
        {
            geometry.B = sd.B;
            geometry.H = sd.H;
            geometry.Bf = sd.Bf;
            geometry.Hf = sd.Hf;
            geometry.Bf1 = sd.Bf1;
            geometry.Hf1 = sd.Hf1;
        }

        #endregion

        /// <summary>
        /// This is a plain value container for the scaled dimensions. Being a struct, it is never
        /// null, and all six members start at zero until UpdateScaledData runs in the constructor.
        /// </summary>
        internal struct Data
        {
            public double B { get; set; }
            public double H { get; set; }
            public double Bf { get; set; }
            public double Hf { get; set; }
            public double Bf1 { get; set; }
            public double Hf1 { get; set; }
        }
    }
}
