/*
 * Exposes one fixed HGeometry, built in the constructor, as a scalable shape's defining geometry.
 */
using BraveRex.Controls.Primitives;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement
{
    public class HReinforcement : ScalableShapePartProvider
    {
        HGeometry m_geometry;

        /// <summary>
        /// Every read returns the same instance the constructor assigned.
        /// </summary>
        protected override Geometry DefiningGeometry => m_geometry;

        public HReinforcement()
        {
            m_geometry = new HGeometry(30,80,60,30,40,30);
        }
    }
}
