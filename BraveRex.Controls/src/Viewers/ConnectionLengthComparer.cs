/*
 * Orders dimension connections by the squared length of their longer line, rounded so near-equal
 * lengths tie, then puts connections with both lines ahead of those missing one.
 */
using System;
using System.Collections.Generic;

namespace BraveRex.Controls.Viewers
{
    internal class ConnectionLengthComparer : IComparer<DimensionConnection>
    {
        public int Compare(DimensionConnection x, DimensionConnection y)
        {
            if (x == null || y == null)
            {
                throw new ArgumentNullException();
            }
            if (x == y)
            {
                return 0;
            }
            // Rounding the difference with Constants.RoundFactor makes tiny floating-point gaps
            // count as equal lengths.
            double d = MathExtensions.Round(GetLengthSquared(x) - GetLengthSquared(y), Constants.RoundFactor);
            if (d != 0.0)
            {
                return Math.Sign(d);
            }
            // For connections of equal length, one that lacks either line sorts after one that
            // has both; otherwise they count as equal.
            bool firstMissing = x.GetFirstLine() == null;
            bool secondMissing = x.GetSecondLine() == null;
            bool otherMissing = y.GetFirstLine() == null || y.GetSecondLine() == null;
            // If x has both lines and y lacks its second, false differs from true and otherMissing
            // gives -1, so x sorts first.
            return (firstMissing || secondMissing) == otherMissing ? 0 : (otherMissing ? -1 : 1);
        }

        /// <summary>
        /// Uses the longer line when both exist, else the one present; a connection with neither
        /// throws ArgumentException, which Compare passes on to its caller.
        /// </summary>
        private static double GetLengthSquared(DimensionConnection connection)
        {
            bool hasFirst = connection.GetFirstLine() != null;
            bool hasSecond = connection.GetSecondLine() != null;
            if (hasFirst && hasSecond)
            {
                return Math.Max(connection.GetFirstLine().Vector.LengthSquared, connection.GetSecondLine().Vector.LengthSquared);
            }
            if (hasFirst)
            {
                return connection.GetFirstLine().Vector.LengthSquared;
            }
            if (hasSecond)
            {
                return connection.GetSecondLine().Vector.LengthSquared;
            }
            throw new ArgumentException();
        }
    }
}
