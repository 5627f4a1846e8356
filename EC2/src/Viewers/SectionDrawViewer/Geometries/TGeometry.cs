/*
 * Describes a T-shaped cross-section outline as a WPF geometry. Four dependency properties set its
 * size: the flange width Bf, the flange thickness Hf, the total height H and the web width B. The
 * Center point inherited from CenteredGeometryBase places the shape. A change to any of these,
 * including Center through the metadata override in the static constructor, runs a handler that
 * rebuilds the whole outline from all current values via UpdateGeometry. UpdateGeometry writes an
 * eight-corner, closed, filled figure into the inherited geometry field. The coerce hooks pass
 * values through unchanged and are virtual so derived types can adjust them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace EC2.Viewers.SectionDrawViewer.Geometries
{
    public class TGeometry : CenteredGeometryBase
    {
        #region Dependency properties

        #region TGeometry.H

        /// <summary>
        /// H is the total height from the top of the flange to the bottom of the web; the default
        /// of 0 gives a flat outline until it is set.
        /// </summary>
        public static readonly DependencyProperty HProperty = DependencyProperty.Register(
            "H", typeof(double), typeof(TGeometry),
            new UIPropertyMetadata(0.0, OnHChanged, OnCoerceH));

        /// <summary>
        /// The static coerce callback forwards to the instance hook; objects of another type get
        /// the value back unchanged.
        /// </summary>
        private static object OnCoerceH(DependencyObject d, object value)
        {
            TGeometry target = d as TGeometry;
            if (target != null) return target.OnCoerceH((double)value);
            return value;
        }

        private static void OnHChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TGeometry target = d as TGeometry;
            if (target != null) target.OnHChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Returns its input as is, so zero or negative heights reach UpdateGeometry exactly as
        /// given.
        /// </summary>
        protected virtual double OnCoerceH(double value)
        {
            return value;
        }

        /// <summary>
        /// Rebuilds from all four sizes plus Center rather than from newValue alone, so the outline
        /// always reflects the full current state.
        /// </summary>
        protected virtual void OnHChanged(double oldValue, double newValue)
        {
            UpdateGeometry(this.Center, this.B, this.H, this.Bf, this.Hf);
        }

        public double H
        {
            get { return (double)GetValue(HProperty); }
            set { SetValue(HProperty, value); }
        }

        #endregion

        #region TGeometry.B

        /// <summary>
        /// B is the web width, centred horizontally under the flange.
        /// </summary>
        public static readonly DependencyProperty BProperty = DependencyProperty.Register(
            "B", typeof(double), typeof(TGeometry),
            new UIPropertyMetadata(0.0, OnBChanged, OnCoerceB));

        private static object OnCoerceB(DependencyObject d, object value)
        {
            TGeometry target = d as TGeometry;
            if (target != null) return target.OnCoerceB((double)value);
            return value;
        }

        private static void OnBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TGeometry target = d as TGeometry;
            if (target != null) target.OnBChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceB(double value)
        {
            return value;
        }

        protected virtual void OnBChanged(double oldValue, double newValue)
        {
            UpdateGeometry(this.Center, this.B, this.H, this.Bf, this.Hf);
        }

        public double B
        {
            get { return (double)GetValue(BProperty); }
            set { SetValue(BProperty, value); }
        }

        #endregion

        #region TGeometry.Bf

        /// <summary>
        /// Bf is the flange width, which is also the full width of the shape.
        /// </summary>
        public static readonly DependencyProperty BfProperty = DependencyProperty.Register(
            "Bf", typeof(double), typeof(TGeometry),
            new UIPropertyMetadata(0.0, OnBfChanged, OnCoerceBf));

        private static object OnCoerceBf(DependencyObject d, object value)
        {
            TGeometry target = d as TGeometry;
            if (target != null) return target.OnCoerceBf((double)value);
            return value;
        }

        private static void OnBfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TGeometry target = d as TGeometry;
            if (target != null) target.OnBfChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceBf(double value)
        {
            return value;
        }

        protected virtual void OnBfChanged(double oldValue, double newValue)
        {
            UpdateGeometry(this.Center, this.B, this.H, this.Bf, this.Hf);
        }

        public double Bf
        {
            get { return (double)GetValue(BfProperty); }
            set { SetValue(BfProperty, value); }
        }

        #endregion

        #region TGeometry.Hf

        /// <summary>
        /// Hf is the flange thickness, measured down from the top edge.
        /// </summary>
        public static readonly DependencyProperty HfProperty = DependencyProperty.Register(
            "Hf", typeof(double), typeof(TGeometry),
            new UIPropertyMetadata(0.0, OnHfChanged, OnCoerceHf));

        private static object OnCoerceHf(DependencyObject d, object value)
        {
            TGeometry target = d as TGeometry;
            if (target != null) return target.OnCoerceHf((double)value);
            return value;
        }

        private static void OnHfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TGeometry target = d as TGeometry;
            if (target != null) target.OnHfChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceHf(double value)
        {
            return value;
        }

        protected virtual void OnHfChanged(double oldValue, double newValue)
        {
            UpdateGeometry(this.Center, this.B, this.H, this.Bf, this.Hf);
        }

        public double Hf
        {
            get { return (double)GetValue(HfProperty); }
            set { SetValue(HfProperty, value); }
        }

        #endregion

        #region CenteredGeometryBase.Center override

        /// <summary>
        /// Overrides only the changed callback for Center on this type; WPF merges it with the base
        /// metadata, so the base default value is kept while moving the centre now rebuilds the
        /// outline.
        /// </summary>
        static TGeometry()
        {
            CenterProperty.OverrideMetadata(typeof(TGeometry), new UIPropertyMetadata(OnCenterChanged));
        }

        private static object OnCoerceCenter(DependencyObject d, object value)
        {
            TGeometry target = d as TGeometry;
            if (target != null) return target.OnCoerceCenter((Point)value);
            return value;
        }

        private static void OnCenterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TGeometry target = d as TGeometry;
            if (target != null) target.OnCenterChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        protected virtual Point OnCoerceCenter(Point value)
        {
            return value;
        }

        protected virtual void OnCenterChanged(Point oldValue, Point newValue)
        {
            UpdateGeometry(this.Center, this.B, this.H, this.Bf, this.Hf);
        }

        #endregion

        #endregion

        #region Freezable

        public TGeometry()
        {
        }

        /// <summary>
        /// Each assignment triggers its own rebuild, so the outline is rebuilt four times, and
        /// sizes not yet assigned are still 0 in the earlier passes.
        /// </summary>
        public TGeometry(double B, double H, double Bf, double Hf)
        {
            this.B = B;
            this.H = H;
            this.Bf = Bf;
            this.Hf = Hf;
        }

        /// <summary>
        /// Freezable cloning creates an empty instance here and then copies the dependency property
        /// values onto it.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new TGeometry();
        }

        #endregion

        #region Geometry

        /// <summary>
        /// Center is the centre of the bounding box, not of the area. Example: center (0,0),
        /// Bf=200, Hf=30, B=20, H=300 gives corners (-100,-150), (100,-150), (100,-120), (10,-120),
        /// (10,150), (-10,150), (-10,-120), (-100,-120).
        /// </summary>
        private void UpdateGeometry(Point center, double B, double H, double Bf, double Hf)
        {
            // p1 is the top-left corner of the flange, half the flange width left of the centre
            // and half the total height above it.
            Point p1 = new Point(center.X - Bf / 2, center.Y - H / 2);

            // Each call writes the whole figure afresh from the values passed in, so no earlier
            // outline state is reused.
            using (var ctx = geometry.Open())
            {
                // The second argument fills the figure and the third closes it back to p1.
                ctx.BeginFigure(p1, true, true); // filled figure

                ctx.LineTo(new Point(p1.X + Bf, p1.Y), true, true);

                ctx.LineTo(new Point(p1.X + Bf, p1.Y + Hf), true, true);

                // An offset of B + (Bf - B) / 2, that is (Bf + B) / 2, from the left edge is the
                // right side of the web.
                ctx.LineTo(new Point(p1.X + (B + (Bf - B) / 2), p1.Y + Hf), true, true);

                ctx.LineTo(new Point(p1.X + (B + (Bf - B) / 2), p1.Y + H), true, true);

                // The web's left side sits (Bf - B) / 2 from the left edge, so the web is centred
                // under the flange.
                ctx.LineTo(new Point(p1.X + (Bf - B) / 2, p1.Y + H), true, true);

                ctx.LineTo(new Point(p1.X + (Bf - B) / 2, p1.Y + Hf), true, true);

                ctx.LineTo(new Point(p1.X, p1.Y + Hf), true, true);

                // Returns to the start point; the figure is already marked closed, so this segment
                // only repeats the closing edge.
                ctx.LineTo(p1, true, true);
            }
        }

        #endregion
    }
}
