using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// A dimension line between two connection points, each on an extension line from a pin point.
    /// The dimension drawer moves the connection points until the lines no longer overlap.
    /// (Dimension and DirectDimension, which implement it, also give their extension lines.)
    /// </summary>
    public interface IConnectedDimension
    {
        LineGeometry Geometry { get; }

        ConnectionPoint ConnectionPoint1 { get; set; }

        ConnectionPoint ConnectionPoint2 { get; set; }

        Vector Vector { get; }

        ShiftOffset ShiftAlignment { get; }

        Point LineStartPoint { get; }

        Point LineEndPoint { get; }

        bool RearrangeConnectionPoints(double distance);
    }
}
