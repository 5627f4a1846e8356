using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.ViewerDV.Base
{
    /// <summary>
    /// Implements a DrawingVisual with a dependency ZoomMultiplier and abstract methods 
    /// Measure and Render.
    /// </summary>
    public abstract class DrawingVisualBase : DrawingVisual
    {
        /// <summary>
        /// Constructs a DrawingVisualBase.
        /// </summary>
        protected DrawingVisualBase()
            : base()
        {
            //does nothing
        }

        /// <summary>
        /// Current Rendering.
        /// </summary>
        public abstract void Render();
        /// <summary>
        /// Current Rendering at last time.
        /// </summary>
        /// <param name="time">The time.</param>
        public abstract void Render(double time);
        /// <summary>
        /// Current Measure.
        /// </summary>
        public abstract void Measure();

        /// <summary>
        /// ZoomMultiplier dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoomMultiplierProperty =
            DependencyProperty.Register("ZoomMultiplier", typeof(double), typeof(DrawingVisualBase),
            new PropertyMetadata(1.0, ZoomMultiplierPropertyChanged));

        /// <summary>
        /// Gets or sets the dependency scale factor.
        /// </summary>
        public double ZoomMultiplier
        {
            // The getter returns 1.0 until a value is set, because 1.0 is the registered default
            // in the property metadata.
            get { return (double)GetValue(ZoomMultiplierProperty); }
            // SetValue fires the change callback only when the new value differs from the current
            // one, so setting the same zoom twice does not trigger a redraw.
            set { SetValue(ZoomMultiplierProperty, value); }
        }

        /// <summary>
        /// Property changed delegate for dependency ZoomMultiplier.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The property changed event args.</param>
        private static void ZoomMultiplierPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callback is shared by every registered owner, so a cast that fails is
            // skipped instead of throwing.
            DrawingVisualBase visual = d as DrawingVisualBase;
            if (visual != null)
            {
                // This forwards to the virtual overload so that subclasses can react to zoom
                // changes without registering their own metadata.
                visual.ZoomMultiplierPropertyChanged(e);
            }
        }

        /// <summary>
        /// Property changed delegate for dependency ZoomMultiplier.
        /// </summary>
        /// <param name="e">The property changed event args.</param>
        protected virtual void ZoomMultiplierPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            //does nothing
        }


        /// <summary>
        /// The visual boundaries.
        /// </summary>
        private Rect mBoundaries;

        /// <summary>
        /// Gets the visual boundaries.
        /// </summary>
        public Rect Boundaries
        {
            // Rect is a struct, so callers receive a copy, and changing that copy does not alter
            // the stored boundaries.
            get { return mBoundaries; }
            set { mBoundaries = value; }
        }
    }
}
