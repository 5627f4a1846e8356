/*
 * Wraps an index onto the list, so Count maps to 0 and -1 maps to the last element, for indexes
 * from -Count upward.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EC2.Math.Extensions {
    internal static class ListExtensions {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetByCircularIndex<T>(this IList<T> list, int index) {
            if (index >= list.Count){
                index %= list.Count;
            }
            if (index < 0){
                index = list.Count + index;
            }
            return list[index];
        }
    }
}
