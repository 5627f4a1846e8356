/*
 * Serves as the base for layers whose children are LayerItems, each rendered in turn, and maps
 * values and points through the attached Viewer. With no Viewer, the helpers fall back to fixed
 * results.
 */
namespace BraveRex.ViewerDV2.Base.Host
{
    using System.Windows;
    using BraveRex.ViewerDV2.Base.Item;

    public abstract class Layer : DrawingVisualsHost
    {
        // Public properties
        public ViewerDV2 Viewer { get; set; }

        // Public methods
        public virtual void Render()
        {
            // The foreach casts each child to LayerItem, so any other kind of visual in Children
            // throws InvalidCastException.
            foreach (LayerItem item in Children)
            {
                item.Render();
            }
        }
        public abstract void Reload();
        
        // Internal methods
        internal double GetWidth(double value)
        {
            // Without a Viewer, width and height both map to 0.
            if (Viewer != null) return Viewer.ModelToPresenterLeft_Transform(value);
            return 0;
        }
        internal double GetHeight(double value)
        {
            if (Viewer != null) return Viewer.ModelToPresenterTop_Transform(value);
            return 0;
        }
        internal double GetScale(double value)
        {
            // Falls back to 1.0, a neutral scale, when no Viewer is set.
            if (Viewer != null) return Viewer.ViewportToModelOffsetX_Transform(value);
            return 1.0;
        }
        internal Point GetPoint(Point p)
        {
            return new Point(GetWidth(p.X), GetHeight(p.Y));
        }
        /// <summary>
        /// Unlike GetPoint(Point), which yields (0, 0) without a Viewer, this overload returns the
        /// input coordinates unchanged in that case.
        /// </summary>
        internal Point GetPoint(double x, double y)
        {
            if (Viewer != null) return new Point(GetWidth(x), GetHeight(y));
            return new Point(x, y);
        }
    }
}
