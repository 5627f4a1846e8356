/*
 * Hosts DrawingVisualBase children in a VisualCollection, reports them to WPF as its visual
 * children, and measures itself as the union of their Boundaries. A DispatcherTimer runs only
 * while the element is loaded, and each tick asks every child to Render. Changing the Zoom
 * dependency property pushes a positive, non-NaN value into the media kit and then into every
 * child.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Threading;

namespace EC2.Viewers.ViewerDV.Base
{
    public abstract class VisualHostBase : FrameworkElement
    {
        protected double zoomMultiplier;
        private readonly DispatcherTimer _timer;
        private MediaKitBase _mediaKit;
        private VisualCollection _children;
        public double ZoomMultiplier
        {
            get { return zoomMultiplier; }
        }
        public static readonly DependencyProperty ZoomProperty =
                    DependencyProperty.Register("Zoom", typeof(double), typeof(VisualHostBase), new PropertyMetadata(67.0, new PropertyChangedCallback(OnZoomChanged)));
        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        static void OnZoomChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            VisualHostBase visualHostBase = target as VisualHostBase;
            if (visualHostBase != null)
            {
                visualHostBase.ZoomDependencyPropertyChanged(args);
            }
        }
        protected virtual void ZoomDependencyPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                return;
            double zoom = Convert.ToDouble(e.NewValue);
            // A zero, negative or NaN zoom is ignored and the previous multiplier stays in effect.
            if (zoom > 0 && !double.IsNaN(zoom))
            {
                zoomMultiplier = zoom;
                if (_mediaKit != null)
                {
                    // The media kit is recalculated before the children receive the new
                    // multiplier.
                    _mediaKit.Recalculate(zoomMultiplier);
                }
                foreach (DrawingVisualBase visual in Children)
                {
                    visual.ZoomMultiplier = zoomMultiplier;
                }
            }
        }

        protected virtual void TimerTick(object sender, EventArgs e)
        {
            foreach (var visual in this._children)
            {
                DrawingVisualBase drawingVisual = (visual as DrawingVisualBase);
                // Passes the millisecond component of the interval, which is 500 for the default
                // interval.
                drawingVisual.Render(this._timer.Interval.Milliseconds);
            }

        }
        public MediaKitBase MediaKit
        {
            get { return _mediaKit; }
            set { _mediaKit = value; }
        }
        public VisualCollection Children
        {
            get { return _children; }
            set { _children = value; }
        }
        public VisualHostBase(MediaKitBase mediaKit, double timerInterval = 500.0)
        {
            _children = new VisualCollection(this);
            this.Loaded += new System.Windows.RoutedEventHandler(OnLoaded);
            this.Unloaded += new System.Windows.RoutedEventHandler(OnUnloaded);
            // Starts at 1.0 rather than the Zoom default of 67.0.
            zoomMultiplier = 1.0;
            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(TimerTick);
            _timer.Interval = TimeSpan.FromMilliseconds(timerInterval);
            MediaKit = mediaKit;
        }
        void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _timer.Stop();
        }
        void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _timer.Start();
        }

        protected override int VisualChildrenCount
        {
            get { return _children.Count; }
        }
        protected override Visual GetVisualChild(int index)
        {
            // WPF enumerates visual children by index through this and VisualChildrenCount, so
            // both read the same collection.
            if (index < 0 || index >= _children.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            else
            {
                return _children[index];
            }
        }
        protected override Size MeasureOverride(Size constraint)
        {
            Rect rect = Rect.Empty;
            // For bounds (10,10,20,20) and (40,0,10,10), the union is (10,0,40,30), so the size is
            // 40x30.
            foreach (DrawingVisualBase visualBase in Children)
            {
                rect.Union(visualBase.Boundaries);
            }
            return rect.Size;
        }
        internal void AddVisualDrawing(DrawingVisualBase visual)
        {
            // Removing first keeps a visual from appearing twice and moves a re-added one to the
            // end, so it is drawn last.
            Children.Remove(visual);
            Children.Add(visual);
        }
    }
}
