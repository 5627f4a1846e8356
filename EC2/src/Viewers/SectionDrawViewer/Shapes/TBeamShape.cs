using System.Windows;
using System.Windows.Media;
using BraveRex.Controls.Primitives;
using EC2.Data;
using EC2.Viewers.SectionDrawViewer.Geometries;
using BraveRex.Media;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
    /// <summary>
    /// Defines T-Beam shape for section drawing
    /// </summary>
    public class TBeamShape : ScalableShapePartProvider
    {
        #region Private structures

        /// <summary>
        /// Actual section shape data
        /// </summary>
        internal struct Data
        {
            /// <summary>
            /// Holds values already passed through ScaleValue, i.e. in drawing units, unlike the
            /// public dependency properties.
            /// </summary>
            public double H { get; set; }
            public double B { get; set; }
            public double Bf { get; set; }
            public double Hf { get; set; }
        }
        #endregion

        #region Static constructor

        /// <summary>
        /// Without this override the control would look up the base type's default style instead of
        /// its own.
        /// </summary>
        static TBeamShape()
        {
            // Override the metadata of the DefaultStyleKey property (REQUIRED for user control)
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TBeamShape), new FrameworkPropertyMetadata(typeof(TBeamShape)));
        }

        #endregion

        #region Constants

        /// <summary>
        /// Defaults are in unscaled input units; they become drawing units only after ScaleValue is
        /// applied.
        /// </summary>
        protected const double defaultB = 20;
        protected const double defaultH = 50;
        protected const double defaultBf = 40;
        protected const double defaultHf = 30;

        #endregion
        #region Member variables

        protected readonly TGeometry geometry;
        
        private Data data;
        private ShapeSettings section;

        #endregion

        #region Public properties

        /// <summary> target section for drawing</summary>
        public ShapeSettings Section
        {
            get { return section; }
            set
            {
                // The section is stored before rescaling because scaling of all four dimensions is
                // applied to the new section, and the geometry is refreshed from the rescaled data
                // afterwards.
                section = value;
                // All four values are rescaled together since a section change alters scaling for
                // dimensions whose bound values did not change, so their change callbacks would
                // not fire.
                this.UpdateScaledData();
                this.UpdateGeometry();
            }
        }
        #endregion

        #region H Property & Methods
        /// <summary>
        /// Binds two-way by default, so a binding that omits the mode can write the value back to
        /// its source.
        /// </summary>
        public static readonly DependencyProperty HProperty =
            DependencyProperty.Register("H", typeof (double), typeof(TBeamShape),
            new FrameworkPropertyMetadata(defaultH, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnHChanged, OnCoerceH));
        /// <summary>
        /// The coerce callback forwards to a virtual method so a derived shape can clamp the
        /// height; the base version returns the value unchanged.
        /// </summary>
        private static object OnCoerceH(DependencyObject d, object baseValue)
        {
            var shape = d as TBeamShape;
            // When the target is not a TBeamShape, the base value passes through uncoerced.
            return (shape == null) ? baseValue : shape.OnCoerceH((double)baseValue);
        }
        private static void OnHChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var shape = d as TBeamShape;
            if (shape != null) shape.OnHValueSet((double)e.NewValue);
        }
        /// <summary>Coerce value callback.</summary>
        protected virtual double OnCoerceH(double value)
        {
            return value;
        }
        /// <summary>Gets or sets shape height</summary>
        public double H
        {
            get { return (double)GetValue(HProperty); }
            set { SetValue(HProperty, value); }
        }

        /// <summary>Method for actual processing H value set from external source. This sets internal H property.</summary>
        private void OnHValueSet(double h)
        {
            // The previous scaled value is captured before overwriting so that overrides of
            // OnHChanged receive scaled old and new values in the same units.
            var h0 = this.data.H;
            // The scaled value, not the bound value, is what the geometry receives; the H
            // dependency property keeps the unscaled input.
            h = this.ScaleValue(h);
            // H value is not copied to strong-typed property H, but to scaled data
            this.data.H = h;
            this.OnHChanged(h0, h);
        }
        /// <summary>Method for processing changes in H dependency property.</summary>
        protected virtual void OnHChanged(double oldValue, double newValue)
        {
            // Only the geometry field is updated here; an override that skips the base call leaves
            // the outline at its previous height.
            geometry.H = newValue;
        }
        #endregion

        #region B Property & Methods
        public static readonly DependencyProperty BProperty =
            DependencyProperty.Register("B", typeof (double), typeof(TBeamShape),
            new FrameworkPropertyMetadata(defaultB, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBChanged, OnCoerceB));
        private static object OnCoerceB(DependencyObject d, object baseValue)
        {
            var shape = d as TBeamShape;
            return (shape == null) ? baseValue : shape.OnCoerceB((double)baseValue);
        }

        private static void OnBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var shape = d as TBeamShape;
            if (shape != null) shape.OnBValueSet((double)e.NewValue);
        }

        /// <summary>Coerce value callback.</summary>
        protected virtual double OnCoerceB(double value)
        {
            return value;
        }

        /// <summary>Gets or sets shape width</summary>
        public double B
        {
            get { return (double)GetValue(BProperty); }
            set { SetValue(BProperty, value); }
        }

        /// <summary>Method for actual processing B value set from external source. This sets internal B property.</summary>
        private void OnBValueSet(double b)
        {
            var b0 = this.data.B;
            b = this.ScaleValue(b);
            // B value is not copied to strong-typed property B, but to scaled data
            this.data.B = b;
            this.OnBChanged(b0, b);
        }
        /// <summary>Method for processing changes in B dependency property.</summary>
        protected virtual void OnBChanged(double oldValue, double newValue)
        {
            geometry.B = newValue;
        }
        #endregion

        #region Hf Property & Methods
        public static readonly DependencyProperty HfProperty =
            DependencyProperty.Register("Hf", typeof (double), typeof(TBeamShape),
            new FrameworkPropertyMetadata(defaultHf, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnHfChanged, OnCoerceHf));

        private static object OnCoerceHf(DependencyObject d, object baseValue)
        {
            var shape = d as TBeamShape;
            return (shape == null) ? baseValue : shape.OnCoerceHf((double)baseValue);
        }

        private static void OnHfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var shape = d as TBeamShape;
            if (shape != null) shape.OnHfValueSet((double)e.NewValue);
        }

        /// <summary>Coerce value callback.</summary>
        protected virtual double OnCoerceHf(double value)
        {
            return value;
        }

        /// <summary>Gets or sets flange height</summary>
        public double Hf
        {
            get { return (double)GetValue(HfProperty); }
            set { SetValue(HfProperty, value); }
        }

        /// <summary>Method for actual processing Hf value set from external source. This sets internal Hf property.</summary>
        private void OnHfValueSet(double hf)
        {
            var hf0 = this.data.Hf;
            hf = this.ScaleValue(hf);
            // Hf value is not copied to strong-typed property Hf, but to scaled data
            this.data.Hf = hf;
            this.OnHfChanged(hf0, hf);
        }
        /// <summary>Method for processing changes in Hf dependency property.</summary>
        protected virtual void OnHfChanged(double oldValue, double newValue)
        {
            geometry.Hf = newValue;
        }
        #endregion

        #region Bf Property & Methods

        public static readonly DependencyProperty BfProperty =
            DependencyProperty.Register("Bf", typeof (double), typeof(TBeamShape),
            new FrameworkPropertyMetadata(defaultBf, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBfChanged, OnCoerceBf));


        private static object OnCoerceBf(DependencyObject d, object baseValue)
        {
            var shape = d as TBeamShape;
            return (shape == null) ? baseValue : shape.OnCoerceBf((double)baseValue);
        }

        private static void OnBfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var shape = d as TBeamShape;
            if (shape != null) shape.OnBfValueSet((double)e.NewValue);
        }

        /// <summary>Coerce value callback.</summary>
        protected virtual double OnCoerceBf(double value)
        {
            return value;
        }

        /// <summary>Gets or sets flange width</summary>
        public double Bf
        {
            get { return (double)GetValue(BfProperty); }
            set { SetValue(BfProperty, value); }
        }

        /// <summary>Method for actual processing Bf value set from external source. This sets Bf property.</summary>
        private void OnBfValueSet(double bf)
        {
            var bf0 = this.data.Bf;
            bf = this.ScaleValue(bf);
            // Bf value is not copied to strong-typed property Bf, but to scaled data
            this.data.Bf = bf;
            this.OnBfChanged(bf0, bf);
        }
        /// <summary>Method for processing changes in Bf dependency property.</summary>
        protected virtual void OnBfChanged(double oldValue, double newValue)
        {
            this.geometry.Bf = newValue;
        }

        #endregion

        #region GetShape

        /// <summary>
        /// Overrides shape arrange
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Centring happens at arrange time because only then is the final slot size known; the
            // outline's position follows the layout, not the measured bounds.
            this.geometry.Center = new Rect(finalSize).GetCenter();
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>Gets resource geometry of the shape</summary>
        protected override Geometry DefiningGeometry
        {
            // The geometry instance is returned directly, so changes made to it through the
            // property callbacks are what gets rendered.
            get { return (Geometry)this.geometry; }
        }

        /// <summary>
        /// Overrides Measure and gets preferred size of the geometry
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size;
            double compensation;
            // The preferred size comes only from the geometry bounds; availableSize is not
            // consulted, so the shape can ask for more than the parent offers.
            var bounds = geometry.Bounds;
            size = bounds.Size;
            // The stroke is centred on the outline, so half of it falls outside the geometry on
            // each side; adding the full thickness to width and height keeps the outer edges from
            // being clipped. For bounds of 40 x 50 with a stroke of 2, the preferred size is 42 x
            // 52.
            compensation = this.StrokeThickness;
            size.Width += compensation;
            size.Height += compensation;
            return size;
        }
        #endregion  

        /// <summary>Updates scaled data from unscaled external properties</summary>
        protected void UpdateScaledData()
        {
            /// Update scaled data
            this.data.Bf = this.ScaleValue(this.Bf);
            this.data.Hf = this.ScaleValue(this.Hf);
            this.data.B = this.ScaleValue(this.B);
            this.data.H = this.ScaleValue(this.H);
        }

        /// <summary>Updates internal geometry from scaled data</summary>
        protected void UpdateGeometry()
        {
            // Copying all four scaled values keeps the geometry consistent with data after a bulk
            // rescale; individual changes otherwise reach the geometry through the OnXChanged
            // methods.
            this.geometry.B = this.data.B;
            this.geometry.H = this.data.H;
            this.geometry.Hf = this.data.Hf;
            this.geometry.Bf = this.data.Bf;
        }
    }
}
