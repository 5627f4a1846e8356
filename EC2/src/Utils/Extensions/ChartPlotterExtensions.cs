/*
 * Extension methods that create chart elements (a segment, a static graph, a cursor coordinate
 * graph, a marker points graph or a filled line graph), set them up from the arguments and add
 * them to the plotter's Children collection. Every method except AddSegment returns the new
 * element so the caller can configure it further. Each call creates a fresh element, so calling a
 * method twice puts two elements on the plotter.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Filters;
using EC2.Chart.Graph;

namespace EC2.Utils.Extensions
{
	public static class ChartPlotterExtensions
	{
		public static void AddSegment(this ChartPlotter plotter, Point startPoint, Point endPoint, Brush stroke, double strokeThickness = 2)
		{
			// The segment is fully configured before it is added, so it joins the plotter with its
			// final endpoints and stroke.
			Segment segment = new Segment();
			segment.StartPoint = startPoint;
			segment.EndPoint = endPoint;
			segment.Stroke = stroke;
			segment.StrokeThickness = strokeThickness;
			plotter.Children.Add(segment);
		}

        public static StaticGraph AddStaticGraph(this ChartPlotter plotter, bool hasContentBounds = true)
        {
            var staticGraph = new StaticGraph();
            plotter.Children.Add(staticGraph);
            staticGraph.HasContentBounds = hasContentBounds;

            return staticGraph;
        }

        public static CursorCoordinateGraph AddCursorCoordinateGraph(this ChartPlotter plotter)
        {
            var cursorCoordinateGraph = new CursorCoordinateGraph();
            plotter.Children.Add(cursorCoordinateGraph);

            return cursorCoordinateGraph;
        }

        public static MarkerPointsGraph AddMarkerPointsGraph(this ChartPlotter plotter, ObservableDataSource<Point> source)
        {
            var marker = new MarkerPointsGraph(source);
            plotter.Children.Add(marker);

            return marker;
        }

		public static FilledLineGraph AddLineGraph(this Plotter2D plotter, IPointDataSource pointSource, Pen linePen, Brush fillBrush, Description description)
		{
		    // Only the point source and pen are checked. A null fillBrush is passed through as is,
		    // and a null description leaves the graph's own description untouched.
		    if (pointSource == null) throw new ArgumentNullException("pointSource");
		    if (linePen == null) throw new ArgumentNullException("linePen");

			FilledLineGraph graph = new FilledLineGraph();
			graph.DataSource = pointSource;

			graph.LinePen = linePen;
			graph.FillBrush = fillBrush;

            if (description != null)
		        graph.Description = description;

		    // Both filters are attached to every graph built here, with the inclination filter
		    // first.
		    graph.Filters.Add(new InclinationFilter());
			graph.Filters.Add(new FrequencyFilter());

			// The graph is added only after its data source, pen and filters are set.
			plotter.Children.Add(graph);
            return graph;
		}
	}
}
