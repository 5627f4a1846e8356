using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// The point where a dimension line meets its extension line.
    /// </summary>
    public class ConnectionPoint
    {
        public ConnectionPoint(Point point)
        {
            Point = point;
        }

        public Point Point { get; set; }

        public Point ToPoint()
        {
            return Point;
        }
    }
}
