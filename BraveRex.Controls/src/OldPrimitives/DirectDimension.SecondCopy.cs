using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using BraveRex.Extensions;
using BraveRex.Controls.OldPrimitives;

namespace BraveRex.Controls.OldPrimitives
{
	/// <summary>
	/// Class representing a direct dimensional line.
	/// </summary>
	public sealed partial class DirectDimension : DimensionBase, IConnectibleDimension
	{
		// GEOMETRIES

		/// <summary>
		/// Line geometry between definition points.
		/// </summary>
		private LineGeometry lineMain;

		/// <summary>
		/// Geometry of the drag line.
		/// </summary>
		private readonly LineGeometry lineDrag = new LineGeometry();


		// LABEL

		/// <summary>
		/// Label of the dimensional line.
		/// </summary>
		private LabelDescription label;


		// POINTS

		private PinPoint point1;

		private PinPoint point2;

		private string name;

		private string text;

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		public string Name
		{
			get { return name; }
			private set { name = value; }
		}

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		public string Text
		{
			get { return text; }
			private set { text = value; }
		}

		public PinPoint PinPoint1
		{
			get
			{
				// When an extension line is present its pin wins over the stored point1. The
				// setter only writes point1, so reading back may not return the value just set.
				return ExtensionLine1 != null ? ExtensionLine1.PinPoint : point1;
			}
			set { point1 = value; }
		}

		public PinPoint PinPoint2
		{
			get
			{
				// Same rule as PinPoint1: the extension line pin takes precedence over point2.
				return ExtensionLine2 != null ? ExtensionLine2.PinPoint : point2;
			}
			set { point2 = value; }
		}


		// CONNECTION POINTS

		private ConnectionPoint point1Connection;

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		internal ConnectionPoint ConnectionPoint1
		{
			get { return point1Connection; }
			set { point1Connection = value; }
		}

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		ConnectionPoint IConnectibleDimension.ConnectionPoint1
		{
			get { return point1Connection; }
			set { point1Connection = value; }
		}

		private ConnectionPoint point2Connection;

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		internal ConnectionPoint ConnectionPoint2
		{
			get { return point2Connection; }
			set { point2Connection = value; }
		}

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		ConnectionPoint IConnectibleDimension.ConnectionPoint2
		{
			get { return point2Connection; }
			set { point2Connection = value; }
		}


		// EXTENSION LINES

		private ExtensionLine extensionLine1;

		private ExtensionLine extensionLine2;

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		internal ExtensionLine ExtensionLine1
		{
			get { return extensionLine1; }
			set { extensionLine1 = value; }
		}

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		internal ExtensionLine ExtensionLine2
		{
			get { return extensionLine2; }
			set { extensionLine2 = value; }
		}

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		ExtensionLine IConnectibleDimension.ExtensionLine1
		{
			get { return extensionLine1; }
			set { extensionLine1 = value; }
		}

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		ExtensionLine IConnectibleDimension.ExtensionLine2
		{
			get { return extensionLine2; }
			set { extensionLine2 = value; }
		}

		protected internal override List<KeyValuePair<string, Geometry>> Geometries { get; protected set; }

		protected internal override List<KeyValuePair<string, LabelDescription>> Labels { get; protected set; }

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		Vector IConnectibleDimension.Vector
		{
			get { return vector; }
		}

		private Vector vector;

		/// <remarks>
		/// Do not use automapped properties.
		/// </remarks>
		internal Vector Vector
		{
			get { return vector; }
			private set { vector = value; }
		}

		///<remarks>
		///Do not use automapped properties.
		///</remarks>
		ShiftOffset IConnectibleDimension.ShiftAlignment
		{
			get { return shiftAlignment; }
		}

		private ShiftOffset shiftAlignment;

		internal ShiftOffset ShiftAlignment
		{
			get { return shiftAlignment; }
			private set { shiftAlignment = value; }
		}

		LineGeometry IConnectibleDimension.Geometry
		{
			get { return lineDrag; }
		}

		Point IConnectibleDimension.LineStartPoint
		{
			get { return LineStart; }
		}

		Point IConnectibleDimension.LineEndPoint
		{
			get { return LineEnd; }
		}

		private Point LineStart
		{
			// Pulls the line start inward from connection point 1 by protuberance along
			// Orientation. LineEnd pulls back by the same amount, so the gap is symmetric at both
			// ends.
			get { return ConnectionPoint1.Point + (Orientation * protuberance); }
		}

