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
			// On equal lengths a figure missing an end sorts after a complete one; two figures
			// of the same kind count as equal.
			if (angleFactor == 0)
			{
				var firstIncomplete = first.GetStart() == null || first.GetEnd() == null;
				var secondIncomplete = second.GetStart() == null || second.GetEnd() == null;
				if (firstIncomplete == secondIncomplete)
				{
					return 0;
				}
				return firstIncomplete ? 1 : -1;
			}
			// The sign of the difference gives the order, e.g. 0.3 gives 1 and -0.3 gives
			// -1.
			return Math.Sign(angleFactor);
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
