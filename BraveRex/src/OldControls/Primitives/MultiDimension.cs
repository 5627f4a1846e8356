/*
 * Acts as one dimension made from the segments of all its figures. Rearranging connection points,
 * building geometries and updating geometries are passed on to each segment. After building or
 * updating, the segments' geometries and labels are gathered into this dimension's own lists.
 * Segments is recomputed from Figures on every access, so Figures must be set before any of these
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BraveRex.OldControls.Primitives
{
    public class MultiDimension : ExtendedDimension
    {
        public Point StartPoint
        {
            get;
            private set;
        }

        public DimensionFigureCollection Figures
        {
            get;
            set;
        }

        protected internal override List<KeyValuePair<string, System.Windows.Media.Geometry>> Geometries
        {
            get;
            protected set;
        }

        protected internal override List<KeyValuePair<string, LabelDescription>> Labels
        {
            get;
            protected set;
        }

        /// <summary>
        /// The segments of all figures, in order.
        /// </summary>
        private IEnumerable<IConnectedDimension> Segments
        {
            get { return Figures.SelectMany(figure => figure.Segments); }
        }

        internal override bool RearrangeConnectionPoints(double distance)
        {
            bool modified = false;
            foreach (var segment in Segments)
                modified |= segment.RearrangeConnectionPoints(distance);
            return modified;
        }

        /// <summary>
        /// Each segment builds its own shapes; the multi-dimension shows them all.
        /// </summary>
        protected internal override void BuildGeometries(double protuberance)
        {
            // Only segments that are DimensionBase build shapes; other connected dimensions are
            // skipped.
            foreach (var segment in Segments.OfType<DimensionBase>())
                segment.BuildGeometries(protuberance);
            // Must run after the segments build, so that it gathers their fresh lists.
            CollectSegmentParts();
        }

        protected internal override void UpdateGeometries(Duration duration, double protuberance)
        {
            foreach (var segment in Segments.OfType<DimensionBase>())
                segment.UpdateGeometries(duration, protuberance);
            CollectSegmentParts();
        }

        private void CollectSegmentParts()
        {
            // The list is taken once, so both collections come from the same set of segments.
            var segments = Segments.OfType<DimensionBase>().ToList();
            // Both lists are replaced, not appended, so repeated builds do not duplicate parts.
            Geometries = segments.SelectMany(segment => segment.Geometries).ToList();
            Labels = segments.SelectMany(segment => segment.Labels).ToList();
        }
    }


}
