using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// A dimension line between two connection points, each on an extension line from a pin point.
    /// The dimension drawer moves the connection points until the lines no longer overlap.
    /// </summary>
    public interface IConnectedDimension
    {
        string Name { get; }

        LineGeometry Geometry { get; }

        ConnectionPoint ConnectionPoint1 { get; set; }

        ConnectionPoint ConnectionPoint2 { get; set; }

        /// <summary>
        /// The extension lines from the pins to the connection points; null where a direct
        /// dimension ends on its pin.
        /// </summary>
        ExtensionLine ExtensionLine1 { get; set; }

        ExtensionLine ExtensionLine2 { get; set; }

        Vector Vector { get; }

        ShiftOffset ShiftAlignment { get; }

        Point LineStartPoint { get; }

        Point LineEndPoint { get; }

        bool RearrangeConnectionPoints(double distance);
    }
}
