// Stand-in for DynamicDataDisplay's chart shapes (a chart renderer, not rebuilt): a UI element pinned to
// a data point, a segment between two data points, and horizontal and vertical lines across the plot.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    /// <summary>Content placed at a data point; the content alignments say on which side of it.</summary>
    public class ViewportUIContainer : ContentControl, IPlotterElement
    {
        private Point position;

        public ViewportUIContainer()
        {
            IsHitTestVisible = false;
            SizeChanged += (sender, e) => UpdatePosition();
        }

        public Point Position
        {
            get { return position; }
            set
            {
                position = value;
                UpdatePosition();
            }
        }

        public Plotter Plotter { get; private set; }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            UpdatePosition();
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            Plotter = null;
        }

        internal void UpdatePosition()
        {
            var plotter = Plotter as Plotter2D;
            if (plotter == null || plotter.Viewport.Output.Width <= 0)
                return;
            Point screen = position.DataToScreen(plotter.Viewport.Transform);
            double x = HorizontalContentAlignment == HorizontalAlignment.Left ? screen.X - ActualWidth
                : HorizontalContentAlignment == HorizontalAlignment.Right ? screen.X : screen.X - ActualWidth / 2;
            double y = VerticalContentAlignment == VerticalAlignment.Top ? screen.Y - ActualHeight
                : VerticalContentAlignment == VerticalAlignment.Bottom ? screen.Y : screen.Y - ActualHeight / 2;
            Canvas.SetLeft(this, x);
            Canvas.SetTop(this, y);
        }
    }

    public class Segment : ViewportElement2D
    {
        private Point startPoint;
        private Point endPoint;

        public Segment()
        {
            Stroke = Brushes.Black;
            StrokeThickness = 1;
            IsHitTestVisible = false;
        }

        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; UpdateBounds(); }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; UpdateBounds(); }
        }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }

        private void UpdateBounds()
        {
            ContentBounds = new Rect(startPoint, endPoint);
            InvalidateVisual();
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            CoordinateTransform transform = GetTransform();
            dc.DrawLine(new Pen(Stroke, StrokeThickness), startPoint.DataToScreen(transform), endPoint.DataToScreen(transform));
        }
    }

    /// <summary>A line across the plot at a data value; it adds nothing to the fitted bounds.</summary>
    public abstract class SimpleLine : ViewportElement2D
    {
        protected SimpleLine(double value)
        {
            Value = value;
            Stroke = Brushes.Black;
            StrokeThickness = 1;
            IsHitTestVisible = false;
        }

        public double Value { get; set; }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }
    }

    public class HorizontalLine : SimpleLine
    {
        public HorizontalLine(double value)
            : base(value)
        {
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            double y = new Point(state.Visible.Left, Value).DataToScreen(GetTransform()).Y;
            dc.DrawLine(new Pen(Stroke, StrokeThickness), new Point(state.Output.Left, y), new Point(state.Output.Right, y));
        }
    }

    public class VerticalLine : SimpleLine
    {
        public VerticalLine(double value)
            : base(value)
        {
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            double x = new Point(Value, state.Visible.Top).DataToScreen(GetTransform()).X;
            dc.DrawLine(new Pen(Stroke, StrokeThickness), new Point(x, state.Output.Top), new Point(x, state.Output.Bottom));
        }
    }
}
