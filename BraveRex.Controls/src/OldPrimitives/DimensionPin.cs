/*
 * Builds one combined WPF geometry that marks a point: a circle of radius 1 centred on it, crossed
 * by a horizontal and a vertical line, each protuberance long and centred on the point, with both
 * lines optionally rotated about the point.
 */
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.OldPrimitives
{
    public class DimensionPin
    {
        public Geometry Geometry { get; private set; }

        public DimensionPin(Point point, double protuberance, double rotateAngle = 0)
        {
            var geometries = new GeometryGroup();

            var eg = new EllipseGeometry();
            eg.Center = point;
            eg.RadiusX = 1;
            eg.RadiusY = 1;

            var lg = new LineGeometry();
            // Each line is centred on the point, so point (10,5) with protuberance 4 gives
            // endpoints (8,5) and (12,5).
            lg.StartPoint = new Point(point.X - protuberance / 2, point.Y);
            lg.EndPoint = new Point(point.X + protuberance / 2, point.Y);

            var rlg = new LineGeometry();
            rlg.StartPoint = new Point(point.X, point.Y - protuberance / 2);
            rlg.EndPoint = new Point(point.X, point.Y + protuberance / 2);

            // for specified rotate angle
            if (rotateAngle != 0)
            {
                // Only the two lines are rotated, since a circle centred on the pivot looks the
                // same at any angle.
                lg.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
                rlg.Transform = new RotateTransform(rotateAngle, point.X, point.Y);
            }

            geometries.Children.Add(eg);
            geometries.Children.Add(lg);
            geometries.Children.Add(rlg);

            Geometry = geometries;
        }
    }
}
