/*
 * Draws a closed cross-section outline into a geometry inherited from the base class and redraws
 * it whenever the centre point or any of the sizes h1, b1, h2 or b2 changes. Each size is a
 * dependency property whose change callback calls a virtual On...Changed method, which passes all
 * current values to DrawShape. The coercion callbacks go through virtual hooks that return the
 * value as given. DrawRod and DrawDispatchedRod write a line or a small circle into the same
 * geometry, and GetGeometry hands out a copy of the geometry's current content.
 */
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.SectionDrawViewer.Geometries
{
    public class RectangularGeometry : CenteredGeometryBase
    {
        /// <summary>
        /// The four size properties share one pattern: default 0.0, a change callback that redraws
        /// through the instance's On...Changed method, and a coerce callback that goes through its
        /// OnCoerce... hook.
        /// </summary>
        public static readonly DependencyProperty h1Property =
            DependencyProperty.Register("h1", typeof(double), typeof(RectangularGeometry),
                new UIPropertyMetadata(0.0, (dependencyObject, args) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    if (element != null)
                        element.Onh1Changed((double) args.OldValue, (double) args.NewValue);
                }, (dependencyObject, value) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    return element != null ? element.OnCoerceh1((double) value) : value;
                }));

        public static readonly DependencyProperty b1Property =
            DependencyProperty.Register("b1", typeof(double), typeof(RectangularGeometry),
                new UIPropertyMetadata(0.0, (dependencyObject, args) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    if (element != null)
                        element.Onb1Changed((double) args.OldValue, (double) args.NewValue);
                }, (dependencyObject, value) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    return element != null ? element.OnCoerceb1((double) value) : value;
                }));

        public static readonly DependencyProperty h2Property =
            DependencyProperty.Register("h2", typeof(double), typeof(RectangularGeometry),
                new UIPropertyMetadata(0.0, (dependencyObject, args) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    if (element != null)
                        element.Onh2Changed((double) args.OldValue, (double) args.NewValue);
                }, (dependencyObject, value) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    return element != null ? element.OnCoerceh2((double) value) : value;
                }));

        public static readonly DependencyProperty b2Property =
            DependencyProperty.Register("b2", typeof(double), typeof(RectangularGeometry),
                new UIPropertyMetadata(0.0, (dependencyObject, args) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    if (element != null)
                        element.Onb2Changed((double) args.OldValue, (double) args.NewValue);
                }, (dependencyObject, value) =>
                {
                    var element = dependencyObject as RectangularGeometry;
                    return element != null ? element.OnCoerceb2((double) value) : value;
                }));

        /// <summary>
        /// Center is declared on the base class, so its metadata is overridden here to attach a
        /// change callback; without it, moving the centre would leave the outline where it was.
        /// </summary>
        static RectangularGeometry()
        {
            CenterProperty.OverrideMetadata(typeof (RectangularGeometry), new UIPropertyMetadata((dependencyObject, args) =>
            {
                var element = dependencyObject as RectangularGeometry;
                if (element != null)
                    element.OnCenterChanged((Point) args.OldValue, (Point) args.NewValue);
            }));
        }


        #region CenterProperty

        protected virtual Point OnCoerceCenter(Point value)
        {
            return value;
        }


        /// <summary>
        /// Both arguments are ignored; DrawShape reads the current Center and sizes, so the outline
        /// is rebuilt from the present state.
        /// </summary>
        protected virtual void OnCenterChanged(Point oldValue, Point newValue)
        {
            DrawShape(Center, b1, h1, b2, h2);
        }

        #endregion

        public RectangularGeometry()
        {
        }

        /// <summary>
        /// Sizes of the two parts above and below the centre, and the load style of the bars.
        /// </summary>
        public RectangularGeometry(double b1, double h1, double b2, double h2, EC2.Data.LoadsType loadStyle)
        {
            // Each assignment fires its change callback, so the outline is redrawn four times. The
            // earlier drawings use the properties not yet set at their 0.0 default, and only the
            // last one uses all four values.
            this.b1 = b1;
            this.h1 = h1;
            this.b2 = b2;
            this.h2 = h2;
            LoadStyle = loadStyle;
        }


        /// <summary>
        /// Vertical extent from the top edge down to the centre's y coordinate; h2 is the extent
        /// below it.
        /// </summary>
        public double h1
        {
            get => (double) GetValue(h1Property);
            set => SetValue(h1Property, value);
        }

        /// <summary>
        /// Override to clamp or reject values; the base returns the value unchanged, so negative or
        /// zero sizes reach DrawShape as given.
        /// </summary>
        protected virtual double OnCoerceh1(double value)
        {
            return value;
        }

        /// <summary>
        /// Whichever size changed, the whole outline is rebuilt from all current property values
        /// rather than adjusted by the difference.
        /// </summary>
        protected virtual void Onh1Changed(double oldValue, double newValue)
        {
            DrawShape(Center, b1, h1, b2, h2);
        }

        public double b1
        {
            get => (double) GetValue(b1Property);
            set => SetValue(b1Property, value);
        }

        protected virtual double OnCoerceb1(double value)
        {
            return value;
        }

        protected virtual void Onb1Changed(double oldValue, double newValue)
        {
            DrawShape(Center, b1, h1, b2, h2);
        }

        public double h2
        {
            get => (double) GetValue(h2Property);
            set => SetValue(h2Property, value);
        }

        protected virtual double OnCoerceh2(double value)
        {
            return value;
        }

        protected virtual void Onh2Changed(double oldValue, double newValue)
        {
            DrawShape(Center, b1, h1, b2, h2);
        }

        public double b2
        {
            get => (double) GetValue(b2Property);
            set => SetValue(b2Property, value);
        }

        protected virtual double OnCoerceb2(double value)
        {
            return value;
        }

        protected virtual void Onb2Changed(double oldValue, double newValue)
        {
            DrawShape(Center, b1, h1, b2, h2);
        }

        /// <summary>
        /// Freezable calls this when cloning to get an empty instance of the right type, which then
        /// receives the copied property values.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new RectangularGeometry();
        }

        public void DrawShape(Point center, double b1, double h1, double b2, double h2)
        {
            // origin is the top-left corner, half of b1 left of the centre and h1 above it,
            // because the y axis grows downward in WPF.
            var origin = new Point(center.X - b1/2, center.Y - h1);

            using (var context = geometry.Open())
            {
                // Filled and closed, so the last point (origin.X, centre.Y) is joined back to
                // origin. Example: centre (0,0), b1 20, h1 10, h2 30 gives origin (-10,-10) and
                // then (10,-10), (10,0), (10,30), (-10,30), (-10,0).
                context.BeginFigure(origin, true, true);
                context.LineTo(new Point(origin.X + b1, origin.Y), true, true);
                context.LineTo(new Point(origin.X + b1, origin.Y + h1), true, true);
                context.LineTo(new Point(origin.X + b1, origin.Y + h1 + h2), true, true);
                context.LineTo(new Point(origin.X, origin.Y + h1 + h2), true, true);
                context.LineTo(new Point(origin.X, origin.Y + h1), true, true);
            }
        }

        public void DrawRod(Point beginPoint, Point endPoint)
        {
            using (var context = geometry.Open())
            {
                // Not filled, because a line has no area; the segment is stroked.
                context.BeginFigure(beginPoint, false, true);
                // A single straight segment is written, with no return to beginPoint.
                context.LineTo(endPoint, true, true);
            }
        }

        public void DrawDispatchedRod(Point point)
        {
            using (var context = geometry.Open())
            {
                // Two clockwise half arcs with a radius of 1 in both directions make a circle
                // through the point.
                context.BeginFigure(point, true, true);
                // The first arc ends 2 units right of the point, so with radius 1 the two arcs
                // form a circle whose centre is at (point.X + 1, point.Y). Example: point (5,5)
                // gives an arc to (7,5) and another back to (5,5).
                context.ArcTo(new Point(point.X + 2.0, point.Y), new Size(1,1), 0, false, SweepDirection.Clockwise, true, true);
                context.ArcTo(point, new Size(1,1), 0, false, SweepDirection.Clockwise, true, true);
            }
        }

        public Geometry GetGeometry()
        {
            // Clone returns a separate, modifiable deep copy, so later redraws of this instance
            // leave a geometry already handed out unchanged.
            return geometry.Clone();
        }
    }
}
