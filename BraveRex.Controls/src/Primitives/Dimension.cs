/*
 * Models one measured segment between two pin points: a dimension line, two extension lines with a
 * connection point each, and one label spanning the connection points. InitializeDimensionSegment
 * must run first, because it creates the extension lines and connection points that every later
 * method reads. InitializeGeometries then builds the drawn line and sets IsInitialized, after
 * which EditGeometries, RearrangeConnectionPoints and ResolveOverlaps can move the segment.
 * lineGeometry takes new end points at once and is what the segment interface exposes, while
 * dimensionLine is the drawn line, moved through Edit with Duration and EasingFunction.
 */
namespace BraveRex.Controls.Primitives {
    using BraveRex.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class Dimension : ExtendedDimension, IDimensionSegment {
        /// <summary>
        /// When true, the vector follows the pin points freely and Orientation is recomputed on
        /// each rearrange; when false, the vector stays along Orientation.
        /// </summary>
        private readonly bool isAligned;
        /// <summary>
        /// Pin points in constructor order. PinPoint1 and PinPoint2 read from the extension lines
        /// instead, so they come out swapped when IsMirrored.
        /// </summary>
        private readonly PinPoint pinPoint1, pinPoint2;
        /// <summary>
        /// Null until InitializeGeometries runs.
        /// </summary>
        private LineGeometry dimensionLine;
        private readonly LineGeometry lineGeometry;
        private ILabel label;
        protected readonly List<KeyValuePair<string, Geometry>> geometries;
        protected readonly List<KeyValuePair<string, ILabel>> labels;

        public string Name { get; private set; }
        public string Text { get; private set; }
        public Rect GeometryToAvoid { get; set; }
        public PinPoint PinPoint1 { get { return ExtensionLine1.PinPoint; } }
        public PinPoint PinPoint2 { get { return ExtensionLine2.PinPoint; } }
        internal ConnectionPoint ConnectionPoint1 { get; set; }
        internal ConnectionPoint ConnectionPoint2 { get; set; }
        internal ExtensionLine ExtensionLine1 { get; set; }
        internal ExtensionLine ExtensionLine2 { get; set; }

        protected internal override IEnumerable<KeyValuePair<string, Geometry>> Geometries { get { return geometries; } }
        protected internal override IEnumerable<KeyValuePair<string, ILabel>> Labels { get { return labels; } }
        protected internal Vector Vector { get; protected set; }

        /// <summary>
        /// Both extension lines get the same vector, and they must already exist, so this needs
        /// InitializeDimensionSegment first.
        /// </summary>
        public void SetVectorAndOientations(Vector vector) {
            Vector e;
            Vector = vector;
            Orientation = vector.Normalise();
            e = GetExtensionLineVector(vector);
            ExtensionLine1.Vector = e;
            ExtensionLine2.Vector = e;
        }

        public Dimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null) : this(name, text, label, pinPoint1, pinPoint2, orientation, false) { }


