/*
 * Supplies a fixed polygonal outline as the geometry for a scalable shape part.
 */
using System.Windows;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;
using BraveRex.Controls.Primitives;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement {
    public class PolygonalReinforcement : ScalableShapePartProvider {

        /// <summary>
        /// Built once per instance, so the getter returns this same object on every call.
        /// </summary>
        private PolygonalGeometry polygonGeometry = new PolygonalGeometry(50, 6);

        protected override Geometry DefiningGeometry {
            get {
                return polygonGeometry;
            }
        }

    }

}
