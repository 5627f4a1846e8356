/*
 * Models one dimension line between two connection points, with two line geometries sharing the
 * same end points and a label spanning the points. Each end is shifted from its connection point
 * by Orientation times protuberance: forward at the start, backward at the end.
 * InitializeGeometries must run first. It sets the immediate line, creates the animated line and
 * the label, and registers both under Name in Geometries and Labels; EditGeometries and
 * EnlargeGeometry then update them. RearrangeConnectionPoints, called directly or through
 * IConnectable, recomputes the expected span vector from the pin points and moves one connection
 * point when the actual span differs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls.Primitives;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using BraveRex.Extensions;

namespace BraveRex.Controls.OldPrimitives
{
    /// <summary>
    /// Represents a dimension in the viewer.
    /// </summary>
    public partial class Dimension : ExtendedDimension, IConnectable
    {
        #region Private Fields

        /// <summary>
        /// Animated line: created in InitializeGeometries, registered in Geometries and changed
        /// through Edit with a duration.
        /// </summary>
        private LineGeometry linearLineGeometry;
        /// <summary>
        /// Line whose points are assigned directly with no animation and which is exposed as
        /// IConnectable.Geometry; it must be non-null before InitializeGeometries, which only sets
        /// its points.
        /// </summary>
        private LineGeometry extendLineGeometry;

        private LabelDescription label;

        private string name;
        private string text;

        private ConnectionPoint connectionPoint1;
        private ConnectionPoint connectionPoint2;

        private ExtensionLine extensionLine1;
        private ExtensionLine extensionLine2;

        private List<KeyValuePair<string, Geometry>> geometries;
        private List<KeyValuePair<string, LabelDescription>> labels;

        /// <summary>
        /// Expected offset from connection point 1 to connection point 2, recomputed from the pin
        /// points on each RearrangeConnectionPoints call.
        /// </summary>
        private Vector vector;

        private ShiftOffset shiftAlignment;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get { return text; }
            private set { text = value; }
        }

        /// <summary>
        /// Sets the padding between the first extension line end point to the pin point 1
        /// and the second extension line end point to the pin point 2.
        /// </summary>
        /// <value>
        /// The padding.
        /// </value>
        public double Padding
        {
            // Write-only; one value goes to both extension lines, so both must be assigned before
            // it is set.
            set
            {
                extensionLine1.padding = value;
                extensionLine2.padding = value;
            }
        }

        /// <summary>
        /// Gets the 1st element which defines the geometry of the dimension
        /// </summary>
        /// <value>Element 1</value>
        public PinPoint PinPoint1
        {
            // The cast throws InvalidCastException if the extension line holds a pin point of
            // another type.
            get { return (PinPoint)extensionLine1.PinPoint; }
        }

        /// <summary>
        /// Gets the 2nd element which defines the geometry of the dimension
        /// </summary>
        /// <value>Element 2</value>
        public PinPoint PinPoint2
        {
            get { return (PinPoint)extensionLine2.PinPoint; }
        }

        #endregion

        #region Internal Properties

        internal ConnectionPoint ConnectionPoint1
        {
            get { return connectionPoint1; }
            set { connectionPoint1 = value; }
        }

        internal ConnectionPoint ConnectionPoint2
        {
            get { return connectionPoint2; }
            set { connectionPoint2 = value; }
        }

        internal ExtensionLine ExtensionLine1
        {
            get { return extensionLine1; }
            set { extensionLine1 = value; }
        }

        internal ExtensionLine ExtensionLine2
        {
            get { return extensionLine2; }
            set { extensionLine2 = value; }
        }

        #endregion

        #region Protected Properties

        protected internal override List<KeyValuePair<string, Geometry>> Geometries
        {
            get { return geometries; }
            protected set { geometries = value; }
        }

        protected internal override List<KeyValuePair<string, LabelDescription>> Labels
        {
            get { return labels; }
            protected set { labels = value; }
        }

        protected internal Vector Vector
        {
            get { return vector; }
            protected set { vector = value; }
        }

        protected internal ShiftOffset ShiftAlignment
        {
            get { return shiftAlignment; }
            protected set { shiftAlignment = value; }
        }

        #endregion

        #region IConnectable Members

        /// <summary>
        /// Returns the immediately updated line rather than the animated one, so connectable code
        /// sees final positions even while an animation is running.
        /// </summary>
        LineGeometry IConnectable.Geometry
        {
            get { return extendLineGeometry; }
        }

        ConnectionPoint IConnectable.ConnectionPoint1
        {
            get { return ConnectionPoint1; }
            set { ConnectionPoint1 = value; }
        }

        ConnectionPoint IConnectable.ConnectionPoint2
        {
            get { return ConnectionPoint2; }
            set { ConnectionPoint2 = value; }
        }

        ExtensionLine IConnectable.ExtensionLine1
        {
            get { return ExtensionLine1; }
            set { ExtensionLine1 = value; }
        }

        ExtensionLine IConnectable.ExtensionLine2
        {
            get { return ExtensionLine2; }
            set { ExtensionLine2 = value; }
        }

        Vector IConnectable.Vector
        {
            get { return Vector; }
        }

        ShiftOffset IConnectable.ShiftAlignment
        {
            get { return ShiftAlignment; }
        }

        Point IConnectable.LineStartPoint
        {
            get { return LineStartPoint; }
        }

        Point IConnectable.LineEndPoint
        {
            get { return LineEndPoint; }
        }

        #endregion

        #region Private Properties

        private Point LineStartPoint
        {
            // Example: connection point (0,0), Orientation (1,0) and protuberance 2 give (2,0);
            // with connection point 2 at (10,0), LineEndPoint is (8,0).
            get { return connectionPoint1.ToPoint() + (Orientation * protuberance); }
        }

        private Point LineEndPoint
        {
            get { return connectionPoint2.ToPoint() - (Orientation * protuberance); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Dimension" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="pinPoint1">The pin point1.</param>
        /// <param name="pinPoint2">The pin point2.</param>
        /// <param name="shiftAlignment">The shift alignment.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="padding">The padding.</param>
        public Dimension(string name, PinPoint pinPoint1, PinPoint pinPoint2, ShiftOffset shiftAlignment = ShiftOffset.Auto, Vector? orientation = null, double padding = 0.0)
            : this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation, padding) { }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The method for initializing the used geometry objects.
        /// </summary>
        protected internal override void InitializeGeometries(double protuberance)
        {
            // Stored first because LineStartPoint and LineEndPoint read it.
            this.protuberance = protuberance;

            extendLineGeometry.StartPoint = LineStartPoint;
            extendLineGeometry.EndPoint = LineEndPoint;

            linearLineGeometry = new LineGeometry(LineStartPoint, LineEndPoint);
            // Each call appends another entry keyed by Name, so the lists can hold more than one
            // entry for this dimension.
            Geometries.Add(new KeyValuePair<string, Geometry>(Name, linearLineGeometry));

            // The label spans the raw connection points, not the shifted line ends.
            label = new LabelDescription(Text, connectionPoint1.ToPoint(), connectionPoint2.ToPoint(), AlignmentX.Center, AlignmentY.Bottom, ShiftAlignment);
            label.SpaceChanged += label_SpaceChanged;
            Labels.Add(new KeyValuePair<string, LabelDescription>(Name, label));
        }

        /// <summary>
        /// Enlarges the geometry.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="duration">The duration.</param>
        protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
            // Only the animated line changes; the immediate line keeps its points.
            linearLineGeometry.Edit(startPoint, endPoint, duration);
        }

        /// <summary>
        /// Animates the geometries
        /// </summary>
        protected internal override void EditGeometries(Duration duration, double protuberance)
        {
            this.protuberance = protuberance;

            // Computed once so that both lines receive the same end points.
            Point startPoint = LineStartPoint;
            Point endPoint = LineEndPoint;

            // The immediate line jumps to the new points, while the animated line moves there over
            // the duration.
            extendLineGeometry.StartPoint = startPoint;
            extendLineGeometry.EndPoint = endPoint;
            linearLineGeometry.Edit(startPoint, endPoint, duration);

            label.Edit(connectionPoint1.ToPoint(), connectionPoint2.ToPoint(), duration);
            // Calls the SpaceChanged handler directly, so its work runs after every edit and not
            // only when the label raises the event.
            label_SpaceChanged(label, new EventArgs());
        }

        #endregion

        #region Interface Implementation

        bool IConnectable.RearrangeConnectionPoints(double distance)
        {
            return this.RearrangeConnectionPoints(distance);
        }

        /// <summary>
        /// Rearranges the connection points.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <returns></returns>
        internal override bool RearrangeConnectionPoints(double distance)
        {
            bool rearranged = false;

            // GetVector combines both pin points with Orientation to give the span that the
            // connection points should have.
            Vector = GetVector(PinPoint1, PinPoint2, Orientation);

            // Example: Vector (10,0) with connection points (0,0) and (12,0) gives a deviation of
            // (2,0), so an adjustment follows.
            Vector deviation = connectionPoint2.ToPoint() - connectionPoint1.ToPoint() - Vector;
            // Rounding to RoundingDecimals keeps floating-point noise below that precision from
            // triggering an adjustment.
            if (deviation.Round(DimensionBase.RoundingDecimals) != default(Vector))
            {
                AdjustConnectionPoints(distance);
                rearranged = true;
            }

            // Refreshed whether or not a point moved, because the pin points, and so the shifted
            // ends, may also have changed.
            extendLineGeometry.StartPoint = LineStartPoint;
            extendLineGeometry.EndPoint = LineEndPoint;

            return rearranged;
        }

        #endregion

        #region Private Methods

        private void AdjustConnectionPoints(double distance)
        {
            Point firstPoint = connectionPoint1.ToPoint();
            Point secondPoint = connectionPoint2.ToPoint();

            Vector extensionVector = GetExtensionLineVector(Vector);
            // This equals the negated deviation from RearrangeConnectionPoints. The deviation is
            // nonzero whenever this method is reached, so Normalize yields a unit vector.
            Vector offset = firstPoint - (secondPoint - Vector);
            offset.Normalize();

            Vector sum = extensionVector + offset;
            // With unit vectors, |a+b|² = 2 + 2·(a·b), so the test holds when the offset points
            // against the extension direction. Example: extension (0,1) and offset (0,-1) give a
            // sum of (0,0), so point 1 moves. An offset of (0,1) gives (0,2) with a squared length
            // of 4, so point 2 moves.
            if (sum.LengthSquared < 2.0)
            {
                // Point 2 stays fixed and point 1 is placed exactly one Vector behind it; its
                // extension line then receives the distance through AdjustLength.
                connectionPoint1.SetPoint(secondPoint - Vector);
                extensionLine1.AdjustLength(distance);
            }
            else
            {
                // Point 1 stays fixed and point 2 is placed exactly one Vector ahead of it, so the
                // deviation becomes zero.
                connectionPoint2.SetPoint(firstPoint + Vector);
                extensionLine2.AdjustLength(distance);
            }
        }

        #endregion
    }
}
