using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives {
	/// <summary>
	/// An extension line from a pin point in a fixed direction, split into segments at shared
	/// points where dimension connections meet.
	/// </summary>
	public class ExtensionLine : IEquatable<ExtensionLine> {
		private LineGeometry lineGeometry;

		// properties
		public double padding { get; set; }
		public bool UseCustomPadding { get; set; }

		public List<KeyValuePair<string, Geometry>> Geometries { get; private set; }

		public List<KeyValuePair<string, LineGeometry>> Labels { get; protected set; }
		public Dictionary<string, GeometryDrawing> ConnectionLines { get; set; }
		internal SortedSet<ExtensionLineConnection.SharedPoint> SharedPoints { get; private set; }
		internal Dictionary<ExtensionLineConnection.SharedPoint, LineGeometry> ConnectionLineGeometries { get; set; }
		public string Name { get; set; }

		// constructor arguments
		public PinPoint PinPoint { get; private set; }

		public Vector Direction { get; private set; }
		public Geometry Geometry { get; private set; }

		// constructor
		public ExtensionLine(PinPoint pinPoint, Vector direction, double padding = 0.0) {
			// Zero means no custom padding, so AdjustSharedPoints will later overwrite padding.
			if (padding == 0.0) {
				UseCustomPadding = false;
			}
			else {
				UseCustomPadding = true;
				this.padding = padding;
			}

			PinPoint = pinPoint;
			Direction = direction;

			// The comparer fixes the order of the points, and that order is the order of the
			// segments along the line.
			SharedPoints = new SortedSet<ExtensionLineConnection.SharedPoint>(new ExtensionLineConnection.Comparer());

			ConnectionLines = new Dictionary<string, GeometryDrawing>();

			ConnectionLineGeometries = new Dictionary<ExtensionLineConnection.SharedPoint, LineGeometry>();

			Geometries = new List<KeyValuePair<string, Geometry>>(1);
		}

		public void InitializeGeometries(double protuberance, double exPadding = 0.0) {
			Point end = this.PinPoint.Point;
			ConnectionLineGeometries.Clear();
			List<ExtensionLineConnection.SharedPoint> orderedPoints = SharedPoints.ToList();

			for (int d = 0; d < orderedPoints.Count; d++) {
				var sharedPoint = orderedPoints[d];
				sharedPoint.Extend(protuberance);
				var lineGeom = new LineGeometry(end, sharedPoint.Point);
				ConnectionLineGeometries.Add(sharedPoint, lineGeom);

				if (sharedPoint.Connection1 != null) {
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection1.Name, lineGeom));
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection1.Name, sharedPoint.GetGeometry()));
				}
				if (sharedPoint.Connection2 != null) {
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection2.Name, lineGeom));
					Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection2.Name, sharedPoint.GetGeometry()));
				}

				for (int i = d; i < orderedPoints.Count; i++) {
					if (sharedPoint.Connection1 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection1.Name, sharedPoint.GetGeometry()));
					}
					if (sharedPoint.Connection2 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection2.Name, sharedPoint.GetGeometry()));
					}
				}

				for (int i = 0; i < orderedPoints.Count; i++) {
					if (sharedPoint.Connection1 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection1.Name, lineGeom));
					}
					if (sharedPoint.Connection2 != null) {
						Geometries.Add(new KeyValuePair<string, Geometry>(sharedPoint.Connection2.Name, lineGeom));
					}
				}

				// Segments are chained: each one starts where the previous shared point ended.
				end = sharedPoint.Point;
			}

			// At least one shared point is required. First() throws on an empty set.
			var firstLine = ConnectionLineGeometries[orderedPoints.First()];
			// Only the first segment is moved off the pin by exPadding. EditGeometries applies the
			// same offset.
			firstLine.StartPoint = firstLine.StartPoint + (Direction * exPadding);

			// The protruding end piece runs past the last shared point.
			this.lineGeometry = new LineGeometry(end, end + (Direction * protuberance));

			var lastSharedPoint = orderedPoints.Last();
			if (lastSharedPoint.Connection1 != null) {
				Geometries.Add(new KeyValuePair<string, Geometry>(lastSharedPoint.Connection1.Name, this.lineGeometry));
			}
			if (lastSharedPoint.Connection2 != null) {
				Geometries.Add(new KeyValuePair<string, Geometry>(lastSharedPoint.Connection2.Name, this.lineGeometry));
			}
		}

		public void EditGeometries(Duration duration, double protuberance, double exPadding = 0.0) {
			ExtensionLineConnection.SharedPoint previous = null;

			foreach (var item in SharedPoints) {
				// The start points here must match the ones InitializeGeometries used, so animated
				// segments stay joined.
				Point start = previous == null ? this.PinPoint.Point + (Direction * exPadding) : previous.Point;
				this.ConnectionLineGeometries[item].Edit(start, item.Point, duration, null);
				item.Edit(duration, protuberance);
				previous = item;
			}

			// With no shared points, the end piece is left unchanged.
			if (previous != null) {
				this.lineGeometry.Edit(previous.Point, previous.Point + (Direction * protuberance), duration, null);
			}
		}

		internal void RecalculateConnections() {
			List<ExtensionLineConnection.SharedPoint> redSharedPoints = SelectStartPoints();
			List<ExtensionLineConnection.SharedPoint> blackSharedPoints = SelectEndPoints();

			// Start points (no Connection1) are paired with end points (no Connection2), both
			// walked from the end of the sorted set. Points left unpaired stay as they are.
			int count = Math.Min(redSharedPoints.Count, blackSharedPoints.Count);

			for (int i = 0; i < count; i++) {
				ExtensionLineConnection.SharedPoint redSharedPoint = redSharedPoints[i];
				ExtensionLineConnection.SharedPoint blackSharedPoint = blackSharedPoints[i];
				SharedPoints.Remove(redSharedPoint);
				SharedPoints.Remove(blackSharedPoint);

				// The merged point keeps the start point's position. It takes Connection1 from the
				// end point and Connection2 from the start point.
				var mergedPoint = new ExtensionLineConnection.SharedPoint(redSharedPoint.Point, 3.0);
				mergedPoint.Connection1 = blackSharedPoint.Connection1;
				mergedPoint.Connection2 = redSharedPoint.Connection2;

				SharedPoints.Add(mergedPoint);
				// Both connections must be repointed to the merged point, because the two points
				// they referenced were removed from the set.
				mergedPoint.Connection1.ConnectionPoint2 = mergedPoint;
				mergedPoint.Connection2.ConnectionPoint1 = mergedPoint;
			}
		}

		internal bool AdjustSharedPoints(double distance) {
			// Without custom padding, the last requested distance becomes the padding. With custom
			// padding, it is added to the spacing instead.
			if (!UseCustomPadding) {
				this.padding = distance;
			}
			else {
				distance += padding;
			}

			bool moved = false;
			ExtensionLineConnection.SharedPoint previous = null;

			foreach (var item in SharedPoints) {
				Point reference = previous == null ? this.PinPoint.Point : previous.Point;
				// The first point is measured from the pin and rounded to 12 digits. Later points
				// use DimensionBase.RoundingDecimals.
				int digits = previous == null ? 12 : DimensionBase.RoundingDecimals;
				Vector offset = ((item.Point - reference) + (Direction * distance)).Round(digits);
				// With a unit direction (1,0), distance 5 and an item lying on the reference
				// point, the offset is (5,0). Its squared length 25 is below 2*25 = 50, so the
				// item moves to reference + 5 along the direction.
				if (offset.LengthSquared < 2 * (distance * distance)) {
					item.Point = reference + (Direction * distance);
					moved = true;
				}
				previous = item;
			}

			return moved;
		}

		/// <summary>
		/// Collapses every shared point back onto the pin before spacing them again.
		/// </summary>
		internal void ClearSharedPoints() {
			foreach (var item in this.SharedPoints) {
				item.Point = this.PinPoint.Point;
			}
		}

		private List<ExtensionLineConnection.SharedPoint> SelectStartPoints() {
			return SharedPoints.Where(b => b.Connection1 == null).Reverse().ToList();
		}

		private List<ExtensionLineConnection.SharedPoint> SelectEndPoints() {
			return SharedPoints.Where(b => b.Connection2 == null).Reverse().ToList();
		}

		/// <summary>
		/// The hash uses the direction's angle, not its length, so (1,0) and (2,0) hash the same.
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

		public bool Equals(ExtensionLine other) {
			return this.GetHashCode() == other.GetHashCode();
		}
	}
}
