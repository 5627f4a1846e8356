// Stand-in for DynamicDataDisplay's viewport (a chart renderer, not rebuilt): the visible data
// rectangle, its restrictions and the transform between data and screen coordinates.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class Viewport2D
    {
        private readonly FrameworkElement host;
        private Rect visible = new Rect(0, 0, 1, 1);

        internal Viewport2D(FrameworkElement host)
        {
            this.host = host;
            host.SizeChanged += (sender, e) => RaiseChanged();
            Restrictions = new ObservableCollection<ViewportRestrictionBase>();
            Restrictions.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (ViewportRestrictionBase restriction in e.NewItems)
                        restriction.Changed += (s, a) => Visible = visible;
                Visible = visible;
            };
        }

        internal event EventHandler Changed;

        /// <summary>The visible data rectangle, after every restriction has been applied in turn.</summary>
        public Rect Visible
        {
            get { return visible; }
            set
            {
                Rect old = visible;
                foreach (ViewportRestrictionBase restriction in Restrictions)
                    value = restriction.Apply(old, value, this);
                visible = value;
                RaiseChanged();
            }
        }

        /// <summary>The screen rectangle of the plot area.</summary>
        public Rect Output
        {
            get { return new Rect(0, 0, host.ActualWidth, host.ActualHeight); }
        }

        public ObservableCollection<ViewportRestrictionBase> Restrictions { get; private set; }

        public CoordinateTransform Transform
        {
            get { return new CoordinateTransform(visible, Output); }
        }

        private void RaiseChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class DataTransform
    {
    }

    public sealed class IdentityTransform : DataTransform
    {
    }

    /// <summary>Maps data to screen: x grows to the right, y grows upwards.</summary>
    public class CoordinateTransform
    {
        private readonly Rect visible;
        private readonly Rect output;

        internal CoordinateTransform(Rect visible, Rect output)
        {
            this.visible = visible;
            this.output = output;
            DataTransform = new IdentityTransform();
        }

        public DataTransform DataTransform { get; private set; }

        public Point DataToScreen(Point point)
        {
            return new Point(
                output.Left + (point.X - visible.Left) / visible.Width * output.Width,
                output.Bottom - (point.Y - visible.Top) / visible.Height * output.Height);
        }

        public Point ScreenToData(Point point)
        {
            return new Point(
                visible.Left + (point.X - output.Left) / output.Width * visible.Width,
                visible.Top + (output.Bottom - point.Y) / output.Height * visible.Height);
        }
    }

    public static class PointExtensions
    {
        public static Point DataToScreen(this Point point, CoordinateTransform transform)
        {
            return transform.DataToScreen(point);
        }

        public static Point ScreenToData(this Point point, CoordinateTransform transform)
        {
            return transform.ScreenToData(point);
        }
    }

    public static class RectExtensions
    {
        public static Rect FromCenterSize(Point center, double width, double height)
        {
            return new Rect(center.X - width / 2, center.Y - height / 2, width, height);
        }
    }

    /// <summary>What a graph is drawn for: the visible data rectangle and the screen rectangle.</summary>
    public class RenderState
    {
        internal RenderState(Rect visible, Rect output)
        {
            Visible = visible;
            Output = output;
        }

        public Rect Visible { get; private set; }

        public Rect Output { get; private set; }
    }
}
