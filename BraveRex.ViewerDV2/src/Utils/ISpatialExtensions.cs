/*
 * Turns an ISpatial's X and Y into a WPF Point.
 */
using System.Windows;
using BraveRex.ViewerDV2.Interfaces;

namespace BraveRex.ViewerDV2.Utils
{
    static class ISpatialExtensions
    {
        public static Point GetCoord(this ISpatial spatial)
        {
            return new Point(spatial.X, spatial.Y);
        }
    }
}
