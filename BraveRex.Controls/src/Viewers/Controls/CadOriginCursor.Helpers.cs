/*
 * Builds a cross-shaped geometry of two line segments centred on a location. The constructor puts
 * both lines in one GeometryGroup exposed as Geometry, so anything drawing it follows later edits.
 * SetLength moves the line ends at once, and Animate passes the same targets to the Edit extension
 * with a duration and easing. Both need Location and an X or Y orientation set first; with neither
 * orientation they return and leave the lines as they are. Equality compares Location and the
 * identity of the orientation objects.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Extensions;

namespace BraveRex.Controls.Viewers.Controls
{
    internal class GeometryHelper : IEquatable<GeometryHelper>
    {
        /// <summary>
        /// Shared by SetLength and Animate, which reset its centre and angle on each call.
        /// </summary>
        private readonly RotateTransform _angleTransform;
        private readonly LineGeometry _xGeometry;
        private readonly LineGeometry _yGeometry;
        private readonly Vector _axisLengths;

        private Point _location;
        private AxisOrientation _xOrientation;
        private AxisOrientation _yOrientation;
        private Geometry _geometry;

        internal Point Location
        {
            get => _location;
            set => _location = value;
        }

        internal AxisOrientation XOrientation
        {
            get => _xOrientation;
            set => _xOrientation = value;
        }

        internal AxisOrientation YOrientation
        {
            get => _yOrientation;
            set => _yOrientation = value;
        }

        internal Geometry Geometry
        {
            get => _geometry;
            private set => _geometry = value;
        }

        /// <summary>
        /// The lines keep default endpoints until SetLength or Animate runs.
        /// </summary>
        internal GeometryHelper(Point location, double axisLength = 3.0)
        {
            Location = location;
            Geometry = new GeometryGroup();
            _xGeometry = new LineGeometry();
            _yGeometry = new LineGeometry();
            _angleTransform = new RotateTransform();
            _axisLengths = new Vector(1, 1);

            (Geometry as GeometryGroup).Children.Add(_xGeometry);
            (Geometry as GeometryGroup).Children.Add(_yGeometry);
        }

        internal void SetLength(double length)
        {
            Vector unitOrientation;
            if (!ReferenceEquals(XOrientation, null))
                unitOrientation = XOrientation.Orientation;
            else if (!ReferenceEquals(YOrientation, null))
                unitOrientation = YOrientation.Orientation;
            else
                return;

            // The X line spans length on each side of Location along the orientation; for Location
            // (10,10), orientation (0,1) and length 2 it runs from (10,8) to (10,12).
            _xGeometry.StartPoint = Location - (unitOrientation * length);
            _xGeometry.EndPoint = Location + (unitOrientation * length);

            _angleTransform.CenterX = Location.X;
            _angleTransform.CenterY = Location.Y;
            // The angle is the signed angle in degrees from (1,0) to the orientation, so the
            // vertical Y line turns to stay perpendicular to the X line.
            _angleTransform.Angle = Vector.AngleBetween(new Vector(1, 0), unitOrientation);

            // The Y line starts vertical and is rotated about Location; in the example above the
            // angle is 90 degrees, turning (10,8)-(10,12) into (12,10)-(8,10), perpendicular to
            // the X line.
            _yGeometry.StartPoint = _angleTransform.Transform(new Point(Location.X, Location.Y - length));
            _yGeometry.EndPoint = _angleTransform.Transform(new Point(Location.X, Location.Y + length));
        }

        internal void Animate(double length, Duration duration, IEasingFunction easingFunction)
        {
            Vector unitOrientation;
            // Here the orientation's Vector goes through Normalise, where SetLength reads
            // Orientation directly.
            if (!ReferenceEquals(XOrientation, null))
                unitOrientation = XOrientation.Vector.Normalise();
            else if (!ReferenceEquals(YOrientation, null))
                unitOrientation = YOrientation.Vector.Normalise();
            else
                return;

            _xGeometry.Edit(Location - (unitOrientation * length), Location + (unitOrientation * length),
                duration, easingFunction);

            _angleTransform.CenterX = Location.X;
            _angleTransform.CenterY = Location.Y;
            _angleTransform.Angle = Vector.AngleBetween(new Vector(1, 0), unitOrientation);

            _yGeometry.Edit(_angleTransform.Transform(new Point(Location.X, Location.Y - length)),
                _angleTransform.Transform(new Point(Location.X, Location.Y + length)),
                duration, easingFunction);
        }

        public override bool Equals(object obj)
        {
            // The exact type check means an instance is never equal to one of a derived type.
            if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
                return false;
            return Equals(obj as GeometryHelper);
        }

        public bool Equals(GeometryHelper obj)
        {
            if (ReferenceEquals(obj, null))
                return false;

            return ReferenceEquals(this, obj) || DoEquals(this, obj);
        }

        private static bool DoEquals(GeometryHelper x, GeometryHelper y)
        {
            // Orientations match by reference only, so distinct orientation objects with equal
            // values make two helpers unequal.
            return x.Location == y.Location && ReferenceEquals(x.XOrientation, y.XOrientation) && ReferenceEquals(x.YOrientation, y.YOrientation);
        }

        public static bool Equals(GeometryHelper x, GeometryHelper y)
        {
            // Two null references are equal through ReferenceEquals, and one null with one
            // non-null is unequal.
            return ReferenceEquals(x, y) || (!(x is null) && !(y is null)) && DoEquals(x, y);
        }

        public static bool operator ==(GeometryHelper x, GeometryHelper y)
        {
            return Equals(x, y);
        }

        public static bool operator !=(GeometryHelper x, GeometryHelper y)
        {
            return !Equals(x, y);
        }

        /// <summary>
        /// Location is left out, which still gives equal helpers equal hashes since they share
        /// orientation objects; if X and Y are the same object the XOR cancels to 0.
        /// </summary>
        public override int GetHashCode()
        {
            var num = 0;
            if (!(XOrientation is null))
                num ^= XOrientation.GetHashCode();
            if (!(YOrientation is null))
                num ^= YOrientation.GetHashCode();
            return num;
        }
    }
}