        public Dimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation = null) : this(name, name, label, pinPoint1, pinPoint2, orientation) { }

        public Dimension(string name, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isAligned) : this(name, name, label, pinPoint1, pinPoint2, null, isAligned) { }

        public Dimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, bool isAligned) : this(name, text, label, pinPoint1, pinPoint2, null, isAligned) { }

        /// <summary>
        /// An aligned dimension follows its pin points; otherwise it measures along orientation,
        /// or along the first direction of its pin points when none is given.
        /// </summary>
        public Dimension(string name, string text, ILabel label, PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation, bool isAligned) {
            Name = name;
            Text = text;
            this.label = label;
            this.pinPoint1 = pinPoint1;
            this.pinPoint2 = pinPoint2;
            this.isAligned = isAligned;
            // With no orientation given, the direction from pin point 1 to pin point 2 is used, so
            // coincident pin points hand a zero vector to Normalise.
            Orientation = (orientation ?? pinPoint2.Point - pinPoint1.Point).Normalise();
            lineGeometry = new LineGeometry();
            geometries = new List<KeyValuePair<string, Geometry>>(1);
            // The label shares the line's name, and the Shifted subscription lets label moves pull
            // the line's ends.
            labels = new List<KeyValuePair<string, ILabel>> { new KeyValuePair<string, ILabel>(name, label) };
            label.Shifted += OnLabelShifted;
        }



        /// <summary>
        /// With connection points (0,0) and (100,0), Orientation (1,0) and e 5, EndPoint gives
        /// (5,0) and StartPoint gives (95,0), so a positive e pulls both ends inward.
        /// </summary>
        private Point EndPoint(double e) {
            return ConnectionPoint1.Point + Orientation * e;
        }

        private Point StartPoint(double e) {
            return ConnectionPoint2.Point - Orientation * e;
        }


        /// <summary>
        /// Moves one end of the line to follow the label, picked by the label's ShiftDirection and
        /// the Swap flag, then edits dimensionLine to match. Each new end is measured from a
        /// connection point, not the current end, so repeated shifts do not add up. Any other
        /// direction changes nothing.
        /// </summary>
        private void OnLabelShifted(object e, LabelShiftedEventArgs o) {
            ShiftDirection p;
            p = label.ShiftDirection;
            switch (p) {
            // Left and Right pick opposite ends for the same Swap value: one moves the end to
            // connection point 2 offset by the X part of the shift only, the other moves the start
            // to connection point 1 minus the whole shift.
            case ShiftDirection.Left:
                if (o.Swap) {
                    lineGeometry.EndPoint = new Point(ConnectionPoint2.Point.X + o.Shift.X, ConnectionPoint2.Point.Y);
                } else {
                    lineGeometry.StartPoint = ConnectionPoint1.Point - o.Shift;
                }
                dimensionLine.Edit(lineGeometry.StartPoint, lineGeometry.EndPoint, Duration, EasingFunction);
                break;
            // Top and Bottom likewise: either the start goes to connection point 1 offset by the Y
            // part only, or the end goes to connection point 2 plus the whole shift.
            case ShiftDirection.Top:
                if (o.Swap) {
                    lineGeometry.StartPoint = new Point(ConnectionPoint1.Point.X, ConnectionPoint1.Point.Y + o.Shift.Y);
                } else {
                    lineGeometry.EndPoint = ConnectionPoint2.Point + o.Shift;
                }
                dimensionLine.Edit(lineGeometry.StartPoint, lineGeometry.EndPoint, Duration, EasingFunction);
                break;
            case ShiftDirection.Right:
                if (o.Swap) {
                    lineGeometry.StartPoint = ConnectionPoint1.Point - o.Shift;
                } else {
                    lineGeometry.EndPoint = new Point(ConnectionPoint2.Point.X + o.Shift.X, ConnectionPoint2.Point.Y);
                }
                dimensionLine.Edit(lineGeometry.StartPoint, lineGeometry.EndPoint, Duration, EasingFunction);
                break;
            case ShiftDirection.Bottom:
                if (o.Swap) {
                    lineGeometry.EndPoint = ConnectionPoint2.Point + o.Shift;
                } else {
                    lineGeometry.StartPoint = new Point(ConnectionPoint1.Point.X, ConnectionPoint1.Point.Y + o.Shift.Y);
                }
                dimensionLine.Edit(lineGeometry.StartPoint, lineGeometry.EndPoint, Duration, EasingFunction);
                break;
            }
        }


        /// <summary>
        /// Does nothing once IsInitialized is set, but that flag is set only by
        /// InitializeGeometries, so an earlier second call rebuilds the extension lines.
        /// </summary>
        void IDimensionSegment.InitializeDimensionSegment() {
            Vector? e;
            PinPoint o, p;
            ConnectionPoint f;
            Vector g;
            if (IsInitialized) return;
            if (isAligned) {
                e = null;
            } else {
                e = Orientation;
            }
            if (IsMirrored) {
                o = pinPoint2;
                p = pinPoint1;
            } else {
                o = pinPoint1;
                p = pinPoint2;
            }
            Vector = GetVector(o, p, e);
            Orientation = Vector.Normalise();
            g = GetExtensionLineVector(Vector);

            ExtensionLine1 = new ExtensionLine(o, g, isAligned);
            // Each connection point starts on its pin point and records this segment, as Geometry1
            // on the first and Geometry2 on the second.
            f = new ConnectionPoint(o.Point, 3d);
            f.Geometry1 = this;
            ConnectionPoint1 = f;
            ExtensionLine1.ConnectionPoints.Add(ConnectionPoint1);

            ExtensionLine2 = new ExtensionLine(p, g, isAligned);
            f = new ConnectionPoint(p.Point, 3d);
            f.Geometry2 = this;
            ConnectionPoint2 = f;
            ExtensionLine2.ConnectionPoints.Add(ConnectionPoint2);
        }

        /// <summary>
        /// Replaces any earlier drawn line. The label spans the unshortened connection points, not
        /// the line's ends.
        /// </summary>
        protected internal override void InitializeGeometries(double protuberance, double padding) {
            Point e, o;
            geometries.Clear();
            e = EndPoint(protuberance);
            o = StartPoint(protuberance);
            lineGeometry.StartPoint = e;
            lineGeometry.EndPoint = o;
            dimensionLine = new LineGeometry(e, o);
            geometries.Add(new KeyValuePair<string, Geometry>(Name, dimensionLine));
            label.AreaHeight = padding;
            label.StartPoint = ConnectionPoint1.Point;
            label.EndPoint = ConnectionPoint2.Point;
            IsInitialized = true;
        }

        /// <summary>
        /// Same placement as InitializeGeometries, but it edits the existing drawn line, which is
        /// null before initialization.
        /// </summary>
        protected internal override void EditGeometries(double protuberance, double padding, bool ProhibitAnibation = false) {
            Point e, o;
            if (!IsInitialized) throw new InvalidOperationException();
            e = EndPoint(protuberance);
            o = StartPoint(protuberance);
            lineGeometry.StartPoint = e;
            lineGeometry.EndPoint = o;
            dimensionLine.Edit(e, o, Duration, EasingFunction);
            label.AreaHeight = padding;
            label.StartPoint = ConnectionPoint1.Point;
            label.EndPoint = ConnectionPoint2.Point;
        }

        /// <summary>
        /// Returns whether a connection point moved. Only lineGeometry changes here; the drawn line
        /// catches up on the next EditGeometries.
        /// </summary>
        internal override bool RearrangeConnectionPoints(double distance, double protuberance) {
            bool e;
            if (isAligned) {
                SetVectorAndOientations(GetVector(PinPoint1, PinPoint2, null));
            } else {
                Vector = GetVector(PinPoint1, PinPoint2, Orientation);
            }
            // Rounding with Constants.RoundFactor makes tiny floating differences count as a
            // match.
            if ((ConnectionPoint2.Point - ConnectionPoint1.Point - Vector).Round(Constants.RoundFactor) == default(Vector)) {
                e = false;
            } else {
                AdjustConnectionPoints(distance);
                e = true;
            }
            lineGeometry.StartPoint = EndPoint(protuberance);
            lineGeometry.EndPoint = StartPoint(protuberance);
            return e;
        }

        /// <summary>
        /// When the span between the connection points meets GeometryToAvoid, pushes both points
        /// along their extension line vectors by distance and returns true.
        /// </summary>
        internal override bool ResolveOverlaps(double distance) {
            bool e = false;
            Rect p = GeometryToAvoid;
            // A rectangle of (0,0,0,0), which is also what an unset Rect holds, means there is
            // nothing to avoid.
            if (p.Equals(new Rect(0d, 0d, 0d, 0d))) return e;
            var p1 = ConnectionPoint1.Point;
            var p2 = ConnectionPoint2.Point;
            // The test rectangle has zero height at connection point 1's Y and covers the X range
            // of both points; for (110,50) and (10,50) it starts at (10,50) with width 100.
            Rect o1 = new Rect(new Point(Math.Min(p1.X, p2.X), p1.Y), new Size(Math.Abs(p2.X - p1.X), 0d));
            if (!GeometryToAvoid.Intersects(o1)) return e;
            ConnectionPoint o = ConnectionPoint1;
            o.Point = o.Point + ExtensionLine1.Vector * distance;
            ConnectionPoint c2 = ConnectionPoint2;
            c2.Point = c2.Point + ExtensionLine2.Vector * distance;
            e = true;
            return e;
        }

        /// <summary>
        /// Moves the connection point that lies less far along the extension direction out to match
        /// the other, so ConnectionPoint2 minus ConnectionPoint1 equals Vector again. It then
        /// extends that point's line by e.
        /// </summary>
        private void AdjustConnectionPoints(double e) {
            Point o, p;
            Vector oExtensionLineVector, oDirection;

            o = ConnectionPoint1.Point;
            p = ConnectionPoint2.Point;
            oExtensionLineVector = GetExtensionLineVector(Vector);
            // The vector runs from where connection point 1 should sit to where it is. The caller
            // only arrives here when the two differ.
            oDirection = o - (p - Vector);
            oDirection.Normalize();
            // With a unit extension vector, the test means their dot product is at most zero.
            // Example: Vector (100,0), extension (0,-1), points (0,0) and (100,-20) give direction
            // (0,1) and sum (0,0), so point 1 moves to (0,-20).
            if ((oExtensionLineVector + oDirection).LengthSquared <= 2d) {
                ConnectionPoint1.Point = p - Vector;
                ExtensionLine1.Extend(e);
            } else {
                ConnectionPoint2.Point = o + Vector;
                ExtensionLine2.Extend(e);
            }
        }

        /// <summary>
        /// Returns the target line, not the drawn one.
        /// </summary>
        LineGeometry IDimensionSegment.Geometry { get { return lineGeometry; } }

        ConnectionPoint IDimensionSegment.ConnectionPoint1 {
            get { return ConnectionPoint1; }
            set { ConnectionPoint1 = value; }
        }

        ConnectionPoint IDimensionSegment.ConnectionPoint2 {
            get { return ConnectionPoint2; }
            set { ConnectionPoint2 = value; }
        }

        ExtensionLine IDimensionSegment.ExtensionLine1 {
            get { return ExtensionLine1; }
            set { ExtensionLine1 = value; }
        }

        ExtensionLine IDimensionSegment.ExtensionLine2 {
            get { return ExtensionLine2; }
            set { ExtensionLine2 = value; }
        }

        Vector IDimensionSegment.Vector { get { return Vector; } }

        bool IDimensionSegment.RearrangeConnectionPoints(double distance, double protuberance) { return this.RearrangeConnectionPoints(distance, protuberance); }
    }
}
