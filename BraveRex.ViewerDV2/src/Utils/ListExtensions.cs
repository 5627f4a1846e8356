/*
 * Reads a list element with wrap-around indexing, taking the same steps as the array version but
 * reading Count from the list.
 */
using System;
using System.Collections.Generic;

namespace BraveRex.ViewerDV2.Utils
{
    internal static class ListExtensions
    {
        public static T GetByCircularIndex<T>(this IList<T> list, Int32 index)
        {
            if (index >= list.Count)
            {
                // With 4 items, index 9 becomes 1 and index -1 becomes 3.
                index = index % list.Count;
            }
            if (index < 0)
            {
                index = list.Count + index;
            }

            return list[index];
        }
    }
}
