/*
 * Applies a Transform's current matrix to a Vector; WPF vector transforms ignore the matrix
 * offset, so translation has no effect.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Extensions
{
    public static class TransformExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector Transform(this Transform transform, Vector vector) => transform.Value.Transform(vector);

    }
}
