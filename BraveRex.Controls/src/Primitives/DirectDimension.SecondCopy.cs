/*
 * Builds and updates the drawing of a dimension between two pin points. InitializeDimensionSegment
 * picks the pin order, swapped when mirrored, and derives Vector and Orientation from it. It also
 * creates a connection point on each pin and, unless skipped, one extension line.
 * InitializeGeometries then builds the dimension line and connection-point geometries and marks
 * the dimension initialized, after which EditGeometries and label moves animate changes. Two line
 * geometries are kept: dummyDimensionLine holds target end points and is what IDimension exposes,
 * while dimensionLine is the drawn geometry animated toward it.
 */
namespace BraveRex.Controls.Primitives
{
    using Extensions;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Represents a dimension from one pin point to another.
    /// </summary>
    public partial class DirectDimension : DimensionBase, IDimension
    {
        #region Fields

        /// <summary>
        /// When true, InitializeDimensionSegment gives GetVector no orientation and creates no
        /// extension line, and RearrangeConnectionPoints recomputes the orientation too instead of
        /// keeping it.
        /// </summary>
        private readonly bool hideDimensionLine;

        /// <summary>
        /// Pin points as held by the instance; InitializeDimensionSegment only reads them (swapped
        /// when IsMirrored), so each run starts from the same pair.
        /// </summary>
        private readonly PinPoint pinPoint1;

        private readonly PinPoint pinPoint2;

        /// <summary>
        /// When set, InitializeDimensionSegment stops before creating an extension line, so both
        /// connection points draw their own protuberance.
        /// </summary>
        private bool protuberanceNotFollowed;

        /// <summary>
        /// The drawn geometry stored in geometries; InitializeGeometries creates it and later
        /// changes only animate its end points.
        /// </summary>
        private LineGeometry dimensionLine;

        /// <summary>
        /// Holds end points set without animation, so readers of IDimension.Geometry see the final
        /// position while dimensionLine may still be moving.
        /// </summary>
        private readonly LineGeometry dummyDimensionLine;

        /// <summary>
        /// Its end points follow the connection points, and its ShiftDirection decides which end
        /// OnLabelMoved lengthens.
        /// </summary>
        private ILabel label;

        protected readonly List<KeyValuePair<string, Geometry>> geometries;

        protected readonly List<KeyValuePair<string, ILabel>> labels;

        /// <summary>
        /// Read by the PinPoint getters only while the matching extension line is absent;
        /// ArrangeConnectionPoints reads it directly, which yields the same pin in the case where
        /// it does so.
        /// </summary>
        private PinPoint currentPinPoint1;

        private PinPoint currentPinPoint2;

        #endregion

        #region Properties

