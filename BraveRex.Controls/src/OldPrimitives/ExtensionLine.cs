/*
 * Models a line that runs from a pin point along a direction through an ordered set of connected
 * elements, and builds and animates the WPF line geometries that draw it. Elements are kept in a
 * SortedSet ordered by ElementReverseComparer, and each method walks them in that order, treating
 * each element's position as the start of the next segment. InitializeGeometries must run before
 * EditGeometries, since it fills ExtensionLines and creates the tail line that EditGeometries
 * animates. ApplyPadding and CollapseToPinPoint move the elements themselves, and MergeOpenEnds
 * joins elements lacking an incoming connection with ones lacking an outgoing one. Equality and
 * hashing use only the pin point and direction.
 */
using BraveRex.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BraveRex.Controls.OldPrimitives
{
	using ElementBase = ElementModel.ElementBase;
	using ElementReverseComparer = ElementModel.ElementReverseComparer;

	public class ExtensionLine : IEquatable<ExtensionLine>
	{
		/// <summary>
		/// Tail segment from the last element out along Direction by the protuberance; created by
		/// InitializeGeometries and animated by EditGeometries.
		/// </summary>
		private System.Windows.Media.LineGeometry _visual;
		private double _padding;
		private bool _useCustomPadding;
		/// <summary>
		/// Geometry parts keyed by connection name; one name can appear in many entries, so this is
		/// a list of pairs rather than a dictionary.
		/// </summary>
		private List<KeyValuePair<string, System.Windows.Media.Geometry>> _geometries;
		private List<KeyValuePair<string, System.Windows.Media.LineGeometry>> _labels;
		private Dictionary<string, System.Windows.Media.GeometryDrawing> _connectedLines;
		private SortedSet<ElementBase> _connectedElements;
		private System.Collections.Generic.Dictionary<ElementBase, System.Windows.Media.LineGeometry> _extensionLines;
		private PinPoint _pinPoint;
		private System.Windows.Vector _direction;
		private System.Windows.Media.Geometry _geometry;
		public double padding { get { return _padding; } set { _padding = value; } }
		public bool UseCustomPadding { get { return _useCustomPadding; } set { _useCustomPadding = value; } }
		public List<KeyValuePair<string, System.Windows.Media.Geometry>> Geometries { get { return _geometries; } private set { _geometries = value; } }
		public List<KeyValuePair<string, System.Windows.Media.LineGeometry>> Labels { get { return _labels; } protected set { _labels = value; } }
		public Dictionary<string, System.Windows.Media.GeometryDrawing> ConnectionLines { get { return _connectedLines; } set { _connectedLines = value; } }
		internal SortedSet<ElementBase> ConnectedElements { get { return _connectedElements; } private set { _connectedElements = value; } }
		internal System.Collections.Generic.Dictionary<ElementBase, System.Windows.Media.LineGeometry> ExtensionLines { get { return _extensionLines; } set { _extensionLines = value; } }
		public PinPoint PinPoint { get { return _pinPoint; } private set { _pinPoint = value; } }
		public System.Windows.Vector Direction { get { return _direction; } private set { _direction = value; } }
		public System.Windows.Media.Geometry Geometry { get { return _geometry; } private set { _geometry = value; } }

		public ExtensionLine(PinPoint pinPoint, System.Windows.Vector direction, double padding = 0)
		{
			PinPoint = pinPoint;
			Direction = direction;
			ConnectedElements = new SortedSet<ElementBase>(new ElementReverseComparer());
			ConnectionLines = new System.Collections.Generic.Dictionary<string, System.Windows.Media.GeometryDrawing>();
			ExtensionLines = new System.Collections.Generic.Dictionary<ElementBase, System.Windows.Media.LineGeometry>();
			Geometries = new List<KeyValuePair<string, System.Windows.Media.Geometry>>(1);

			_useCustomPadding = false;

			// A padding of zero means no custom padding, so ApplyPadding later overwrites padding
			// with the value it is given.
			if (padding != 0)
			{
				_useCustomPadding = true;
				this.padding = padding;
			}
		}

		public void InitializeGeometries(double protuberance, double exPadding = 0)
		{
			var currentPoint = PinPoint.Point;

			ExtensionLines.Clear();

			// Snapshot in comparer order; each segment runs from the previous element's position
			// (the pin point for the first) to the current one.
			var extensionElements = ConnectedElements.ToList();
			ElementBase item;

			for (var i = 0; i < extensionElements.Count; ++i)
			{
				item = extensionElements[i];
				item.InitializeProtuberance(protuberance);

				var line = new System.Windows.Media.LineGeometry(currentPoint, item.GetPosition());

				ExtensionLines.Add(item, line);

				if (item.GetIncomingConnection() != null)
				{
					Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetIncomingConnection().Name, line));
					Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetIncomingConnection().Name, item.GetLabelGeometry()));
				}

				if (item.GetOutgoingConnection() != null)
				{
					Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetOutgoingConnection().Name, line));
					Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetOutgoingConnection().Name, item.GetLabelGeometry()));
				}

				for (var j = i; j < extensionElements.Count; ++j)
				{
					if (item.GetIncomingConnection() != null)
						Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetIncomingConnection().Name, item.GetLabelGeometry()));

					if (item.GetOutgoingConnection() != null)
						Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetOutgoingConnection().Name, item.GetLabelGeometry()));
				}

				for (var j = 0; j < extensionElements.Count; ++j)
				{
					if (item.GetIncomingConnection() != null)
						Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetIncomingConnection().Name, line));

					if (item.GetOutgoingConnection() != null)
						Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(item.GetOutgoingConnection().Name, line));
				}

				currentPoint = item.GetPosition();
			}

			// Needs at least one connected element, since First throws on an empty list. Shifting
			// the first segment's start by Direction*exPadding leaves a gap at the pin point: pin
			// (0,0), Direction (0,1), elements at (0,10) and (0,20), exPadding 2 and protuberance
			// 5 give segments (0,2)-(0,10), (0,10)-(0,20) and a tail (0,20)-(0,25).
			var connectedLine = ExtensionLines[extensionElements.First()];
			connectedLine.StartPoint = connectedLine.StartPoint + Direction*exPadding;

			_visual = new System.Windows.Media.LineGeometry(currentPoint, currentPoint + (Direction*protuberance));

			var lastItem = extensionElements.Last();

			// The tail is filed under the last element's connection names.
			if (lastItem.GetIncomingConnection() != null)
				Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(lastItem.GetIncomingConnection().Name, _visual));

			if (lastItem.GetOutgoingConnection() != null)
				Geometries.Add(new KeyValuePair<string, System.Windows.Media.Geometry>(lastItem.GetOutgoingConnection().Name, _visual));
		}

		/// <summary>
		/// Animates the segments made by InitializeGeometries to the current element positions over
		/// duration, so it relies on ExtensionLines holding every current element and on _visual
		/// existing; an empty set returns without change.
		/// </summary>
		public void EditGeometries(Duration duration, double protuberance, double exPadding = 0)
		{
			using (var enumerator = ConnectedElements.GetEnumerator())
			{
				if (!enumerator.MoveNext())
					return;

				ElementBase item = enumerator.Current;
				ElementBase secondItem;

				// The first segment again starts exPadding along Direction from the pin point,
				// matching InitializeGeometries.
				ExtensionLines[item].Edit(PinPoint.Point + (Direction * exPadding), item.GetPosition(), duration, null);
				item.EditProtuberance(duration, protuberance);

				while (enumerator.MoveNext())
				{
					secondItem = enumerator.Current;
					ExtensionLines[secondItem].Edit(item.GetPosition(), secondItem.GetPosition(), duration, null);
					secondItem.EditProtuberance(duration, protuberance);
					item = secondItem;
				}

				var endPoint = item.GetPosition() + Direction * protuberance;
				_visual.Edit(item.GetPosition(), endPoint, duration, null);
			}
		}

		/// <summary>
		/// Pairs the i-th element with no incoming connection with the i-th element with no
		/// outgoing connection, and replaces each pair with a new element at the first one's
		/// position that carries the second's incoming and the first's outgoing connection; pairs
		/// beyond the shorter list stay untouched.
		/// </summary>
		internal void MergeOpenEnds()
		{
			var orderedConnectedElements = GetElementsWithoutIncoming();
			var elements = GetElementsWithoutOutgoing();
			var newConnectedLineLength = Math.Min(orderedConnectedElements.Count, elements.Count);
			ElementBase element;
			ElementBase referenceElement;
			ElementBase tempElement;

			for (var i = 0; i < newConnectedLineLength; ++i)
			{
				element = orderedConnectedElements[i];
				referenceElement = elements[i];

				ConnectedElements.Remove(element);
				ConnectedElements.Remove(referenceElement);

				tempElement = new ElementBase(element.GetPosition(), 3);
				tempElement.SetIncomingConnection(referenceElement.GetIncomingConnection());
				tempElement.SetOutgoingConnection(element.GetOutgoingConnection());

				ConnectedElements.Add(tempElement);

				// Repoint the connections' ends at the new element so they no longer refer to the
				// removed ones.
				tempElement.GetIncomingConnection().ConnectionPoint2 = tempElement;
				tempElement.GetOutgoingConnection().ConnectionPoint1 = tempElement;
			}
		}

		/// <summary>
		/// Snaps each element lying near its padded spot to exactly padding along Direction from
		/// its predecessor (the pin point for the first) and reports whether any element snapped.
		/// </summary>
		internal bool ApplyPadding(double padding)
		{
			// With a custom padding, the given value is added to it only for this call; otherwise
			// the given value replaces the stored padding.
			if (!UseCustomPadding)
				this.padding = padding;
			else
				padding += this.padding;

			var connected = false;

			using (var enumerator = ConnectedElements.GetEnumerator())
			{
				if (!enumerator.MoveNext())
					return false;

				ElementBase previous = enumerator.Current;
				ElementBase item;

				// Snaps when this offset's squared length is below 2*padding². For example, with
				// Direction (1,0), padding 5 and pin (0,0), an element at (1,0) gives (6,0), and
				// 36 < 50, so it moves to (5,0); one at (3,0) gives 64 and stays. A padding of
				// zero never snaps, since no squared length is below 0.
				var sizeVector = (previous.GetPosition() - PinPoint.Point + Direction*padding).Round(12);

				if (sizeVector.LengthSquared < 2*(padding*padding))
				{
					previous.SetPosition(PinPoint.Point + Direction * padding);

					connected = true;
				}

				while (enumerator.MoveNext())
				{
					item = enumerator.Current;

					// Same test between neighbours, rounded to DimensionBase.RoundingDigits.
					var elementVector = (item.GetPosition() - previous.GetPosition() + Direction*padding).Round(DimensionBase.RoundingDigits);

					if (elementVector.LengthSquared < 2*(padding*padding))
					{
						item.SetPosition(previous.GetPosition() + (Direction*padding));

						connected = true;
					}

					// The next test uses this element's possibly snapped position, so snaps chain
					// down the line.
					previous = item;
				}
			}

			return connected;
		}

		/// <summary>
		/// Afterwards, ApplyPadding with a unit Direction snaps every element, spacing them padding
		/// apart from the pin point, because each offset then has squared length padding² or 0.
		/// </summary>
		internal void CollapseToPinPoint()
		{
			foreach (var item in ConnectedElements)
			{
				item.SetPosition(PinPoint.Point);
			}
		}

		private List<ElementBase> GetElementsWithoutIncoming()
		{
			var appealingConnectedElements = ConnectedElements;

			// Reversed from set order; MergeOpenEnds pairs this list with the one below by index.
			return appealingConnectedElements.Where(e => e.GetIncomingConnection() == null).Reverse().ToList();
		}

		private List<ElementBase> GetElementsWithoutOutgoing()
		{
			var appealingConnectedElements = ConnectedElements;

			return appealingConnectedElements.Where(e => e.GetOutgoingConnection() == null).Reverse().ToList();
		}

		public override int GetHashCode()
		{
			// X's hash fills the high 32 bits and Y's the low 32, cast through uint so a negative
			// Y hash cannot set the high bits; the 64-bit value is hashed and XORed with the pin
			// point's hash.
			return ((((ulong)Direction.X.GetHashCode()) << 32) | (uint)Direction.Y.GetHashCode()).GetHashCode() ^ PinPoint.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// Exact type match, so a subclass instance never equals a base instance.
			if (GetType() != obj.GetType())
				return false;

			return Equals(obj as ExtensionLine);
		}

		public bool Equals(ExtensionLine other)
		{
			// Elements, padding and geometries play no part in equality.
			return PinPoint == other.PinPoint && Direction == other.Direction;
		}
	}
}
