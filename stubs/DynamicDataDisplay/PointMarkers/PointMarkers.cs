// Stand-in for DynamicDataDisplay's point markers: shapes drawn at a graph's screen points.
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.PointMarkers
{
    public abstract class PointMarker
    {
        public abstract void Render(DrawingContext dc, Point screenPoint);
    }

    public abstract class ShapePointMarker : PointMarker
    {
        protected ShapePointMarker()
        {
            Size = 5;
            Fill = Brushes.Red;
            Pen = new Pen(Brushes.Black, 1);
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
        }

        public double Size { get; set; }

        public Brush Fill { get; set; }

        public Pen Pen { get; set; }

        /// <summary>Which side of the marker touches the point.</summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }
    }

    /// <summary>An upward triangle of side Size centred on the point.</summary>
    public class TrianglePointMarker : ShapePointMarker
    {
        public override void Render(DrawingContext dc, Point screenPoint)
        {
            double half = Size / 2;
            var geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(new Point(screenPoint.X, screenPoint.Y - half), true, true);
                context.LineTo(new Point(screenPoint.X + half, screenPoint.Y + half), true, false);
                context.LineTo(new Point(screenPoint.X - half, screenPoint.Y + half), true, false);
            }
            geometry.Freeze();
            dc.DrawGeometry(Fill, Pen, geometry);
        }
    }
}
