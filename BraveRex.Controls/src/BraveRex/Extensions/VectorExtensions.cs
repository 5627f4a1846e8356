/*
 * Vector helpers for rounding each component and for rescaling a vector to a chosen length, which
 * Normalise uses with length 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BraveRex.Extensions
{
    public static class VectorExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector Round(this Vector vector, int decimals = 0) => new Vector(Math.Round(vector.X, decimals), Math.Round(vector.Y, decimals));


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector Normalise(this Vector vector) => vector.Lenghten(1);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector Lenghten(this Vector vector, double length = 1)
        {
            var factor = vector.Length;
            // A zero-length vector has no direction, so it comes back unchanged instead of
            // dividing by zero; e.g. (3,4) lengthened to 10 is scaled by 10/5 and becomes (6,8).
            return factor != 0 ? vector * (length / factor) : vector;
        }

    }
}