        public string Name { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// A zero-sized rectangle at the origin makes AvoidGeometry return false without any
        /// intersection test.
        /// </summary>
        public Rect GeometryToAvoid { get; set; }

        public PinPoint PinPoint1
        {
            // An existing extension line owns the pin, so its PinPoint wins; a value written
            // through the setter is not returned until that extension line is cleared.
            get
            {
                if (ExtensionLine1 != null)
                    return ExtensionLine1.PinPoint;

                return currentPinPoint1;
            }
            set { currentPinPoint1 = value; }
        }

        public PinPoint PinPoint2
        {
            get
            {
                if (ExtensionLine2 != null)
                    return ExtensionLine2.PinPoint;

                return currentPinPoint2;
            }
            set { currentPinPoint2 = value; }
        }

        internal ConnectionPoint ConnectionPoint1 { get; set; }

        internal ConnectionPoint ConnectionPoint2 { get; set; }

        internal ExtensionLine ExtensionLine1 { get; set; }

        internal ExtensionLine ExtensionLine2 { get; set; }

        protected internal override IEnumerable<KeyValuePair<string, Geometry>> Geometries => this.geometries;

        protected internal override IEnumerable<KeyValuePair<string, ILabel>> Labels => this.labels;

        /// <summary>
        /// Displacement that ConnectionPoint2 should have from ConnectionPoint1;
        /// RearrangeConnectionPoints compares the actual points against it and MoveConnectionPoints
        /// restores it.
        /// </summary>
        protected internal Vector Vector { get; protected set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectDimension" />
        /// class.
        /// </summary>
        /// <param name="text">The geometry text.</param>
        /// <param name="pinPoint1">First pin point.</param>
        /// <param name="pinPoint2">Second pin point.</param>
        /// <param name="orientation">
        /// Specifies the dimension line placement. The orientation vector
        /// indicates on which side of the dimension the dimension line has to
        /// be placed.
        /// </param>
        public DirectDimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            : this(name, text, label, pinPoint1, pinPoint2, orientation, false, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectDimension" />
        /// class by using the name as the text.
        /// </summary>
        /// <param name="name">The name of the dimension, also used as its text.</param>
        /// <param name="pinPoint1">First pin point.</param>
        /// <param name="pinPoint2">Second pin point.</param>
        /// <param name="orientation">
        /// Specifies the dimension line placement. The orientation vector
        /// indicates on which side of the dimension the dimension line has to
        /// be placed.
        /// </param>
        public DirectDimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null)
            : this(name, name, label, pinPoint1, pinPoint2, orientation)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the dimension vector, the orientation and the vectors of the
        /// extension lines that exist.
        /// </summary>
        /// <param name="vector">The new dimension vector.</param>
        public void SetVectorAndOientations(Vector vector)
        {
            this.Vector = vector;
            // A direct dimension has at most one extension line, and none when its line is hidden.
            this.Orientation = VectorExtensions.Normalise(vector);

            // Both ends get the same direction; only extension lines that exist receive it.
            Vector extensionVector = GetExtensionLineVector(vector);

            if (this.ExtensionLine1 != null)
                this.ExtensionLine1.Vector = extensionVector;

            if (this.ExtensionLine2 != null)
                this.ExtensionLine2.Vector = extensionVector;
        }

        /// <summary>
        /// Gets the start point of the first extension line.
        /// </summary>
        /// <returns>
        /// The start point of the first extension line.
        /// </returns>
        private Point GetExtensionStart1(double e) => this.ConnectionPoint1.Point + this.Orientation * e;

        /// <summary>
        /// Gets the start point of the second extension line.
        /// </summary>
        /// <returns>
        /// The start point of the second extension line.
        /// </returns>
        private Point GetExtensionStart2(double e) => this.ConnectionPoint2.Point - this.Orientation * e;

        /// <summary>
        /// Lengthens one end of the target line past its connection point, then animates the drawn
        /// line there. With ShiftDirection Left, no swap, ConnectionPoint1 (0,0) and Shift (10,0),
        /// the start becomes (-10,0); Swap makes the opposite end grow instead. Any other direction
        /// returns before any animation.
        /// </summary>
        private void OnLabelMoved(object sender, LabelShiftedEventArgs e)
        {
            switch (this.label.ShiftDirection)
            {
                case ShiftDirection.Left:
                    if (e.Swap)
                        this.dummyDimensionLine.EndPoint = this.ConnectionPoint2.Point + e.Shift;
                    else
                        this.dummyDimensionLine.StartPoint = this.ConnectionPoint1.Point - e.Shift;
                    break;

                case ShiftDirection.Right:
                    if (e.Swap)
                        this.dummyDimensionLine.StartPoint = this.ConnectionPoint1.Point - e.Shift;
                    else
                        this.dummyDimensionLine.EndPoint = this.ConnectionPoint2.Point + e.Shift;
                    break;

                default:
                    return;
            }

            // The end not written above keeps whatever dummyDimensionLine already held, so only
            // one end of the drawn line moves.
            GeometryAnimationExtensions.Edit(this.dimensionLine,
                                             this.dummyDimensionLine.StartPoint,
                                             this.dummyDimensionLine.EndPoint,
                                             this.Duration,
                                             this.EasingFunction);
        }

        /// <summary>
        /// An initialized dimension returns at once, so calling this after InitializeGeometries
        /// changes nothing.
        /// </summary>
        void IDimension.InitializeDimensionSegment()
        {
            if (this.IsInitialized)
                return;

            // Extension lines are rebuilt each time; left in place, they would make the PinPoint
            // getters return their pins instead of the pair set below.
            this.ExtensionLine1 = null;
            this.ExtensionLine2 = null;

            Vector? orientation = null;

            // A hidden dimension line gets no orientation, which also makes the method return
            // before any extension line is made.
            if (!this.hideDimensionLine)
                orientation = this.Orientation;

            PinPoint newPinPoint1,
                     newPinPoint2;

            // Mirroring swaps which pin counts as first, and every later step uses the swapped
            // pair.
            if (this.IsMirrored)
            {
                newPinPoint1 = this.pinPoint2;
                newPinPoint2 = this.pinPoint1;
            }
            else
            {
                newPinPoint1 = this.pinPoint1;
                newPinPoint2 = this.pinPoint2;
            }

            Vector = GetVector(newPinPoint1, newPinPoint2, orientation);
            Orientation = VectorExtensions.Normalise(Vector);

            // These write currentPinPoint1 and currentPinPoint2; with the extension lines just
            // cleared, the getters return these values.
            this.PinPoint1 = newPinPoint1;
            this.PinPoint2 = newPinPoint2;

            Vector orientationVector = GetExtensionLineVector(Vector);

            // Each connection point records this dimension as start or end, and
            // InitializeGeometries reads those links for the names of the connection-point
            // geometries.
            ConnectionPoint connectionPoint1 = new ConnectionPoint(newPinPoint1.Point, 3);
            connectionPoint1.StartDimension = this;
            this.ConnectionPoint1 = connectionPoint1;

            ConnectionPoint connectionPoint2 = new ConnectionPoint(newPinPoint2.Point, 3);
            connectionPoint2.EndDimension = this;
            this.ConnectionPoint2 = connectionPoint2;

            if (!orientation.HasValue)
                return;

            Point point1 = newPinPoint1.Point;
            Point point2 = newPinPoint2.Point;

            Vector pointVector;

            // pointVector is how far one pin sits from where Vector, taken from the other pin,
            // would place it. Non-mirrored example: point1 (0,0), point2 (100,20) and Vector
            // (100,0) give (0,0) minus (0,20), which is (0,-20) and normalizes to (0,-1).
            if (this.IsMirrored)
                pointVector = point2 - (point1 + Vector);
            else
                pointVector = point1 - (point2 - Vector);

            pointVector.Normalize();

            // If orientationVector has unit length, the squared length of this sum is below 2
            // exactly when the two vectors are more than a right angle apart; (0,1) plus (0,-1)
            // gives length² 0.
            Vector vectorToKnow = VectorExtensions.Round(orientationVector + pointVector, Constants.RoundFactor);

            if (this.protuberanceNotFollowed)
                return;

            // In the example above with orientationVector (0,1), length² 0 is below 2, so pin 1
            // gets the extension line; IsMirrored flips the choice because the pins were swapped
            // earlier.
            if ((vectorToKnow.LengthSquared < 2) ^ this.IsMirrored)
            {
                // The new extension line takes over this pin and its connection point, so the
                // PinPoint1 getter now returns the extension line's pin.
                this.ExtensionLine1 = new ExtensionLine(newPinPoint1, orientationVector, this.hideDimensionLine);
                this.ExtensionLine1.ConnectionPoints.Add(this.ConnectionPoint1);
            }
            else
            {
                this.ExtensionLine2 = new ExtensionLine(newPinPoint2, orientationVector, this.hideDimensionLine);
                this.ExtensionLine2.ConnectionPoints.Add(this.ConnectionPoint2);
            }
        }

        /// <summary>
        /// Needs the connection points created by InitializeDimensionSegment. It rebuilds the list
        /// from empty: the dimension line goes in first, then the two connection-point geometries.
        /// Setting IsInitialized at the end allows EditGeometries to run.
        /// </summary>
        protected internal override void InitializeGeometries(double protuberance, double padding)
        {
            this.geometries.Clear();

            // Each end is pulled inward along Orientation by the protuberance: ConnectionPoint1
            // (0,0), ConnectionPoint2 (100,0), Orientation (1,0) and protuberance 5 give a line
            // from (5,0) to (95,0).
            Point protuberanceStart1 = this.GetExtensionStart1(protuberance);
            Point protuberanceStart2 = this.GetExtensionStart2(protuberance);

            this.dummyDimensionLine.StartPoint = protuberanceStart1;
            this.dummyDimensionLine.EndPoint = protuberanceStart2;

            this.dimensionLine = new LineGeometry(protuberanceStart1, protuberanceStart2);

            this.geometries.Add(new KeyValuePair<string, Geometry>(this.Name,
                                                                   this.dimensionLine));

            // An end without an extension line draws its protuberance on its own connection point.
            if (this.ExtensionLine1 == null)
                this.ConnectionPoint1.SetProtuberance(protuberance);

            if (this.ExtensionLine2 == null)
                this.ConnectionPoint2.SetProtuberance(protuberance);

            this.geometries.Add(new KeyValuePair<string, Geometry>(this.ConnectionPoint1.StartDimension.Name,
                                                                   this.ConnectionPoint1.Geometry));

            this.geometries.Add(new KeyValuePair<string, Geometry>(this.ConnectionPoint2.EndDimension.Name,
                                                                   this.ConnectionPoint2.Geometry));

            // The label spans the connection points rather than the inset line ends; padding sets
            // its area height.
            this.label.AreaHeight = padding;
            this.label.StartPoint = this.ConnectionPoint1.Point;
            this.label.EndPoint = this.ConnectionPoint2.Point;

            this.IsInitialized = true;
        }

        /// <summary>
        /// Computes the same positions as InitializeGeometries but animates the existing
        /// dimensionLine over Duration with EasingFunction instead of replacing it, so the instance
        /// already stored in geometries stays the one drawn.
        /// </summary>
        protected internal override void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false)
        {
            // Before InitializeGeometries there is no dimensionLine to animate.
            if (!this.IsInitialized)
                throw new InvalidOperationException();

            Point protuberanceStart1 = this.GetExtensionStart1(protuberance);
            Point protuberanceStart2 = this.GetExtensionStart2(protuberance);

            this.dummyDimensionLine.StartPoint = protuberanceStart1;
            this.dummyDimensionLine.EndPoint = protuberanceStart2;

            GeometryAnimationExtensions.Edit(this.dimensionLine, protuberanceStart1, protuberanceStart2, this.Duration, this.EasingFunction);

            if (this.ExtensionLine1 == null)
                this.ConnectionPoint1.AnimateProtuberance(protuberance, this.Duration, this.EasingFunction);

            if (this.ExtensionLine2 == null)
                this.ConnectionPoint2.AnimateProtuberance(protuberance, this.Duration, this.EasingFunction);

            this.label.AreaHeight = padding;
            this.label.StartPoint = this.ConnectionPoint1.Point;
            this.label.EndPoint = this.ConnectionPoint2.Point;
        }

        /// <summary>
        /// Moves the connection points that have no extension line onto their pin points.
        /// </summary>
        public void ArrangeConnectionPoints()
        {
            if (this.ExtensionLine1 == null)
                this.ConnectionPoint1.Point = this.currentPinPoint1.Point;

            if (this.ExtensionLine2 == null)
                this.ConnectionPoint2.Point = this.currentPinPoint2.Point;
        }

        /// <summary>
        /// Brings the connection points back in line with Vector and reports whether one was moved;
        /// the target line is refreshed in both cases so it matches the current connection points.
        /// </summary>
        internal override bool RearrangeConnectionPoints(double distance, double protuberance)
        {
            bool result;

            // With a hidden line both vector and orientation are recomputed; otherwise the
            // orientation fixed at initialization is kept and only Vector changes.
            if (this.hideDimensionLine)
                SetVectorAndOientations(GetVector(this.PinPoint1, this.PinPoint2, null));
            else
                this.Vector = GetVector(this.PinPoint1, this.PinPoint2, this.Orientation);

            // A nonzero result means ConnectionPoint2 no longer sits exactly Vector away from
            // ConnectionPoint1.
            if (VectorExtensions.Round(this.ConnectionPoint2.Point - this.ConnectionPoint1.Point - this.Vector, Constants.RoundFactor) != default(Vector))
            {
                this.MoveConnectionPoints(distance);

                result = true;
            }
            else
                result = false;

            // Uses the possibly moved connection points, so IDimension.Geometry reports the new
            // target even though dimensionLine is not animated here.
            this.dummyDimensionLine.StartPoint = this.GetExtensionStart1(protuberance);
            this.dummyDimensionLine.EndPoint = this.GetExtensionStart2(protuberance);

            return result;
        }

        /// <summary>
        /// Moves both connection points outwards along the extension-line direction
        /// when the dimension crosses the geometry to avoid.
        /// </summary>
        /// <param name="distance">The distance to move by.</param>
        /// <returns><c>true</c> when the connection points were moved.</returns>
        internal override bool AvoidGeometry(double distance)
        {
            if (this.GeometryToAvoid.Equals(new Rect(0, 0, 0, 0)))
                return false;

            // The test rectangle runs from ConnectionPoint1 to ConnectionPoint2's X at
            // ConnectionPoint1's Y, so it has zero height: (10,5) and (60,40) give a span from x
            // 10 to 60 at y 5.
            Rect geometryRect = new Rect(this.ConnectionPoint1.Point,
                                         new Point(this.ConnectionPoint2.Point.X, this.ConnectionPoint1.Point.Y));

            if (RectExtensions.Intersects(this.GeometryToAvoid, geometryRect))
            {
                // At most one extension line exists, so both points move along the direction the
                // extension lines leave the pin points in.
                Vector extensionVector = GetExtensionLineVector(this.Vector);
                // Both points shift by the same amount, so their difference stays equal to what
                // RearrangeConnectionPoints checks against Vector.
                this.ConnectionPoint1.Point = this.ConnectionPoint1.Point + extensionVector * distance;
                this.ConnectionPoint2.Point = this.ConnectionPoint2.Point + extensionVector * distance;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves one connection point so that the dimension follows its vector
        /// and extends the matching extension line.
        /// </summary>
        /// <param name="distance">The distance to extend the extension line by.</param>
        private void MoveConnectionPoints(double distance)
        {
            Point start = this.ConnectionPoint1.Point;
            Point end = this.ConnectionPoint2.Point;

            Vector extensionVector = GetExtensionLineVector(this.Vector);
            // dimensionVector is the offset of the start from where Vector places it relative to
            // the end, normalized so only its direction counts.
            Vector dimensionVector = start - (end - this.Vector);

            dimensionVector.Normalize();

            Vector dimensionLineVector = extensionVector + dimensionVector;

            // Example: Vector (100,0), start (0,0) and end (100,20) give dimensionVector (0,-1).
            // With extensionVector (0,1) the sum is (0,0), length² 0 is at most 2, so
            // ConnectionPoint1 moves to (0,20) and ExtensionLine1 grows by distance; otherwise the
            // end moves to start plus Vector.
            if (dimensionLineVector.LengthSquared <= 2)
            {
                this.ConnectionPoint1.Point = end - this.Vector;

                if (this.ExtensionLine1 != null)
                    this.ExtensionLine1.Extend(distance);
            }
            else
            {
                this.ConnectionPoint2.Point = start + this.Vector;

                if (this.ExtensionLine2 != null)
                    this.ExtensionLine2.Extend(distance);
            }
        }

        #endregion

        #region Properties (IDimension)

        /// <summary>
        /// IDimension sees the target line, not the animated one.
        /// </summary>
        LineGeometry IDimension.Geometry => this.dummyDimensionLine;

        ConnectionPoint IDimension.ConnectionPoint1
        {
            get { return ConnectionPoint1; }
            set { ConnectionPoint1 = value; }
        }

        ConnectionPoint IDimension.ConnectionPoint2
        {
            get { return ConnectionPoint2; }
            set { ConnectionPoint2 = value; }
        }

        ExtensionLine IDimension.ExtensionLine1
        {
            get { return ExtensionLine1; }
            set { ExtensionLine1 = value; }
        }

        ExtensionLine IDimension.ExtensionLine2
        {
            get { return ExtensionLine2; }
            set { ExtensionLine2 = value; }
        }

        Vector IDimension.Vector => Vector;

        #endregion

        #region Methods (IDimension)

        /// <summary>
        /// Routes the interface call to the internal override, so both entry points share one
        /// implementation.
        /// </summary>
        bool IDimension.RearrangeConnectionPoints(double distance, double protuberance) => this.RearrangeConnectionPoints(distance, protuberance);

        #endregion
    }
}
