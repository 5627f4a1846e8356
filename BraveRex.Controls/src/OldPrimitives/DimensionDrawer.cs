/*
 * Lays out dimension annotations so that they do not overlap. InitializeDimensions merges equal
 * extension lines into shared instances. It then runs a settling loop that nudges connection
 * points on extension lines, dimensions and flattened segments until a pass moves nothing, and
 * builds geometries that it exposes, with labels, as string-keyed lookups. UpdateDimensions reruns
 * the settling loop and edits the existing geometries over a Duration, while ScalePadding re-edits
 * them with a scaled padding. Both rely on the extension-line set and segment list that
 * InitializeDimensions filled, so that method must run first.
 */
using BraveRex.Common.Models.Primitives;
using BraveRex.Controls.OldPrimitives.Input;
using BraveRex.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.OldPrimitives
{
    public class DimensionDrawer
    {
        /// <summary>
        /// Hit-test pen for overlap checks only; RearrangeOverlappingSegments sets its thickness
        /// from Padding on each call.
        /// </summary>
        private readonly Pen _intersectionPen;
        private readonly List<KeyValuePair<string, Geometry>> _geometries;
        /// <summary>
        /// Flattened segments, from plain DimensionSegments and MultiDimension figures, kept sorted
        /// shortest first for the overlap pass.
        /// </summary>
        private List<DimensionSegment> _dimensionSegments;
        /// <summary>
        /// Holds one instance per equal extension line, so several dimensions ending on the same
        /// line share it and its connection points.
        /// </summary>
        private readonly HashSet<ExtensionLine> _extensionLines;

        private double _padding;
        /// <summary>
        /// Gap passed to extension-line geometry; ScalePadding passes 0 in its place.
        /// </summary>
        private double _exPadding;
        private double _protuberance;
        private DimensionCollection _dimensions;
        private ILookup<string, Geometry> _geometriesLookup;
        private ILookup<string, LabelDescription> _labelsLookup;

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
        public DimensionCollection Dimensions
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
        public ILookup<string, Geometry> Geometries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _geometriesLookup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _geometriesLookup = value;
            }
        }
        public ILookup<string, LabelDescription> Labels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _labelsLookup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _labelsLookup = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DimensionDrawer()
        {
            Dimensions = new DimensionCollection();
            var strokePen = new Pen();

            // Flat caps make the hit-test stroke stop at each segment's endpoints rather than
            // reaching past them.
            strokePen.Brush = Brushes.Transparent;
            strokePen.StartLineCap = strokePen.EndLineCap = PenLineCap.Flat;
            _intersectionPen = strokePen;
            _dimensionSegments = new List<DimensionSegment>(0);
            _geometries = new List<KeyValuePair<string, Geometry>>();
            _extensionLines = new HashSet<ExtensionLine>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeDimensions()
        {
            // Shortest dimensions go first, so their extension line instance is the one kept. When
            // Add returns false, an equal line is already stored: this dimension's connection
            // point joins that line and the dimension is repointed to it.
            foreach (var dimension in Dimensions.OfType<DimensionSegment>().OrderBy(e => e.Vector.LengthSquared))
            {
                if (dimension.ExtensionLine1 != null && !_extensionLines.Add(dimension.ExtensionLine1))
                {
                    // HashSet.Add only reports presence, so the stored equal instance is looked up
                    // here to be reused.
                    var existingLine = _extensionLines.SingleOrDefault(e => e.Equals(dimension.ExtensionLine1));
                    existingLine.GetConnectionPoints().Add(dimension.ConnectionPoint1);
                    dimension.ExtensionLine1 = existingLine;
                }

                if (dimension.ExtensionLine2 != null && !_extensionLines.Add(dimension.ExtensionLine2))
                {
                    var existingLine = _extensionLines.SingleOrDefault(e => e.Equals(dimension.ExtensionLine2));
                    existingLine.GetConnectionPoints().Add(dimension.ConnectionPoint2);
                    dimension.ExtensionLine2 = existingLine;
                }
            }

            // Runs only after all merging so each line sees connection points from every dimension
            // that shares it.
            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.InitializeConnectionPoints();
            }

            _dimensionSegments = GetDimensionSegments(Dimensions);

            // Convert.ToInt32 rounds the difference of squared lengths, so near-equal segments
            // compare as equal. For example, 10.3 and 10.1 give 0.2, which rounds to 0. A
            // difference beyond int range throws OverflowException.
            _dimensionSegments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            // Settling loop: it repeats until one full pass leaves every extension line, dimension
            // and segment pair unmoved. Lines with the most connection points are handled first in
            // each pass.
            var rearranged = true;
            while (rearranged)
            {
                rearranged = false;

                foreach (var extensionLine in _extensionLines.OrderByDescending(e => e.GetConnectionPoints().Count))
                {
                    rearranged |= extensionLine.RearrangeConnectionPoints(Padding);
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.RearrangeConnectionPoints(Padding);
                }

                rearranged |= RearrangeOverlappingSegments(_dimensionSegments);
            }

            // Geometries are built only after positions settle. Dimension geometries are collected
            // before extension-line geometries.
            foreach (var dimension in Dimensions)
            {
                dimension.InitializeGeometries(Protuberance);
            }

            foreach (var dimension in Dimensions)
            {
                _geometries.AddRange(dimension.Geometries);
            }

            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.InitializeGeometries(Protuberance, ExPadding);
            }

            foreach (var extensionLine in _extensionLines)
            {
                _geometries.AddRange(extensionLine.Geometries);
            }

            Geometries = _geometries.GetGeometriesLookup();
            // Labels from every dimension are gathered into one list before being turned into a
            // lookup.
            Labels = Dimensions.SelectMany(e => e.Labels).ToList().GetLabelsLookup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DimensionSegment> GetDimensionSegments(DimensionCollection e)
        {
            var dimensionSegments = new List<DimensionSegment>(e.Count);
            foreach (DimensionBase dimension in e)
            {
                if (dimension is DimensionSegment)
                {
                    dimensionSegments.Add(dimension as DimensionSegment);
                    continue;
                }
                if (dimension is MultiDimension)
                {
                    foreach (var figure in (dimension as MultiDimension).Figures)
                    {
                        dimensionSegments.AddRange(figure.Segments);
                    }
                }
            }
            return dimensionSegments;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RearrangeOverlappingSegments(List<DimensionSegment> dimensionSegments)
        {
            var rearranged = false;

            // The stroke is slightly wider than Padding: with Padding 4 it is 4.4 wide, reaching
            // 2.2 either side of the segment.
            _intersectionPen.Thickness = Padding * 1.1;

            for (int i = 1; i < dimensionSegments.Count; i++)
            {
                var dimensionSegment = dimensionSegments[i];

                for (int p = 0; p < i; p++)
                {
                    // WPF tests whether segment p's geometry falls within segment i's widened
                    // stroke outline.
                    var v = ((Geometry)dimensionSegment.Geometry).StrokeContainsWithDetail(_intersectionPen, dimensionSegments[p].Geometry);
                    switch (v)
                    {
                        // If p lies wholly inside the stroke, i moves a full Padding; a partial
                        // overlap moves it half. FullyInside, Empty and NotCalculated fall to the
                        // default case and move nothing.
                        case IntersectionDetail.FullyContains:
                            DimensionSegmentHelper.ShiftConnectionPoints(dimensionSegment, Padding);
                            rearranged = true;
                            break;
                        case IntersectionDetail.Intersects:
                            DimensionSegmentHelper.ShiftConnectionPoints(dimensionSegment, Padding / 2);
                            rearranged = true;
                            break;
                        default: break;
                    }
                }
            }
            return rearranged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScalePadding(double scale)
        {
            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.RearrangeConnectionPoints(Padding * scale);
            }

            foreach (var dimension in Dimensions)
            {
                dimension.EditGeometries(new Duration(), Protuberance);
            }

            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.EditGeometries(new Duration(), Protuberance, 0d);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDimensions(Duration duration)
        {
            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.ResetConnectionPoints();
            }

            _dimensionSegments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            var rearranged = true;
            while (rearranged)
            {
                rearranged = false;

                foreach (var extensionLine in _extensionLines.OrderByDescending(e => e.GetConnectionPoints().Count))
                {
                    rearranged |= extensionLine.RearrangeConnectionPoints(Padding);
                }

                foreach (var dimension in Dimensions.OfType<DirectDimension>())
                {
                    dimension.ArrangeConnectionPoints();
                }

                foreach (var dimension in Dimensions)
                {
                    rearranged |= dimension.RearrangeConnectionPoints(Padding);
                }

                rearranged |= RearrangeOverlappingSegments(_dimensionSegments);
            }

            foreach (var dimension in Dimensions)
            {
                // Existing geometries are edited over the given duration rather than rebuilt, so
                // Geometries and Labels keep their keys.
                dimension.EditGeometries(duration, Protuberance);
            }

            foreach (var extensionLine in _extensionLines)
            {
                extensionLine.EditGeometries(duration, Protuberance, ExPadding);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            _geometries.Clear();
            _extensionLines.Clear();
            Dimensions.Clear();
        }
    }
}
