/*
 * Builds a marker made of two line segments crossing at Position: an axis line along the direction
 * of Primary, or of Secondary when Primary is null, and a cross line perpendicular to it. Both
 * segments sit in one GeometryGroup exposed as Geometry, so callers draw it once and later calls
 * reshape it in place. Update moves the segments at once, while Animate hands the new endpoints
 * and a duration to the Edit extension. Equality and hashing look only at Primary and Secondary,
 * so two hovers at different positions compare equal.
 */
using System.Windows;
using System.Windows.Media;

using BraveRex.Extensions;

namespace IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK
{
    internal class Hover : System.IEquatable<Hover>
    {
        /// <summary>
        /// Used only to rotate the cross line's endpoints about Position; it is never added to the
        /// geometry itself.
        /// </summary>
        private readonly RotateTransform _rotation;
        private readonly LineGeometry _axisLine;
        private readonly LineGeometry _crossLine;
        private readonly Vector _baseDirection;

        public Point Position { get; set; }
        internal GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK Primary { get; set; }
        internal GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK Secondary { get; set; }
        internal Geometry Geometry { get; private set; }

        public Hover(Point e, double o = 3)
        {
            _rotation = new RotateTransform();
            _axisLine = new LineGeometry();
            _crossLine = new LineGeometry();
            _baseDirection = new Vector(1.000000, 1.000000);
            var p = new GeometryGroup();
            p.Children.Add(_axisLine);
            p.Children.Add(_crossLine);
            // The group holds the two line geometries, so changing their points later changes what
            // Geometry draws.
            Geometry = p;
            Position = e;
        }
        public void Update(double e)
        {
            Vector o;
            // Primary wins over Secondary; with neither set, the lines keep their old points.
            if (Primary != null)
                o = Primary.Orientation;
            else if (Secondary != null)
                o = Secondary.Orientation;
            else
                return;
            // With Orientation (1, 0), Position (0, 0) and e 10, the axis runs from (-10, 0) to
            // (10, 0) and the cross line from (0, -5) to (0, 5).
            _axisLine.StartPoint = Position - o * e;
            _axisLine.EndPoint = Position + o * e;
            _rotation.CenterX = Position.X;
            _rotation.CenterY = Position.Y;
            _rotation.Angle = Vector.AngleBetween(new Vector(1, 0), o);
            // The cross line starts vertical, e long in total, then turns by the angle from (1, 0)
            // to the direction, so it stays perpendicular to the axis line.
            _crossLine.StartPoint = _rotation.Transform(new Point(Position.X, Position.Y - (e * 0.500000)));
            _crossLine.EndPoint = _rotation.Transform(new Point(Position.X, Position.Y + (e * 0.500000)));
        }
        public void Animate(Duration e, double o)
        {
            Vector p;
            // Unlike Update, this reads Vector through Normalise rather than Orientation.
            if (Primary != null)
                p = Primary.Vector.Normalise();
            else if (Secondary != null)
                p = Secondary.Vector.Normalise();
            else
                return;
            _axisLine.Edit(Position - p * o, Position + p * o, e, null);
            _rotation.CenterX = Position.X;
            _rotation.CenterY = Position.Y;
            _rotation.Angle = Vector.AngleBetween(new Vector(1, 0), p);
            _crossLine.Edit(
                _rotation.Transform(new Point(Position.X, Position.Y - (o * 0.500000))),
                _rotation.Transform(new Point(Position.X, Position.Y + (o * 0.500000))),
                e, null);
        }
        public override bool Equals(object e)
        {
            if (e == null || GetType() != e.GetType()) return false;
            return Equals(e as Hover);
        }
        public bool Equals(Hover e)
        {
            if (e == null)
                return false;
            if (ReferenceEquals(this, e))
                return true;
            return HashesMatch(this, e);
        }
        static bool HashesMatch(Hover e, Hover o) => object.Equals(e.Primary, o.Primary) && object.Equals(e.Secondary, o.Secondary);
        /// <summary>
        /// Null-aware comparison behind == and !=: two nulls are equal, and a null against a
        /// non-null is not.
        /// </summary>
        public static bool AreEqual(Hover e, Hover o)
        {
            if (ReferenceEquals(e, o))
                return true;
            if (ReferenceEquals(e, null))
                return false;
            if (ReferenceEquals(o, null))
                return false;
            return HashesMatch(e, o);
        }
        public static bool operator ==(Hover e, Hover o) => AreEqual(e, o);
        public static bool operator !=(Hover e, Hover o) => !(e == o);
        /// <summary>
        /// XOR of the two hashes, 0 when both are null; swapping Primary and Secondary gives the
        /// same hash though Equals is false, which hashing allows.
        /// </summary>
        public override int GetHashCode()
        {
            var e = 0;
            if (Primary != null)
                e ^= Primary.GetHashCode();
            if (Secondary != null)
                e ^= Secondary.GetHashCode();
            return e;
        }
    }
}
