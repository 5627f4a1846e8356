/*
 * Draws a straight dimension line between two pins, with an end mark at each connection point and
 * a centred text label, as one of the DimensionBase kinds. The constructor puts the connection
 * points on the pins. BuildGeometries then creates the line, the end marks and the label and adds
 * them to the shared Geometries and Labels lists, so it must run before UpdateGeometries or
 * EnlargeGeometry, which only edit what it made. RearrangeConnectionPoints moves one connection
 * point so the two are again exactly one Vector apart. The IConnectedDimension members let
 * attached extension lines read and replace the connection points, the extension lines and an
 * unanimated copy of the line.
 */
namespace BraveRex.OldControls.Primitives
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Media;
    using BraveRex.Extensions;

    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    public partial class DirectDimension : DimensionBase, IConnectedDimension
    {
        /// <summary>
        /// The visible dimension line: created in BuildGeometries and then only edited, with
        /// animation, by UpdateGeometries and EnlargeGeometry.
        /// </summary>
        private LineGeometry _geometry;
        /// <summary>
        /// Holds the same endpoints as _geometry but is set directly without animation, so
        /// IConnectedDimension.Geometry always reports the line's target position.
        /// </summary>
        private LineGeometry _helpLineGeometry;
        private LabelDescription _label;
        private PinPoint _pinPoint1;
        private PinPoint _pinPoint2;
        private string _name;
        private string _text;

        private ConnectionPoint _connectionPoint1;
        private ConnectionPoint _connectionPoint2;
        private ExtensionLine _extensionLine1;
        private ExtensionLine _extensionLine2;

        private List<KeyValuePair<string, Geometry>> _geometries;
        private List<KeyValuePair<string, LabelDescription>> _labels;

        private Vector _vector;
        private ShiftOffset _shiftAlignment;

        public DirectDimension(
            string name,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            ShiftOffset shiftAlignment = ShiftOffset.Auto,
            Vector? orientation = null)
            : this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation)
        {
        }

        /// <summary>
        /// A dimension that ends on its pins, without extension lines: its connection points start
        /// on the pins and ArrangeConnectionPoints puts them back there. The label shows text, or
        /// the name when text is null.
        /// </summary>
        public DirectDimension(
            string name,
            string text,
            PinPoint pinPoint1,
            PinPoint pinPoint2,
            ShiftOffset shiftAlignment = ShiftOffset.Auto,
            Vector? orientation = null)
        {
            Name = name;
            Text = text ?? name;
            ShiftAlignment = shiftAlignment;
            _pinPoint1 = pinPoint1;
            _pinPoint2 = pinPoint2;
            // Vector is the offset from connection point 1 to connection point 2 that
            // RearrangeConnectionPoints restores; Orientation is its unit direction and is used to
            // pull the line ends inward.
            Vector = GetVector(pinPoint1, pinPoint2, orientation);
            Orientation = Vector.Normalise();
            Geometries = new List<KeyValuePair<string, Geometry>>();
            Labels = new List<KeyValuePair<string, LabelDescription>>();
            _helpLineGeometry = new LineGeometry();
            // Connection point 1 records this dimension as Dimension1 and point 2 as Dimension2;
            // BuildGeometries uses those names as the keys for the end mark geometries.
            ConnectionPoint1 = new ConnectionPoint(pinPoint1.Point) { Dimension1 = this };
            ConnectionPoint2 = new ConnectionPoint(pinPoint2.Point) { Dimension2 = this };
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string Text
        {
            get { return _text; }
            private set { _text = value; }
        }

        public PinPoint PinPoint1
        {
            get
            {
                // Once an extension line is attached, its pin takes precedence; the setter still
                // writes the private field, which is read only while no extension line exists.
                return ExtensionLine1 == null ? _pinPoint1 : ExtensionLine1.PinPoint;
            }

            set { _pinPoint1 = value; }
        }

        public PinPoint PinPoint2
        {
            get
            {
                return ExtensionLine2 == null ? _pinPoint2 : ExtensionLine2.PinPoint;
            }

            set { _pinPoint2 = value; }
        }

        internal ConnectionPoint ConnectionPoint1
        {
            get { return _connectionPoint1; }
            set { _connectionPoint1 = value; }
        }

        internal ConnectionPoint ConnectionPoint2
        {
            get { return _connectionPoint2; }
            set { _connectionPoint2 = value; }
        }

        internal ExtensionLine ExtensionLine1
        {
            get { return _extensionLine1; }
            set { _extensionLine1 = value; }
        }

        internal ExtensionLine ExtensionLine2
        {
            get { return _extensionLine2; }
            set { _extensionLine2 = value; }
        }

        protected internal override List<KeyValuePair<string, Geometry>> Geometries
        {
            get { return _geometries; }
            protected set { _geometries = value; }
        }

        protected internal override List<KeyValuePair<string, LabelDescription>> Labels
        {
            get { return _labels; }
            protected set { _labels = value; }
        }

        protected internal Vector Vector
        {
            get { return _vector; }
            protected set { _vector = value; }
        }

        protected internal ShiftOffset ShiftAlignment
        {
            get { return _shiftAlignment; }
            protected set { _shiftAlignment = value; }
        }

        /// <summary>
        /// Exposes the help line rather than _geometry, so a caller sees the final endpoints even
        /// while an animation is still running.
        /// </summary>
        LineGeometry IConnectedDimension.Geometry
        {
            get { return _helpLineGeometry; }
        }

        ConnectionPoint IConnectedDimension.ConnectionPoint1
        {
            get { return ConnectionPoint1; }
            set { ConnectionPoint1 = value; }
        }

        ConnectionPoint IConnectedDimension.ConnectionPoint2
        {
            get { return ConnectionPoint2; }
            set { ConnectionPoint2 = value; }
        }

        ExtensionLine IConnectedDimension.ExtensionLine1
        {
            get { return ExtensionLine1; }
            set { ExtensionLine1 = value; }
        }

        ExtensionLine IConnectedDimension.ExtensionLine2
        {
            get { return ExtensionLine2; }
            set { ExtensionLine2 = value; }
        }

        Vector IConnectedDimension.Vector
        {
            get { return Vector; }
        }

        ShiftOffset IConnectedDimension.ShiftAlignment
        {
            get { return ShiftAlignment; }
        }

        Point IConnectedDimension.LineStartPoint
        {
            get { return LineStartPoint; }
        }

        Point IConnectedDimension.LineEndPoint
        {
            get { return LineEndPoint; }
        }

        private Point LineStartPoint
        {
            // The line starts protuberance units inside the connection point; with connection
            // points (0,0) and (10,0), Orientation (1,0) and protuberance 2, the line runs from
            // (2,0) to (8,0).
            get { return ConnectionPoint1.Point + Orientation * protuberance; }
        }

        private Point LineEndPoint
        {
            get { return ConnectionPoint2.Point - Orientation * protuberance; }
        }

        protected internal override void BuildGeometries(double protuberance)
        {
            // Stores protuberance in the shared field because LineStartPoint and LineEndPoint read
            // it.
            this.protuberance = protuberance;

            _helpLineGeometry.StartPoint = LineStartPoint;
            _helpLineGeometry.EndPoint = LineEndPoint;

            _geometry = new LineGeometry(ConnectionPoint1.Point + Orientation * protuberance, ConnectionPoint2.Point - Orientation * protuberance);

            // Each call appends new entries to Geometries and Labels, keyed by Name.
            Geometries.Add(new KeyValuePair<string, Geometry>(Name, _geometry));

            // An end mark is set up here only for a connection point that has no extension line
            // attached.
            if (ExtensionLine1 == null)
            {
                ConnectionPoint1.InitializeGeometry(protuberance);
            }

            if (ExtensionLine2 == null)
            {
                ConnectionPoint2.InitializeGeometry(protuberance);
            }

            // The keys come from the connection points' owning dimensions, which start as this one
            // but can differ once a connection point has been replaced through
            // IConnectedDimension.
            Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint1.Dimension1.Name, ConnectionPoint1.Geometry));
            Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint2.Dimension2.Name, ConnectionPoint2.Geometry));

            _label = new LabelDescription(
                Text,
                ConnectionPoint1.Point,
                ConnectionPoint2.Point,
                AlignmentX.Center,
                AlignmentY.Bottom,
                ShiftAlignment);

            // Space changes reported by the label are handled by label_SpaceChanged.
            _label.SpaceChanged += label_SpaceChanged;

            Labels.Add(new KeyValuePair<string, LabelDescription>(Name, _label));
        }

        protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
            _geometry.Edit(startPoint, endPoint, duration);
        }

        protected internal override void UpdateGeometries(Duration duration, double protuberance)
        {
            this.protuberance = protuberance;

            var lineStartPoint = LineStartPoint;
            var lineEndPoint = LineEndPoint;

            _helpLineGeometry.StartPoint = lineStartPoint;
            _helpLineGeometry.EndPoint = lineEndPoint;

            // The main line animates towards the same endpoints that the help line has just been
            // given.
            _geometry.Edit(LineStartPoint, LineEndPoint, duration);

            if (ExtensionLine1 == null)
            {
                ConnectionPoint1.EnlargeGeometry(duration, protuberance);
            }

            if (ExtensionLine2 == null)
            {
                ConnectionPoint2.EnlargeGeometry(duration, protuberance);
            }

            // The label is re-spanned between the connection points themselves, not between the
            // shortened line ends.
            _label.Edit(ConnectionPoint1.Point, ConnectionPoint2.Point, duration);
        }

        bool IConnectedDimension.RearrangeConnectionPoints(double distance)
        {
            return RearrangeConnectionPoints(distance);
        }

        /// <summary>
        /// Puts the free connection points back on the stored pin fields; a connection point that
        /// has an extension line is left where it is.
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

        internal override bool RearrangeConnectionPoints(double distance)
        {
            // The vector is recomputed from the current pins, which are the extension lines' pins
            // when those are attached, while the stored Orientation is kept.
            Vector = GetVector(PinPoint1, PinPoint2, Orientation);

            // This is the gap between the actual and the wanted offset of the connection points,
            // rounded to RoundingDecimals so that floating-point noise does not count as a
            // misalignment.
            var connectionVektor = (ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(RoundingDecimals);

            bool result;

            if (connectionVektor != new Vector())
            {
                GetMoveVektor(distance);
                result = true;
            }
            else
            {
                result = false;
            }

            // The help line is refreshed whether or not a point moved, so it follows a changed
            // Vector too.
            _helpLineGeometry.StartPoint = LineStartPoint;
            _helpLineGeometry.EndPoint = LineEndPoint;

            // True means one connection point was moved and its extension line, if any, was asked
            // to adjust.
            return result;
        }

        private void GetMoveVektor(double distance)
        {
            var startPoint = ConnectionPoint1.Point;
            var endPoint = ConnectionPoint2.Point;

            var extensionLineVector = GetExtensionLineVector(Vector);
            // This equals minus the unrounded gap from RearrangeConnectionPoints, so it is
            // non-zero whenever this method runs and Normalize has a direction to work with.
            var vectorBetweenPoints = startPoint - (endPoint - Vector);

            vectorBetweenPoints.Normalize();

            // Both summands have unit length when extensionLineVector does; then the squared
            // length is 2 plus twice their dot product, so the test below is below 2 when they
            // point more apart than together.
            var moveVector = extensionLineVector + vectorBetweenPoints;

            // Example: extensionLineVector (0,1) and vectorBetweenPoints (0,-1) sum to (0,0),
            // squared length 0, so point 1 moves; with (0,1) and (0,1) the sum (0,2) has squared
            // length 4, so point 2 moves.
            if (moveVector.LengthSquared < 2d)
            {
                // Point 1 is placed one Vector before point 2; only the extension line on the
                // moved side is told to adjust.
                ConnectionPoint1.Point = endPoint - Vector;

                if (ExtensionLine1 != null)
                {
                    ExtensionLine1.AdjustSharedPoints(distance);
                }
            }
            else
            {
                ConnectionPoint2.Point = startPoint + Vector;

                if (ExtensionLine2 != null)
                {
                    ExtensionLine2.AdjustSharedPoints(distance);
                }
            }
        }
    }
}
