/*
 * Orders ExtensionLine objects by their DetailPrimitives count, largest first, treating a null
 * line or a null DetailPrimitives as equal to anything.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BraveRex.Controls.OldPrimitives
{
    public class ExtensionLineComparer : IComparer<ExtensionLine>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(ExtensionLine exLine1, ExtensionLine exLine2)
        {
            if (exLine1 == null)
                return 0;
            if (exLine2 == null)
                return 0;
            if (exLine1.DetailPrimitives == null)
                return 0;
            if (exLine2.DetailPrimitives == null)
                return 0;
            // Subtracting the first count from the second gives descending order: counts 5 and 2
            // yield 2 - 5 = -3, so the 5-count line sorts first.
            return exLine2.DetailPrimitives.Count - exLine1.DetailPrimitives.Count;
        }
    }
}
