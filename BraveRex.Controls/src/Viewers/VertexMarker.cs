/*
 * Builds a cross-shaped marker at a point: two line segments held in one GeometryGroup, so callers
 * keep a single Geometry and see it change as the lines are moved. Update sets the lines at once
 * and Animate moves them over time; both aim the first line along a segment's direction and place
 * the second by rotating a vertical line about Position. Before either is called, the lines have
 * no endpoints set. Equality compares Position and segment identity.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using BraveRex.Extensions;

namespace BraveRex.Controls.Viewers
{
    internal class VertexMarker : IEquatable<VertexMarker>
    {
        /// <summary>
        /// Only used to compute the second line's endpoints; it is never attached to Geometry.
        /// </summary>
        private readonly RotateTransform _rotation;
        private readonly LineGeometry _alongLine;
        private readonly LineGeometry _acrossLine;
        /// <summary>
        /// Both lines are oriented by their angle from this fixed diagonal.
        /// </summary>
        private readonly Vector _referenceDirection;

        internal Point Position { get; set; }

        internal Segment FirstSegment { get; set; }

        internal Segment SecondSegment { get; set; }

        internal Geometry Geometry { get; private set; }

        internal VertexMarker(Point position, double size = 3.0)
        {
            this._rotation = new RotateTransform();
            this._alongLine = new LineGeometry();
            this._acrossLine = new LineGeometry();
            this._referenceDirection = new Vector(1.0, 1.0);
            GeometryGroup geometryGroup = new GeometryGroup();
            geometryGroup.Children.Add(this._alongLine);
            geometryGroup.Children.Add(this._acrossLine);
            // Both lines are children of this group, so changing their endpoints later changes
            // Geometry without replacing it.
            this.Geometry = geometryGroup;
            this.Position = position;
        }

        /// <summary>
        /// Moves the lines with no animation, using the segment's Orientation as the direction.
        /// </summary>
        internal void Update(double length)
        {
            Vector direction;
            // FirstSegment wins when both are set; with neither set the geometry is left as it
            // was.
            if (this.FirstSegment != null)
            {
                direction = this.FirstSegment.Orientation;
            }
            else if (this.SecondSegment != null)
            {
                direction = this.SecondSegment.Orientation;
            }
            else
            {
                return;
            }

            // The first line is centred on Position and reaches length along the direction each
            // way, so its full span is 2 × length. With Position (10,5), direction (1,0) and
            // length 3 it runs from (7,5) to (13,5).
            this._alongLine.StartPoint = this.Position - direction * length;
            this._alongLine.EndPoint = this.Position + direction * length;
            this._rotation.CenterX = this.Position.X;
            this._rotation.CenterY = this.Position.Y;
            // For direction (1,0) the angle to (1,1) is 45 degrees, and that becomes the turn
            // applied to the vertical line below.
            this._rotation.Angle = Vector.AngleBetween(direction, this._referenceDirection);
            // A vertical line from Y − length to Y + length through Position, turned about
            // Position.
            this._acrossLine.StartPoint = this._rotation.Transform(new Point(this.Position.X, this.Position.Y - length));
            this._acrossLine.EndPoint = this._rotation.Transform(new Point(this.Position.X, this.Position.Y + length));
        }

        /// <summary>
        /// Same placement as Update, but the direction is the segment's Vector normalised, and both
        /// lines are moved with Edit using the given duration and easing.
        /// </summary>
        internal void Animate(double length, Duration duration, IEasingFunction easing)
        {
            Vector direction;
            if (this.FirstSegment != null)
            {
                direction = this.FirstSegment.Vector.Normalise();
            }
            else if (this.SecondSegment != null)
            {
                direction = this.SecondSegment.Vector.Normalise();
            }
            else
            {
                return;
            }

            this._alongLine.Edit(this.Position - direction * length, this.Position + direction * length, duration, easing);
            this._rotation.CenterX = this.Position.X;
            this._rotation.CenterY = this.Position.Y;
            this._rotation.Angle = Vector.AngleBetween(direction, this._referenceDirection);
            Point start = this._rotation.Transform(new Point(this.Position.X, this.Position.Y - length));
            Point end = this._rotation.Transform(new Point(this.Position.X, this.Position.Y + length));
            this._acrossLine.Edit(start, end, duration, easing);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            // Reached only for an object of exactly this type, so the cast cannot give null.
            return this.Equals(obj as VertexMarker);
        }

        public bool Equals(VertexMarker other)
        {
            if (other == null)
            {
                return false;
            }
            return object.ReferenceEquals(this, other) || VertexMarker.EqualsCore(this, other);
        }

        private static bool EqualsCore(VertexMarker left, VertexMarker right)
        {
            // Position is compared by value; the segments are cast to object so they are compared
            // by reference.
            return left.Position == right.Position
                && (object)left.FirstSegment == (object)right.FirstSegment
                && (object)left.SecondSegment == (object)right.SecondSegment;
        }

        /// <summary>
        /// Handles two nulls (true) and one null (false) before comparing fields.
        /// </summary>
        public static bool AreEqual(VertexMarker left, VertexMarker right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            if (object.ReferenceEquals(left, null))
            {
                return false;
            }
            if (object.ReferenceEquals(right, null))
            {
                return false;
            }
            return VertexMarker.EqualsCore(left, right);
        }

        public static bool operator ==(VertexMarker left, VertexMarker right)
        {
            return VertexMarker.AreEqual(left, right);
        }

        public static bool operator !=(VertexMarker left, VertexMarker right)
        {
            return !VertexMarker.AreEqual(left, right);
        }

        /// <summary>
        /// Only the segments are combined, so markers at different positions that share the same
        /// segments get the same hash. A marker whose two segments are the same object hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            if (this.FirstSegment != null)
            {
                hash ^= this.FirstSegment.GetHashCode();
            }
            if (this.SecondSegment != null)
            {
                hash ^= this.SecondSegment.GetHashCode();
            }
            return hash;
        }
    }
}
