/*
 * Builds the outline of an L-shaped section as WPF stream geometry from four dependency properties
 * (b, h, Bf, Hf) plus the inherited Center. Each property's change callback calls DrawShape with
 * the current values of all five, so the outline is rebuilt after any single change. The coerce
 * callbacks forward to virtual instance hooks that return the value unchanged. DrawShape, DrawRod
 * and DrawDispatchedRod all reopen the same inherited geometry, so whichever runs last decides its
 * content. GetGeometry hands out a copy of that geometry.
 */
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.SectionDrawViewer.Geometries
{
    public class LGeometry : CenteredGeometryBase
    {
        /// <summary>
        /// Registered with a default of 0.0, so the shape is drawn with zero height until h is set.
        /// </summary>
        public static readonly DependencyProperty hProperty =
            DependencyProperty.Register("h", typeof(double), typeof(LGeometry), new UIPropertyMetadata(0.0, OnhChanged, OnCoerceh));

        public double h
        {
            get { return (double)GetValue(hProperty); }
            set { SetValue(hProperty, value); }
        }

        /// <summary>
        /// Static coerce callback: unwraps the instance and boxed value, then forwards to the
        /// virtual hook. Other objects get the value back unchanged.
        /// </summary>
        private static object OnCoerceh(DependencyObject d, object value)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) return geom.OnCoerceh((double)value);
            else return value;
        }

        private static void OnhChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) geom.OnhChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Returns the value unchanged; a subclass can override it to adjust h before it is stored.
        /// </summary>
        protected virtual double OnCoerceh(double value)
        {
            return value;
        }

        /// <summary>
        /// DrawShape reads the properties rather than newValue because the new value is already
        /// stored when this callback runs.
        /// </summary>
        protected virtual void OnhChanged(double oldValue, double newValue)
        {
            DrawShape(Center, b, h, Bf, Hf);
        }

        public static readonly DependencyProperty bProperty =
            DependencyProperty.Register("b", typeof(double), typeof(LGeometry), new UIPropertyMetadata(0.0, OnbChanged, OnCoerceb));

        public double b
        {
            get { return (double)GetValue(bProperty); }
            set { SetValue(bProperty, value); }
        }

        private static object OnCoerceb(DependencyObject d, object value)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) return geom.OnCoerceb((double)value);
            else return value;
        }

        private static void OnbChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) geom.OnbChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceb(double value)
        {
            return value;
        }

        protected virtual void OnbChanged(double oldValue, double newValue)
        {
            DrawShape(Center, b, h, Bf, Hf);
        }


        public static readonly DependencyProperty BfProperty =
            DependencyProperty.Register("Bf", typeof(double), typeof(LGeometry), new UIPropertyMetadata(0.0, OnBfChanged, OnCoerceBf));

        public double Bf
        {
            get { return (double)GetValue(BfProperty); }
            set { SetValue(BfProperty, value); }
        }

        private static object OnCoerceBf(DependencyObject d, object value)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) return geom.OnCoerceBf((double)value);
            else return value;
        }

        private static void OnBfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) geom.OnBfChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceBf(double value)
        {
            return value;
        }

        protected virtual void OnBfChanged(double oldValue, double newValue)
        {
            DrawShape(Center, b, h, Bf, Hf);
        }


        public static readonly DependencyProperty HfProperty =
            DependencyProperty.Register("Hf", typeof(double), typeof(LGeometry), new UIPropertyMetadata(0.0, OnHfChanged, OnCoerceHf));

        public double Hf
        {
            get { return (double)GetValue(HfProperty); }
            set { SetValue(HfProperty, value); }
        }

        private static object OnCoerceHf(DependencyObject d, object value)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) return geom.OnCoerceHf((double)value);
            else return value;
        }

        private static void OnHfChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) geom.OnHfChanged((double)e.OldValue, (double)e.NewValue);
        }

        protected virtual double OnCoerceHf(double value)
        {
            return value;
        }

        protected virtual void OnHfChanged(double oldValue, double newValue)
        {
            DrawShape(Center, b, h, Bf, Hf);
        }
        #region CenteredGeometryBase members
        /// <summary>
        /// Center is declared on the base class, so its metadata is overridden here to attach this
        /// type's change callback; moving the center then redraws the outline.
        /// </summary>
        static LGeometry()
        {
            CenterProperty.OverrideMetadata(typeof(LGeometry), new UIPropertyMetadata(OnCenterChanged));
        }

        public LGeometry() { }

        /// <summary>
        /// Each assignment fires its own change callback, so the outline is redrawn four times,
        /// with zero for values not yet set. Only the final redraw, after Hf, uses all four values.
        /// </summary>
        public LGeometry(double b, double h, double Bf, double Hf, EC2.Data.LoadsType loadStyle)
        {
            this.b = b;
            this.h = h;
            this.Bf = Bf;
            this.Hf = Hf;
            LoadStyle = loadStyle;
        }

        private static object OnCoerceCenter(DependencyObject d, object value)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) return geom.OnCoerceCenter((Point)value);
            else return value;
        }

        private static void OnCenterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LGeometry geom = d as LGeometry;
            if (geom != null) geom.OnCenterChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        protected virtual Point OnCoerceCenter(Point value)
        {
            return value;
        }

        protected virtual void OnCenterChanged(Point oldValue, Point newValue)
        {
            DrawShape(Center, b, h, Bf, Hf);
        }
        #endregion

        /// <summary>
        /// Freezable cloning creates a blank LGeometry through this method, then copies the
        /// property values into it.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new LGeometry();
        }

        /// <summary>
        /// Traces a flange of width Bf and thickness Hf along the top, and a web of width b down
        /// the left side, inside a box of width Bf and height h centred on center. Example: center
        /// (0,0), Bf=10, h=20, Hf=4, b=3 gives start (-5,-10), then (5,-10), (5,-6), (-2,-6),
        /// (-2,10), (-5,10).
        /// </summary>
        public void DrawShape(Point center, double b, double h, double Bf, double Hf)
        {
            Point start = new Point(center.X - Bf / 2.0, center.Y - h / 2.0);

            using (StreamGeometryContext context = geometry.Open())
            {
                // The figure is filled and closed, so the left edge back to start is drawn
                // implicitly.
                context.BeginFigure(start, true, true);
                context.LineTo(new Point(start.X + Bf, start.Y), true, true);
                context.LineTo(new Point(start.X + Bf, start.Y + Hf), true, true);
                context.LineTo(new Point(start.X + b, start.Y + Hf), true, true);
                context.LineTo(new Point(start.X + b, start.Y + h), true, true);
                context.LineTo(new Point(start.X, start.Y + h), true, true);
                context.LineTo(new Point(start.X, start.Y + h), true, true);
            }
        }

        /// <summary>
        /// Replaces whatever the geometry held with one unfilled straight segment from beginPoint
        /// to endPoint.
        /// </summary>
        public void DrawRod(Point beginPoint, Point endPoint)
        {
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(beginPoint, false, true);
                context.LineTo(endPoint, true, true);
            }
        }

        /// <summary>
        /// Two clockwise arcs of radius 1 span a chord of length 2, so each is an exact half
        /// circle. Together they form a filled circle of diameter 2 whose leftmost point is point.
        /// Example: (0,0) gives a circle centred at (1,0).
        /// </summary>
        public void DrawDispatchedRod(Point point)
        {
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(point, true, true);
                context.ArcTo(new Point(point.X + 2.0, point.Y), new Size(1,1), 0.0, false, SweepDirection.Clockwise, true, true);
                context.ArcTo(point, new Size(1,1), 0.0, false, SweepDirection.Clockwise, true, true);
            }
        }

        /// <summary>
        /// Returns a clone, so later redraws of this geometry do not change a copy that a caller
        /// already holds.
        /// </summary>
        public Geometry GetGeometry()
        {
            return geometry.Clone();
        }
    }
}
