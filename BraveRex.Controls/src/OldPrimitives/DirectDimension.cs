/*
 * Models a straight dimension line between two connection points, each end pulled inward by
 * Orientation times protuberance. InitializeGeometries creates the line, the connection point
 * geometries and a text label, and adds them to the Geometries and Labels lists. EditGeometries
 * and EnlargeGeometry later animate those same objects over a Duration, so InitializeGeometries
 * must run first. RearrangeConnectionPoints recomputes Vector from the two pin points and, when
 * the gap between the connection points differs from it, moves one of them to match. A pin point
 * comes from its extension line when one is attached, otherwise from the stored pin, and only
 * connection points without an extension line get their geometry built or edited here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.Controls.OldPrimitives
{
    /// <summary>
    /// Represents a dimension of two drawings based points in a drawing.
    /// </summary>
    public sealed partial class DirectDimension : DimensionBase, IConnectionLine
    {
        #region Fields
        /// <summary>
        /// Null until InitializeGeometries runs; it is registered in Geometries under Name and is
        /// the only geometry that EnlargeGeometry and EditGeometries animate.
        /// </summary>
        private LineGeometry lineGeometry;
        /// <summary>
        /// Exposed through IConnectionLine.Geometry. Its end points are assigned directly rather
        /// than animated, so it always holds the current shortened line ends.
        /// </summary>
        private readonly LineGeometry arrowPath0 = new LineGeometry();
        private LabelDescription label;
        /// <summary>
        /// Read only while no extension line is attached; PinPoint1 and ArrangeConnectionPoints
        /// fall back to it.
        /// </summary>
        private PinPoint storagePin1;
        private PinPoint storagePin2;
        private string name, text;
        private IConnectionPoint connectionPoint1, connectionPoint2;
        private ExtensionLine extensionLine1, extensionLine2;
        private List<KeyValuePair<string, Geometry>> geometries;
        private List<KeyValuePair<string, LabelDescription>> labels;
        /// <summary>
        /// Offset that ConnectionPoint2 should have from ConnectionPoint1, recomputed by
        /// RearrangeConnectionPoints from the pin points.
        /// </summary>
        private Vector vector;
        private ShiftOffset offset;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of this <see cref="DirectDimension"/>.
        /// </summary>
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// Gets the text of this <see cref="DirectDimension"/>.
        /// </summary>
        public string Text
        {
            get { return text; }
            private set { text = value; }
        }

        /// <summary>
        /// Gets the first drawing based <see cref="PinPoint"/> of this <see cref="DirectDimension"/>.
        /// </summary>
        public PinPoint PinPoint1
        {
            // Prefers the extension line's pin, so the setter's value only becomes visible once
            // ExtensionLine1 is null.
            get { return ExtensionLine1 != null ? ExtensionLine1.PinPoint : storagePin1; }
            set { storagePin1 = value; }
        }

        /// <summary>
        /// Gets the second drawing based <see cref="PinPoint"/> of this <see cref="DirectDimension"/>.
        /// </summary>
        public PinPoint PinPoint2
        {
            get { return ExtensionLine2 != null ? ExtensionLine2.PinPoint : storagePin2; }
            set { storagePin2 = value; }
        }

        internal IConnectionPoint ConnectionPoint1
        {
            get { return connectionPoint1; }
            set { connectionPoint1 = value; }
        }

        internal IConnectionPoint ConnectionPoint2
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

        /// <summary>
        /// Gets the geometries of this <see cref="DirectDimension"/>.
        /// </summary>
        protected internal override List<KeyValuePair<string, Geometry>> Geometries
        {
            get { return geometries; }
            protected set { geometries = value; }
        }

        /// <summary>
        /// Gets the labels of this <see cref="DirectDimension"/>.
        /// </summary>
        protected internal override List<KeyValuePair<string, LabelDescription>> Labels
        {
            get { return labels; }
            protected set { labels = value; }
        }

        internal Vector Vector
        {
            get { return vector; }
            private set { vector = value; }
        }

        internal ShiftOffset ShiftAlignment
        {
            get { return offset; }
            private set { offset = value; }
        }

        private Point LineStartPoint
        {
            // Shortens the line by protuberance along Orientation; with a connection point at
            // (0,0), Orientation (1,0) and protuberance 2 this gives (2,0), and an end point at
            // (10,0) gives (8,0).
            get { return ConnectionPoint1.Point + Orientation * protuberance; }
        }

        private Point LineEndPoint
        {
            get { return ConnectionPoint2.Point - Orientation * protuberance; }
        }

        Vector IConnectionLine.Vector { get { return vector; } }

        ShiftOffset IConnectionLine.ShiftAlignment { get { return offset; } }

        Point IConnectionLine.LineStartPoint { get { return LineStartPoint; } }

        Point IConnectionLine.LineEndPoint
        {
            get { return LineEndPoint; }
        }

        /// <summary>
        /// Exposes the internal geometry of this instance.
        /// </summary>
        LineGeometry IConnectionLine.Geometry { get { return arrowPath0; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectDimension"/> class.
        /// </summary>
        public DirectDimension(string name,
                               PinPoint pinPoint1, PinPoint pinPoint2,
                               ShiftOffset shiftAlignment = ShiftOffset.Auto,
                               Vector? orientation = null)
            : this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation)
        { }
        #endregion

        #region Instance methods
        /// <summary>
        /// Initializes the geometries of instance.
        /// </summary>
        protected internal override void InitializeGeometries(double protuberance)
        {
            // Stored before the points are read, because LineStartPoint and LineEndPoint depend on
            // it.
            this.protuberance = protuberance;

            this.arrowPath0.StartPoint = LineStartPoint;
            this.arrowPath0.EndPoint = LineEndPoint;

            // Same end points as arrowPath0 but a separate object, so animating it leaves
            // arrowPath0 untouched.
            this.lineGeometry = new LineGeometry
            (
                ConnectionPoint1.Point + Orientation * protuberance,
                ConnectionPoint2.Point - Orientation * protuberance
            );

            this.Geometries.Add(new KeyValuePair<string, Geometry>(this.Name, lineGeometry));

            // A connection point held by an extension line is not initialized here.
            if (ExtensionLine1 == null)
            {
                ConnectionPoint1.InitializeGeometry(protuberance);
            }

            if (ExtensionLine2 == null)
            {
                ConnectionPoint2.InitializeGeometry(protuberance);
            }

            // Both connection point geometries are registered, whether or not an extension line
            // owns them.
            Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint1.Line.Name, ConnectionPoint1.Geometry));
            Geometries.Add(new KeyValuePair<string, Geometry>(ConnectionPoint2.Owner.Name, ConnectionPoint2.Geometry));

            // The label spans the unshortened connection points, centered horizontally and
            // bottom-aligned, and is shifted by ShiftAlignment.
            this.label = new LabelDescription
            (
                Text,
                ConnectionPoint1.Point,
                ConnectionPoint2.Point,
                AlignmentX.Center,
                AlignmentY.Bottom,
                this.ShiftAlignment
            );

            label.SpaceChanged += label_SpaceChanged;
            Labels.Add(new KeyValuePair<string, LabelDescription>(this.Name, this.label));
        }

        /// <summary>
        /// Enlarges the geometry to <paramref name="endPoint"/> using <paramref name="duration"/>.
        /// </summary>
        protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
            // Animates only the dimension line; arrowPath0 and the label are not changed.
            this.lineGeometry.Edit(startPoint, endPoint, duration, null);
        }

        /// <summary>
        /// Edits the geometry of this <see cref="DirectDimension"/> instance using propagated <see cref="Duration"/>.
        /// </summary>
        protected internal override void EditGeometries(Duration duration, double protuberance)
        {
            this.protuberance = protuberance;

            Point startPoint = LineStartPoint;
            Point endPoint = LineEndPoint;
            // arrowPath0 jumps to the new ends immediately, while lineGeometry is animated toward
            // them over duration.
            this.arrowPath0.StartPoint = startPoint;
            this.arrowPath0.EndPoint = endPoint;

            this.lineGeometry.Edit(LineStartPoint, LineEndPoint, duration, null);

            if (ExtensionLine1 == null)
            {
                ConnectionPoint1.EditGeometry(duration, protuberance);
            }

            if (ExtensionLine2 == null)
            {
                ConnectionPoint2.EditGeometry(duration, protuberance);
            }

            // The label follows the unshortened connection points, matching how it was created.
            this.label.Edit(ConnectionPoint1.Point, ConnectionPoint2.Point, duration);
        }

        internal override bool RearrangeConnectionPoints(double distance)
        {
            bool value;
            this.Vector = GetVector(PinPoint1, PinPoint2, Orientation);

            // The rounding to Precision absorbs small numeric drift. With points (0,0) and (10,0)
            // and Vector (10,0) the difference is zero, so nothing moves and false is returned.
            if ((ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(DimensionBase.Precision) == default(Vector))
            {
                value = false;
            }
            else
            {
                #region Redirection of connections
                RedirectConnections(distance);
                #endregion

                value = true;
            }

            // Refreshed in both branches because the shortened ends depend on the current
            // connection point positions.
            this.arrowPath0.StartPoint = LineStartPoint;
            this.arrowPath0.EndPoint = LineEndPoint;
            return value;
        }

        private void RedirectConnections(double distance)
        {
            Point point1 = ConnectionPoint1.Point;
            Point point2 = ConnectionPoint2.Point;

            Vector extensionLineVector = DimensionBase.GetExtensionLineVector(Vector);
            // Unit vector from the position point1 would need in order to match Vector, toward
            // where point1 actually is.
            Vector direction = point1 - (point2 - Vector);
            direction.Normalize();

            // Since direction has unit length, the squared sum is |e|² + 1 + 2e·d; for a
            // unit-length extension vector this is below 2 exactly when the two point more than 90
            // degrees apart. Example: Vector (10,0), point1 (0,0), point2 (10,3) gives direction
            // (0,-1); with an extension vector of (0,1) the sum is zero, so ConnectionPoint1 moves
            // to (0,3).
            if ((extensionLineVector + direction).LengthSquared < 2d)
            {
                ConnectionPoint1.Point = point2 - Vector;
                // The attached extension line is reversed by distance so that it still reaches the
                // moved point.
                if (ExtensionLine1 != null) ExtensionLine1.Reverse(distance);
            }
            else
            {
                // Otherwise the second point moves so that point2 equals point1 plus Vector.
                ConnectionPoint2.Point = point1 + Vector;
                if (ExtensionLine2 != null) ExtensionLine2.Reverse(distance);
            }
        }

        /// <summary>
        /// Moves the connection points without extension line to their drawing based points.
        /// </summary>
        public void ArrangeConnectionPoints()
        {
            // Uses the stored pins directly; without an extension line these are what PinPoint1
            // and PinPoint2 return anyway.
            if (ExtensionLine1 == null)
            {
                ConnectionPoint1.Point = storagePin1.Point;
            }

            if (ExtensionLine2 == null)
            {
                ConnectionPoint2.Point = storagePin2.Point;
            }
        }
        #endregion

        #region IConnectionLine implementations
        /// <summary>
        /// Explicit interface members forward to the internal implementations and fields, so
        /// interface callers and internal callers share the same state.
        /// </summary>
        bool IConnectionLine.RearrangeConnectionPoints(double distance)
        {
            return RearrangeConnectionPoints(distance);
        }

        IConnectionPoint IConnectionLine.ConnectionPoint1 { get { return ConnectionPoint1; } set { ConnectionPoint1 = value; } }

        IConnectionPoint IConnectionLine.ConnectionPoint2 { get { return ConnectionPoint2; } set { ConnectionPoint2 = value; } }

        ExtensionLine IConnectionLine.ExtensionLine1 { get { return extensionLine1; } set { extensionLine1 = value; } }

        ExtensionLine IConnectionLine.ExtensionLine2 { get { return extensionLine2; } set { extensionLine2 = value; } }
        #endregion
    }
}
