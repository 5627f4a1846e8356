/*
 * Draws one fixed outline, a TGeometry built once in the constructor and returned as the shape's
 * defining geometry.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement
{
    public class TReinforcement : BraveRex.Controls.Primitives.ScalableShapePartProvider
    {
        protected override Geometry DefiningGeometry => (Geometry)geometry;

	private TGeometry geometry;
        
        public TReinforcement()
        {
            // Every instance gets these same arguments, so all reinforcements share one outline.
            geometry = new TGeometry(30, 80, 60, 30);
        }
    }
}
