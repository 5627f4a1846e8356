/*
 * Orders dimension figures by the squared length of their longer segment, so figures with longer
 * segments sort after shorter ones.
 */
using System;
using System.Collections.Generic;

namespace BraveRex.Controls.OldPrimitives
{
    internal class DimensionFigureComparer : IComparer<DimensionFigure>
    {
        public int Compare(DimensionFigure figure1, DimensionFigure figure2)
        {
            if (figure1 == null || figure2 == null)
            {
                throw new ArgumentNullException();
            }

            // Convert.ToInt32 rounds the difference of squared lengths, so figures differing by
            // less than 0.5 compare equal, e.g. 10.4 against 10.0 gives 0.
            return Convert.ToInt32(GetLongestLengthSquared(figure1) - GetLongestLengthSquared(figure2));
        }

        private static double GetLongestLengthSquared(DimensionFigure figure)
        {
            var hasStartSegment = figure.GetStartSegment() != null;
            var hasEndSegment = figure.GetEndSegment() != null;

            // When both segments exist, the longer one decides.
            if (hasStartSegment && hasEndSegment)
                return Math.Max(figure.GetStartSegment().Vector.LengthSquared, figure.GetEndSegment().Vector.LengthSquared);
            if (hasStartSegment)
                return figure.GetStartSegment().Vector.LengthSquared;
            if (hasEndSegment)
                return figure.GetEndSegment().Vector.LengthSquared;

            // A figure with neither segment has no length to compare.
            throw new ArgumentException();
        }
    }
}
