/*
 * Models one extension line that runs from a pin point along a direction through an ordered set of
 * connection points shared by dimensions. RecalculateConnections merges start and end points into
 * shared points, and AdjustSharedPoints spaces those points along Direction. InitializeGeometries
 * then builds the segments and files them under dimension names, and EditGeometries animates those
 * same segments to new positions. Because EditGeometries looks up segments created by
 * InitializeGeometries, InitializeGeometries must run after the set of points last changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives {
	public class ExtensionLine : IEquatable<ExtensionLine> {
		/// <summary>
		/// Trailing segment that sticks out past the last shared point by protuberance; created in
		/// InitializeGeometries and moved in EditGeometries.
		/// </summary>
		private LineGeometry lineGeometry;

		// properties
		public double padding { get; set; }
		/// <summary>
		/// True when the constructor got a nonzero padding; AdjustSharedPoints then adds padding to
		/// each distance instead of overwriting padding with it.
		/// </summary>
		public bool UseCustomPadding { get; set; }

		/// <summary>
		/// Segments and point geometries keyed by dimension name; a list lets the same name appear
		/// many times.
		/// </summary>
		public List<KeyValuePair<string, Geometry>> Geometries { get; private set; }

		public List<KeyValuePair<string, LineGeometry>> Labels { get; protected set; }
		public Dictionary<string, GeometryDrawing> ConnectionLines { get; set; }
		/// <summary>
		/// Ordered by ConnectionPointComparer; that order decides which point each segment joins to
		/// the next.
		/// </summary>
		internal SortedSet<ConnectionPoint> SharedPoints { get; private set; }
		/// <summary>
		/// Maps each shared point to the segment ending at it, so EditGeometries can move segments
		/// without rebuilding them.
		/// </summary>
		internal Dictionary<ConnectionPoint, LineGeometry> ConnectionLineGeometries { get; set; }
		public string Name { get; set; }

		// constructor arguments
		public PinPoint PinPoint { get; private set; }

		public Vector Direction { get; private set; }
		public Geometry Geometry { get; private set; }

		// constructor
		public ExtensionLine(PinPoint pinPoint, Vector direction, double padding = 0.0) {
			if (padding == 0.0) {
				UseCustomPadding = false;
			}
			else {
				UseCustomPadding = true;
				this.padding = padding;
			}

			PinPoint = pinPoint;
			Direction = direction;

			SharedPoints = new SortedSet<ConnectionPoint>(new ConnectionPointComparer());

			ConnectionLines = new Dictionary<string, GeometryDrawing>();

			ConnectionLineGeometries = new Dictionary<ConnectionPoint, LineGeometry>();

			Geometries = new List<KeyValuePair<string, Geometry>>(1);
		}

		/// <summary>
		/// Links each point in sorted order to the previous one, or to the pin point for the first,
		/// and files each segment and point geometry under the names of the point's dimensions. An
		/// empty SharedPoints makes First() throw InvalidOperationException after the loop.
		/// </summary>
		public void InitializeGeometries(double protuberance, double exPadding = 0.0) {
			Point end = this.PinPoint.Point;
			ConnectionLineGeometries.Clear();
			List<ConnectionPoint> orderedPoints = SharedPoints.ToList();

			for (int d = 0; d < orderedPoints.Count; d++) {
				var sharedPoint = orderedPoints[d];
				sharedPoint.InitializeGeometry(protuberance);
				var lineGeom = new LineGeometry(end, sharedPoint.Point);
				ConnectionLineGeometries.Add(sharedPoint, lineGeom);

				if (sharedPoint.Dimension2 != null) {
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension2.Name, lineGeom));
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension2.Name, sharedPoint.Geometry));
				}
				if (sharedPoint.Dimension1 != null) {
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension1.Name, lineGeom));
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension1.Name, sharedPoint.Geometry));
				}

				for (int i = d; i < orderedPoints.Count; i++) {
					if (sharedPoint.Dimension2 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension2.Name, sharedPoint.Geometry));
					}
					if (sharedPoint.Dimension1 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension1.Name, sharedPoint.Geometry));
					}
				}

				for (int i = 0; i < orderedPoints.Count; i++) {
					if (sharedPoint.Dimension2 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension2.Name, lineGeom));
					}
					if (sharedPoint.Dimension1 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Dimension1.Name, lineGeom));
					}
				}

				// The next segment starts where this one ends, so the segments form one chain.
				end = sharedPoint.Point;
			}

			var firstLine = ConnectionLineGeometries[orderedPoints.First()];
			// Only the first segment's start is pushed along Direction by exPadding, leaving a gap
			// at the pin.
			firstLine.StartPoint = firstLine.StartPoint + (Direction * exPadding);

			this.lineGeometry = new LineGeometry(end, end + (Direction * protuberance));

			var lastSharedPoint = orderedPoints.Last();
			if (lastSharedPoint.Dimension2 != null) {
				Geometries.Add(new KeyValuePair<string, Geometry>(lastSharedPoint.Dimension2.Name, this.lineGeometry));
			}
			if (lastSharedPoint.Dimension1 != null) {
				Geometries.Add(new KeyValuePair<string, Geometry>(lastSharedPoint.Dimension1.Name, this.lineGeometry));
			}
		}

		/// <summary>
		/// Animates segments over duration to the current point positions; each point needs a
		/// segment in ConnectionLineGeometries, so a point added since InitializeGeometries raises
		/// KeyNotFoundException.
		/// </summary>
		public void EditGeometries(Duration duration, double protuberance, double exPadding = 0.0) {
			ConnectionPoint previous = null;

			foreach (var item in SharedPoints) {
				// Gives the first segment the same exPadding offset that InitializeGeometries
				// applies.
				Point start = previous == null ? this.PinPoint.Point + (Direction * exPadding) : previous.Point;
				this.ConnectionLineGeometries[item].Edit(start, item.Point, duration, null);
				item.EnlargeGeometry(duration, protuberance);
				previous = item;
			}

			if (previous != null) {
				this.lineGeometry.Edit(previous.Point, previous.Point + (Direction * protuberance), duration, null);
			}
		}

		internal void RecalculateConnections() {
			List<ConnectionPoint> redSharedPoints = SelectStartPoints();
			List<ConnectionPoint> blackSharedPoints = SelectEndPoints();

			// Start points (no Dimension2) are paired with end points (no Dimension1), both
			// walked from the end of the sorted set. Points left unpaired stay as they are.
			int count = Math.Min(redSharedPoints.Count, blackSharedPoints.Count);

			// Example: sorted [A start, B end, C start, D end] gives red [C, A] and black [D, B],
			// so C merges with D and A with B.
			for (int i = 0; i < count; i++) {
				ConnectionPoint redSharedPoint = redSharedPoints[i];
				ConnectionPoint blackSharedPoint = blackSharedPoints[i];
				SharedPoints.Remove(redSharedPoint);
				SharedPoints.Remove(blackSharedPoint);

				// The merged point keeps the start point's position. It takes Dimension2 from the
				// end point and Dimension1 from the start point.
				var mergedPoint = new ConnectionPoint(redSharedPoint.Point);
				mergedPoint.Dimension2 = blackSharedPoint.Dimension2;
				mergedPoint.Dimension1 = redSharedPoint.Dimension1;

				SharedPoints.Add(mergedPoint);
				// Both dimensions now point at the merged point instead of the removed ones.
				mergedPoint.Dimension2.ConnectionPoint2 = mergedPoint;
				mergedPoint.Dimension1.ConnectionPoint1 = mergedPoint;
			}
		}

		/// <summary>
		/// Example: Direction (1,0), distance 10, reference (0,0). A point at (0,0) gives offset
		/// (10,0), length squared 100 &lt; 200, so it moves to (10,0). A point at (5,0) gives
		/// (15,0), 225, and stays. Returns true if any point moved.
		/// </summary>
		internal bool AdjustSharedPoints(double distance) {
			if (!UseCustomPadding) {
				// Without custom padding, the last distance passed in is remembered as padding.
				this.padding = distance;
			}
			else {
				distance += padding;
			}

			bool moved = false;
			ConnectionPoint previous = null;

			foreach (var item in SharedPoints) {
				Point reference = previous == null ? this.PinPoint.Point : previous.Point;
				// The first point is measured from the pin and rounded to 12 digits. Later points
				// use DimensionBase.RoundingDecimals.
				int digits = previous == null ? 12 : DimensionBase.RoundingDecimals;
				Vector offset = ((item.Point - reference) + (Direction * distance)).Round(digits);
				if (offset.LengthSquared < 2 * (distance * distance)) {
					item.Point = reference + (Direction * distance);
					moved = true;
				}
				// previous holds the possibly moved point, so one move shifts the reference for
				// every later point.
				previous = item;
			}

			return moved;
		}

		internal void ClearSharedPoints() {
			foreach (var item in this.SharedPoints) {
				item.Point = this.PinPoint.Point;
			}
		}

		/// <summary>
		/// Points with no Dimension2, last first by sorted order.
		/// </summary>
		private List<ConnectionPoint> SelectStartPoints() {
			return SharedPoints.Where(b => b.Dimension2 == null).Reverse().ToList();
		}

		private List<ConnectionPoint> SelectEndPoints() {
			return SharedPoints.Where(b => b.Dimension1 == null).Reverse().ToList();
		}

		/// <summary>
		/// Using the angle of Direction ignores its length, so directions (1,0) and (2,0) hash the
		/// same.
		/// </summary>
		public override int GetHashCode() {
			return (PinPoint.GetHashCode())
				 ^ (Math.Atan2(Direction.Y, Direction.X).GetHashCode());
		}

		public override bool Equals(object obj) {
			bool result;
			if (obj != null) {
				if (this == obj) {
					result = true;
				}
				else if (obj.GetType() == this.GetType()) {
					result = this.Equals(obj as ExtensionLine);
				}
				else {
					result = false;
				}
			}
			else {
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Lines count as equal when their hash codes match, which covers equal pin point and
		/// direction angle and also any hash collision.
		/// </summary>
		public bool Equals(ExtensionLine other) {
			return this.GetHashCode() == other.GetHashCode();
		}
	}
}
