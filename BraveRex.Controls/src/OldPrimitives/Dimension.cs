/*
 * Models a linear dimension between two pin points. It is drawn as a line between two connection
 * points, with each end pulled inward along Orientation by the protuberance, and a label spanning
 * those points. InitializeGeometries creates the animated line and the label, and registers both
 * under Name; EditGeometries and EnlargeGeometry then work on those same objects, so
 * initialization must come first. RearrangeConnectionPoints recomputes Vector from the pin points
 * and, if the current span no longer matches it, moves one connection point and extends that
 * side's extension line. IGrippable members are implemented explicitly over the same state.
 */
namespace BraveRex.Controls.OldPrimitives {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using BraveRex.Extensions;

    public partial class Dimension : ExtendedDimension, IGrippable {
        /// <summary>
        /// geometry is the animated line published in Geometries, while connectionLine is updated
        /// in place and handed out through IGrippable.Geometry.
        /// </summary>
        private LineGeometry geometry, connectionLine;
        private LabelDescription label;

        #region Properties

        public string Name { get; private set; }
        public string Text { get; private set; }

        /// <summary>
        /// Write-only: the value is forwarded to both extension lines and not kept here.
        /// </summary>
        public double Padding {
            set {
                ExtensionLine1.padding = value;
                ExtensionLine2.padding = value;
            }
        }
        public PinPoint PinPoint1 {
            get { return ExtensionLine1.PinPoint; }
        }
        public PinPoint PinPoint2 {
            get { return ExtensionLine2.PinPoint; }
        }
        internal ModelPoint ConnectionPoint1 { get; set; }
        internal ModelPoint ConnectionPoint2 { get; set; }
        internal ExtensionLine ExtensionLine1 { get; set; }
        internal ExtensionLine ExtensionLine2 { get; set; }
        
        protected internal override List<KeyValuePair<string, Geometry>> Geometries { get; protected set; }
        protected internal override List<KeyValuePair<string, LabelDescription>> Labels { get; protected set; }
        protected internal Vector Vector { get; protected set; }
        protected internal ShiftOffset ShiftAlignment { get; protected set; }

        #endregion

        #region Propriétaires

        /// <summary>
        /// Offsets connection point 1 by Orientation scaled by protuberance, and LineEndPoint
        /// applies the opposite offset to point 2; e.g. Orientation (1,0), protuberance 5, points
        /// (0,0) and (100,0) give a line from (5,0) to (95,0).
        /// </summary>
        private Point LineStartPoint() {
            return ConnectionPoint1.Point() + Orientation * (protuberance);
        }

        private Point LineEndPoint() {
            return ConnectionPoint2.Point() - Orientation * (protuberance);
        }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Forwards to the fuller constructor with null as its second argument.
        /// </summary>
        public Dimension(
            string name, PinPoint pinPoint1, PinPoint pinPoint2, ShiftOffset shiftAlignment = ShiftOffset.Auto, Vector? orientation = null, double padding = 0d)
            : this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation, padding) {
        }

        #endregion

        #region Fonctions

        protected internal override void InitializeGeometries(double protuberance) {
            // Stored before the end points are computed, because LineStartPoint and LineEndPoint
            // read this field.
            this.protuberance = protuberance;

            connectionLine.StartPoint = LineStartPoint();
            connectionLine.EndPoint = LineEndPoint();

            geometry = new LineGeometry(LineStartPoint(), LineEndPoint());

            Geometries.Add(new KeyValuePair<string, Geometry>(Name, geometry));

            // The label spans the connection points themselves, not the inset line ends.
            label = new LabelDescription(Text, ConnectionPoint1.Point(), ConnectionPoint2.Point(), AlignmentX.Center, AlignmentY.Bottom, ShiftAlignment);
            label.SpaceChanged += label_SpaceChanged;

            Labels.Add(new KeyValuePair<string, LabelDescription>(Name, label));
        }

