/*
 * Turns a list of label and pen pairs into a lookup from each label to its pens.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace EC2.Viewers.DiagrammaticView
{
    public static class ShapeDrawerExtensions
    {
        public static ILookup<string, Pen> GetPensLookup(this List<KeyValuePair<string, Pen>> labelList)
        {
            // Repeated labels keep all their pens in list order, and an unknown label gives an
            // empty sequence.
            return labelList.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }
    }
}
