namespace BraveRex.Controls.Primitives
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using BraveRex.Extensions;

    /// <summary>
    /// A dimension that the <see cref="DimensionDrawer"/> lays out: it names its geometries and
    /// labels, builds them once, edits them on later layouts and moves its connection points until
    /// they match its vector.
    /// </summary>
    public abstract class DimensionBase
    {
        /// <summary>Gets the unit vector the dimension is measured along.</summary>
        public Vector Orientation { get; protected set; }

        /// <summary>Gets whether the geometries have been built.</summary>
        public bool IsInitialized { get; protected set; }

        /// <summary>Gets or sets whether the two pin points swap ends.</summary>
        public bool IsMirrored { get; set; }

        public Duration Duration { get; set; }

        public IEasingFunction EasingFunction { get; set; }

        protected internal abstract IEnumerable<KeyValuePair<string, Geometry>> Geometries { get; }

        protected internal abstract IEnumerable<KeyValuePair<string, ILabel>> Labels { get; }

        protected internal abstract void InitializeGeometries(double protuberance, double padding);

        protected internal abstract void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false);

        internal abstract bool RearrangeConnectionPoints(double distance, double protuberance);

        /// <summary>
        /// Moves the dimension away from a geometry it overlaps; true when it moved and another
        /// layout pass is needed.
        /// </summary>
        internal virtual bool ResolveOverlaps(double distance)
        {
            return false;
        }

        /// <summary>
        /// Returns the vector between two pin points, projected onto the orientation when one is
        /// given. For example, (3,4) with orientation (1,0) gives (3,0).
        /// </summary>
        protected internal static Vector GetVector(PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            var vector = pinPoint2.Point - pinPoint1.Point;
            if (!orientation.HasValue)
                return vector;

            var unit = orientation.Value.Normalise();
            return (unit * (vector * unit)).Round(Constants.RoundFactor);
        }

        /// <summary>
        /// Returns the normalised vector turned by -90 degrees, the direction extension lines
        /// leave the pin points in: (3,0) gives (0,-1).
        /// </summary>
        protected internal static Vector GetExtensionLineVector(Vector vector)
        {
            var rotation = Matrix.Identity;
            rotation.Rotate(-90);
            return rotation.Transform(vector).Normalise().Round(Constants.RoundFactor);
        }
    }

    /// <summary>
    /// A dimension with a line of its own between two connection points.
    /// </summary>
    public abstract class ExtendedDimension : DimensionBase
    {
    }

    /// <summary>
    /// One figure of a multi-dimension: its segments in order.
    /// </summary>
    public class DimensionFigure
    {
        public DimensionFigure()
        {
            Segments = new List<IDimensionSegment>();
        }

        public IList<IDimensionSegment> Segments { get; set; }

        public IDimensionSegment GetStart()
        {
            return Segments.Count > 0 ? Segments[0] : null;
        }

        public IDimensionSegment GetEnd()
        {
            return Segments.Count > 0 ? Segments[Segments.Count - 1] : null;
        }
    }

    internal static class GeometryGroupHelper
    {
        /// <summary>
        /// Moves a segment sideways by distance along its extension line direction, keeping its
        /// length: both connection points and both ends of its line move by the same vector.
        /// </summary>
        internal static void UpdateSegmentGeometry(IDimensionSegment segment, double distance)
        {
            var offset = DimensionBase.GetExtensionLineVector(segment.Vector) * distance;
            segment.ConnectionPoint1.Point += offset;
            segment.ConnectionPoint2.Point += offset;
            var line = segment.Geometry;
            line.StartPoint += offset;
            line.EndPoint += offset;
        }
    }
}
