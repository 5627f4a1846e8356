using BraveRex.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.Controls.OldPrimitives
{
    public class DimensionDrawer
    {
        private readonly Pen _arrowsPen;
        private readonly List<KeyValuePair<string, Geometry>> _geometries; 
        private List<IExtensionDimension> _dimensionSegments;
        private readonly HashSet<ExtensionLine> _extensionLinesCollection;
        private double _padding;
        private double _exPadding;
        private double _protuberance;

        public double Padding
        {
            get { return _padding; }
            set { _padding = value; }
        }
        public double ExPadding
        {
            get { return _exPadding; }
            set { _exPadding = value; }
        }
        public double Protuberance
        {
            get { return _protuberance; }
            set { _protuberance = value; }
        }
        
        
        public DimensionCollection Dimensions { get; private set; }
        public ILookup<string, Geometry> Geometries { get; private set; }
        public ILookup<string, LabelDescription> Labels { get; private set; }

        public DimensionDrawer()
        {
            Dimensions = new DimensionCollection();
            _extensionLinesCollection = new HashSet<ExtensionLine>();
            _arrowsPen = new Pen { Brush = Brushes.Transparent };
            _arrowsPen.SetValue(Pen.StartLineCapProperty, PenLineCap.Flat);
            _arrowsPen.SetValue(Pen.EndLineCapProperty, PenLineCap.Flat);
            _geometries = new List<KeyValuePair<string, Geometry>>();
            _dimensionSegments = new List<IExtensionDimension>(0);
        }

        
        public void InitializeDimensions()
        {
#if !DEBUG
            if (!BraveRex_Debug.initialize) return;
#endif

            #region extension lines


            foreach (var dimension in Dimensions.OfType<IExtensionDimension>().OrderBy(_ => _.Vector.LengthSquared))
            {
                if (dimension.ExtensionLine1 != null && !_extensionLinesCollection.Add(dimension.ExtensionLine1))
                {
                    var e = _extensionLinesCollection.SingleOrDefault(_ => _.Equals(dimension.ExtensionLine1));
                    e.ConnectionPoints.Add(dimension.ConnectionPoint1);
                    dimension.ExtensionLine1 = e;
                }


                if (dimension.ExtensionLine2 is null) continue;

                if (_extensionLinesCollection.Add(dimension.ExtensionLine2)) continue;

                var o = _extensionLinesCollection.SingleOrDefault(_ => _.Equals(dimension.ExtensionLine2));
                o.ConnectionPoints.Add(dimension.ConnectionPoint2);
                dimension.ExtensionLine2 = o;
            }

            foreach (var extensionLine in _extensionLinesCollection)
                extensionLine.ArrangeConnectionPoints();
            #endregion

            _dimensionSegments = GetSegments(Dimensions);

            _dimensionSegments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            var rearranged = true;
            while (rearranged)
            {
                rearranged = false;

                foreach (var extensionLine in _extensionLinesCollection.OrderByDescending(_ => _.ConnectionPoints.Count))
                    rearranged |= extensionLine.RearrangeConnectionPoints(Padding);

                foreach (var dimension in Dimensions)
                    rearranged |= dimension.RearrangeConnectionPoints(Padding);

                rearranged |= DetectIntersectionOfSegments(_dimensionSegments);
            }

            foreach (var dimension in Dimensions)
                dimension.InitializeGeometries(Protuberance);

            foreach (var dimension in Dimensions)
                dimension.Geometries.ToList().ForEach(kvp => _geometries.Add(kvp));

            using (var enumerator = _extensionLinesCollection.GetEnumerator())
                while (enumerator.MoveNext())
                    enumerator.Current.InitializeGeometries(Protuberance, ExPadding);

            using (var enumerator = _extensionLinesCollection.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    var extensionLine = enumerator.Current;
                    extensionLine.Geometries.ForEach(kvp => _geometries.Add(kvp));
                }

            Geometries = _geometries.GetGeometriesLookup();

            Labels = OldStringGeometryListExtensions.GetLabelsLookup(Dimensions.SelectMany(_ => _.Labels).ToList());
        }

        public void UpdateDimensions(Duration duration)
        {
#if !DEBUG
            if (!BraveRex_Debug.update) return;
#endif
            foreach (var extensionLine in _extensionLinesCollection)
                extensionLine.UpdateConnectionPoints();

            _dimensionSegments.Sort((e, o) => Convert.ToInt32(e.Vector.LengthSquared - o.Vector.LengthSquared));

            var rearranged = true;
            while (rearranged)
            {
                rearranged = false;

                foreach (var extensionLine in _extensionLinesCollection.OrderByDescending(_=>_.ConnectionPoints.Count))
                    rearranged |= extensionLine.RearrangeConnectionPoints(Padding);

                foreach (var dimension in Dimensions.OfType<DirectDimension>())
                    dimension.ArrangeConnectionPoints();

                foreach (var dimension in Dimensions)
                    rearranged |= dimension.RearrangeConnectionPoints(Padding);

                rearranged |= DetectIntersectionOfSegments(_dimensionSegments);
            }

            foreach (var dimension in Dimensions)
                dimension.EditGeometries(duration, Protuberance);

            foreach (var extensionLine in _extensionLinesCollection)
                extensionLine.EditGeometries(duration, Protuberance, ExPadding);
        }

        private static List<IExtensionDimension> GetSegments(DimensionCollection dimensions)
        {
            var result = new List<IExtensionDimension>(dimensions.Count);

            foreach (var dimension in dimensions)
            {
                if (dimension is IExtensionDimension)
                    result.Add(dimension as IExtensionDimension);
                else if (dimension is MultiDimension)
                    foreach (var segment in (dimension as MultiDimension).Figures)
                        result.AddRange(segment.Segments);
            }

            return result;
        }

        private bool DetectIntersectionOfSegments(List<IExtensionDimension> dimensionSegments)
        {
#if !DEBUG

            if (!BraveRex_Debug.intersection) return false;
#endif

            _arrowsPen.Thickness = Padding * 1.1;
            var intersectionExists = false;
            for (var i = 1; i < dimensionSegments.Count; i++)
            {
                var selected = dimensionSegments[i];
                for (var j = 0; j < i; j++)
                {
                    switch (selected.Geometry.StrokeContainsWithDetail(_arrowsPen, dimensionSegments[j].Geometry))
                    {
                        case IntersectionDetail.FullyContains:
                            selected.InculcateGeometries(Padding);
                            intersectionExists = true;
                            break;
                        case IntersectionDetail.Intersects:
                            selected.InculcateGeometries(Padding / 2);
                            intersectionExists = true;
                            break;
                    }
                }
            }

            return intersectionExists;
        }

        public void ScalePadding(double scale)
        {
#if !DEBUG
            if (!BraveRex_Debug.scale) return;
#endif
            foreach (var e in _extensionLinesCollection)
                e.RearrangeConnectionPoints(Padding * scale);


            foreach (var dimension in Dimensions)
                dimension.EditGeometries(new Duration(), Protuberance);

            foreach (var e in _extensionLinesCollection)
                e.EditGeometries(new Duration(), Protuberance, 0);
        }

        public void Clear()
        {
            _geometries.Clear();

            Dimensions.Clear();

            _extensionLinesCollection.Clear();
        }
    }
}
