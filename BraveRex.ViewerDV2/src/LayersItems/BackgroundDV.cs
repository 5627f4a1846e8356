/*
 * Fills a fixed 50000 by 50000 rectangle from the origin with a brush, drawn as a layer
 * background. The brush is frozen when it is assigned.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Utils;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class BackgroundDV : LayerItem
    {
        protected Brush brush;

        public Brush Brush { get => brush; set { brush = value; FreezableExtensions.TryFreeze(brush); } }

        public override void Render()
        {
            using (DrawingContext dc = RenderOpen())
            {
                // The rectangle is in raw units and is not converted through the Layer, so it
                // ignores layer scaling.
                dc.DrawRectangle(Brush, null, new Rect(0, 0, 50000, 50000));
            }
        }
    }
}
