/*
 * Builds WPF geometries for drawing: a filled triangular arrowhead centred on a point and rotated
 * by an angle, and a single-segment arc figure that starts at a given point.
 */
using System.Windows;
using System.Windows.Media;

namespace EC2.Utils
{
    public class GeometryFactory
    {
        public static System.Windows.Media.Geometry CreateArrow(Point point, double angle, double size)
        {
            // Half the size becomes the offset, so the arrow spans the full size in width and
            // height; for example, size 10 puts the tip at (X+5, Y) and the back corners at (X-5,
            // Y-5) and (X-5, Y+5).
            size /= 2.0;
            Point point2 = Point.Add(point, new Vector(-size, size));
            Point point3 = Point.Add(point, new Vector(-size, -size));
            Point point4 = Point.Add(point, new Vector(size, 0.0));
            StreamGeometry streamGeometry = new StreamGeometry();
            using (StreamGeometryContext streamGeometryContext = streamGeometry.Open())
            {
                // The figure goes back corner, tip, other back corner, and is filled and closed,
                // so the third side is drawn back to the start.
                streamGeometryContext.BeginFigure(point3, true, true);
                streamGeometryContext.LineTo(point4, true, true);
                streamGeometryContext.LineTo(point2, true, true);
            }
            // Unrotated, the tip points along +X, and the rotation in degrees turns it about the
            // given point; for example, 90 makes it point along +Y, which is downward on screen.
            streamGeometry.Transform = new RotateTransform(angle, point.X, point.Y);
            return streamGeometry;
        }

        public static System.Windows.Media.Geometry CreateArc(Point startPoint, double radius, double angle, SweepDirection sweepDirection = SweepDirection.Clockwise)
        {
            // The end point is two radii to the right of the start, so the small arc between them
            // is a half circle; for example, start (0,0) with radius 5 ends at (10,0).
            Point point = new Point(startPoint.X + 2.0 * radius, startPoint.Y);
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = startPoint;
            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Size = new Size(radius, radius);
            arcSegment.SweepDirection = sweepDirection;
            arcSegment.IsLargeArc = false;
            arcSegment.RotationAngle = 0.0;
            arcSegment.Point = point;
            pathFigure.Segments.Add(arcSegment);
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            return pathGeometry;
        }
    }
}
