namespace BraveRex.Controls.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using BraveRex.Extensions;

    /// <summary>
    /// The point where a dimension line ends. It lies on an extension line, or on its pin point
    /// when the dimension has none, and links the segment that starts here (Geometry1) and the
    /// segment that ends here (Geometry2).
    /// </summary>
    public class ConnectionPoint
    {
        public ConnectionPoint(Point point, double radius)
        {
            Point = point;
            Radius = radius;
            Geometry = Geometry.Empty;
        }

        public Point Point { get; set; }

        /// <summary>Gets the radius of the mark drawn when no extension line holds the point.</summary>
        public double Radius { get; private set; }

        public IDimensionSegment Geometry1 { get; set; }

        public IDimensionSegment Geometry2 { get; set; }

        /// <summary>Gets the mark drawn at the point when no extension line holds it, else nothing.</summary>
        public Geometry Geometry { get; private set; }

        public void InitializeGeometry(double protuberance)
        {
            Geometry = new EllipseGeometry(Point, Radius, Radius);
        }

        public void EditGeometry(double protuberance, Duration duration, IEasingFunction easingFunction)
        {
            ((EllipseGeometry)Geometry).Edit(Radius, Radius, Point, duration, easingFunction);
        }
    }

    /// <summary>
    /// The line from a pin point out to the connection points of the dimensions measured from it.
    /// Two lines with the same pin point and direction are equal, so dimensions sharing a pin
    /// share one line, and its connection points are kept at least one padding apart.
    /// </summary>
    public class ExtensionLine : IEquatable<ExtensionLine>
    {
        private readonly List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();
        private readonly List<KeyValuePair<string, Geometry>> geometries = new List<KeyValuePair<string, Geometry>>();
        private LineGeometry line;
        private Duration duration;
        private IEasingFunction easingFunction;

        public ExtensionLine(PinPoint pinPoint, Vector vector, bool isAligned)
        {
            PinPoint = pinPoint;
            Vector = vector;
            IsAligned = isAligned;
        }

        public PinPoint PinPoint { get; private set; }

        /// <summary>Gets or sets the unit direction the line leaves the pin point in.</summary>
        public Vector Vector { get; set; }

        /// <summary>Gets whether the direction follows the pin points of an aligned dimension.</summary>
        public bool IsAligned { get; private set; }

        public List<ConnectionPoint> ConnectionPoints { get { return connectionPoints; } }

        public List<ConnectionPoint> GetConnectionPoints()
        {
            return connectionPoints;
        }

        public IEnumerable<KeyValuePair<string, Geometry>> GetGeometries()
        {
            return geometries;
        }

        public void SetDuration(Duration value)
        {
            duration = value;
        }

        public void SetEasingFunction(IEasingFunction value)
        {
            easingFunction = value;
        }

        /// <summary>
        /// Puts every connection point back on the pin point, so the layout starts afresh.
        /// </summary>
        public void ResetApproach()
        {
            foreach (var connectionPoint in connectionPoints)
                connectionPoint.Point = PinPoint.Point;
        }

        /// <summary>
        /// Starts a new layout after the pin point may have moved.
        /// </summary>
        public void ResetDistance()
        {
            ResetApproach();
        }

        /// <summary>
        /// Keeps the connection points, in their order along the line, at least distance beyond
        /// the pin point and beyond each other. True when a point had to move.
        /// </summary>
        public bool UpdateDistance(double distance)
        {
            var moved = false;
            var previous = 0d;
            // A point shared again by a later Initialize is placed once.
            foreach (var connectionPoint in connectionPoints.Distinct().OrderBy(GetDistance).ToList())
            {
                var current = Math.Round(GetDistance(connectionPoint), Constants.RoundFactor);
                var required = Math.Round(previous + distance, Constants.RoundFactor);
                if (current < required)
                {
                    connectionPoint.Point = PinPoint.Point + Vector * required;
                    current = required;
                    moved = true;
                }
                previous = current;
            }
            return moved;
        }

        /// <summary>
        /// Called after a connection point moved along the line: the points beyond it keep their
        /// spacing.
        /// </summary>
        public void Extend(double distance)
        {
            UpdateDistance(distance);
        }

        /// <summary>
        /// Builds the line from exPadding beyond the pin point to protuberance beyond its farthest
        /// connection point, named after every dimension that ends on it.
        /// </summary>
        public void InitializeGeometries(double protuberance, double exPadding)
        {
            geometries.Clear();
            line = new LineGeometry(GetStartPoint(exPadding), GetEndPoint(protuberance));
            foreach (var connectionPoint in connectionPoints)
            {
                foreach (var segment in new[] { connectionPoint.Geometry1, connectionPoint.Geometry2 })
                {
                    if (segment != null)
                        geometries.Add(new KeyValuePair<string, Geometry>(segment.Name, line));
                }
            }
        }

        public void UpdateGeometries(double protuberance, double exPadding)
        {
            line.Edit(GetStartPoint(exPadding), GetEndPoint(protuberance), duration, easingFunction);
        }

        private double GetDistance(ConnectionPoint connectionPoint)
        {
            return (connectionPoint.Point - PinPoint.Point) * Vector;
        }

        private Point GetStartPoint(double exPadding)
        {
            return PinPoint.Point + Vector * exPadding;
        }

        private Point GetEndPoint(double protuberance)
        {
            var farthest = connectionPoints.Count == 0 ? 0d : connectionPoints.Max(GetDistance);
            return PinPoint.Point + Vector * (farthest + protuberance);
        }

        public override int GetHashCode()
        {
            return PinPoint.GetHashCode() ^ Vector.Round(Constants.RoundFactor).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ExtensionLine);
        }

        public bool Equals(ExtensionLine other)
        {
            return other != null && PinPoint.Equals(other.PinPoint)
                && Vector.Round(Constants.RoundFactor) == other.Vector.Round(Constants.RoundFactor);
        }
    }
}
