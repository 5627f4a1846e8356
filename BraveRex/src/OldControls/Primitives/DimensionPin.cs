/*
 * Builds a pin marker as one composite geometry: a circle of radius 1 centred on the given point,
 * crossed by a horizontal and a vertical line. The cross can be turned about that same point, and
 * the result is exposed through Geometry.
 */
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    public class DimensionPin
    {
        public Geometry Geometry { get; private set; }

        public DimensionPin(Point point, double protuberance, double rotateAngle = 0)
        {
            GeometryGroup group = new GeometryGroup();
            EllipseGeometry circle = new EllipseGeometry();
            circle.Center = point;
            circle.RadiusX = 1;
            circle.RadiusY = 1;

            LineGeometry horizontalLine = new LineGeometry();
            // Each arm spans protuberance in total, half on each side; for example, point (10,10)
            // with protuberance 6 gives (7,10) to (13,10) here and (10,7) to (10,13) below.
            horizontalLine.StartPoint = new Point(point.X - protuberance / 2, point.Y);
            horizontalLine.EndPoint = new Point(point.X + protuberance / 2, point.Y);

            LineGeometry verticalLine = new LineGeometry();
            verticalLine.StartPoint = new Point(point.X, point.Y - protuberance / 2);
            verticalLine.EndPoint = new Point(point.X, point.Y + protuberance / 2);

            // Only the two lines get a RotateTransform about the pin's point, because turning the
            // circle about its own centre would leave it unchanged.
            if (rotateAngle != 0)
            {
                horizontalLine.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
                verticalLine.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
            }

            group.Children.Add(circle);
            group.Children.Add(horizontalLine);
            group.Children.Add(verticalLine);
            Geometry = group;
        }
    }
}
