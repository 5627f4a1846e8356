/*
 * Holds a point that remembers its prior value and flags each assignment until the flag is read;
 * equality and hashing go by the current point alone.
 */
using System;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
    public class PinPoint : IEquatable<PinPoint>
    {
        private Point point;
        private bool moved;
        private Point previousPoint;

        public Point Point
        {
            get
            {
                return this.point;
            }

            // Any assignment counts as a move, even one that sets the same value again.
            set
            {
                this.previousPoint = this.point;
                this.moved = true;
                this.point = value;
            }
        }

        /// <summary>
        /// A pin at the origin, placed later through Point.
        /// </summary>
        public PinPoint()
            : this(new Point())
        {
        }

        public PinPoint(Point point)
        {
            // Both fields start equal and the moved flag starts false, so a new pin reports no
            // move.
            this.point = point;
            this.previousPoint = point;
        }

        /// <summary>
        /// Reads and clears the flag: after one or more sets the first call returns true, and later
        /// calls return false until Point is set again.
        /// </summary>
        public bool CheckWasMoved()
        {
            bool wasMoved = this.moved;
            this.moved = false;
            return wasMoved;
        }

        public override int GetHashCode()
        {
            // X's hash fills the high 32 bits and Y's the low 32, then the 64-bit value folds back
            // to an int.
            ulong hash = (ulong)this.Point.X.GetHashCode();
            hash <<= 32;
            hash |= (uint)this.Point.Y.GetHashCode();
            return hash.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a plain
            // PinPoint.
            return obj != null && (ReferenceEquals(this, obj) || (this.GetType() == obj.GetType() && this.Equals(obj as PinPoint)));
        }

        public bool Equals(PinPoint other)
        {
            return other != null && this.Point.Equals(other.Point);
        }
    }
}
