/*
 * Models a connection at a PinPoint as a chain of DxPinPoints stepped out along the Offset
 * direction, and builds the line geometries that draw that chain. ConnectedPoints, ordered by
 * DxPinPointComparer, is the backbone. GenerateCrossLines builds one segment per point, starting
 * from the connection point or from the previous point, plus a trailing edge line.
 * ChangeCrossLength later animates those same segments, so it must run after GenerateCrossLines
 * has seen the same set of points. AlignPoints, CollapsePoints and JoinOpenPoints move or merge
 * the points but never touch CrossLines or the edge line.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Controls.Primitives;
using BraveRex.Extensions;

namespace BraveRex.Controls.Viewers
{
    internal class PinPointConnection : IEquatable<PinPointConnection>
    {
        /// <summary>
        /// Set once by the constructor; when false, the Offset setter throws and the instance can
        /// compare equal to another.
        /// </summary>
        readonly bool hasOffsets;
        Vector offset;
        PinPoint point;
        LineGeometry edgeLine;
        /// <summary>
        /// Maps each connected point to the segment that ends at it; rebuilt by GenerateCrossLines
        /// and read by ChangeCrossLength, which throws if a point has no entry.
        /// </summary>
        protected readonly Dictionary<DxPinPoint, LineGeometry> CrossLines;
        /// <summary>
        /// Pairs a connection name with a geometry to draw for it; one name can appear in many
        /// pairs.
        /// </summary>
        private readonly List<KeyValuePair<string, Geometry>> edgeGeometries;
        private Duration animationDuration;
        private IEasingFunction animationEasingFunction;
        /// <summary>
        /// The comparer fixes the chain order, so the first element is the point whose segment
        /// starts at the connection point itself.
        /// </summary>
        private SortedSet<DxPinPoint> connectedPoints;
        private Geometry edgeGeometry;

        /// <summary>
        /// Passed to every Edit and ChangeCrossLength call made by ChangeCrossLength.
        /// </summary>
        protected internal Duration AnimationDuration
        {
            get
            {
                return animationDuration;
            }
            set
            {
                animationDuration = value;
            }
        }

        protected internal IEasingFunction AnimationEasingFunction
        {
            get
            {
                return animationEasingFunction;
            }
            set
            {
                animationEasingFunction = value;
            }
        }

        public IEnumerable<KeyValuePair<string, Geometry>> EdgeGeometries
        {
            get
            {
                return edgeGeometries;
            }
        }

        internal SortedSet<DxPinPoint> ConnectedPoints
        {
            get
            {
                return connectedPoints;
            }
            private set
            {
                connectedPoints = value;
            }
        }
        public PinPoint Connection
        {
            get
            {
                return point;
            }
            private set
            {
                point = value;
            }
        }
        public Vector Offset
        {
            get
            {
                return offset;
            }
            // Offsets can change only on instances that Equals never reports equal to a different
            // instance.
            internal set
            {
                if (!hasOffsets) throw new InvalidOperationException();
                offset = value;
            }
        }

        public Geometry EdgeLine
        {
            get
            {
                return edgeGeometry;
            }
            private set
            {
                edgeGeometry = value;
            }
        }
        internal PinPointConnection(PinPoint point, Vector offset, bool hasOffsets)
        {
            this.offset = offset;
            ConnectedPoints = new SortedSet<DxPinPoint>(new DxPinPointComparer());
            Connection = point;
            this.hasOffsets = hasOffsets;
            CrossLines = new Dictionary<DxPinPoint, LineGeometry>();
            edgeGeometries = new List<KeyValuePair<string, Geometry>>();
        }

        /// <summary>
        /// Needs at least one connected point, because First and Last throw on an empty set. pt1
        /// walks the chain, so each segment runs from the previous point; the first segment's start
        /// is then pushed by Offset times perspective.
        /// </summary>
        internal void GenerateCrossLines(double crossSize, double perspective = 0)
        {
            edgeGeometries.Clear();
            CrossLines.Clear();
            var pt1 = Connection.Point;
            var points = ConnectedPoints.ToList();
            for (var i = 0; i < points.Count; i++)
            {
                var cp = points[i];
                cp.GenerateCrossLines(crossSize);
                var line = new LineGeometry(pt1, cp.Point);
                // Add throws on a duplicate key, which is why CrossLines is cleared first.
                CrossLines.Add(cp, line);
                if (cp.InboundConnection != null)
                {
                    edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.InboundConnection.Name, line));
                    edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.InboundConnection.Name, cp.EdgeLine));
                }
                if (cp.OutboundConnection != null)
                {
                    edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.OutboundConnection.Name, line));
                    edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.OutboundConnection.Name, cp.EdgeLine));
                }
                for (var j = i; j < points.Count; j++)
                {
                    if (cp.InboundConnection != null)
                        edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.InboundConnection.Name, cp.EdgeLine));
                    if (cp.OutboundConnection != null)
                        edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.OutboundConnection.Name, cp.EdgeLine));
                }
                for (var j = 0; j < points.Count; j++)
                {
                    if (cp.InboundConnection != null)
                        edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.InboundConnection.Name, line));
                    if (cp.OutboundConnection != null)
                        edgeGeometries.Add(new KeyValuePair<string, Geometry>(cp.OutboundConnection.Name, line));
                }
                pt1 = cp.Point;
            }

            // Gives the first segment the same start that ChangeCrossLength later animates it to.
            var firstLine = CrossLines[points.First()];
            firstLine.StartPoint = firstLine.StartPoint + Offset * perspective;

            // After the loop pt1 is the last point. With Offset (0,1) and crossSize 5, a last
            // point at (10,20) gets an edge line to (10,25).
            EdgeLine = edgeLine = new LineGeometry(pt1, pt1 + Offset * crossSize);
            var lastPoint = points.Last();
            if (lastPoint.InboundConnection != null)
                edgeGeometries.Add(new KeyValuePair<string, Geometry>(lastPoint.InboundConnection.Name, edgeLine));
            if (lastPoint.OutboundConnection != null)
                edgeGeometries.Add(new KeyValuePair<string, Geometry>(lastPoint.OutboundConnection.Name, edgeLine));
        }

        /// <summary>
        /// Animates the existing geometries instead of rebuilding them, walking the points in the
        /// same order GenerateCrossLines used.
        /// </summary>
        internal void ChangeCrossLength(double size, double perspectiveZ = 0)
        {
            using (var endPoints = ConnectedPoints.GetEnumerator())
            {
                // With no connected points nothing is animated, and the edge line is left alone.
                if (!endPoints.MoveNext()) return;

                var previous = endPoints.Current;
                CrossLines[previous].Edit(
                    Connection.Point + (Offset * perspectiveZ),
                    previous.Point,
                    AnimationDuration, null);
                previous.ChangeCrossLength(size, AnimationDuration, AnimationEasingFunction);

                while (endPoints.MoveNext())
                {
                    var endPoint = endPoints.Current;
                    CrossLines[endPoint].Edit(previous.Point, endPoint.Point, AnimationDuration, null);
                    endPoint.ChangeCrossLength(size, AnimationDuration, AnimationEasingFunction);
                    previous = endPoint;
                }

                // edgeLine is created only by GenerateCrossLines, so that call has to come first.
                edgeLine.Edit(previous.Point, previous.Point + (Offset * size), AnimationDuration, null);
            }
        }

        /// <summary>
        /// Pairs points with no inbound connection against points with no outbound connection. Both
        /// lists are reversed, so matching starts from the end of the sort order. For example, with
        /// A and C lacking inbound and only B lacking outbound, the lists are [C, A] and [B], so
        /// only C and B merge.
        /// </summary>
        internal void JoinOpenPoints()
        {
            var dxCommon = GetPointsWithoutInbound();
            var relCommon = GetPointsWithoutOutbound();

            var minCount = Math.Min(dxCommon.Count, relCommon.Count);
            for (var i = 0; i < minCount; i++)
            {
                var start = dxCommon[i];
                var end = relCommon[i];
                ConnectedPoints.Remove(start);
                ConnectedPoints.Remove(end);
                // The merged point sits at the start point's position and takes its outbound side
                // from start and its inbound side from end.
                var newPnt = new DxPinPoint(start.Point, 3d);
                newPnt.InboundConnection = end.InboundConnection;
                newPnt.OutboundConnection = start.OutboundConnection;
                ConnectedPoints.Add(newPnt);
                // Rewires both connections to the merged point so they no longer refer to the two
                // removed points.
                newPnt.InboundConnection.ConnectionPoint2 = newPnt;
                newPnt.OutboundConnection.ConnectionPoint1 = newPnt;
            }
        }
        private List<DxPinPoint> GetPointsWithoutInbound()
        {
            var begin = ConnectedPoints;
            return begin.Where(a => a.InboundConnection == null).Reverse().ToList();
        }
        private List<DxPinPoint> GetPointsWithoutOutbound()
        {
            var begin = ConnectedPoints;
            return begin.Where(a => a.OutboundConnection == null).Reverse().ToList();
        }

        /// <summary>
        /// Returns true if any point was moved; an empty set returns false. A point stays where it
        /// is only if its rounded direction from the previous anchor equals Offset and its rounded
        /// squared distance is at least size squared. So only a unit-length, already-rounded Offset
        /// can ever match.
        /// </summary>
        internal bool AlignPoints(double size)
        {
            var moved = false;
            var sizeSquared = size * size;
            using (var points = ConnectedPoints.GetEnumerator())
            {
                if (!points.MoveNext()) return false;

                var previous = points.Current;
                var fromConnection = previous.Point - Connection.Point;
                if (fromConnection.Normalise().Round(BraveRex.Constants.RoundFactor) != Offset ||
                    MathExtensions.Round(fromConnection.LengthSquared, BraveRex.Constants.RoundFactor) < sizeSquared)
                {
                    // Example: with Offset (1,0), size 2 and the connection at (0,0), a first
                    // point at (1,0) has the right direction but a squared length of 1, which is
                    // below 4. It moves to (2,0).
                    previous.MoveTo(Connection.Point + (Offset * size));
                    moved = true;
                }

                while (points.MoveNext())
                {
                    var current = points.Current;
                    var step = current.Point - previous.Point;
                    if (step.Normalise().Round(BraveRex.Constants.RoundFactor) != Offset ||
                        MathExtensions.Round(step.LengthSquared, BraveRex.Constants.RoundFactor) < sizeSquared)
                    {
                        current.MoveTo(previous.Point + (Offset * size));
                        moved = true;
                    }
                    // Later points are measured from the possibly moved previous point, so a
                    // single move can cascade along the chain.
                    previous = current;
                }
            }
            return moved;
        }

        /// <summary>
        /// Stacks every point on the connection point; the geometries keep their old coordinates
        /// until they are regenerated or animated.
        /// </summary>
        internal void CollapsePoints()
        {
            foreach (var pt in ConnectedPoints)
                pt.MoveTo(Connection.Point);
        }

        public override int GetHashCode()
        {
            // Packs the X hash into the upper 32 bits and the Y hash into the lower 32 before
            // folding the result back to an int.
            ulong hash = (ulong)Offset.X.GetHashCode();
            hash <<= 32;
            hash |= (uint)Offset.Y.GetHashCode();
            return hash.GetHashCode() ^ Connection.GetHashCode() ^ hasOffsets.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (GetType() != obj.GetType()) return false;
            return Equals(obj as PinPointConnection);
        }
        /// <summary>
        /// Equality needs both sides without offsets, the same PinPoint instance, and equal Offset
        /// vectors.
        /// </summary>
        public bool Equals(PinPointConnection pp)
        {
            if (hasOffsets || pp.hasOffsets) return false;
            if (!ReferenceEquals(Connection, pp.Connection)) return false;
            return Offset == pp.Offset;
        }
    }
}
