using System.Windows;
using System.Windows.Media;
using EC2.Utils;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using System.Runtime.CompilerServices;



namespace EC2.Chart.Markers
{
	/// <summary>
	/// Downwarded arrow marker
	/// </summary>
	public class DownArrowMarker : ShapePointMarker
	{
		/// <summary>
		/// Draws marker at the given screen-based point
		/// </summary>
		public override void Render(DrawingContext dc, Point screenPoint)
		{
			// Shifting the tip 7 pixels up, half the 14-pixel size, with angle 90 lays the arrow
			// onto the point.
			dc.DrawGeometry(Brushes.Blue, new Pen(Brushes.Blue, 1d), GeometryFactory.CreateArrow(screenPoint + new Vector(0, -7), 90 ,14d));
		}
        /// <summary>
        /// Has no settings; every instance draws the same arrow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  DownArrowMarker()
        {
        }
    }
}
