/*
 * Builds a stroked line between StartPoint and EndPoint, with an optional filled marker figure
 * drawn at each end. Each marker is a PointCollection in unit coordinates, stretched to its
 * pattern size, turned to follow the line and moved onto its endpoint. Each of the eight
 * dependency properties has a change callback that rebuilds the whole figure set through
 * UpdateGeometry, using the current values of the others. A single scale, rotate and translate
 * chain is reused for both ends, so the start marker is fully transformed before the end marker
 * resets it.
 */
namespace BraveRex.Media
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class ArrowGeometry : GeometryBaseImpl
    {
        /// <summary>
        /// Stretches unit pattern coordinates to the marker size; reset on every UpdatePattern
        /// call.
        /// </summary>
        private readonly ScaleTransform scaleTransform = new ScaleTransform();
        /// <summary>
        /// Moves the rotated marker onto its endpoint, offset by half the marker size.
        /// </summary>
        private readonly TranslateTransform startPatternTransform = new TranslateTransform();
        private readonly RotateTransform patternRotateTransform = new RotateTransform();
        /// <summary>
        /// Applies its children in the order the constructor adds them, so the order there sets the
        /// result.
        /// </summary>
        private readonly TransformGroup transformGroup;
        /// <summary>
        /// X axis reference used to measure the line's angle in degrees.
        /// </summary>
        private readonly Vector DefaultVector = new Vector(1, 0);

        /// <summary>
        /// A marker point is scaled to the marker size, turned to the line direction and moved to
        /// its end of the line.
        /// </summary>
        public ArrowGeometry()
        {
            this.transformGroup = new TransformGroup();
            // Scale first, then rotate about the origin, then translate; changing this order
            // changes where marker points land.
            this.transformGroup.Children.Add(this.scaleTransform);
            this.transformGroup.Children.Add(this.patternRotateTransform);
            this.transformGroup.Children.Add(this.startPatternTransform);
        }

        /// <summary>
        /// Hides an inherited member of the same name; the default (0,0) equals EndPoint's default,
        /// so nothing is drawn until the two points differ.
        /// </summary>
        public static readonly new DependencyProperty StartPointProperty
            = DependencyProperty.Register(nameof(StartPoint), typeof(Point), typeof(ArrowGeometry),
            new UIPropertyMetadata(default(Point), StartpointChanged));

        public static readonly new DependencyProperty EndPointProperty
            = DependencyProperty.Register(nameof(EndPoint), typeof(Point), typeof(ArrowGeometry),
            new UIPropertyMetadata(default(Point), EndPointChanged));

        /// <summary>
        /// A null default, or any collection with fewer than two points, draws no start marker.
        /// </summary>
        public static readonly DependencyProperty StartPatternProperty
            = DependencyProperty.Register(nameof(StartPattern), typeof(PointCollection), typeof(ArrowGeometry),
            new UIPropertyMetadata(null, StartPatternChanged));

        public static readonly DependencyProperty EndPatternProperty
            = DependencyProperty.Register(nameof(EndPattern), typeof(PointCollection), typeof(ArrowGeometry),
            new UIPropertyMetadata(null, EndPatternChanged));

        /// <summary>
        /// Width and height a unit pattern is multiplied by; with (5,5) a pattern point (1,1)
        /// becomes (5,5) before rotation.
        /// </summary>
        public static readonly DependencyProperty StartPatternSizeProperty
            = DependencyProperty.Register(nameof(StartPatternSize), typeof(Size), typeof(ArrowGeometry),
            new UIPropertyMetadata(new Size(5,5), StartPatternSizeChanged));

        public static readonly DependencyProperty EndPatternSizeProperty
            = DependencyProperty.Register(nameof(EndPatternSize), typeof(Size), typeof(ArrowGeometry),
            new UIPropertyMetadata(new Size(5,5), EndPatternSizeChanged));

        /// <summary>
        /// When true the marker figure is closed back to its first point.
        /// </summary>
        public static readonly DependencyProperty IsStartPatternClosedProperty
            = DependencyProperty.Register(nameof(IsStartPatternClosed), typeof(bool), typeof(ArrowGeometry),
            new PropertyMetadata(false, StartPatternClosedChanged));

        public static readonly DependencyProperty IsEndPatternClosedProperty
            = DependencyProperty.Register(nameof(IsEndPatternClosed), typeof(bool), typeof(ArrowGeometry),
            new PropertyMetadata(false, EndPatternClosedChanged));

        #region Dependency Properties

        /// <summary>
        /// Static WPF callback that forwards to the instance method only when the changed object is
        /// an ArrowGeometry.
        /// </summary>
        private static void StartpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnStartpointChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        /// <summary>
        /// Rebuilds the full geometry from current property values, passing the new value in place
        /// of the changed one; every other change handler below does the same for its own property.
        /// </summary>
        protected virtual void OnStartpointChanged(Point oldValue, Point newValue)
        {
            UpdateGeometry(newValue, this.EndPoint, StartPattern, EndPattern, this.StartPatternSize, this.EndPatternSize, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public Point StartPoint
        {
            get
            {
                return (Point)GetValue(StartPointProperty);
            }
            set
            {
                SetValue(StartPointProperty, value);
            }
        }

        private static void EndPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnEndPointChanged((Point)e.OldValue, (Point)e.NewValue);
        }

        /// <summary>
        /// An end point equal to StartPoint makes UpdateGeometry clear the geometry instead of
        /// drawing.
        /// </summary>
        protected virtual void OnEndPointChanged(Point oldValue, Point newValue)
        {
            UpdateGeometry(this.StartPoint, newValue, this.StartPattern, this.EndPattern, this.StartPatternSize, this.EndPatternSize, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public Point EndPoint
        {
            get
            {
                return (Point)GetValue(EndPointProperty);
            }
            set
            {
                SetValue(EndPointProperty, value);
            }
        }

        private static void StartPatternChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnStartPatternChanged((PointCollection)e.OldValue, (PointCollection)e.NewValue);
        }

        /// <summary>
        /// Replacing the collection rebuilds the geometry; editing points inside the same
        /// collection does not run this callback.
        /// </summary>
        protected virtual void OnStartPatternChanged(PointCollection oldValue, PointCollection newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, newValue, this.EndPattern, this.StartPatternSize, this.EndPatternSize, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public PointCollection StartPattern
        {
            get
            {
                return (PointCollection)GetValue(StartPatternProperty);
            }
            set
            {
                SetValue(StartPatternProperty, value);
            }
        }

        private static void EndPatternChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnEndPatternChanged((PointCollection)e.OldValue, (PointCollection)e.NewValue);
        }

        protected virtual void OnEndPatternChanged(PointCollection oldValue, PointCollection newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, this.StartPattern, newValue, this.StartPatternSize, this.EndPatternSize, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public PointCollection EndPattern
        {
            get
            {
                return (PointCollection)GetValue(EndPatternProperty);
            }
            set
            {
                SetValue(EndPatternProperty, value);
            }
        }

        private static void StartPatternSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnStartPatternSizeChanged((Size)e.OldValue, (Size)e.NewValue);
        }

        /// <summary>
        /// Sizes feed straight into ScaleX and ScaleY, so a zero dimension flattens the marker onto
        /// a line or point.
        /// </summary>
        protected virtual void OnStartPatternSizeChanged(Size oldValue, Size newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, this.StartPattern, this.EndPattern, newValue, this.EndPatternSize, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public Size StartPatternSize
        {
            get
            {
                return (Size)GetValue(StartPatternSizeProperty);
            }
            set
            {
                SetValue(StartPatternSizeProperty, value);
            }
        }

        private static void EndPatternSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnEndPatternSizeChanged((Size)e.OldValue, (Size)e.NewValue);
        }

        protected virtual void OnEndPatternSizeChanged(Size oldValue, Size newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, this.StartPattern, this.EndPattern, this.StartPatternSize, newValue, this.IsStartPatternClosed, this.IsEndPatternClosed);
        }

        public Size EndPatternSize
        {
            get
            {
                return (Size)GetValue(EndPatternSizeProperty);
            }
            set
            {
                SetValue(EndPatternSizeProperty, value);
            }
        }

        private static void StartPatternClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnIsStartPatternClosedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Only the closed flag of the start marker's figure changes; the line figure stays open.
        /// </summary>
        protected virtual void OnIsStartPatternClosedChanged(bool oldValue, bool newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, this.StartPattern, this.EndPattern, this.StartPatternSize, this.EndPatternSize, newValue, this.IsEndPatternClosed);
        }

        public bool IsStartPatternClosed
        {
            get
            {
                return (bool)GetValue(IsStartPatternClosedProperty);
            }
            set
            {
                SetValue(IsStartPatternClosedProperty, value);
            }
        }

        private static void EndPatternClosedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ArrowGeometry)?.OnIsEndPatternClosedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsEndPatternClosedChanged(bool oldValue, bool newValue)
        {
            UpdateGeometry(this.StartPoint, this.EndPoint, this.StartPattern, this.EndPattern, this.StartPatternSize, this.EndPatternSize, this.IsStartPatternClosed, newValue);
        }

        public bool IsEndPatternClosed
        {
            get
            {
                return (bool)GetValue(IsEndPatternClosedProperty);
            }
            set
            {
                SetValue(IsEndPatternClosedProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Freezable needs this so clones and frozen copies are created as ArrowGeometry.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new ArrowGeometry();
        }

        /// <summary>
        /// Rewrites the inherited geometry from scratch on each call: one unfilled line figure,
        /// then the start marker, then the end marker. All callers pass every argument.
        /// </summary>
        private void UpdateGeometry(Point start, Point end, 
            PointCollection startPattern = null, PointCollection endPattern = null,
            Size startPatternSize = new Size(), Size endPatternSize = new Size(),
            bool isStartPatternClosed = false, bool isEndPatternClosed = false)
        {
            // Equal points give a zero vector, which has no direction to turn a marker toward.
            if (start != end)
            {
                var geometryContext = this.geometry.Open();
                // Disposing the context in finally ends the drawing session even when a figure
                // call throws.
                try
                {
                    // line on which triangles lies
                    geometryContext.BeginFigure(start, false, false);
                    // The line figure is begun unfilled and open, so only its stroke shows.
                    geometryContext.LineTo(end, true, true);

                    // The start marker sits at start and is turned toward end.
                    UpdatePattern(geometryContext,
                                    start,
                                    end,
                                    startPattern,
                                    startPatternSize,
                                    isStartPatternClosed);

                    // Arguments are swapped so the end marker sits at end and is turned back
                    // toward start, i.e. about 180 degrees from the start marker.
                    UpdatePattern(geometryContext,
                                    end,
                                    start,
                                    endPattern,
                                    endPatternSize,
                                    isEndPatternClosed);
                }
                finally
                {
                    (geometryContext as System.IDisposable)?.Dispose();
                }
            }
            else
            {
                // Leaves the geometry empty while both points coincide.
                this.geometry.Clear();
            }
        }

        /// <summary>
        /// Appends one filled figure for a marker, or nothing; it shares the transform fields, so
        /// calls must not overlap.
        /// </summary>
        private void UpdatePattern(StreamGeometryContext geometryContext, 
            Point start, Point end, 
            PointCollection pattern, Size size, bool isClosed)
        {
            // At least two points are needed to begin a figure and draw one segment.
            if (pattern != null && pattern.Count >= 2)
            {
                // Signed angle from the X axis to the line direction; for start (10,10) and end
                // (20,10) it is 0, and for the swapped end call it is 180.
                var angle = Vector.AngleBetween(this.DefaultVector, end - start);

                //pattern transformations
                this.scaleTransform.ScaleX = size.Width;
                this.scaleTransform.ScaleY = size.Height;
                // With start (10,10) and size 5x5 the offset is (7.5,7.5); pattern point (1,0.5)
                // then scales to (5,2.5), stays put at angle 0 and lands at (12.5,10).
                this.startPatternTransform.X = start.X - (size.Width/2);
                this.startPatternTransform.Y = start.Y - (size.Height/2);
                this.patternRotateTransform.Angle = angle;

                // ToList copies the points, so the caller's collection stays in unit coordinates.
                var points = pattern.ToList();
                for (var i = 0; i < points.Count; i++)
                {
                    // Each point runs through scale, rotate and translate in turn.
                    points[i] = this.transformGroup.Transform(points[i]);
                }

                // The first transformed point opens a filled figure, closed only when the closed
                // flag is set.
                geometryContext.BeginFigure(points[0], true, isClosed);
                foreach (var point in points.Skip(1))
                {
                    // Every remaining point adds one stroked segment in pattern order.
                    geometryContext.LineTo(point, true, true);
                }
            }
        }
    }
}
