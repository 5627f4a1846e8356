/*
 * Wraps a WPF Point that remembers whether it was set since the last check, and compares and
 * hashes by its current coordinates.
 */
using System;
using System.Windows;

namespace BraveRex.Controls.OldPrimitives
{
    public class PinPoint : IEquatable<PinPoint>
    {
        private bool wasMoved;

        private Point point;

        private Point initialPoint;

        public Point Point
        {
            get
            {
                return point;
            }
            set
            {
                // Any assignment, even of an equal point, sets the moved flag.
                initialPoint = point;
                point = value;
                wasMoved = true;
            }
        }

        public PinPoint(Point point)
        {
            this.point = point;
            initialPoint = point;
        }

        /// <summary>
        /// Returns the flag and clears it, so a second call returns false until Point is set again.
        /// </summary>
        public bool CheckWasMoved()
        {
            var result = wasMoved;
            wasMoved = false;
            return result;
        }

        public override int GetHashCode()
        {
            UInt64 number = (UInt64)Point.X.GetHashCode();
            number <<= 32;
            // Casting to UInt32 keeps a negative Y hash in the low half; sign-extending it to 64
            // bits would wipe X's bits in the OR.
            number |= (UInt32)Point.Y.GetHashCode();
            return number.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (GetType() != obj.GetType())
                return false;
            return this.Equals(obj as PinPoint);
        }

        public bool Equals(PinPoint other)
        {
            return !ReferenceEquals(other, null) && this.Point.Equals(other.Point);
        }
    }
}
