/*
 * Orders dimension segments by the squared length of the longer of their endpoint vectors, for use
 * in sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BraveRex.Controls.Viewers.Dimensions
{
    internal class DimensionSegmentComparer : IComparer<DimensionSegment>
    {
        public int Compare(DimensionSegment first, DimensionSegment second)
        {
            // Nulls are rejected rather than ordered, so a list holding a null segment cannot be
            // sorted with this comparer.
            if ((first == null) || (second == null))
                throw new ArgumentNullException();

            // Squared lengths avoid a square root; for example 9 and 4 give a positive result, so
            // the first sorts after.
            return GetDiffSquaredLength(first).CompareTo(GetDiffSquaredLength(second));
        }

        private static double GetDiffSquaredLength(DimensionSegment segment)
        {
            var hasStart = segment.GetStartPoint() != null;
            var hasEnd = segment.GetEndPoint() != null;

            // With both ends, the longer vector wins: (3,4) and (1,1) give 25 and 2, so 25.
            if (hasStart && hasEnd)
            {
                var startVector = ((DimensionPoint)segment.GetStartPoint()).Vector;
                var endVector = ((DimensionPoint)segment.GetEndPoint()).Vector;
                return Math.Max(startVector.LengthSquared, endVector.LengthSquared);
            }

            // With one end missing, the other end's length alone is used.
            if (hasStart)
                return ((DimensionPoint)segment.GetStartPoint()).Vector.LengthSquared;

            if (hasEnd)
                return ((DimensionPoint)segment.GetEndPoint()).Vector.LengthSquared;

            throw new ArgumentException("The segment has neither a start point nor an end point.", "segment");
        }
    }
}
