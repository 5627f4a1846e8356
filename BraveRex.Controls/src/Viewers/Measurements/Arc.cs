/*
 * Builds a marker for a measurement: two crossing line segments centred on Center, shared as one
 * geometry group. Update, or its animated overload, reads the direction from VectorStart, or from
 * VectorEnd when VectorStart is null, and repositions both segments. Set Center and the vectors
 * before calling Update. Equality compares XOR-combined hashes of the two vectors.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.Controls.Viewers.Measurements
{
    internal class Arc : IEquatable<Arc>
    {
        private readonly RotateTransform _transformStart;
        private readonly LineGeometry _lineStart;
        private readonly LineGeometry _lineEnd;
        /// <summary>
        /// Fixed reference direction (1,1). The second segment's rotation is measured against it.
        /// </summary>
        private readonly Vector _vector;

        public Point Center { get; set; }
        internal GeometryAnimationVector VectorStart { get; set; }
        internal GeometryAnimationVector VectorEnd { get; set; }
        /// <summary>
        /// Holds both line segments. Edits to the lines show up through this one Geometry.
        /// </summary>
        internal Geometry Geometry { get; private set; }

        public Arc(Point center, double size = 3d)
        {
            var group = new GeometryGroup();

            Center = center;

            _transformStart = new RotateTransform();
            _lineStart = new LineGeometry();
            _lineEnd = new LineGeometry();
            _vector = new Vector(1, 1);

            group.Children.Add(_lineStart);
            group.Children.Add(_lineEnd);

            Geometry = group;
        }

        /// <summary>
        /// Does nothing when both vectors are null. The lines keep their previous endpoints.
        /// </summary>
        public void Update(double size)
        {
            Vector vector;

            if (VectorStart != null)
                vector = VectorStart.Orientation;
            else if (VectorEnd != null)
                vector = VectorEnd.Orientation;
            else
                return;

            // Spans Center ± vector*size. With a unit vector, the segment is 2*size long.
            _lineStart.StartPoint = Center - (vector * size);
            _lineStart.EndPoint = Center + (vector * size);

            _transformStart.CenterX = Center.X;
            _transformStart.CenterY = Center.Y;
            // AngleBetween gives signed degrees. For vector (1,1)/√2 the angle is 0, so the second
            // segment stays vertical from Center.Y - size/2 to Center.Y + size/2.
            _transformStart.Angle = Vector.AngleBetween(vector, _vector);

            // Builds a vertical segment of length size through Center, then rotates it about
            // Center by the angle above.
            _lineEnd.StartPoint = _transformStart.Transform(new Point(Center.X, Center.Y - (size / 2d)));
            _lineEnd.EndPoint = _transformStart.Transform(new Point(Center.X, Center.Y + (size / 2d)));
        }

        /// <summary>
        /// Same layout as Update(double), but it normalises the raw Vector and hands the new
        /// endpoints and duration to Edit.
        /// </summary>
        public void Update(Duration duration, double size)
        {
            Vector vector;

            if (VectorStart != null)
                vector = VectorStart.Vector.Normalise();
            else if (VectorEnd != null)
                vector = VectorEnd.Vector.Normalise();
            else
                return;

            _lineStart.Edit(Center - (vector * size), Center + (vector * size), duration, null);

            _transformStart.CenterX = Center.X;
            _transformStart.CenterY = Center.Y;
            _transformStart.Angle = Vector.AngleBetween(vector, _vector);

            _lineEnd.Edit(_transformStart.Transform(new Point(Center.X, Center.Y - (size / 2d))), _transformStart.Transform(new Point(Center.X, Center.Y + (size / 2d))), duration, null);
        }

        public override bool Equals(object obj)
        {
            if (this == null)
                throw new NullReferenceException();

            if (obj == null || GetType() != obj.GetType())
                return false;

            return Equals(obj as Arc);
        }

        public bool Equals(Arc other)
        {
            if (this == null)
                throw new NullReferenceException();

            if (other == null)
                return false;

            // Arcs with equal hashes count as equal. Because XOR ignores order, swapping
            // VectorStart and VectorEnd gives an equal arc.
            return ReferenceEquals(this, other)
                || HasSameHash(this, other);
        }

        private static bool HasSameHash(Arc arc01, Arc arc02)
        {
            return arc01.GetHashCode() == arc02.GetHashCode();
        }

        public static bool operator ==(Arc arc01, Arc arc02)
        {
            if (ReferenceEquals(arc01, arc02))
                return true;

            // The casts to object keep these null checks from calling this operator again.
            if (((object)arc01) == null || ((object)arc02) == null)
                return false;

            return HasSameHash(arc01, arc02);
        }

        public static bool operator !=(Arc arc01, Arc arc02)
        {
            return !(arc01 == arc02);
        }

        /// <summary>
        /// With no vectors set, the hash is 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;

            if (VectorStart != null)
                hash ^= VectorStart.GetHashCode();

            if (VectorEnd != null)
                hash ^= VectorEnd.GetHashCode();

            return hash;
        }
    }
}
