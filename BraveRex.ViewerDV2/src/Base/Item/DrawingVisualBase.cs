/*
 * Abstract base for drawing visuals that subclasses draw in Render; a static constructor reads the
 * device scale once for all of them.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Extensions;

namespace BraveRex.ViewerDV2.Base.Item
{
    public abstract class DrawingVisualBase : DrawingVisual
    {
        protected static readonly double DpiFactor = 1.0;
        public abstract void Render();
        static DrawingVisualBase()
        {
            DpiFactor = DpiHelper.GetDeviceScale();
        }
    }
}
