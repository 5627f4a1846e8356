/*
 * Twists 3D points about an axis through Center, rotating each point by an angle proportional to
 * its signed distance from Center along the axis, with the angle per unit distance interpolated
 * from MinAngle to MaxAngle by progress. Deform fills one of two private collections in turn, so a
 * returned collection is cleared and refilled two calls later.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace BraveRex.Media.Animation
{
    public class Twister : Freezable, IDeformer
    {
        private Point3DCollection _pointsDst1;
         private Point3DCollection _pointsDst2;
        private bool _cycle;

        private AxisAngleRotation3D _axisAngleRotation3D;
        private RotateTransform3D _rotateTransform3D;

        public static DependencyProperty AxisProperty = DependencyProperty.Register(nameof(Axis), typeof(Vector3D), typeof(Twister), new(new Vector3D(0, 1, 0)));
        public static DependencyProperty CenterProperty = DependencyProperty.Register(nameof(Center), typeof(Point3D), typeof(Twister), new(new Point3D(0, 0, 0)));
        public static DependencyProperty MinAngleProperty = DependencyProperty.Register(nameof(MinAngle), typeof(double), typeof(Twister), new(-90D));
        public static DependencyProperty MaxAngleProperty = DependencyProperty.Register(nameof(MaxAngle), typeof(double), typeof(Twister), new(90D));

                        public Twister()
        {
            _pointsDst1 = new();
            _pointsDst2 = new();
            _axisAngleRotation3D = new();
            _rotateTransform3D = new(_axisAngleRotation3D);
        }

        public Vector3D Axis { get => (Vector3D)GetValue(AxisProperty); set => SetValue(AxisProperty, value); }
        public Point3D Center { get => (Point3D)GetValue(CenterProperty); set => SetValue(CenterProperty, value); }
        public double MinAngle { get => (double)GetValue(MinAngleProperty); set => SetValue(MinAngleProperty, value); }
        public double MaxAngle { get => (double)GetValue(MaxAngleProperty); set => SetValue(MaxAngleProperty, value); }

        protected override Freezable CreateInstanceCore() => new Twister();

        public Point3DCollection Deform(Point3DCollection pointsSrc, double progress)
        {
            var pointsDst = _cycle ? _pointsDst1 : _pointsDst2;
            _cycle = !_cycle;

            pointsDst.Clear();

            _rotateTransform3D.CenterX = Center.X;
            _rotateTransform3D.CenterY = Center.Y;
            _rotateTransform3D.CenterZ = Center.Z;

            _axisAngleRotation3D.Axis = Axis;
            // The normalized copy makes the dot product a true distance along the axis, whatever
            // length Axis has.
            var axis = Axis;
            axis.Normalize();

            // With the defaults -90 and 90, progress 0 gives -90, progress 0.5 gives 0 and
            // progress 1 gives 90 degrees per unit distance.
            var a = MinAngle + progress * (MaxAngle - MinAngle);

            foreach (var point in pointsSrc)
            {
                // With a at 90, a point 2 units along the axis from Center turns 180 degrees,
                // while points in the plane through Center perpendicular to the axis stay put.
                _axisAngleRotation3D.Angle = a * Vector3D.DotProduct(axis, point - Center);
                pointsDst.Add(_rotateTransform3D.Transform(point));
            }
            return pointsDst;
        }
    }
}