		private Point LineEnd
		{
			get { return ConnectionPoint2.Point - (Orientation * protuberance); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DirectDimension" />.
		/// </summary>
		/// <param name="name">Self-explaining.</param>
		/// <param name="pinPoint1">Self-explaining.</param>
		/// <param name="pinPoint2">Self-explaining.</param>
		/// <param name="shiftAlignment">Self-explaining</param>
		/// <param name="orientation">Orientation of the line. The line is drawn following this orientation.</param>
		/// <remarks>
		/// In case the <paramref name="orientation" /> is <c>null</c>, then the orientation is automatically selected.
		/// </remarks>
		public DirectDimension(string name, PinPoint pinPoint1, PinPoint pinPoint2, ShiftOffset shiftAlignment = ShiftOffset.Auto, Vector? orientation = null)
			: this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation) { }

		protected internal override void InitializeGeometries(double protuberance)
		{
			// Must be stored before LineStart and LineEnd are read below, because both depend on
			// the protuberance field.
			this.protuberance = protuberance;

			// Drag line
			lineDrag.StartPoint = LineStart;
			lineDrag.EndPoint = LineEnd;

			// Line geometry
			lineMain = new LineGeometry(ConnectionPoint1.Point + (Orientation * protuberance), ConnectionPoint2.Point - (Orientation * protuberance));
			Geometries.Add(new KeyValuePair<string, Geometry>(Name, lineMain));

			// Connection points
			if (ExtensionLine1 == null)
			{
				// Connection points that belong to an extension line are left alone here and in
				// EditGeometries. Only free connection points take this dimension's protuberance.
				ConnectionPoint1.Protuberance = protuberance;
			}
			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.Protuberance = protuberance;
			}
			Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint1.Dimension1.Name, ConnectionPoint1.Geometry));
			Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint2.Dimension2.Name, ConnectionPoint2.Geometry));

			// Label
			label = new LabelDescription(Text, ConnectionPoint1.Point, ConnectionPoint2.Point, AlignmentX.Center, AlignmentY.Bottom, ShiftAlignment);
			// The handler is added once per InitializeGeometries call. Calling it twice would
			// subscribe twice and add duplicate entries to Geometries and Labels.
			label.SpaceChanged += label_SpaceChanged;
			Labels.Add(new KeyValuePair<string, LabelDescription>(Name, label));
		}

		protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
		{
			lineMain.Edit(startPoint, endPoint, duration);
		}

		protected internal override void EditGeometries(Duration duration, double protuberance)
		{
			Point startPoint, endPoint;

			this.protuberance = protuberance;

			// Drag line
			startPoint = LineStart;
			endPoint = LineEnd;
			lineDrag.StartPoint = startPoint;
			lineDrag.EndPoint = endPoint;

			// Main line
			lineMain.Edit(LineStart, LineEnd, duration);

			// Connection point 1
			if (ExtensionLine1 == null)
			{
				ConnectionPoint1.Edit(duration, protuberance);
			}

			// Connection point 2
			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.Edit(duration, protuberance);
			}

			// Label
			label.Edit(ConnectionPoint1.Point, ConnectionPoint2.Point, duration);
		}

		bool IConnectibleDimension.RearrangeConnectionPoints(double distance)
		{
			return RearrangeConnectionPoints(distance);
		}

		public void ArrangeConnectionPoints()
		{
			if (ExtensionLine1 == null)
			{
				// Reads the point1 field directly, not PinPoint1. It only runs when there is no
				// extension line, and in that case the two give the same pin.
				ConnectionPoint1.Point = point1.Point;
			}
			if (ExtensionLine2 == null)
			{
				ConnectionPoint2.Point = point2.Point;
			}
		}

		internal override bool RearrangeConnectionPoints(double distance)
		{
			bool rearranged;

			// Uses the PinPoint1 and PinPoint2 properties, which give the extension line pins when
			// extension lines exist, rather than the raw point fields.
			Vector = DimensionBase.GetVector(PinPoint1, PinPoint2, Orientation);

			// Vector is recomputed before this test, so the check runs against the current pin
			// points. Rounding to RoundingDigits stops tiny floating-point drift from counting as
			// a move.
			if ((ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(DimensionBase.RoundingDigits) == default(Vector))
			{
				rearranged = false;
			}
			else
			{
				ShiftConnectionPoint(distance);
				rearranged = true;
			}

			// The drag line is reset in both branches, so it follows the current connection points
			// even when nothing was rearranged.
			lineDrag.StartPoint = LineStart;
			lineDrag.EndPoint = LineEnd;
			return rearranged;
		}

		private void ShiftConnectionPoint(double distance)
		{
			Point start = ConnectionPoint1.Point;
			Point end = ConnectionPoint2.Point;
			Vector extensionVector = DimensionBase.GetExtensionLineVector(Vector);
			// Offset of connection point 1 from where it would sit if connection point 2 were kept
			// fixed. It is non-zero here because the caller has already found the points out of
			// line with Vector.
			Vector direction = start - (end - Vector);
			direction.Normalize();
			Vector sum = extensionVector + direction;

			// extensionVector and direction are both unit length, so the squared length of their
			// sum is below 2 exactly when they point more than 90 degrees apart. Example: opposite
			// units give 0, orthogonal ones give 2, equal ones give 4.
			if (sum.LengthSquared < 2d)
			{
				// Moves connection point 1 and leaves connection point 2 in place, so afterwards
				// ConnectionPoint2.Point - ConnectionPoint1.Point equals Vector.
				ConnectionPoint1.Point = end - Vector;
				if (ExtensionLine1 != null)
				{
					ExtensionLine1.Rearrange(distance);
				}
			}
			else
			{
				// Moves connection point 2 and leaves connection point 1 in place; the same
				// relation to Vector holds afterwards.
				ConnectionPoint2.Point = start + Vector;
				if (ExtensionLine2 != null)
				{
					ExtensionLine2.Rearrange(distance);
				}
			}
		}
	}
}
