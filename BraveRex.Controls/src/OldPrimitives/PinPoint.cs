using System;
using System.Windows;

namespace BraveRex.Controls.OldPrimitives
{
    public class PinPoint : IEquatable<PinPoint>
    {
        private bool hasWasMoved;
        private Point pinPoint;
        private Point backupPinPoint;

        public Point Point
        {
            get { return pinPoint; }
            set
            {
                // Keeps the previous location as the back-up point.
                backupPinPoint = pinPoint;

                // Any assignment counts as a move, even one to the same spot.
                hasWasMoved = true;
                pinPoint = value;
            }
        }

        public PinPoint(Point point)
        {
            pinPoint = point;
			
            // Make a clone that will not change, because is a value type.
            backupPinPoint = point;
        }

		/// <summary>
		/// Verifies if the location of the pin was changed since the last invocation of this.
		/// </summary>
		/// <returns>Returns true if the pin location had changed; otherwise, false.</returns>
        public bool CheckWasMoved()
        {
            // Reading clears the flag, so only the first check after a move returns true.
            var res = hasWasMoved;
            hasWasMoved = false;
            return res;
        }

        // Overriden to assure that any child class could rewrite the default behaviour.
        public override int GetHashCode()
        {
            ulong hash = 0;

            // X's hash fills the high 32 bits and Y's the low 32, then the 64-bit value is folded
            // to an int.
            hash |= (uint)Point.X.GetHashCode();
            hash <<= 32;
            hash += (uint)Point.Y.GetHashCode();

            return hash.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, so a subclass instance never equals a base PinPoint.
            if (GetType() != obj.GetType())
                return false;

            return Equals(obj as PinPoint);
        }

        public bool Equals(PinPoint other)
        {
            return other != null && this.Point.Equals(other.Point);
        }
    }
}
