/*
 * Builds a circle outline into the inherited geometry and redraws it whenever the D (diameter) or
 * Center dependency property changes. Both change callbacks funnel into DrawShape, which always
 * reads the current property values. DrawDispatchedRod draws a small fixed-size circle instead,
 * and GetGeometry hands out a copy of whatever was drawn last.
 */
using BraveRex.Media;
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.SectionDrawViewer.Geometries
{
    public class CircularGeometry : CenteredGeometryBase
    {
        public static readonly DependencyProperty DProperty =
            DependencyProperty.Register("D", typeof(double), typeof(CircularGeometry),
                new UIPropertyMetadata(0.0d, OnDChanged, OnCoerceDChanged));

        static CircularGeometry()
        {
            // Adds the Center change callback for this type only, since the base registration has
            // none; D gets its callbacks at registration.
            CenterProperty.OverrideMetadata(typeof(CircularGeometry), new UIPropertyMetadata(OnCenterChanged));
        }

        #region DProperty
        private static object OnCoerceDChanged(DependencyObject d, object value)
        {
            var me = d as CircularGeometry;
            // Defers to the virtual hook so subclasses can constrain D; the default returns the
            // value unchanged.
            return me == null ? value : me.OnCoerceD((double)value);
        }

        private static void OnDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as CircularGeometry;
            if (me == null) return;
            me.OnDChanged((double)e.OldValue, (double)e.NewValue);
        }
        #endregion

        #region CenterProperty
        private static object OnCoerceCenterChanged(DependencyObject d, object value)
        {
            var me = d as CircularGeometry;
            return me == null ? value : me.OnCoerceCenter((Point)value);
        }

        private static void OnCenterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as CircularGeometry;
            if (me == null) return;
            me.OnCenterChanged((Point)e.OldValue, (Point)e.NewValue);
        }
        #endregion

        #region D and Center coerce methods
        protected virtual Point OnCoerceCenter(Point value)
        {
            return value;
        }
        protected virtual double OnCoerceD(double value)
        {
            return value;
        }
        #endregion

        #region D and Center change methods
        protected virtual void OnCenterChanged(Point oldValue, Point newValue)
        {
            // The old and new arguments are ignored; the redraw uses the current Center and D, so
            // changing either property redraws the whole circle.
            DrawShape(Center, D);
        }
        protected virtual void OnDChanged(double oldValue, double newValue)
        {
            DrawShape(Center, D);
        }
        #endregion
        #region Dependency Properties
        public double D
        {
            get
            {
                return (double)GetValue(DProperty);
            }
            set
            {
                SetValue(DProperty, value);
            }
        }
        #endregion
        public CircularGeometry()
        {
        }

        public CircularGeometry(double D, EC2.Data.LoadsType loadStyle)
        {
            // Setting D fires OnDChanged, which draws around the current Center, (0,0) unless
            // already set. D = 10 gives a circle from (-5,0) to (5,0). Passing 0 leaves the
            // default unchanged, so no callback runs and nothing is drawn.
            this.D = D;
            LoadStyle = loadStyle;
        }
        /// <summary>
        /// Creates a new instance .
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable requires this so that cloning and freezing can create an instance of the
            // right type.
            return new CircularGeometry();
        }
        /// <summary>
        /// Draw circle by StreamGeometryContext.
        /// </summary>
        public void DrawShape(System.Windows.Point center, double D)
        {
            StreamGeometryContext _geometryContext = null;
            try
            {
                _geometryContext = geometry.Open();
                // A single arc cannot start and end at the same point, so the circle is built from
                // two half-circle arcs of radius D/2. For center (10,20) and D = 8, the figure
                // starts at (6,20), arcs to (14,20), then arcs back.
                _geometryContext.BeginFigure(new Point(center.X - D / 2, center.Y), true, true);
                _geometryContext.ArcTo(new Point(center.X + D / 2, center.Y), new Size(D / 2, D / 2), 0, true, SweepDirection.Clockwise, true, true);
                _geometryContext.ArcTo(new Point(center.X - D / 2, center.Y), new Size(D / 2, D / 2), 0, true, SweepDirection.Clockwise, true, true);
            }
            finally
            {
                // Closing the context commits the figure to the geometry, and the finally block
                // ensures this also happens when drawing throws.
                if (_geometryContext != null)
                    _geometryContext.Close();
            }
        }

        public void DrawRod(System.Windows.Point center, double D)
        {
            DrawShape(center, D);
        }

        public void DrawDispatchedRod(System.Windows.Point point)
        {
            StreamGeometryContext _geometryContext = null;
            try
            {
                _geometryContext = geometry.Open();
                // Here the point is the circle's leftmost point, not its center. Radius 1 means
                // point (5,5) arcs to (7,5) and back, giving a circle centered at (6,5).
                _geometryContext.BeginFigure(point, true, true);
                _geometryContext.ArcTo(new Point(point.X + 2, point.Y), new Size(1, 1), 0, true, SweepDirection.Clockwise, true, true);
                _geometryContext.ArcTo(point, new Size(1, 1), 0, true, SweepDirection.Clockwise, true, true);
            }
            finally
            {
                if (_geometryContext != null)
                    _geometryContext.Close();
            }
        }

        public Geometry GetGeometry()
        {
            // Returns a copy, so the caller's geometry stays the same when later property changes
            // redraw this one.
            return geometry.Clone();
        }
    }
}
