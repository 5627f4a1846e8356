/*
 * Draws a point marker as a square outline, with sides of length Size and stroked with Pen. The
 * alignment settings shift the square so that the given screen point lies on an edge or corner
 * instead of at its centre.
 */
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace EC2.Chart.Markers
{
    public class FramePointMarker : ShapePointMarker
    {
        public override void Render(DrawingContext dc, Point screenPoint)
        {
            // Half of Size is both the distance from the centre to each side and the alignment
            // offset; for example, Size 10 gives a square spanning from the centre minus 5 to the
            // centre plus 5.
            var markerSize = 0.5 * Size;
            var point = screenPoint;

            // Left moves the centre right by half the size, so the square's left edge lies on the
            // screen point; Right does the opposite.
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    point.X += markerSize;
                    break;
                case HorizontalAlignment.Center:
                    break;
                case HorizontalAlignment.Right:
                    point.X -= markerSize;
                    break;
            }

            switch (VerticalAlignment)
            {
                // Screen Y grows downward, so Top moves the square down until its top edge meets
                // the point.
                case VerticalAlignment.Top:
                    point.Y += markerSize;
                    break;
                case VerticalAlignment.Center:
                    break;
                case VerticalAlignment.Bottom:
                    point.Y -= markerSize;
                    break;
            }

            var p1 = new Point(point.X - markerSize, point.Y - markerSize);
            var p2 = new Point(point.X + markerSize, point.Y - markerSize);
            var p3 = new Point(point.X + markerSize, point.Y + markerSize);
            var p4 = new Point(point.X - markerSize, point.Y + markerSize);
            dc.DrawLine(Pen, p1, p2);
            dc.DrawLine(Pen, p2, p3);
            dc.DrawLine(Pen, p3, p4);
            dc.DrawLine(Pen, p4, p1);
        }
    }
}
