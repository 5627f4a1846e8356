/*
 * Lays out a set of dimension annotations so they do not collide, then exposes their drawing
 * geometries and labels as lookups keyed by name. Initialize does the full build: it merges equal
 * extension lines, rebuilds and sorts the segment list, runs a settle loop and creates fresh
 * geometries. UpdateLayout reuses that state, reruns the settle loop and edits the existing
 * geometries instead, falling back to Initialize while any dimension is uninitialized. Duration
 * and easing set on the drawer are pushed to every dimension and extension line, including
 * dimensions added to the collection later. Initialized is raised at the end of each completed
 * full build.
 */
#pragma warning disable 0028

namespace BraveRex.Controls.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using BraveRex.Extensions;

    public class DimensionDrawer
    {
        /// <summary>
        /// Used only for stroke-containment tests between segment geometries; its thickness is
        /// reset to 1.1 times Padding before each test pass, so a Padding of 10 gives 11.
        /// </summary>
        private readonly Pen LineDimensionPen;
        /// <summary>
        /// Rebuilt by each Initialize call, with dimension pairs first and extension line pairs
        /// after, then turned into Geometries; being a list, it allows repeated names.
        /// </summary>
        private readonly List<KeyValuePair<string, Geometry>> KeyValuePairList;
        /// <summary>
        /// Holds segments taken from all dimensions, including those inside MultiDimension figures,
        /// sorted shortest first; UpdateLayout only re-sorts it, and only Initialize rebuilds it.
        /// </summary>
        private List<IDimensionSegment> DimensionSegments;
        /// <summary>
        /// Set equality decides sharing: segments whose extension lines compare equal end up
        /// referencing the one instance stored here.
        /// </summary>
        private readonly HashSet<ExtensionLine> ExtensionLines;
        /// <summary>
        /// Starts true; while it is false, Initialize returns at once without building anything.
        /// </summary>
        private Boolean NeedToInitializeDimensions;
        private Duration Animationduration;
        private IEasingFunction AnimationEasingFunction;
        private Double DrawingFigurePadding;
        private Double ParentOffset;
        public event EventHandler Initialized;
        protected virtual void OnInitialized()
        {
            EventHandler initializedEvent = this.Initialized;
            if (initializedEvent == null)
            {
                return;
            }
            initializedEvent(this, new EventArgs());
        }
        /// <summary>
        /// Setting true runs Initialize immediately; setting false only makes later Initialize
        /// calls, including the fallback in UpdateLayout, do nothing.
        /// </summary>
        public Boolean isNeedToInitializeDimensions
        { 
            get
            {
                return NeedToInitializeDimensions;
            }
            set
            {
                NeedToInitializeDimensions = value;
                if (NeedToInitializeDimensions)
                {
                    Initialize();
                }
            }
        }
        public Double Padding
        {
            get
            {
                return DrawingFigurePadding;
            }
            set
            {
                DrawingFigurePadding = value;
            }
        }
        public Double ExPadding
        {
            get
            {
                return ParentOffset;
            }
            set
            {
                ParentOffset = value;
            }
        }
        public Double Protuberance { get; set; }
        /// <summary>
        /// The setter walks Dimensions and ExtensionLines, which is why the constructor assigns
        /// Duration only after both collections exist.
        /// </summary>
        public Duration Duration
        {
            get
            {
                return Animationduration;
            }
            set
            {
                Animationduration = value;

                foreach (DimensionBase dimension in Dimensions)
                {
                    dimension.Duration = value;
                }

                foreach (ExtensionLine line in ExtensionLines)
                {
                    line.SetDuration(value);
                }
            }
        }
        /// <summary>
        /// Propagates exactly like Duration: to every current dimension and extension line, with
        /// later additions handled by UpdateLabels.
        /// </summary>
        public IEasingFunction EasingFunction
        { 
            get
            {
                return AnimationEasingFunction;
            }
            set
            {
                AnimationEasingFunction = value; 

                foreach (DimensionBase dimension in Dimensions)
                {
                    dimension.EasingFunction = value; 
                }

                foreach (ExtensionLine line in ExtensionLines)
                {
                    line.SetEasingFunction(value);
                }
            }
        }
        public ObservableDimensionCollection Dimensions { get; private set; }
        public ILookup<String, Geometry> Geometries { get; private set; }
        public ILookup<String, ILabel> Labels { get; private set; }

        public DimensionDrawer(Duration duration = default(Duration), IEasingFunction easingFunction = null)
        {
            this.LineDimensionPen = new Pen()
                {
                    Brush = Brushes.Transparent,
                    StartLineCap = PenLineCap.Flat,
                    EndLineCap = PenLineCap.Flat
                };
            this.KeyValuePairList = new List<KeyValuePair<String, Geometry>>();
            this.DimensionSegments = new List<IDimensionSegment>(0);
            this.ExtensionLines = new HashSet<ExtensionLine>();
            this.NeedToInitializeDimensions = true;
            this.Dimensions = new ObservableDimensionCollection();
            // Only Add actions are handled, so removals and resets push no settings; if an Add
            // carries no NewItems list, the whole collection is refreshed instead.
            this.Dimensions.CollectionChanged += delegate(Object sender, NotifyCollectionChangedEventArgs e)
                {
                    if (e.Action != NotifyCollectionChangedAction.Add)
                    {
                        return;
                    }

                    if (e.NewItems == null)
                    {
                        UpdateLabels(Dimensions);
                        return;
                    }
                    
                    UpdateLabels(e.NewItems.OfType<DimensionBase>());
                };
            this.Duration = duration;
            this.EasingFunction = easingFunction;
        }

        /// <summary>
        /// Copies the drawer's current Duration and EasingFunction onto each dimension; only
        /// dimensions that are also segments pass them on to their extension lines, and only to
        /// lines that are not null.
        /// </summary>
        private void UpdateLabels(IEnumerable<DimensionBase> dimensions)
        {
            foreach (DimensionBase dimension in dimensions)
            {
                dimension.Duration = this.Duration;
                dimension.EasingFunction = this.EasingFunction;

                IDimensionSegment main = dimension as IDimensionSegment;
                if (main == null)
                    continue;

                ExtensionLine firstLine = main.ExtensionLine1;

                if (firstLine != null)
                {
                    firstLine.SetDuration(this.Duration);
                    firstLine.SetEasingFunction(this.EasingFunction);
                }

                ExtensionLine secondLine = main.ExtensionLine2;

                if (secondLine != null)
                {
                    secondLine.SetDuration(this.Duration);
                    secondLine.SetEasingFunction(this.EasingFunction);
                }
            }
        }

        public void Initialize()
        {
            if (!this.isNeedToInitializeDimensions)
            {
                return;
            }

            this.KeyValuePairList.Clear();
            this.ExtensionLines.Clear();

            // Shorter segments are visited first, so they keep their own extension line objects; a
            // later segment whose line equals one already stored adds its connection point to the
            // stored line and is repointed to it.
            foreach (IDimensionSegment segment in this.Dimensions.OfType<IDimensionSegment>().OrderBy(s => s.Vector.LengthSquared))
            {
                segment.InitializeDimensionSegment();

                if (segment.ExtensionLine1 != null && !this.ExtensionLines.Add(segment.ExtensionLine1))
                {
                    // Add returned false, so an equal line is already in the set, and this
                    // retrieves that stored instance.
                    ExtensionLine sharedLine = this.ExtensionLines.SingleOrDefault(l => l.Equals(segment.ExtensionLine1));
                    sharedLine.GetConnectionPoints().Add(segment.ConnectionPoint1);
                    segment.ExtensionLine1 = sharedLine;
                }

                if (segment.ExtensionLine2 != null && !this.ExtensionLines.Add(segment.ExtensionLine2))
                {
                    ExtensionLine sharedLine = this.ExtensionLines.SingleOrDefault(l => l.Equals(segment.ExtensionLine2));
                    sharedLine.GetConnectionPoints().Add(segment.ConnectionPoint2);
                    segment.ExtensionLine2 = sharedLine;
                }
            }

            // Runs only after all merging, so each shared line is reset once with its full set of
            // connection points.
            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.ResetApproach();
            }

            // Sorting shortest first lets GetIntersectionDimensionsSegments test each segment only
            // against the shorter ones before it.
            this.DimensionSegments = GetDimensionSegments(this.Dimensions);
            this.DimensionSegments.Sort(CompareByLength);

            // Each pass updates extension line distances, busiest lines first, then rearranges
            // connection points, resolves overlaps and separates crossing segments. Any step that
            // reports a change forces another pass, and the limit of 32 passes stops a layout that
            // never settles.
            Boolean changed = true;
            int iteration = 0;
            while (changed && iteration < 32)
            {
                changed = false;

                foreach (ExtensionLine line in this.ExtensionLines.OrderByDescending(l => l.GetConnectionPoints().Count))
                {
                    changed |= line.UpdateDistance(this.Padding);
                }

                foreach (DimensionBase dimension in this.Dimensions)
                {
                    changed |= dimension.RearrangeConnectionPoints(this.Padding, this.Protuberance);
                }

                foreach (DimensionBase dimension in this.Dimensions)
                {
                    changed |= dimension.ResolveOverlaps(this.Padding);
                }

                changed |= this.GetIntersectionDimensionsSegments(this.DimensionSegments);
                iteration++;
            }

            // Geometries are created only after the loop, so they reflect the settled positions.
            foreach (DimensionBase dimension in this.Dimensions)
            {
                dimension.InitializeGeometries(this.Protuberance, this.Padding);
            }

            foreach (DimensionBase dimension in this.Dimensions)
            {
                this.KeyValuePairList.AddRange(dimension.Geometries.ToList());
            }

            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.InitializeGeometries(this.Protuberance, this.ExPadding);
            }

            foreach (ExtensionLine line in this.ExtensionLines)
            {
                foreach (KeyValuePair<string, Geometry> item in line.GetGeometries())
                {
                    this.KeyValuePairList.Add(item);
                }
            }

            this.Geometries = StringGeometryListExtensions.GetGeometriesLookup(this.KeyValuePairList);
            // Labels are gathered from every dimension, whether or not it is a segment.
            this.Labels = StringGeometryListExtensions.GetLabelsLookup(this.Dimensions.SelectMany(d => d.Labels).ToList());
            this.OnInitialized();
        }

        /// <summary>
        /// Unlike Initialize, this resets distances rather than approach, keeps the merged lines
        /// and segment list, and also arranges DirectDimension connection points on every pass. It
        /// then edits existing geometries, passing ProhibitAnibation through to EditGeometries.
        /// </summary>
        public void UpdateLayout(Boolean ProhibitAnibation = false)
        {
            // Falls back to the full build; if the initialize flag is false, Initialize returns
            // early and nothing is laid out.
            if (this.Dimensions.Any(d => !d.IsInitialized))
            {
                this.Initialize();
                return;
            }

            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.ResetDistance();
            }

            this.DimensionSegments.Sort(CompareByLength);

            Boolean changed = true;
            int iteration = 0;
            while (changed && iteration < 32)
            {
                changed = false;

                foreach (ExtensionLine line in this.ExtensionLines.OrderByDescending(l => l.GetConnectionPoints().Count))
                {
                    changed |= line.UpdateDistance(this.Padding);
                }

                // The result of ArrangeConnectionPoints is not folded into changed, so this step
                // alone never forces another pass.
                foreach (DirectDimension directDimension in this.Dimensions.OfType<DirectDimension>())
                {
                    directDimension.ArrangeConnectionPoints();
                }

                foreach (DimensionBase dimension in this.Dimensions)
                {
                    changed |= dimension.RearrangeConnectionPoints(this.Padding, this.Protuberance);
                }

                foreach (DimensionBase dimension in this.Dimensions)
                {
                    changed |= dimension.ResolveOverlaps(this.Padding);
                }

                changed |= this.GetIntersectionDimensionsSegments(this.DimensionSegments);
                iteration++;
            }

            foreach (DimensionBase dimension in this.Dimensions)
            {
                dimension.EditGeometries(this.Protuberance, this.Padding, ProhibitAnibation);
            }

            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.UpdateGeometries(this.Protuberance, this.ExPadding);
            }
        }

        /// <summary>
        /// Flattens the dimensions into segments; a MultiDimension contributes the segments of each
        /// of its figures, and any other non-segment dimension contributes nothing. The initial
        /// capacity is only a size hint.
        /// </summary>
        private static List<IDimensionSegment> GetDimensionSegments(ISet<DimensionBase> dimensions)
        {
            List<IDimensionSegment> list = new List<IDimensionSegment>(dimensions.Count);
            foreach (DimensionBase dimension in dimensions)
            {
                if (dimension is IDimensionSegment)
                {
                    list.Add(dimension as IDimensionSegment);
                }
                else if (dimension is MultiDimension)
                {
                    foreach (DimensionFigure figure in (dimension as MultiDimension).Figures)
                    {
                        list.AddRange(figure.Segments);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Tests every pair once: segment i against each shorter segment j before it, which is
        /// n(n-1)/2 tests for n segments. The later segment is the one adjusted, by the full
        /// Padding when it fully contains the other and by half when they only intersect; with
        /// Padding 8 the pen is 8.8 wide and the adjustment is 8 or 4. Returns true if any pair was
        /// adjusted.
        /// </summary>
        private Boolean GetIntersectionDimensionsSegments(List<IDimensionSegment> dimensionSegments)
        {
            this.LineDimensionPen.Thickness = this.Padding * 1.1;
            Boolean flag = false;
            for (int i = 1; i < dimensionSegments.Count; i++)
            {
                IDimensionSegment segment = dimensionSegments[i];
                for (int j = 0; j < i; j++)
                {
                    IntersectionDetail detail = segment.Geometry.StrokeContainsWithDetail(this.LineDimensionPen, dimensionSegments[j].Geometry);
                    switch (detail)
                    {
                        case IntersectionDetail.FullyContains:
                            GeometryGroupHelper.UpdateSegmentGeometry(segment, this.Padding);
                            flag = true;
                            break;

                        case IntersectionDetail.Intersects:
                            GeometryGroupHelper.UpdateSegmentGeometry(segment, this.Padding / 2.0);
                            flag = true;
                            break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Only extension line distances use the scaled padding; dimension geometries are edited
        /// with the unscaled Padding and with the flag set to true, no settle loop runs, and the
        /// results of UpdateDistance are ignored.
        /// </summary>
        public void ScalePadding(Double scale)
        {
            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.UpdateDistance(this.Padding * scale);
            }

            foreach (DimensionBase dimension in this.Dimensions)
            {
                dimension.EditGeometries(this.Protuberance, this.Padding, true);
            }

            foreach (ExtensionLine line in this.ExtensionLines)
            {
                line.UpdateGeometries(this.Protuberance, this.ExPadding);
            }
        }

        /// <summary>
        /// Compares by squared length: segments of lengths 3 and 4 give 9 against 16, so the first
        /// sorts before.
        /// </summary>
        private static Int32 CompareByLength(IDimensionSegment a, IDimensionSegment b)
        {
            // Used as the sort order by both Initialize and UpdateLayout.
            Vector vector = a.Vector;
            return vector.LengthSquared.CompareTo(b.Vector.LengthSquared);
        }
    }
}
