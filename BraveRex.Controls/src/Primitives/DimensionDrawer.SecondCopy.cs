/*
 * Keeps one observable collection of dimensions, copies its animation duration and easing onto
 * each added dimension and its extension lines, and computes their drawn geometry. Initialize
 * merges equal extension lines so that segments share one instance. It then runs a relaxation loop
 * of at most 32 passes: it rearranges lines and connection points, adjusts distances and pushes
 * overlapping segments apart, stopping early once no step reports a change. Finally it builds the
 * geometry and label lookups and raises Initialized. UpdateLayout and ScalePadding reuse the
 * extension line set and sorted segment list that Initialize fills, editing existing geometry
 * instead of rebuilding it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.DirectDimensions;
using BraveRex.Extensions;
using System.Runtime.CompilerServices;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// Provides a common interface for interacting with dimensions stored within a single <seealso cref="ObservableDimensionCollection"/> instance
    /// </summary>
    public class DimensionDrawer
    {
        /// <summary>
        /// Used only as the widened stroke for overlap hit-testing; ResolveOverlaps resets its
        /// thickness on every call.
        /// </summary>
        private readonly Pen _overlapPen;
        /// <summary>
        /// Name and geometry pairs gathered during Initialize; cleared at the start of each run and
        /// then turned into the Geometries lookup.
        /// </summary>
        private readonly List<KeyValuePair<string, Geometry>> _geometryList;
        /// <summary>
        /// Segments from Dimensions, including those inside MultiDimension figures, kept sorted by
        /// squared length; Initialize rebuilds it and UpdateLayout only re-sorts it.
        /// </summary>
        private List<DimensionSegment> _segments;
        /// <summary>
        /// Set semantics rely on ExtensionLine equality, so Initialize keeps one instance per equal
        /// line and points every segment that produced an equal line at that instance.
        /// </summary>
        private readonly HashSet<ExtensionLine> _extensionLines;
        /// <summary>
        /// A handler for the <see cref="Initialized"/> event
        /// </summary>
        public event EventHandler Initialized;
        /// <summary>
        /// Starts true in the constructor; Initialize does nothing while it is false.
        /// </summary>
        private bool _needToInitializeDimensions;
        private System.Windows.Duration _duration;
        private IEasingFunction _easingFunction;
        private double _padding;
        private double _exPadding;
        private double _protuberance;
        private ObservableDimensionCollection _dimensions;
        private ILookup<string, Geometry> _geometries;
        private ILookup<string, ILabel> _labels;

        /// <summary>
        /// Raises the <seealso cref="Initialized"/> event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnInitialized()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null reference.
            var initialized = Initialized;
            if (initialized != null)
                initialized(this, new EventArgs());
        }

        /// <summary>
        /// True is dimensions do not have calculated geometries and require initialization, otherwise - false
        /// </summary>
        public bool isNeedToInitializeDimensions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _needToInitializeDimensions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting true recomputes at once through Initialize; setting false only stores
                // the flag.
                _needToInitializeDimensions = value;
                if (_needToInitializeDimensions)
                    Initialize();
            }
        }

        /// <summary>
        /// Distance from connection point to figure
        /// </summary>
        public double Padding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _padding;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _padding = value;
            }
        }

        /// <summary>
        /// Gets or sets extension line offset (protuberance)
        /// </summary>
        public double ExPadding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exPadding;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exPadding = value;
            }
        }

        /// <summary>
        /// Gets or sets extension line length
        /// </summary>
        public double Protuberance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _protuberance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _protuberance = value;
            }
        }

        /// <summary>
        /// Gets or sets the duration of the animation occurred at <seealso cref="DimensionDrawer"/> instance
        /// </summary>
        public System.Windows.Duration Duration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _duration;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The new value goes to every current dimension and every known extension line
                // before it is stored; dimensions added later receive it through
                // DimensionsUpdated.
                foreach(var d in Dimensions)
                {
                    d.Duration = value;
                }
                foreach (var f in _extensionLines)
                {
                    f.SetDuration(value);
                }

                _duration = value;
            }
        }

        /// <summary>
        /// Mathematical function of the animation occurred at <seealso cref="DimensionDrawer"/> instance
        /// </summary>
        public IEasingFunction EasingFunction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _easingFunction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same propagation as Duration: current dimensions and extension lines first, then
                // the stored value that later additions copy.
                foreach (var d in Dimensions)
                {
                    d.EasingFunction = value;
                }
                foreach (var f in _extensionLines)
                {
                    f.SetEasingFunction(value);
                }

                _easingFunction = value;
            }
        }

        /// <summary>
        /// A <seealso cref="ObservableDimensionCollection"/> collection of dimensions
        /// </summary>
        public ObservableDimensionCollection Dimensions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dimensions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _dimensions = value;
            }
        }

        /// <summary>
        /// Gets a lookup structure containing all the generated geometries
        /// </summary>
        public ILookup<string, Geometry> Geometries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _geometries;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _geometries = value;
            }
        }

        /// <summary>
        /// Gets a lookup structure containing all the generated labels
        /// </summary>
        public ILookup<string, ILabel> Labels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _labels;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _labels = value;
            }
        }

        /// <summary>
        /// Construct instance of <seealso cref="DimensionDrawer"/> using the valies specified by <seealso cref="Duration"/> and <seealso cref="IEasingFunction"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionDrawer(System.Windows.Duration duration = default(System.Windows.Duration), IEasingFunction easingFunction = null)
        {
            var pen = new Pen();
            // Flat caps keep the widened overlap stroke from reaching past each segment's end
            // points.
            pen.Brush = System.Windows.Media.Brushes.Transparent; pen.StartLineCap = pen.EndLineCap = PenLineCap.Flat;
            _overlapPen = pen;
            _geometryList = new List<KeyValuePair<string, Geometry>>();
            _segments = new List<DimensionSegment>(0);
            _extensionLines = new HashSet<ExtensionLine>();
            _needToInitializeDimensions = true;

            // Dimensions must exist before Duration and EasingFunction are assigned, because their
            // setters loop over it.
            Dimensions = new ObservableDimensionCollection();
            // Subscribing here means every dimension added later picks up the drawer's animation
            // settings.
            Dimensions.CollectionChanged += DimensionsUpdated;
            Duration = duration;
            EasingFunction = easingFunction;
        }

        /// <summary>
        /// Handles the <seealso cref="ObservableDimensionCollection.CollectionChanged"/> event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DimensionsUpdated(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled; remove, replace, move and reset changes do not touch
            // animation settings.
            if (e.Action != NotifyCollectionChangedAction.Add)
                return;

            // When an Add carries no item list, the settings are reapplied to the whole
            // collection; OfType drops items that are not DimensionBase.
            if (e.NewItems != null)
                ApplyAnimationSettings(e.NewItems.OfType<DimensionBase>());
            else
                ApplyAnimationSettings(Dimensions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAnimationSettings(IEnumerable<DimensionBase> dimensions)
        {
            foreach (var newDimension in dimensions)
            {
                newDimension.Duration = Duration;
                newDimension.EasingFunction = EasingFunction;

                // Only segments expose extension lines, so other dimension types receive just
                // their own duration and easing.
                var dimension = newDimension as DimensionSegment;
                if (dimension != null)
                {
                    var line = dimension.ExtensionLine1;
                    if (line != null)
                    {
                        line.SetDuration(Duration);
                        line.SetEasingFunction(EasingFunction);
                    }

                    line = dimension.ExtensionLine2;
                    if (line != null)
                    {
                        line.SetDuration(Duration);
                        line.SetEasingFunction(EasingFunction);
                    }
                }
            }
        }

        /// <summary>
        /// Re-calculates geometries for all dimensions in the <seealso cref="Dimensions"/> collection
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Callers such as UpdateLayout rely on this guard; with the flag false the existing
            // geometry and lookups stay as they are.
            if (!isNeedToInitializeDimensions)
                return;

            // Both collections are rebuilt from scratch on each run so that lines and geometry
            // from earlier runs do not accumulate.
            _geometryList.Clear();
            _extensionLines.Clear();

            // Ascending squared length means the shortest segment registers a shared line first,
            // and longer segments producing an equal line are merged into that instance.
            foreach (var segment in Dimensions.OfType<DimensionSegment>().OrderBy(s => s.Vector.LengthSquared))
            {
                segment.InitializeDimensionSegment();

                // HashSet.Add returns false when an equal line is already stored; the stored
                // instance then takes this segment's connection point and replaces the segment's
                // own line.
                if (segment.ExtensionLine1 != null && !_extensionLines.Add(segment.ExtensionLine1))
                {
                    var existing = _extensionLines.SingleOrDefault(l => l.Equals(segment.ExtensionLine1));
                    existing.GetConnectionPoints().Add(segment.ConnectionPoint1);
                    segment.ExtensionLine1 = existing;
                }
                if (segment.ExtensionLine2 != null && !_extensionLines.Add(segment.ExtensionLine2))
                {
                    var existing = _extensionLines.SingleOrDefault(l => l.Equals(segment.ExtensionLine2));
                    existing.GetConnectionPoints().Add(segment.ConnectionPoint2);
                    segment.ExtensionLine2 = existing;
                }
            }

            // Line geometry is initialized only after all merges, so each shared line already
            // holds every connection point attached to it.
            foreach (var line in _extensionLines)
            {
                line.InitializeGeometry();
            }

            _segments = CollectSegments(Dimensions);
            // Convert.ToInt32 rounds the difference, so lengths closer than half a unit compare as
            // equal (10.3 against 10.1 gives 0.2, which rounds to 0). A difference outside the
            // Int32 range throws OverflowException.
            _segments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            var rearranged = true;
            // Each step returns true when it moved something, and the results are combined with a
            // non-short-circuit OR, so every step runs on every pass. Any change triggers another
            // pass, up to 32 in total.
            for (int i = 0; rearranged && i < 32; i++)
            {
                rearranged = false;

                // Lines with the most connection points are rearranged first.
                foreach (var line in _extensionLines.OrderByDescending(l => l.GetConnectionPoints().Count))
                {
                    rearranged |= line.Rearrange(Padding);
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.RearrangeConnectionPoints(Padding, Protuberance);
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.AdjustDistance(Padding);
                }

                rearranged |= ResolveOverlaps(_segments);
            }

            // Geometry is built only after the loop settles. Dimensions use Padding, while
            // extension lines use ExPadding.
            foreach (var dimension in Dimensions)
            {
                dimension.InitializeGeometries(Protuberance, Padding);
            }

            foreach (var dimension in Dimensions)
            {
                _geometryList.AddRange(dimension.Geometries);
            }

            foreach (var line in _extensionLines)
            {
                line.InitializeGeometries(Protuberance, ExPadding);
            }

            foreach (var line in _extensionLines)
            {
                foreach (var kvp in line.GetGeometries())
                {
                    _geometryList.Add(kvp);
                }
            }

            // The lookups are assigned before OnInitialized so that handlers see the new
            // Geometries and Labels.
            Geometries = _geometryList.GetGeometriesLookup();
            Labels = Dimensions.SelectMany(d => d.Labels).ToList().GetLabelsLookup();
            OnInitialized();
        }

        /// <summary>
        /// Updates layout of the existing dimensions.
        /// </summary>
        /// <param name="ProhibitAnibation">Determines whether to use no animations. Set <b>true</b> to disable animation, otherwise - <b>false</b></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLayout(bool ProhibitAnibation = false)
        {
            // An uninitialized dimension, for example one added since the last run, forces the
            // full Initialize path. That path still depends on the initialization flag being true.
            if (Dimensions.Any(d => !d.IsInitialized))
            {
                Initialize();
                return;
            }

            // Existing shared lines only refresh their connection points; no new merging happens
            // here, so lines from newly added segments are picked up only by Initialize.
            foreach (var line in _extensionLines)
            {
                line.UpdateConnectionPoints();
            }

            // Lengths may have changed since the last layout, so the stored list is re-sorted with
            // the same rounding comparator but not recollected.
            _segments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            var rearranged = true;
            for (int i = 0; rearranged && i < 32; i++)
            {
                rearranged = false;

                foreach (var line in _extensionLines.OrderByDescending(l => l.GetConnectionPoints().Count))
                {
                    rearranged |= line.Rearrange(Padding);
                }

                // Direct dimensions re-arrange their connection points on each pass, but this step
                // does not feed the change flag.
                foreach (var direct in Dimensions.OfType<DirectDimension>())
                {
                    direct.ArrangeConnectionPoints();
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.RearrangeConnectionPoints(Padding, Protuberance);
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.AdjustDistance(Padding);
                }

                rearranged |= ResolveOverlaps(_segments);
            }

            // EditGeometries updates the geometry built by Initialize; ProhibitAnibation is passed
            // straight through to suppress animation.
            foreach (var dimension in Dimensions)
            {
                dimension.EditGeometries(Protuberance, Padding, ProhibitAnibation);
            }

            foreach (var line in _extensionLines)
            {
                line.EditGeometries(Protuberance, ExPadding);
            }
        }

        /// <summary>
        /// Plain segments are added as they are, a MultiDimension contributes the segments of each
        /// of its figures, and other dimension types are skipped. The collection's count only sets
        /// the initial capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DimensionSegment> CollectSegments(ISet<DimensionBase> dimensions)
        {
            var result = new List<DimensionSegment>(dimensions.Count);
            foreach (var dimension in dimensions)
            {
                if (dimension is DimensionSegment)
                {
                    result.Add(dimension as DimensionSegment);
                }
                else if (dimension is MultiDimension)
                {
                    foreach (DimensionFigure figure in ((MultiDimension)dimension).Figures)
                    {
                        result.AddRange(figure.Segments);
                    }
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ResolveOverlaps(List<DimensionSegment> dimensionSegments)
        {
            // The hit-test stroke is 1.1 times Padding, so Padding 10 gives a width of 11.
            _overlapPen.Thickness = Padding * 1.1;
            var overlapsDetected = false;

            // Each segment is tested against every earlier one in the list, which is the shorter
            // or equal-length one after sorting, and only the later segment is moved.
            for (int i = 1; i < dimensionSegments.Count; i++)
            {
                var item = dimensionSegments[i];
                for (int j = 0; j < i; j++)
                {
                    var detail = item.Geometry.StrokeContainsWithDetail(_overlapPen, dimensionSegments[j].Geometry);
                    switch (detail)
                    {
                        // Full containment moves the segment by the whole Padding, and a partial
                        // intersection moves it by half (Padding 10 gives 10 or 5).
                        case IntersectionDetail.FullyContains:
                            DimensionSegmentExtensions.Offset(item, Padding);
                            break;
                        case IntersectionDetail.Intersects:
                            DimensionSegmentExtensions.Offset(item, Padding / 2);
                            break;
                        // Any other result leaves the segment in place and does not count as an
                        // overlap, because continue skips setting the flag.
                        default:
                            continue;
                    }
                    overlapsDetected = true;
                }
            }

            return overlapsDetected;
        }

        /// <summary>
        /// Changes the current value of the padding using the specified a scale factor.
        /// </summary>
        /// <param name="scale">The scale of the new value relative to the current value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScalePadding(double scale)
        {
            // Only this Rearrange call sees the scaled value; the stored Padding is unchanged, so
            // Padding 8 and scale 1.5 rearrange with 12 while later layouts still use 8.
            foreach (var line in _extensionLines)
            {
                line.Rearrange(Padding * scale);
            }
            
            foreach (var item in Dimensions)
            {
                // The stored Padding is used here, and true disables animation for these edits.
                item.EditGeometries(Protuberance, Padding, true);
            }

            foreach (var line in _extensionLines)
            {
                // Extension line geometry is re-edited after the dimensions, using ExPadding as in
                // the other layout paths.
                line.EditGeometries(Protuberance, ExPadding);
            }
        }
    }
}
