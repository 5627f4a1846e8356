/*
 * Adds a settable hover flag to layer items; BarDV reads it when choosing its pen.
 */
using BraveRex.ViewerDV2.Interfaces;

namespace BraveRex.ViewerDV2.Base.Item
{
    public abstract class LayerItemHoverable : LayerItem, IHoverable
    {
        protected bool isHovered;

        protected LayerItemHoverable()
        {
        }

        public bool IsHovered { get => isHovered; set => isHovered = value; }
    }
}
