// Stand-in for DynamicDataDisplay's graphs (a chart renderer, not rebuilt): ViewportElement2D draws in
// data coordinates of its plotter's viewport; LineGraph draws a polyline and MarkerPointsGraph a marker
// at each point of an IPointDataSource. Only the members EC2 calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Filters;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace Microsoft.Research.DynamicDataDisplay
{
    public abstract class ViewportElement2D : FrameworkElement, IPlotterElement
    {
        protected ViewportElement2D()
        {
            ContentBounds = Rect.Empty;
        }

        public Plotter Plotter { get; private set; }

        public Plotter2D Plotter2D
        {
            get { return Plotter as Plotter2D; }
        }

        public Viewport2D Viewport
        {
            get { return Plotter2D?.Viewport; }
        }

        /// <summary>The data rectangle the element covers; ChartPlotter.FitToView shows their union.</summary>
        public Rect ContentBounds { get; set; }

        /// <summary>Set by elements that place their content themselves in screen coordinates.</summary>
        public bool ManualTranslate { get; set; }

        /// <summary>This stand-in redraws for every viewport change, so it never just shifts the last drawing.</summary>
        public bool IsTranslated
        {
            get { return false; }
        }

        public Vector Offset
        {
            get { return new Vector(); }
        }

        /// <summary>Lets the mouse pass through the element to the plotter.</summary>
        protected void InitializeElement(UIElement element)
        {
            element.IsHitTestVisible = false;
        }

        public CoordinateTransform GetTransform()
        {
            return Viewport.Transform;
        }

        public virtual void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            InvalidateVisual();
        }

        public virtual void OnPlotterDetaching(Plotter plotter)
        {
            Plotter = null;
        }

        protected virtual void UpdateCore()
        {
        }

        protected abstract void OnRenderCore(DrawingContext dc, RenderState state);

        protected override void OnRender(DrawingContext drawingContext)
        {
            Viewport2D viewport = Viewport;
            if (viewport == null || viewport.Output.Width <= 0 || viewport.Output.Height <= 0)
                return;
            UpdateCore();
            OnRenderCore(drawingContext, new RenderState(viewport.Visible, viewport.Output));
        }
    }

    /// <summary>Screen points of a graph after its filters.</summary>
    public class FakePointList : List<Point>
    {
        public FakePointList(IEnumerable<Point> points)
            : base(points)
        {
        }

        public bool HasPoints
        {
            get { return Count > 0; }
        }

        public Point StartPoint
        {
            get { return this[0]; }
        }
    }

    public abstract class PointsGraphBase : ViewportElement2D
    {
        private IPointDataSource dataSource;

        public IPointDataSource DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null)
                    dataSource.DataChanged -= OnDataChanged;
                dataSource = value;
                if (dataSource != null)
                    dataSource.DataChanged += OnDataChanged;
                OnDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The data points, the bounds refreshed from them.</summary>
        protected List<Point> GetDataPoints()
        {
            return dataSource == null ? new List<Point>() : dataSource.GetPoints().ToList();
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            Rect bounds = Rect.Empty;
            foreach (Point point in GetDataPoints())
                bounds.Union(point);
            ContentBounds = bounds;
            InvalidateVisual();
        }
    }

    public class LineGraph : PointsGraphBase
    {
        protected FakePointList filteredPoints;

        public LineGraph()
        {
            LinePen = new Pen(Brushes.Black, 1);
            Filters = new List<IPointsFilter>();
            IsHitTestVisible = false;
        }

        public Pen LinePen { get; set; }

        public Description Description { get; set; }

        public List<IPointsFilter> Filters { get; private set; }

        protected override void UpdateCore()
        {
            CoordinateTransform transform = GetTransform();
            List<Point> points = GetDataPoints().Select(point => point.DataToScreen(transform)).ToList();
            foreach (IPointsFilter filter in Filters)
                points = filter.Filter(points);
            filteredPoints = new FakePointList(points);
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            if (filteredPoints == null || filteredPoints.Count < 2 || LinePen == null)
                return;
            var geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(filteredPoints.StartPoint, false, false);
                context.PolyLineTo(filteredPoints, true, true);
            }
            geometry.Freeze();
            dc.DrawGeometry(null, LinePen, geometry);
        }
    }

    public class MarkerPointsGraph : PointsGraphBase
    {
        public MarkerPointsGraph()
        {
            IsHitTestVisible = false;
        }

        public MarkerPointsGraph(IPointDataSource dataSource)
            : this()
        {
            DataSource = dataSource;
        }

        public PointMarker Marker { get; set; }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            if (Marker == null)
                return;
            CoordinateTransform transform = GetTransform();
            foreach (Point point in GetDataPoints())
                Marker.Render(dc, point.DataToScreen(transform));
        }
    }

    public class LineAndMarker<T>
    {
        public LineGraph LineGraph { get; set; }

        public T MarkerGraph { get; set; }
    }

    public abstract class Description
    {
        public abstract string Brief { get; }
    }

    public class PenDescription : Description
    {
        private readonly string description;

        public PenDescription(string description)
        {
            this.description = description;
        }

        public override string Brief
        {
            get { return description; }
        }
    }

    public static class Plotter2DExtensions
    {
        public static LineGraph AddLineGraph(this Plotter2D plotter, IPointDataSource pointSource, Color color)
        {
            return AddLineGraph(plotter, pointSource, new Pen(new SolidColorBrush(color), 1), null);
        }

        public static LineGraph AddLineGraph(this Plotter2D plotter, IPointDataSource pointSource, Pen linePen, Description description)
        {
            if (pointSource == null) throw new ArgumentNullException("pointSource");

            var graph = new LineGraph { DataSource = pointSource, LinePen = linePen, Description = description };
            plotter.Children.Add(graph);
            return graph;
        }

        /// <summary>A null pen draws no line and a null marker no markers.</summary>
        public static LineAndMarker<MarkerPointsGraph> AddLineGraph(this Plotter2D plotter, IPointDataSource pointSource, Pen linePen, PointMarker marker, Description description)
        {
            if (pointSource == null) throw new ArgumentNullException("pointSource");

            var result = new LineAndMarker<MarkerPointsGraph>();
            if (linePen != null)
                result.LineGraph = AddLineGraph(plotter, pointSource, linePen, description);
            if (marker != null)
            {
                result.MarkerGraph = new MarkerPointsGraph(pointSource) { Marker = marker };
                plotter.Children.Add(result.MarkerGraph);
            }
            return result;
        }
    }
}
