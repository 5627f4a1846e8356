/*
 * Wraps a Point and records whether it has been assigned since the last check, keeping the value
 * it replaced. Equality and hashing follow the current Point.
 */
using System;
using System.Windows;


namespace BraveRex.Controls.Primitives
{
	public class PinPoint : IEquatable<PinPoint>
	{
		public Point Point
		{
			get { return point; }
			set
			{
				// Any assignment sets the flag, even one with the same value, and lastMoved takes
				// the value being replaced.
				WasMoved = true;
				lastMoved = point;
				point = value;
			}
		}
		private bool WasMoved;
		private Point point;
		private Point lastMoved;
		public PinPoint(Point point)
		{
			this.point = point;
			this.lastMoved = point;
		}
		
		/// <summary>
		/// Reads and clears the flag, so a second call with no assignment in between returns false.
		/// </summary>
		public bool CheckWasMoved()
		{
			var Result = WasMoved;
			WasMoved = false;
			return Result;
		}
		
		public override int GetHashCode()
		{
			var point = Point;
			// The X hash fills the high 32 bits and the Y hash the low 32 bits, and then the
			// 64-bit value is hashed.
			ulong hex = (ulong)point.X.GetHashCode();
			hex <<= 32;
			hex |= (uint)Point.Y.GetHashCode();
			return hex.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (GetType() != obj.GetType()) 
			{
				return false;
			}
			return Equals(obj as PinPoint);
		}

		public bool Equals(PinPoint other)
		{
			return other != null && Point.Equals(other.Point);
		}
	}
}
