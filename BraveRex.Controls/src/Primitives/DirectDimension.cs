/*
 * Draws a linear dimension between two pin points as one line, two connection point markers and at
 * most one extension line, with a label spanning the connection points. InitializeDimensionSegment
 * must run first: it derives Vector and Orientation, creates both connection points and picks
 * which pin point, if any, gets an extension line. InitializeGeometries then builds the drawn
 * geometries and sets IsInitialized, after which EditGeometries, the rearranging methods and label
 * shifts update the line. Connection points, extension lines and the line geometry are shared
 * state that these steps rebuild or move in place.
 */
using BraveRex.Extensions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BraveRex.Controls.Primitives
{
	public partial class DirectDimension : DimensionBase, IDimensionSegment
	{
		/// <summary>
		/// Filled by InitializeGeometries in a fixed order: the dimension line under Name, then the
		/// geometries of connection point 1 and connection point 2.
		/// </summary>
		protected readonly List<KeyValuePair<string, Geometry>> geometries;
		protected readonly List<KeyValuePair<string, ILabel>> labels;

		/// <summary>
		/// When set, no extension line is created and RearrangeConnectionPoints recomputes the
		/// direction from the pin points each time.
		/// </summary>
		private readonly bool _autoOrientation;

		/// <summary>
		/// Constructor pin points, kept apart from _pinPoint1/_pinPoint2 so that
		/// InitializeDimensionSegment can swap them for a mirrored dimension from their first
		/// values.
		/// </summary>
		private readonly PinPoint _defaultPinPoint1;
		private readonly PinPoint _defaultPinPoint2;

		private bool _skipExtensionLine;

		private LineGeometry _lineGeometry;
		/// <summary>
		/// Holds the line's current ends at once and is what IDimensionSegment.Geometry returns,
		/// while _lineGeometry is the drawn copy whose changes go through Edit with Duration and
		/// EasingFunction.
		/// </summary>
		private readonly LineGeometry _lineSegment;
		private ILabel _label;

		public string Name { get; private set; }

		public string Text { get; private set; }

		public Rect GeometryToAvoid { get; set; }

		private Vector _vector;

		protected internal Vector Vector
		{
			get { return _vector; }
			protected set { _vector = value; }
		}

		private PinPoint _pinPoint1;

		public PinPoint PinPoint1
		{
			// Once an extension line exists, its pin point takes precedence over the stored field.
			get { return ExtensionLine1 != null ? ExtensionLine1.PinPoint : _pinPoint1; }
			set { _pinPoint1 = value; }
		}

		private PinPoint _pinPoint2;

		public PinPoint PinPoint2
		{
			get { return ExtensionLine2 != null ? ExtensionLine2.PinPoint : _pinPoint2; }
			set { _pinPoint2 = value; }
		}

		private ConnectionPoint _cp1;

		ConnectionPoint IDimensionSegment.ConnectionPoint1
		{
			get { return ConnectionPoint1; }
			set { ConnectionPoint1 = value; }
		}
		
		private ConnectionPoint _cp2;

		ConnectionPoint IDimensionSegment.ConnectionPoint2
		{
			get { return ConnectionPoint2; }
			set { ConnectionPoint2 = value; }
		}

		private ExtensionLine _el1;

		ExtensionLine IDimensionSegment.ExtensionLine1
		{
			get { return ExtensionLine1; }
			set { ExtensionLine1 = value; }
		}

		private ExtensionLine _el2;

		ExtensionLine IDimensionSegment.ExtensionLine2
		{
			get { return ExtensionLine2; }
			set { ExtensionLine2 = value; }
		}

		Vector IDimensionSegment.Vector
		{
			get { return Vector; }
		}

		LineGeometry IDimensionSegment.Geometry
		{
			get { return _lineSegment; }
		}

		internal ConnectionPoint ConnectionPoint1
		{
			get { return _cp1; }
			set
			{
				Debug.Assert(Geometries.All(g => !g.Value.IsFrozen),
						"Only call this method (CreateConnection) while no geometries are frozen.");

				_cp1 = value;
			}
		}

		internal ConnectionPoint ConnectionPoint2
		{
			get { return _cp2; }
			set
			{
				Debug.Assert(Geometries.All(g => !g.Value.IsFrozen),
						"Only call this method (CreateConnection) while no geometries are frozen.");

				_cp2 = value;
			}
		}

		internal ExtensionLine ExtensionLine1
		{
			get { return _el1; }
			set
			{
				Debug.Assert(Geometries.All(g => !g.Value.IsFrozen),
						"Only call this method while no geometries are frozen.");

				_el1 = value;
			}
		}

		internal ExtensionLine ExtensionLine2
		{
			get { return _el2; }
			set
			{
				Debug.Assert(Geometries.All(g => !g.Value.IsFrozen),
						"Only call this method while no geometries are frozen.");

				_el2 = value;
			}
		}

		protected internal override IEnumerable<KeyValuePair<string, Geometry>> Geometries
		{
			get { return geometries; }
		}

		protected internal override IEnumerable<KeyValuePair<string, ILabel>> Labels
		{
			get { return labels; }
		}

		/// <summary>
		/// Keeps Vector, Orientation and the extension line direction consistent; each existing
		/// extension line gets the same perpendicular vector from GetExtensionLineVector.
		/// </summary>
		public void SetVectorAndOientations(Vector vector)
		{
			Vector = vector;

			Orientation = vector.Normalise();

			// A direct dimension has at most one extension line.
			var extensionLineVector = GetExtensionLineVector(vector);
			if (ExtensionLine1 != null)
			{
				ExtensionLine1.Vector = extensionLineVector;
			}

			if (ExtensionLine2 != null)
			{
				ExtensionLine2.Vector = extensionLineVector;
			}
		}

		public DirectDimension(
			string name,
			string text,
			ILabel label,
			PinPoint pinPoint1,
			PinPoint pinPoint2,
			Vector? orientation = null)
				: this(name, text, label, pinPoint1, pinPoint2, orientation, false, false)
		{
		}

		public DirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
				: this(name, name, label, pinPoint1, pinPoint2, orientation)
		{
		}

		public DirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool autoOrientation)
				: this(name, name, label, pinPoint1, pinPoint2, null, autoOrientation, false)
		{
		}

		public DirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool autoOrientation)
				: this(name, text, label, pinPoint1, pinPoint2, null, autoOrientation, false)
		{
		}

		/// <summary>
		/// An auto-oriented dimension follows its pin points and draws no extension line; otherwise
		/// it measures along orientation, or along the first direction of its pin points when none
		/// is given, with one extension line unless skipExtensionLine is set.
		/// </summary>
		public DirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2,
			Vector? orientation, bool autoOrientation, bool skipExtensionLine)
		{
			Name = name;
			Text = text;
			_label = label;
			_defaultPinPoint1 = _pinPoint1 = pinPoint1;
			_defaultPinPoint2 = _pinPoint2 = pinPoint2;
			_autoOrientation = autoOrientation;
			_skipExtensionLine = skipExtensionLine;
			// Without an explicit orientation the dimension measures along the direction from pin
			// point 1 to pin point 2.
			Orientation = (orientation ?? pinPoint2.Point - pinPoint1.Point).Normalise();
			_lineSegment = new LineGeometry();
			geometries = new List<KeyValuePair<string, Geometry>>(3);
			labels = new List<KeyValuePair<string, ILabel>> { new KeyValuePair<string, ILabel>(name, label) };
			// The handler edits _lineGeometry, which exists only after InitializeGeometries.
			label.Shifted += label_Shifted;
		}

		private Point GetExtensionLine1StartPoint(double protuberance)
		{
			// Insets the line by protuberance at each end: connection points (0,0) and (10,0),
			// Orientation (1,0) and protuberance 2 give a line from (2,0) to (8,0).
			return ConnectionPoint1.Point + Orientation * protuberance;
		}

		private Point GetExtensionLine1EndPoint(double protuberance)
		{
			return ConnectionPoint2.Point - Orientation * protuberance;
		}

		private void label_Shifted(object sender, LabelShiftedEventArgs e)
		{
			// Left moves the start back by the shift, or the end forward when Swap is set; Right
			// does the reverse. Any other direction leaves the line as it is.
			switch (_label.ShiftDirection)
			{
				case ShiftDirection.Left:
					if (e.Swap)
					{
						_lineSegment.EndPoint = ConnectionPoint2.Point + e.Shift;
					}
					else
					{
						_lineSegment.StartPoint = ConnectionPoint1.Point - e.Shift;
					}

					_lineGeometry.Edit(_lineSegment.StartPoint, _lineSegment.EndPoint, Duration, EasingFunction);
					break;

				case ShiftDirection.Right:
					if (e.Swap)
					{
						_lineSegment.StartPoint = ConnectionPoint1.Point - e.Shift;
					}
					else
					{
						_lineSegment.EndPoint = ConnectionPoint2.Point + e.Shift;
					}

					_lineGeometry.Edit(_lineSegment.StartPoint, _lineSegment.EndPoint, Duration, EasingFunction);
					break;

				case ShiftDirection.TopLeft:
				case ShiftDirection.Top:
				case ShiftDirection.TopRight:
				case ShiftDirection.BottomRight:
				case ShiftDirection.Bottom:
				case ShiftDirection.BottomLeft:
					return;

				default:
					return;
			}
		}

		void IDimensionSegment.InitializeDimensionSegment()
		{
			// IsInitialized is set by InitializeGeometries, so later calls change nothing.
			if (IsInitialized)
			{
				return;
			}

			// Cleared first so that a previous extension line is never left beside a new one; the
			// setters assert that no geometry is frozen.
			ExtensionLine1 = null;
			ExtensionLine2 = null;

			Vector? orientation = null;
			PinPoint pinPoint1;
			PinPoint pinPoint2;

			if (!_autoOrientation)
			{
				orientation = Orientation;
			}

			// Mirroring swaps which stored pin point acts as the first end.
			if (IsMirrored)
			{
				pinPoint1 = _defaultPinPoint2;
				pinPoint2 = _defaultPinPoint1;
			}
			else
			{
				pinPoint1 = _defaultPinPoint1;
				pinPoint2 = _defaultPinPoint2;
			}

			Vector = DimensionBase.GetVector(pinPoint1, pinPoint2, orientation);
			Orientation = Vector.Normalise();

			PinPoint1 = pinPoint1;
			PinPoint2 = pinPoint2;

			var extensionLineVector = GetExtensionLineVector(Vector);

			// Connection point 1 names this dimension as its Geometry1 and connection point 2 as
			// its Geometry2; InitializeGeometries reads the geometry names through these.
			var connectionPoint1 = new ConnectionPoint(pinPoint1.Point, 3);
			connectionPoint1.Geometry1 = this;
			ConnectionPoint1 = connectionPoint1;

			var connectionPoint2 = new ConnectionPoint(pinPoint2.Point, 3);
			connectionPoint2.Geometry2 = this;
			ConnectionPoint2 = connectionPoint2;

			// Auto-oriented dimensions stop here and get no extension line.
			if (!orientation.HasValue)
			{
				return;
			}

			var point1 = pinPoint1.Point;
			var point2 = pinPoint2.Point;
			Vector vectorToAvoid;

			// The unit direction from where one pin point would lie, if placed from the other
			// along Vector, to where it really is; it decides which side gets the extension line.
			if (IsMirrored)
			{
				vectorToAvoid = point2 - (point1 + Vector);
			}
			else
			{
				vectorToAvoid = point1 - (point2 - Vector);
			}

			vectorToAvoid.Normalize();

			var sum = (extensionLineVector + vectorToAvoid).Round(Constants.RoundFactor);

			if (_skipExtensionLine)
			{
				return;
			}

			// If both vectors are unit length, a squared length below 2 means they point more than
			// 90 degrees apart. Example: extension (0,1) and avoid (0,-1) sum to zero, so an
			// unmirrored dimension gets ExtensionLine1 at pin point 1. Mirroring inverts the
			// choice.
			if ((sum.LengthSquared < 2) ^ IsMirrored)
			{
				ExtensionLine1 = new ExtensionLine(pinPoint1, extensionLineVector, _autoOrientation);
				ExtensionLine1.ConnectionPoints.Add(ConnectionPoint1);
			}
			else
			{
				ExtensionLine2 = new ExtensionLine(pinPoint2, extensionLineVector, _autoOrientation);
				ExtensionLine2.ConnectionPoints.Add(ConnectionPoint2);
			}
		}

		protected internal override void InitializeGeometries(double protuberance, double padding)
		{
			// Rebuilt from scratch, so repeated calls never stack duplicate entries.
			geometries.Clear();

			var start = GetExtensionLine1StartPoint(protuberance);
			var end = GetExtensionLine1EndPoint(protuberance);

			_lineSegment.StartPoint = start;
			_lineSegment.EndPoint = end;

			_lineGeometry = new LineGeometry(start, end);
			geometries.Add(new KeyValuePair<string, Geometry>(Name, _lineGeometry));

			// A connection point owned by an extension line has its geometry built there, so only
			// free ones are set up here.
			if (ExtensionLine1 == null)
			{
				ConnectionPoint1.InitializeGeometry(protuberance);
			}

			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.InitializeGeometry(protuberance);
			}

			geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint1.Geometry1.Name, ConnectionPoint1.Geometry));
			geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint2.Geometry2.Name, ConnectionPoint2.Geometry));

			// The label spans the connection points, not the inset line ends, with padding as its
			// area height.
			_label.AreaHeight = padding;
			_label.StartPoint = ConnectionPoint1.Point;
			_label.EndPoint = ConnectionPoint2.Point;

			IsInitialized = true;
		}

		protected internal override void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false)
		{
			// Editing needs _lineGeometry and the connection point geometries from
			// InitializeGeometries.
			if (!IsInitialized)
			{
				throw new System.InvalidOperationException();
			}

			var start = GetExtensionLine1StartPoint(protuberance);
			var end = GetExtensionLine1EndPoint(protuberance);

			_lineSegment.StartPoint = start;
			_lineSegment.EndPoint = end;

			// _lineSegment takes the new ends at once while the drawn line animates towards them.
			_lineGeometry.Edit(start, end, Duration, EasingFunction);

			if (ExtensionLine1 == null)
			{
				ConnectionPoint1.EditGeometry(protuberance, Duration, EasingFunction);
			}

			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.EditGeometry(protuberance, Duration, EasingFunction);
			}

			_label.AreaHeight = padding;
			_label.StartPoint = ConnectionPoint1.Point;
			_label.EndPoint = ConnectionPoint2.Point;
		}

		/// <summary>
		/// Resets free connection points to the stored pin points; points that belong to an
		/// extension line stay where that line put them.
		/// </summary>
		public void ArrangeConnectionPoints()
		{
			if (ExtensionLine1 == null)
			{
				ConnectionPoint1.Point = _pinPoint1.Point;
			}

			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.Point = _pinPoint2.Point;
			}
		}

		internal override bool RearrangeConnectionPoints(double distance, double protuberance)
		{
			var rearranged = false;

			// Auto-oriented dimensions take a new direction from the pin points and pass it to the
			// extension lines; others keep their Orientation and only recompute Vector.
			if (_autoOrientation)
			{
				SetVectorAndOientations(DimensionBase.GetVector(PinPoint1, PinPoint2, null));
			}
			else
			{
				Vector = DimensionBase.GetVector(PinPoint1, PinPoint2, Orientation);
			}

			// The offset between the connection points should equal Vector. Example: points (0,0)
			// and (10,2) with Vector (10,0) leave (0,2) after rounding, so they are shifted.
			if ((ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(Constants.RoundFactor) != new Vector())
			{
				ShiftConnectionPoints(distance);

				rearranged = true;
			}

			// Only _lineSegment follows the move here; the drawn line changes on the next
			// EditGeometries.
			_lineSegment.StartPoint = GetExtensionLine1StartPoint(protuberance);
			_lineSegment.EndPoint = GetExtensionLine1EndPoint(protuberance);

			return rearranged;
		}

		bool IDimensionSegment.RearrangeConnectionPoints(double distance, double protuberance)
		{
			return RearrangeConnectionPoints(distance, protuberance);
		}

		internal override bool ResolveOverlaps(double distance)
		{
			// A Rect left at its default value equals this one, meaning there is nothing to avoid.
			if (GeometryToAvoid.Equals(new Rect(0, 0, 0, 0)))
			{
				return false;
			}

			// Starts at the left connection point's X and at connection point 1's Y.
			var startPoint = new Point(System.Math.Min(ConnectionPoint1.Point.X, ConnectionPoint2.Point.X), ConnectionPoint1.Point.Y);
			// This is a zero-height strip spanning the dimension along X.
			var geometryToAvoid = new Rect(startPoint, new Size(System.Math.Abs(ConnectionPoint2.Point.X - ConnectionPoint1.Point.X), 0));

			if (!GeometryToAvoid.Intersects(geometryToAvoid))
			{
				return false;
			}

			// At most one extension line exists, so both points move along the direction the
			// extension lines leave the pin points in.
			var extensionLineVector = GetExtensionLineVector(Vector);

			// Both points move by the same amount, so the dimension keeps its length and
			// direction; true tells the caller a move happened.
			var connectionPoint1 = ConnectionPoint1;
			connectionPoint1.Point = connectionPoint1.Point + extensionLineVector * distance;

			var connectionPoint2 = ConnectionPoint2;
			connectionPoint2.Point = connectionPoint2.Point + extensionLineVector * distance;

			return true;
		}

		/// <summary>
		/// Moves one connection point so that the two differ by exactly Vector. Example: Vector
		/// (10,0), points (0,0) and (10,2) give direction (0,-1); with extension vector (0,1) the
		/// sum is zero, so point 1 moves to (0,2).
		/// </summary>
		private void ShiftConnectionPoints(double distance)
		{
			var point1 = ConnectionPoint1.Point;
			var point2 = ConnectionPoint2.Point;

			var extensionLineVector = GetExtensionLineVector(Vector);
			var direction = point1 - (point2 - Vector);
			direction.Normalize();

			// Unlike the rounded test in InitializeDimensionSegment, this compares the raw sum and
			// includes a squared length of exactly 2.
			if ((extensionLineVector + direction).LengthSquared <= 2)
			{
				ConnectionPoint1.Point = point2 - Vector;

				if (ExtensionLine1 != null)
				{
					// The extension line that carries the moved point is lengthened by distance.
					ExtensionLine1.Extend(distance);
				}
			}
			else
			{
				ConnectionPoint2.Point = point1 + Vector;

				if (ExtensionLine2 != null)
				{
					ExtensionLine2.Extend(distance);
				}
			}
		}
	}
}
