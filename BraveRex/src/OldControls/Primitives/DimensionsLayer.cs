/*
 * ScalableLayer that always requests zero size during measurement.
 */
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public class DimensionsLayer : ScalableLayer
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size();
        }
    }
}
