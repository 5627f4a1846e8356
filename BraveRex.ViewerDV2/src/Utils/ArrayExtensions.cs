/*
 * Reads an array element with wrap-around indexing, mapping indexes past either end back inside
 * the array.
 */
using System;
using System.Linq;

namespace BraveRex.ViewerDV2.Utils
{
    internal static class ArrayExtensions
    {
        public static T GetByCircularIndex<T>(this T[] array, Int32 index)
        {
            if (index >= array.Count())
            {
                index = index % array.Count();
            }
            if (index < 0)
            {
                // With length 5, index 7 becomes 2 and index -2 becomes 3.
                index = array.Count() + index;
            }

            return array[index];
        }
    }
}
