/*
 * Wraps a Point with a moved flag. Every assignment to Point sets the flag, even assigning the
 * same value, and CheckWasMoved reads the flag and clears it. Equality and the hash code depend
 * only on the current point.
 */
using System;
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public class PinPoint : IEquatable<PinPoint>
    {
        private bool _wasMoved;
        private Point _point;
        private Point _lastPoint;

        public Point Point
        {
            get { return _point; }
            set
            {
                // Keeps the value from before this assignment.
                _lastPoint = _point;
                _wasMoved = true;
                _point = value;
            }
        }

        public PinPoint(Point point)
        {
            _point = point;
            _lastPoint = point;
        }

        public bool CheckWasMoved()
        {
            var result = _wasMoved;
            // The flag is cleared here, so each move is reported once.
            _wasMoved = false;
            return result;
        }

        public override int GetHashCode()
        {
            // The hash changes whenever Point is reassigned.
            return Point.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type must match, so a subclass instance never equals a base PinPoint.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as PinPoint);
        }

        public bool Equals(PinPoint other)
        {
            return !ReferenceEquals(other, null) && Point.Equals(other.Point);
        }
    }

}
