/*
 * Base for items drawn inside a Layer. Each item maps model coordinates and sizes through its
 * parent Layer and can keep a list of linked items. When the visual's parent is not a Layer, every
 * conversion falls back to a fixed default.
 */
using System.Collections.Generic;
using System.Windows;
using BraveRex.ViewerDV2.Base.Host;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Utils;

namespace BraveRex.ViewerDV2.Base.Item
{
    public abstract class LayerItem : DrawingVisualBase
    {
        protected List<LayerItem> linkedItems;
        protected bool isVisibleForMouse;

        public List<LayerItem> LinkedItems { get => linkedItems; set => linkedItems = value; }
        public bool IsVisibleForMouse => isVisibleForMouse;

        protected LayerItem()
        {
            linkedItems = new List<LayerItem>();
            isVisibleForMouse = true;
        }

        protected double ConvertX(double x)
        {
            if (Parent is Layer layer)
                return layer.GetWidth(x);

            // With no parent Layer, every coordinate becomes 0, so an unattached item collapses to
            // the origin.
            return 0.0;
        }

        protected double ConvertY(double y)
        {
            if (Parent is Layer layer)
                return layer.GetHeight(y);

            return 0.0;
        }

        protected double ConvertS(double size)
        {
            if (Parent is Layer layer)
                return layer.GetScale(size);

            // Defaults to 1.0 rather than 0, so a size is left unscaled when there is no parent
            // Layer.
            return 1.0;
        }

        protected Point ConvertCoord(Point point)
        {
            return new Point(ConvertX(point.X), ConvertY(point.Y));
        }

        protected Point ConvertCoord(ISpatial spatial)
        {
            return ConvertCoord(spatial.GetCoord());
        }

        /// <summary>
        /// True only when the parent is a LayerInteractive that has IsInteractive set; any other
        /// parent gives false.
        /// </summary>
        protected bool IsInteractive => Parent is LayerInteractive layerInteractive && layerInteractive.IsInteractive;
    }
}
