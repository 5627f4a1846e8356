using System;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls.Viewers.Generators;

namespace BraveRex.Controls.OldPrimitives {
	/// <summary>
	/// The explicit interface members share the private fields with the internal accessor methods.
	/// A value set through either path is seen by the other.
	/// </summary>
	public class DimensionSegment : IDimensionElement {
		/// <summary>
		/// Gets the name of this dimension segment.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the string representation of the dimension text.
		/// </summary>
		/// <remarks>
		/// This value is typically the distance calculation between the two reference points in the
		/// parent model.
		/// </remarks>
		public string Text { get; private set; }

		/// <summary>
		/// Gets or sets the <see cref="PinPoint"/> acting as the location for the segment.
		/// </summary>
		public PinPoint Point { get; set; }

		/// <summary>
		/// Gets the line geometry representing this <see cref="DimensionSegment"/>.
		/// </summary>
		LineGeometry IDimensionElement.Geometry { get { throw new NotSupportedException(); } }

		/// <summary>
		/// Gets the orientation of the segment.
		/// </summary>
		public Vector Orientation { get; private set; }

		/// <summary>
		/// Gets the primary connection point.
		/// </summary>
		ConnectionPoint IDimensionElement.ConnectionPoint1 {
			// This reads the same field as ConnectionPointOne(), with no copy or validation in
			// between.
			get { return _cp1; }
			set { _cp1 = value; }
		}

		/// <summary>
		/// Gets the secondary connection point.
		/// </summary>
		ConnectionPoint IDimensionElement.ConnectionPoint2 {
			// This reads the same field as ConnectionPointTwo(), with no copy or validation in
			// between.
			get { return _cp2; }
			set { _cp2 = value; }
		}

		/// <summary>
		/// Gets the primary extension line.
		/// </summary>
		ExtensionLine IDimensionElement.ExtensionLine1 {
			// This reads the same field as ExtensionLineOne().
			get { return _el1; }
			set { _el1 = value; }
		}

		/// <summary>
		/// Gets the secondary extension line.
		/// </summary>
		ExtensionLine IDimensionElement.ExtensionLine2 {
			// This reads the same field as ExtensionLineTwo().
			get { return _el2; }
			set { _el2 = value; }
		}

		/// <summary>
		/// These fields start as their default values until one of the setters runs, so callers
		/// must assign them before calling RearrangeConnectionPoints.
		/// </summary>
		ConnectionPoint _cp1, _cp2;
		Vector _orientation;
		ExtensionLine _el1, _el2;

		/// <summary>
		/// Gets or sets the connection point one.
		/// </summary>
		internal ConnectionPoint ConnectionPointOne() { return _cp1; }
		internal void ConnectionPointOneSetValue(ConnectionPoint value) { _cp1 = value; }

		/// <summary>
		/// Gets or sets the connection point two.
		/// </summary>
		internal ConnectionPoint ConnectionPointTwo() { return _cp2; }
		internal void ConnectionPointTwoSetValue(ConnectionPoint value) { _cp2 = value; }

		/// <summary>
		/// Gets or sets the extension line one.
		/// </summary>
		internal ExtensionLine ExtensionLineOne() { return _el1; }
		internal void ExtensionLineOneSetValue(ExtensionLine value) { _el1 = value; }

		/// <summary>
		/// Gets or sets the extension line two.
		/// </summary>
		internal ExtensionLine ExtensionLineTwo() { return _el2; }
		internal void ExtensionLineTwoSetValue(ExtensionLine value) { _el2 = value; }

		/// <summary>
		/// Gets or sets the orientation.
		/// </summary>
		internal Vector VectorGet() { return _orientation; }
		internal void VectorSetValue(Vector value) { _orientation = value; }

		/// <summary>
		/// This reads the orientation set through VectorSetValue, which is a different value from
		/// the public Orientation property.
		/// </summary>
		Vector IDimensionElement.Vector { get { return VectorGet(); } }

		/// <summary>
		/// Adjusts the position of the connecting points by the specified distance.
		/// </summary>
		/// <param name="distance">The distance to adjust by.</param>
		/// <returns>True if the operation success; otherwise false.</returns>
		bool IDimensionElement.RearrangeConnectionPoints(double distance) {
			// The rearrangement is refused when the second pinned point lies exactly one
			// orientation vector beyond the first. Example: pinned points (0,0) and (3,4) with
			// orientation (3,4) return false. The test is exact equality of doubles, so a tiny
			// rounding difference lets the rearrangement go ahead.
			if (ConnectionPointOne().XYPointPinned == ConnectionPointTwo().XYPointPinned - VectorGet())
				return false;

			// This is reached only when the check above did not match, and the method then always
			// reports success.
			PerformRearrangeOperation(distance);

			return true;
		}

		private void PerformRearrangeOperation(double distance) {
		}

		/// <summary>
		/// Gets the shift alignment of this segment.
		/// </summary>
		ShiftOffset IDimensionElement.ShiftAlignment { get { throw new NotSupportedException(); } }

		/// <summary>
		/// Gets the line start-point that this segment represents.
		/// </summary>
		Point IDimensionElement.LineStartPoint { get { throw new NotSupportedException(); } }

		/// <summary>
		/// Gets the line end-point that this segment represents.
		/// </summary>
		Point IDimensionElement.LineEndPoint { get { throw new NotSupportedException(); } }

		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionSegment"/> class.
		/// </summary>
		public DimensionSegment() {
		}
	}
}
