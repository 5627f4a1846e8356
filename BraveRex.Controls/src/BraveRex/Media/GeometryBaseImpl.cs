/*
 * Supplies DefiningGeometry from a single StreamGeometry created per instance, so every query and
 * transform change targets that same object.
 */
using System.Windows.Media;

namespace BraveRex.Media
{
    public abstract class GeometryBaseImpl : GeometryBase
    {
        protected readonly StreamGeometry geometry = new StreamGeometry();
        protected override Geometry DefiningGeometry
        {
            get
            {
                return this.geometry;
            }
        }
    }
}
