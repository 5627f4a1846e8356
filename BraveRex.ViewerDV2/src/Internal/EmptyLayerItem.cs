/*
 * A layer item whose Render draws nothing, so it adds no visible output.
 */
using System.Windows;
namespace BraveRex.ViewerDV2.Internal
{
    internal class EmptyLayerItem : BraveRex.ViewerDV2.Base.Item.LayerItem
    {
        public override void Render() { }
    }
}
