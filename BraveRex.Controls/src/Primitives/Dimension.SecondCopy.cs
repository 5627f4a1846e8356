/*
 * Draws a dimension between two pin points: a measurement line runs between two connection points
 * that sit on extension lines from those pins, with a label spanning them.
 * InitializeDimensionSegment builds the extension lines and connection points, swapping the pins
 * when mirrored. InitializeGeometries must run after it because it reads the connection points; it
 * creates the rendered line and sets IsInitialized, after which EditGeometries and label shifts
 * update that line. _geometry holds the target endpoints, while _lineGeometry is the geometry
 * exposed through Geometries and is moved to those targets with Edit. RearrangeConnectionPoints,
 * ShiftConnectionPoints and AdjustGeometry move connection points so that their difference matches
 * Vector, or so that the line clears GeometryToAvoid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.Controls.Primitives
{
    public partial class Dimension : ExtendedDimension, DimensionSegments.IDimension
    {
        #region Fields

        /// <summary>
        /// When true, RearrangeConnectionPoints and InitializeDimensionSegment pass a null
        /// orientation to GetVector and re-derive Orientation; when false, the current Orientation
        /// is passed in as a constraint.
        /// </summary>
        private readonly bool _convertTo2D;


        /// <summary>
        /// Pins as supplied; InitializeDimensionSegment swaps their roles when IsMirrored is set.
        /// </summary>
        private readonly PinPoint _pinPoint1;
        private readonly PinPoint _pinPoint2;
        /// <summary>
        /// The geometry published in geometries; it is replaced on every InitializeGeometries call
        /// and is null until then.
        /// </summary>
        private LineGeometry _lineGeometry;
        /// <summary>
        /// Target endpoints for the line, exposed through IDimension.Geometry; _lineGeometry is
        /// edited toward these values.
        /// </summary>
        private readonly LineGeometry _geometry;
        private ILabel _label;
        protected readonly List<KeyValuePair<string, Geometry>> geometries;
        protected readonly List<KeyValuePair<string, ILabel>> labels;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Passes false for the extra constructor argument.
        /// </summary>
        public Dimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            : this(name, text, label, pinPoint1, pinPoint2, orientation, false)
        {
        }

        /// <summary>
        /// Uses name as both the name and the text.
        /// </summary>
        public Dimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            : this(name, name, label, pinPoint1, pinPoint2, orientation)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the text name of the <see cref="ExtendedDimension"/>.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the text value associated with this <see cref="ExtendedDimension"/>.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="Rect"/> area that the <see cref="ExtendedDimension"/> would avoid, if possible.
        /// </summary>
        public Rect GeometryToAvoid { get; set; }

        /// <summary>
        /// Gets <see cref="PinPoint"/> 1.
        /// </summary>
        public PinPoint PinPoint1 => ExtensionLine1.PinPoint;

        /// <summary>
        /// Gets <see cref="PinPoint"/> 2.
        /// </summary>
        public PinPoint PinPoint2 => ExtensionLine2.PinPoint;

        internal DimensionSegments.ConnectionPoint ConnectionPoint1 { get; set; }

        internal DimensionSegments.ConnectionPoint ConnectionPoint2 { get; set; }

        /// <summary>
        /// After mirroring, ExtensionLine1 carries the second pin supplied, so PinPoint1 returns
        /// that pin.
        /// </summary>
        internal DimensionSegments.ExtensionLine ExtensionLine1 { get; set; }

        internal DimensionSegments.ExtensionLine ExtensionLine2 { get; set; }

        protected internal override IEnumerable<KeyValuePair<string, Geometry>> Geometries { get { return geometries; } }
		protected internal override IEnumerable<KeyValuePair<string, ILabel>> Labels { get { return labels; } }

        /// <summary>
        /// Expected to equal ConnectionPoint2.Point minus ConnectionPoint1.Point;
        /// RearrangeConnectionPoints checks this and shifts a point when they differ.
        /// </summary>
        protected internal Vector Vector { get; protected set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Keeps Vector, Orientation and both extension line directions consistent, so a new vector
        /// never leaves stale extension directions.
        /// </summary>
        public void SetVectorAndOientations(Vector vector)
        {
            Vector = vector;
            Orientation = vector.Normalise();
            Vector extensionLineVector = DimensionBase.GetExtensionLineVector(vector);
            ExtensionLine1.Vector = extensionLineVector;
            ExtensionLine2.Vector = extensionLineVector;
        }

        /// <summary>
        /// Insets the start by protuberance along Orientation; with CP1 (0,0), CP2 (100,0) and
        /// protuberance 5, the line runs from (5,0) to (95,0).
        /// </summary>
        private Point GetStartPoint(double protuberance)
        {
            return ConnectionPoint1.Point + Orientation * protuberance;
        }

        private Point GetEndPoint(double protuberance)
        {
            return ConnectionPoint2.Point - Orientation * protuberance;
        }

        /// <summary>
        /// Moves one end of the target line by the label's shift, choosing the end from the label's
        /// ShiftDirection and e.Swap, then edits the rendered line to match. For Left and Right
        /// only the X of the shift is applied to the end point; for Top and Bottom only the Y is
        /// applied to the start point. The moved end is measured from the connection point, not
        /// from the inset point.
        /// </summary>
        private void OnLabelShifted(object sender, LabelShiftedEventArgs e)
        {
            switch (_label.ShiftDirection)
            {
                case ShiftDirection.Left:
                    if (e.Swap)
                        _geometry.EndPoint = new Point(ConnectionPoint2.Point.X + e.Shift.X, ConnectionPoint2.Point.Y);
                    else
                        _geometry.StartPoint = ConnectionPoint1.Point - e.Shift;
                    break;
                case ShiftDirection.Top:
                    if (e.Swap)
                        _geometry.StartPoint = new Point(ConnectionPoint1.Point.X, ConnectionPoint1.Point.Y + e.Shift.Y);
                    else
                        _geometry.EndPoint = ConnectionPoint2.Point + e.Shift;
                    break;
                case ShiftDirection.Right:
                    if (e.Swap)
                        _geometry.StartPoint = ConnectionPoint1.Point - e.Shift;
                    else
                        _geometry.EndPoint = new Point(ConnectionPoint2.Point.X + e.Shift.X, ConnectionPoint2.Point.Y);
                    break;
                case ShiftDirection.Bottom:
                    if (e.Swap)
                        _geometry.EndPoint = ConnectionPoint2.Point + e.Shift;
                    else
                        _geometry.StartPoint = new Point(ConnectionPoint1.Point.X, ConnectionPoint1.Point.Y + e.Shift.Y);
                    break;
                default:
                    // Unknown directions leave both geometries unchanged.
                    return;
            }

            _lineGeometry.Edit(_geometry.StartPoint, _geometry.EndPoint, Duration, EasingFunction);
        }

        protected internal override void InitializeGeometries(double protuberance, double padding)
        {
            // Clearing first keeps repeated calls from adding duplicate entries under Name.
            geometries.Clear();

            Point startPoint = GetStartPoint(protuberance);
            Point endPoint = GetEndPoint(protuberance);
            _geometry.StartPoint = startPoint;
            _geometry.EndPoint = endPoint;
            _lineGeometry = new LineGeometry(startPoint, endPoint);
            geometries.Add(new KeyValuePair<string, Geometry>(Name, _lineGeometry));

            // The label spans the connection points themselves, not the inset line ends.
            _label.AreaHeight = padding;
            _label.StartPoint = ConnectionPoint1.Point;
            _label.EndPoint = ConnectionPoint2.Point;

            // This also makes InitializeDimensionSegment return early from now on.
            IsInitialized = true;
        }

        protected internal override void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false)
        {
            // Without a prior InitializeGeometries there is no _lineGeometry to edit.
            if (!IsInitialized)
                throw new InvalidOperationException();

            Point startPoint = GetStartPoint(protuberance);
            Point endPoint = GetEndPoint(protuberance);
            _geometry.StartPoint = startPoint;
            _geometry.EndPoint = endPoint;
            _lineGeometry.Edit(startPoint, endPoint, Duration, EasingFunction);

            _label.AreaHeight = padding;
            _label.StartPoint = ConnectionPoint1.Point;
            _label.EndPoint = ConnectionPoint2.Point;
        }

        internal override bool RearrangeConnectionPoints(double distance, double protuberance)
        {
            // In 2D mode the orientation is recomputed from the pins and pushed to the extension
            // lines; otherwise only Vector changes and Orientation constrains it.
            if (_convertTo2D)
                SetVectorAndOientations(DimensionBase.GetVector(PinPoint1, PinPoint2, null));
            else
                Vector = DimensionBase.GetVector(PinPoint1, PinPoint2, Orientation);

            bool rearranged = false;
            // Rounding with Constants.RoundFactor keeps tiny floating-point differences from
            // triggering a shift.
            if ((ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(Constants.RoundFactor) != default(Vector))
            {
                ShiftConnectionPoints(distance);
                rearranged = true;
            }

            // Only the target geometry is updated here; the rendered line changes on the next
            // EditGeometries.
            _geometry.StartPoint = GetStartPoint(protuberance);
            _geometry.EndPoint = GetEndPoint(protuberance);
            return rearranged;
        }

        internal override bool AdjustGeometry(double distance)
        {
            // An unset Rect equals (0,0,0,0), so nothing is avoided by default.
            if (GeometryToAvoid.Equals(new Rect(0d, 0d, 0d, 0d)))
                return false;

            // A zero-height band at ConnectionPoint1's Y, spanning the X range of the two
            // connection points.
            Rect area = new Rect(ConnectionPoint1.Point, new Point(ConnectionPoint2.Point.X, ConnectionPoint1.Point.Y));
            if (GeometryToAvoid.Intersects(area))
            {
                // Both connection points slide outward along their extension lines by the same
                // distance, so the measurement line stays parallel.
                ConnectionPoint1.Point = ConnectionPoint1.Point + ExtensionLine1.Vector * distance;
                ConnectionPoint2.Point = ConnectionPoint2.Point + ExtensionLine2.Vector * distance;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves whichever connection point lags behind along the extension direction, so it lands
        /// exactly Vector away from the other, then extends that point's extension line by
        /// distance.
        /// </summary>
        private void ShiftConnectionPoints(double distance)
        {
            Point point1 = ConnectionPoint1.Point;
            Point point2 = ConnectionPoint2.Point;
            Vector extensionLineVector = DimensionBase.GetExtensionLineVector(Vector);
            // The difference between ConnectionPoint1 and the place it should occupy, point2 minus
            // Vector.
            Vector offset = point1 - (point2 - Vector);
            offset.Normalize();

            // For unit vectors, a squared sum of at most 2 means their dot product is at most
            // zero, so ConnectionPoint1 is behind its target. Example: extension (0,-1), Vector
            // (100,0), CP1 (0,-10), CP2 (100,-20) gives offset (0,1) and a sum of (0,0), so CP1
            // moves to (0,-20).
            if ((extensionLineVector + offset).LengthSquared <= 2d)
            {
                ConnectionPoint1.Point = point2 - Vector;
                ExtensionLine1.Extend(distance);
            }
            else
            {
                // Here ConnectionPoint2 is the one behind its target, because its offset is the
                // negation of ConnectionPoint1's.
                ConnectionPoint2.Point = point1 + Vector;
                ExtensionLine2.Extend(distance);
            }
        }

        #endregion Methods

        #region IDimension methods

        void DimensionSegments.IDimension.InitializeDimensionSegment()
        {
            // Once initialized, the segments are kept and never rebuilt.
            if (IsInitialized)
                return;

            Vector? orientation = _convertTo2D ? (Vector?)null : Orientation;

            PinPoint pinPoint1;
            PinPoint pinPoint2;
            // Mirroring swaps which pin feeds the first extension line and connection point, which
            // reverses the sign of Vector.
            if (IsMirrored)
            {
                pinPoint1 = _pinPoint2;
                pinPoint2 = _pinPoint1;
            }
            else
            {
                pinPoint1 = _pinPoint1;
                pinPoint2 = _pinPoint2;
            }

            Vector = DimensionBase.GetVector(pinPoint1, pinPoint2, orientation);
            Orientation = Vector.Normalise();
            Vector extensionLineVector = DimensionBase.GetExtensionLineVector(Vector);

            ExtensionLine1 = new DimensionSegments.ExtensionLine(pinPoint1, extensionLineVector, _convertTo2D);
            // Each connection point starts on its pin and registers this dimension as its first or
            // second owner.
            var connectionPoint1 = new DimensionSegments.ConnectionPoint(pinPoint1.Point, 3d);
            connectionPoint1.AttachAsFirst(this);
            ConnectionPoint1 = connectionPoint1;
            ExtensionLine1.ConnectionPoints.Add(ConnectionPoint1);

            ExtensionLine2 = new DimensionSegments.ExtensionLine(pinPoint2, extensionLineVector, _convertTo2D);
            var connectionPoint2 = new DimensionSegments.ConnectionPoint(pinPoint2.Point, 3d);
            connectionPoint2.AttachAsSecond(this);
            ConnectionPoint2 = connectionPoint2;
            ExtensionLine2.ConnectionPoints.Add(ConnectionPoint2);
        }

        /// <summary>
        /// Returns the target geometry, not the rendered one held in geometries.
        /// </summary>
        LineGeometry DimensionSegments.IDimension.Geometry { get { return _geometry; } }
        DimensionSegments.ConnectionPoint DimensionSegments.IDimension.ConnectionPoint1 { get { return ConnectionPoint1; } set { ConnectionPoint1 = value; } }
        DimensionSegments.ConnectionPoint DimensionSegments.IDimension.ConnectionPoint2 { get { return ConnectionPoint2; } set { ConnectionPoint2 = value; } }
        DimensionSegments.ExtensionLine DimensionSegments.IDimension.ExtensionLine1 { get { return ExtensionLine1; } set { ExtensionLine1 = value; } }
        DimensionSegments.ExtensionLine DimensionSegments.IDimension.ExtensionLine2 { get { return ExtensionLine2; } set { ExtensionLine2 = value; } }
        Vector DimensionSegments.IDimension.Vector { get { return Vector; } }

        bool DimensionSegments.IDimension.RearrangeConnectionPoints(double distance, double protuberance)
        {
            // Forwards to the internal override, so subclasses that override it are still called
            // through the interface.
            return RearrangeConnectionPoints(distance, protuberance);
        }

        #endregion IDimension methods
    }
}
