using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Controls.Primitives;
using BraveRex.Extensions;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace BraveRex.Controls.Viewers
{
   /**
    * A measure line starts at an origin pin point and runs through an
    * ordered set of anchor points.
    * For every anchor point the viewer caches the line geometry that
    * links it to its predecessor (or to the origin), and it collects the
    * named geometries of the lines connected to the anchor points.
    */
   internal class MeasureLineViewer : IEquatable<MeasureLineViewer>
   {
      private readonly bool _isDxfScreened;
      private Vector _invZoomFactor;
      private LineGeometry _currentLabelPathGeometry;
      protected readonly Dictionary<AnchorPoint, LineGeometry> LabelPathGeometryCache;
      private readonly List<KeyValuePair<string, Geometry>> _extrasPathGeometryList;
      private Duration _animationDuration;
      private IEasingFunction _animationEaseFunction;
      private SortedSet<AnchorPoint> _anchorPointSet;
      private PinPoint _originPoint;
      private Geometry _anchorLinkPathGeometry;

      protected internal Duration AnimationDuration
      {
         get { return _animationDuration; }
         set { _animationDuration = value; }
      }
      protected internal IEasingFunction AnimationEaseFunction
      {
         get { return _animationEaseFunction; }     // default: null
         set { _animationEaseFunction = value; }
      }

      /// <summary>
      /// The geometries to render, keyed by the name of the connected line
      /// they belong to.
      /// </summary>
      public IEnumerable<KeyValuePair<string, Geometry>> ExtrasPathGeometryList
      {
         get { return _extrasPathGeometryList; }
      }

      internal SortedSet<AnchorPoint> AnchorPointSet
      {
         get { return _anchorPointSet; }

         private set { _anchorPointSet = value; }
      }

      public PinPoint OriginPoint
      {
         get { return _originPoint; }

         private set { _originPoint = value; }
      }

      public Vector InvZoomFactor
      {
         get { return _invZoomFactor; }

         internal set
         {
            // Only a viewer built for DXF output may change its zoom factor after construction;
            // any other viewer throws here, so its value stays fixed.
            if (!_isDxfScreened)
               throw new InvalidOperationException();

            _invZoomFactor = value;
         }
      }

      public Geometry AnchorLinkPathGeometry
      {
         get { return _anchorLinkPathGeometry; }

         private set { _anchorLinkPathGeometry = value; }
      }

      /// <summary>
      /// Create a Measure Line viewer element.
      /// </summary>
      /// <param name="origin">Starting point position</param>
      /// <param name="zoomFactor">Initial value of <c>InvZoomFactor</c></param>
      /// <param name="isDxfScreened">
      /// Whether the viewer is used for DXF output. Only then may
      /// <c>InvZoomFactor</c> be changed after creation.
      /// </param>
      internal MeasureLineViewer(PinPoint origin, Vector zoomFactor, bool isDxfScreened)
      {
         _isDxfScreened = isDxfScreened;
         _invZoomFactor = zoomFactor;
         LabelPathGeometryCache = new Dictionary<AnchorPoint, LineGeometry>();
         _extrasPathGeometryList = new List<KeyValuePair<string, Geometry>>();
         OriginPoint = origin;
         AnchorPointSet = new SortedSet<AnchorPoint>(new AnchorPointComparer());
      }

      /// <summary>
      /// Computes the link geometries of all anchor points and collects
      /// the geometries of their connected lines.
      /// </summary>
      internal void ComputeLabelPathGeometries(double extentSize, double focusPoint = 0)
      {
         // Both collections are rebuilt from scratch on every call. The cache uses Add, which
         // needs one entry per anchor point, and the sorted set already keeps anchor points
         // distinct.
         _extrasPathGeometryList.Clear();
         LabelPathGeometryCache.Clear();

         var previousPoint = OriginPoint.Point;
         // This method needs at least one anchor point. First() and Last() further down throw
         // InvalidOperationException on an empty set.
         var anchorPoints = AnchorPointSet.ToList();

         for (var i = 0; i < anchorPoints.Count; i++)
         {
            var anchorPoint = anchorPoints[i];
            anchorPoint.ComputeLabelPathGeometries(extentSize);

            // The first link starts at the origin pin. Each later link starts at the previous
            // anchor point.
            var linkGeometry = new LineGeometry(previousPoint, anchorPoint.Point);
            LabelPathGeometryCache.Add(anchorPoint, linkGeometry);

            if (anchorPoint.IncomingLine != null)
            {
               _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.IncomingLine.Name, linkGeometry));
               _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.IncomingLine.Name, anchorPoint.AnchorLinkPathGeometry));
            }
            if (anchorPoint.OutgoingLine != null)
            {
               _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.OutgoingLine.Name, linkGeometry));
               _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.OutgoingLine.Name, anchorPoint.AnchorLinkPathGeometry));
            }

            for (var j = i; j < anchorPoints.Count; j++)
            {
               if (anchorPoint.IncomingLine != null)
                  _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.IncomingLine.Name, anchorPoint.AnchorLinkPathGeometry));
               if (anchorPoint.OutgoingLine != null)
                  _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.OutgoingLine.Name, anchorPoint.AnchorLinkPathGeometry));
            }

            for (var j = 0; j < anchorPoints.Count; j++)
            {
               if (anchorPoint.IncomingLine != null)
                  _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.IncomingLine.Name, linkGeometry));
               if (anchorPoint.OutgoingLine != null)
                  _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(anchorPoint.OutgoingLine.Name, linkGeometry));
            }

            previousPoint = anchorPoint.Point;
         }

         // Shift the start of the first link by the focus offset.
         var firstLinkGeometry = LabelPathGeometryCache[anchorPoints.First()];
         firstLinkGeometry.StartPoint = firstLinkGeometry.StartPoint + InvZoomFactor * focusPoint;

         // The tail behind the last anchor point.
         var endPoint = previousPoint + InvZoomFactor * extentSize;
         _currentLabelPathGeometry = new LineGeometry(previousPoint, endPoint);

         var lastAnchorPoint = anchorPoints.Last();
         if (lastAnchorPoint.IncomingLine != null)
            _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(lastAnchorPoint.IncomingLine.Name, _currentLabelPathGeometry));
         if (lastAnchorPoint.OutgoingLine != null)
            _extrasPathGeometryList.Add(new KeyValuePair<string, Geometry>(lastAnchorPoint.OutgoingLine.Name, _currentLabelPathGeometry));
      }

      /// <summary>
      /// Animates the cached link geometries and the tail to the current
      /// anchor point positions.
      /// </summary>
      internal void RegenerateLabelPathGeometries(double extentSize, double focusPoint = 0)
      {
         // Every anchor point must already have a cache entry from ComputeLabelPathGeometries, or
         // the indexer throws KeyNotFoundException. An empty set returns without changing
         // anything.
         using (var enumerator = AnchorPointSet.GetEnumerator())
         {
            if (!enumerator.MoveNext())
               return;

            var previous = enumerator.Current;
            // The first link starts at the origin plus the focus offset, the same start that
            // ComputeLabelPathGeometries gives it. Link geometries animate with no easing, while
            // anchor points use AnimationEaseFunction.
            LabelPathGeometryCache[previous].Edit(OriginPoint.Point + InvZoomFactor * focusPoint, previous.Point, AnimationDuration, null);
            previous.RegenerateLabelPathGeometries(extentSize, AnimationDuration, AnimationEaseFunction);

            while (enumerator.MoveNext())
            {
               var current = enumerator.Current;
               LabelPathGeometryCache[current].Edit(previous.Point, current.Point, AnimationDuration, null);
               current.RegenerateLabelPathGeometries(extentSize, AnimationDuration, AnimationEaseFunction);
               previous = current;
            }

            // The tail is recomputed from the last anchor point in sort order, so it follows that
            // point's current position.
            var endPoint = previous.Point + InvZoomFactor * extentSize;
            _currentLabelPathGeometry.Edit(previous.Point, endPoint, AnimationDuration, null);
         }
      }

      /// <summary>
      /// Joins open line ends: each anchor point without an incoming line
      /// is merged with an anchor point without an outgoing line into a
      /// new anchor point.
      /// </summary>
      internal void MergeOpenAnchorPoints()
      {
         var startAnchorPoints = GetAnchorPointsWithoutIncomingLine();
         var endAnchorPoints = GetAnchorPointsWithoutOutgoingLine();
         // Open ends are paired by index. Any extra starts or ends beyond the shorter list stay
         // unmerged.
         var count = Min(startAnchorPoints.Count, endAnchorPoints.Count);

         for (var i = 0; i < count; i++)
         {
            var startAnchorPoint = startAnchorPoints[i];
            var endAnchorPoint = endAnchorPoints[i];

            // Both points leave the sorted set before the merged point is added, so the set never
            // holds them together with their replacement.
            AnchorPointSet.Remove(startAnchorPoint);
            AnchorPointSet.Remove(endAnchorPoint);

            // The merged point takes the position of the open start.
            var mergedAnchorPoint = new AnchorPoint(startAnchorPoint.Point, 3d);
            // The merged point takes the end's incoming line and the start's outgoing line. Both
            // lines must be non-null, or the reconnection below throws NullReferenceException.
            mergedAnchorPoint.IncomingLine = endAnchorPoint.IncomingLine;
            mergedAnchorPoint.OutgoingLine = startAnchorPoint.OutgoingLine;

            AnchorPointSet.Add(mergedAnchorPoint);
            mergedAnchorPoint.IncomingLine.ConnectionPoint2 = mergedAnchorPoint;
            mergedAnchorPoint.OutgoingLine.ConnectionPoint1 = mergedAnchorPoint;
         }
      }

      private static int Min(int a, int b)
      {
         return Math.Min(a, b);
      }

      /// <summary>
      /// Moves every anchor point that is off the measuring direction or
      /// closer than <paramref name="extentSize"/> to its predecessor
      /// (or the origin) onto the measuring direction at that distance.
      /// </summary>
      /// 
      /// <return>
      /// A value indicating whether any anchor point was moved.
      /// </return>
      internal bool RecomputeSelectedLabelPathGeometries(double extentSize)
      {
         var startDrawing = false;
         using (var enumerator = AnchorPointSet.GetEnumerator())
         {
            // Squared lengths are compared, so no square root is needed. For example, an
            // extentSize of 4 gives a minimum of 16.
            var minLengthSquared = extentSize * extentSize;
            if (!enumerator.MoveNext())
               return false;

            var previous = enumerator.Current;
            var offset = previous.Point - OriginPoint.Point;
            // Direction and length are rounded to RoundFactor first, so floating-point noise alone
            // does not count as off-axis or too short. The normalised direction must equal
            // InvZoomFactor exactly after rounding.
            if (offset.Normalise().Round(BraveRex.Constants.RoundFactor) != InvZoomFactor
                || MathExtensions.Round(offset.LengthSquared, BraveRex.Constants.RoundFactor) < minLengthSquared)
            {
               // The first anchor point is placed exactly extentSize along InvZoomFactor from the
               // origin.
               previous.Point = OriginPoint.Point + InvZoomFactor * extentSize;
               startDrawing = true;
            }

            while (enumerator.MoveNext())
            {
               var current = enumerator.Current;
               offset = current.Point - previous.Point;
               if (offset.Normalise().Round(BraveRex.Constants.RoundFactor) != InvZoomFactor
                   || MathExtensions.Round(offset.LengthSquared, BraveRex.Constants.RoundFactor) < minLengthSquared)
               {
                  // The point is measured from previous, which may itself have just moved. This
                  // makes corrections cascade along the chain.
                  current.Point = previous.Point + InvZoomFactor * extentSize;
                  startDrawing = true;
               }

               // The next anchor point is checked against this one's position, which may be the
               // corrected one.
               previous = current;
            }
         }

         return startDrawing;
      }

      /// <summary>
      /// Moves all anchor points back to the origin.
      /// </summary>
      internal void UpdateAnchorPointsPoints()
      {
         foreach (var anchorPoint in AnchorPointSet)
         {
            // All anchor points collapse onto the origin. A later
            // RecomputeSelectedLabelPathGeometries moves each one extentSize past its predecessor,
            // because a zero offset fails the length check.
            anchorPoint.Point = OriginPoint.Point;
         }
      }

      private List<AnchorPoint> GetAnchorPointsWithoutIncomingLine()
      {
         // The list is reversed so that pairing starts from the last anchor point in sort order.
         return AnchorPointSet.Where(a => a.IncomingLine == null).Reverse().ToList();
      }

      private List<AnchorPoint> GetAnchorPointsWithoutOutgoingLine()
      {
         return AnchorPointSet.Where(a => a.OutgoingLine == null).Reverse().ToList();
      }

      public override bool Equals(object o)
      {
         if (ReferenceEquals(o, null)) return false;
         if (ReferenceEquals(this, o)) return true;
         return GetType() == o.GetType() && Equals(o as MeasureLineViewer);
      }

      public bool Equals(MeasureLineViewer o)
      {
         // A viewer built for DXF output never equals another viewer through this overload.
         // Otherwise, viewers are equal when they share the same OriginPoint instance and the same
         // zoom factor.
         return !_isDxfScreened && !o._isDxfScreened
                && ReferenceEquals(OriginPoint, o.OriginPoint)
                && InvZoomFactor == o.InvZoomFactor;
      }

      public override int GetHashCode()
      {
         // The X and Y hashes are packed into one 64-bit value, so the two components are not
         // simply XORed together.
         ulong uniqueId = (uint) InvZoomFactor.X.GetHashCode();
         uniqueId <<= 32;
         uniqueId |= (uint) InvZoomFactor.Y.GetHashCode();

         return uniqueId.GetHashCode() ^ OriginPoint.GetHashCode() ^ _isDxfScreened.GetHashCode();
      }
   }
}
