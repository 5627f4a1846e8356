/*
 * Holds one DimensionSegmentCollection reference behind a get/set property; the figure neither
 * creates nor copies it, so Segments stays null until it is assigned.
 */
using System.Runtime.CompilerServices;

namespace BraveRex.Controls.OldPrimitives
{
    public class DimensionFigure
    {
        private DimensionSegmentCollection segments;

        public DimensionSegmentCollection Segments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.segments;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.segments = value;
            }
        }
    }
}