        /// <summary>
        /// Animates only the line geometry; the label and connectionLine keep their current
        /// positions.
        /// </summary>
        protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration) {
            geometry.Edit(startPoint, endPoint, duration);
        }

        protected internal override void EditGeometries(Duration duration, double protuberance) {
            this.protuberance = protuberance;

            var startPoint = LineStartPoint();
            var endPoint = LineEndPoint();

            connectionLine.StartPoint = startPoint;
            connectionLine.EndPoint = endPoint;

            geometry.Edit(startPoint, endPoint, duration);

            label.Edit(ConnectionPoint1.Point(), ConnectionPoint2.Point(), duration);
            // Calls the handler directly after the label edit so its handling also runs on every
            // edit.
            label_SpaceChanged(label, new EventArgs());
        }

        bool IGrippable.RearrangeConnectionPoints(double distance) {
            return RearrangeConnectionPoints(distance);
        }

        internal override bool RearrangeConnectionPoints(double distance) {
            bool rearranged;

            Vector = GetVector(PinPoint1, PinPoint2, Orientation);

            var currentVector = ConnectionPoint2.Point() - ConnectionPoint1.Point();

            // Differences below the rounding precision count as no change, so the method reports
            // false and leaves the points alone.
            if ((currentVector - Vector).Round(DimensionBase.RoundingDigits) == new Vector()) {
                rearranged = false;
            } else {
                rArrangeFlippedLine(distance);
                rearranged = true;
            }

            // Refreshed on both branches so the grip line follows the current protuberance and any
            // moved point.
            connectionLine.StartPoint = LineStartPoint();
            connectionLine.EndPoint = LineEndPoint();

            return rearranged;
        }

        private void rArrangeFlippedLine(double distance) {
            var p1 = ConnectionPoint1.Point();
            var p2 = ConnectionPoint2.Point();

            var vector = GetExtensionLineVector(Vector);

            // Direction from where point 1 would sit if the span equalled Vector, toward the
            // actual point 1.
            var chainVector = p1 - (p2 - Vector);
            chainVector.Normalize();

            var p3chainPoint = vector + chainVector;

            // If vector is of unit length, a squared sum below 2 means the two directions are more
            // than 90 degrees apart. Example: Vector (100,0), p1 (0,0), p2 (100,20) give
            // chainVector (0,-1); with vector (0,1) the sum is (0,0), so point 1 moves to (0,20).
            if (p3chainPoint.LengthSquared < 2) {
                ConnectionPoint1.Point(p2 - Vector);
                this.ExtensionLine1.Extend(distance);
            } else {
                ConnectionPoint2.Point(p1 + Vector);
                this.ExtensionLine2.Extend(distance);
            }
        }

        #endregion


        #region IGrippable Members

        /// <summary>
        /// Grips receive connectionLine, which is kept in sync by assignment rather than by
        /// animation.
        /// </summary>
        LineGeometry IGrippable.Geometry {
            get { return connectionLine; }
        }

        ModelPoint IGrippable.ConnectionPoint1 {
            get { return ConnectionPoint1; }
            set { ConnectionPoint1 = value; }
        }

        ModelPoint IGrippable.ConnectionPoint2 {
            get { return ConnectionPoint2; }
            set { ConnectionPoint2 = value; }
        }

        ExtensionLine IGrippable.ExtensionLine1 {
            get { return ExtensionLine1; }
            set { ExtensionLine1 = value; }
        }

        ExtensionLine IGrippable.ExtensionLine2 {
            get { return ExtensionLine2; }
            set { ExtensionLine2 = value; }
        }

        Vector IGrippable.Vector {
            get { return Vector; }
        }

        ShiftOffset IGrippable.ShiftAlignment {
            get { return ShiftAlignment; }
        }

        Point IGrippable.LineStartPoint {
            get { return LineStartPoint(); }
        }

        Point IGrippable.LineEndPoint {
            get { return LineEndPoint(); }
        }

        #endregion
    }
}
