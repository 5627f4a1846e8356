using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
	internal class AngularGeometryComparer : IComparer<DimensionFigure>
	{
		public int Compare(DimensionFigure first, DimensionFigure second)
		{
			if (first == null)
			{
                throw new ArgumentNullException();
			}
			if (second == null)
			{
				throw new ArgumentNullException();
			}
            if (first == second)
			{
				return 0;
			}
			
			// Sorts by the longer end vector's squared length; values within the rounding factor
			// count as equal, e.g. 4.0000001 versus 4 gives 0.
			var angleFactor = Math.Round(GetAngle(first) - GetAngle(second), BraveRex.Constants.RoundFactor);
			// Equal lengths never return 0: a figure missing an end sorts after, otherwise before,
			// so a tie is not symmetric.
			if (angleFactor == 0)
			{
				if (first.GetStart() == null || first.GetEnd() == null)
				{
					return 1;
				}
				return -1;
			}
			// Ceiling maps any positive difference to at least 1, e.g. 0.3 gives 1 and -0.3 gives
			// 0.
			return Convert.ToInt32(Math.Ceiling(angleFactor));
		}
		private static double GetAngle(DimensionFigure figure)
		{
			Vector sv;
			Vector ev;
			var hasStart = figure.GetStart() != null;
			var hasEnd = figure.GetEnd() != null;
			if (hasStart && hasEnd)
			{
				sv = figure.GetStart().Vector;
				ev = figure.GetEnd().Vector;
				return Math.Max(sv.LengthSquared, ev.LengthSquared);
			}
			if (hasStart)
			{
				sv = figure.GetStart().Vector;
				return sv.LengthSquared;
			}
			if (hasEnd)
			{
				ev = figure.GetEnd().Vector;
				return ev.LengthSquared;
			}
			// A figure with neither start nor end has no length to compare and makes the sort
			// throw.
			throw new ArgumentException();
		}
	}
}
