/*
 * A drawing visual whose render and measure overrides are all empty, so it draws and measures
 * nothing.
 */
using System.Windows.Media;
using EC2.Viewers.ViewerDV.Base;

namespace EC2.Viewers.ViewerDV.Ruler.DrawingVisual
{
    public class RulerControl : DrawingVisualBase
    {
        public override void Render()
        {
        }

        public override void Render(double time)
        {
        }

        public override void Measure()
        {   
        }
    }
}
