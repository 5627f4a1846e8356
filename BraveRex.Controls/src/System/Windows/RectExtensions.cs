/*
 * Rect helpers for the centre point, a definedness test and an edge-inclusive overlap test that
 * tolerates infinite extents.
 */
using System.Runtime.CompilerServices;

namespace System.Windows
{
    public static class RectExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point GetCenter(this Rect rect) => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);


        /// <summary>
        /// Requires non-negative size, which rules out Rect.Empty; Top or Left may be negative
        /// infinity only when the matching extent is infinite.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDefined(this Rect rect) => rect.Width >= 0 && rect.Height >= 0 && rect.Top < double.PositiveInfinity && rect.Left < double.PositiveInfinity && (rect.Top > double.NegativeInfinity || rect.Height == double.PositiveInfinity) && (rect.Left > double.NegativeInfinity || rect.Width == double.PositiveInfinity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Intersects(this Rect self, Rect rect)
        {
            // An empty rectangle on either side overlaps nothing, as with Rect.IntersectsWith.
            if (self.IsEmpty || rect.IsEmpty)
                return false;

            // An infinite width or height skips its edge test, because X plus Width can be NaN
            // there; edges are inclusive, so (0,0,2,2) and (2,0,1,1) intersect.
            return (self.Width == double.PositiveInfinity || self.Right >= rect.Left)
                && (rect.Width == double.PositiveInfinity || rect.Right >= self.Left)
                && (self.Height == double.PositiveInfinity || self.Bottom >= rect.Top)
                && (rect.Height == double.PositiveInfinity || rect.Bottom >= self.Top);
        }

    }
}
