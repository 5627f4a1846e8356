using System;
using System.Windows;
using System.Windows.Media;
using EC2.Utils;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using System.Runtime.CompilerServices;


namespace EC2.Chart.Markers
{
    /// <summary>
    /// Blue arc with arrowhead drawn beside a plotted point; fill, outline and sizes are fixed,
    /// only arrow angle and sweep vary.
    /// </summary>
    public class ArcWithArrowMarker : ShapePointMarker
    {
        #region Properties
        /// <summary>
        /// Gets or sets weight angle of arrow direction
        /// </summary>
        protected Double ArrowAngle { get; set; }
        /// <summary>
        /// Gets or sets sweep direction of the arc
        /// </summary>
        protected SweepDirection SweepDirection { get; set; }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArcWithArrowMarker(Double arrowAngle, SweepDirection sweepDirection)
        {
            SweepDirection = sweepDirection;
            ArrowAngle = arrowAngle;
        }

        /// <summary>
        /// Draws marker at the given screen-based point
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(DrawingContext dc, Point screenPoint)
        {
            // The arrowhead sits 35 pixels right of the point and the arc is centred 35 pixels
            // left, so with radius 35 the arc reaches the point; both offsets must change
            // together.
            dc.DrawGeometry(Brushes.Blue, new Pen(Brushes.Blue, 1d), GeometryFactory.CreateArrow(screenPoint+new Vector(35d,0), ArrowAngle, 14d));
            // Passing null as the brush leaves the arc unfilled, drawing only its two-pixel
            // outline.
            dc.DrawGeometry(null, new Pen { Thickness = 2, Brush = Brushes.Blue }, GeometryFactory.CreateArc(screenPoint - new Vector(35d, 0), 35, 45, SweepDirection));
        }
    }
}
