/*
 * Orders label collisions by the squared length of their vectors. When both the primary and the
 * secondary vector are present, the longer of the two counts; otherwise whichever one is present
 * counts. The difference of the two squared lengths is converted to an int for the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BraveRex.OldControls.Internal
{
    class DimensionLabelCollisionComparer : IComparer<LabelCollision>
    {
        public int Compare(LabelCollision x, LabelCollision y)
        {
            // Convert.ToInt32 rounds to the nearest integer, so squared lengths of 10.4 and 10.0
            // give 0 and compare as equal. It throws OverflowException when the difference is
            // outside the int range.
            return Convert.ToInt32(GetLengthSquared(x) - GetLengthSquared(y));
        }

        private static double GetLengthSquared(LabelCollision item)
        {
            Vector v;
            if (item.GetSecondaryVector() != null && item.GetPrimaryVector() != null)
            {
                v = ((VectorData)item.GetPrimaryVector()).Vector;
                double v2 = v.LengthSquared;
                v = ((VectorData)item.GetSecondaryVector()).Vector;
                return Math.Max(v2, v.LengthSquared);
            }
            else if (item.GetPrimaryVector() != null)
            {
                v = ((VectorData)item.GetPrimaryVector()).Vector;
                return v.LengthSquared;
            }
            else if (item.GetSecondaryVector() != null)
            {
                v = ((VectorData)item.GetSecondaryVector()).Vector;
                return v.LengthSquared;
            }
            else
            {
                // Reached only when a collision has neither a primary nor a secondary vector.
                throw new ArgumentNullException("INVC PArGMT");
            }
        }
    }
}
