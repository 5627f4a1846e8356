using System.Windows;

namespace EC2.Viewers.ViewerDV.Ruler.VisualHost
{
    /// <summary>
    /// Data structure to encapsulate a ViewerRuler Tick.
    /// </summary>
    public class SimpleViewerRulerTick
    {
        /// <summary>
        /// Constructs a ViewerRulerTick.
        /// </summary>
        public SimpleViewerRulerTick(double position, double value)
        {
            // Position and Value are stored as given, with no check or conversion, so callers must
            // supply the position in points already scaled to the current zoom.
            this.Position = position;
            this.Value = value;
        }

        /// <summary>
        /// Tick position in points (from visual content bottom-left corner).
        /// </summary>
        public double Position { get; set; }

        /// <summary>
        /// Value relative to the reference coordinates system.
        /// </summary>
        public double Value { get; set; }
    }
}
