/*
 * Draws each chart point as a blue, outlined arrow geometry placed from a position 7 pixels left
 * of that point.
 */
using System.Windows;
using System.Windows.Media;
using EC2.Utils;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace EC2.Chart.Markers
{
    public class RightArrowMarker : ShapePointMarker
    {
        public override void Render(DrawingContext dc, Point screenPoint)
        {
            dc.DrawGeometry(Brushes.Blue, new Pen(Brushes.Blue, 1.0), GeometryFactory.CreateArrow(screenPoint + new Vector(-7.0, 0.0), 0.0, 14.0));
        }
    }
}
