/*
 * A layer item whose render override is empty, so rendering it draws nothing.
 */
using System.Windows;
using BraveRex.ViewerDV2.Base.Item;

namespace BraveRex.ViewerDV2.Layers
{
    class TetrisCanvas : LayerItem
    {
        public override void Render() { }
    }
}
