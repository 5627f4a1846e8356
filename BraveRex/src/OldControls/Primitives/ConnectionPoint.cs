using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// The point where a dimension line meets its extension line. Dimension1 is the dimension that
    /// starts here (its ConnectionPoint1), Dimension2 the one that ends here (its ConnectionPoint2).
    /// Geometry is the tick drawn across the point.
    /// </summary>
    public class ConnectionPoint
    {
        static int created;

        public ConnectionPoint(Point point)
        {
            Point = point;
            Index = Interlocked.Increment(ref created);
        }

        public Point Point { get; set; }

        /// <summary>
        /// Creation order; it orders points that belong to equally long dimensions.
        /// </summary>
        internal int Index { get; private set; }

        public IConnectedDimension Dimension1 { get; set; }

        public IConnectedDimension Dimension2 { get; set; }

        public Geometry Geometry { get; private set; }

        public Point ToPoint()
        {
            return Point;
        }

        public Point GetPosition()
        {
            return Point;
        }

        public void SetPosition(Point point)
        {
            Point = point;
        }

        /// <summary>
        /// Builds the tick: a 45-degree stroke protuberance long, centred on the point.
        /// </summary>
        public void InitializeGeometry(double protuberance)
        {
            Geometry = new LineGeometry(Point + TickHalf(protuberance), Point - TickHalf(protuberance));
        }

        public void EnlargeGeometry(Duration duration, double protuberance)
        {
            ((LineGeometry)Geometry).Edit(Point + TickHalf(protuberance), Point - TickHalf(protuberance), duration);
        }

        static Vector TickHalf(double protuberance)
        {
            return new Vector(-protuberance / 2, protuberance / 2);
        }
    }

    /// <summary>
    /// Orders the connection points along an extension line: those of shorter dimensions nearer the
    /// pin, then in creation order.
    /// </summary>
    internal class ConnectionPointComparer : IComparer<ConnectionPoint>
    {
        public int Compare(ConnectionPoint x, ConnectionPoint y)
        {
            int result = Length(x).CompareTo(Length(y));
            return result != 0 ? result : x.Index.CompareTo(y.Index);
        }

        static double Length(ConnectionPoint point)
        {
            IConnectedDimension dimension = point.Dimension1 ?? point.Dimension2;
            return dimension == null ? 0 : dimension.Vector.LengthSquared;
        }
    }
}
