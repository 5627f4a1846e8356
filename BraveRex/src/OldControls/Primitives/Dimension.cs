/*
 * Models a linear dimension between two pins: a dimension line, a label, and two extension lines
 * that each carry one connection point. The constructor fixes the measured vector and its unit
 * orientation. BuildGeometries must then run once to create the dimension line and label, because
 * UpdateGeometries and EnlargeGeometry only edit those objects. Both line geometries run between
 * the connection points, with the start moved forward and the end moved back by protuberance along
 * the orientation. RearrangeConnectionPoints recomputes the vector from the pins and, when the
 * connection points are no longer one vector apart, moves one of them so that they are.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// Provides a class for a dimension.
    /// </summary>
    public partial class Dimension : ExtendedDimension, IConnectedDimension
    {
        /// <summary>
        /// Drawn line added to Geometries and changed through Edit with a duration; stays null
        /// until BuildGeometries runs.
        /// </summary>
        LineGeometry _dimensionLine;

        /// <summary>
        /// Second line with the same endpoints, exposed through IConnectedDimension.Geometry; its
        /// points are assigned directly rather than edited over a duration.
        /// </summary>
        LineGeometry _geometry;

        /// <summary>
        /// Created by BuildGeometries, so UpdateGeometries needs that call to have happened first.
        /// </summary>
        LabelDescription _label;

        string _name;

        string _text;

        ConnectionPoint _connectionPoint1;

        ConnectionPoint _connectionPoint2;

        ExtensionLine _extensionLine1;

        ExtensionLine _extensionLine2;

        /// <summary>
        /// Each entry is keyed by Name; BuildGeometries adds one entry on every call.
        /// </summary>
        List<KeyValuePair<string, Geometry>> _geometries;

        List<KeyValuePair<string, LabelDescription>> _labels;

        /// <summary>
        /// Offset the dimension measures, as returned by DimensionBase.GetVector; the connection
        /// points are kept exactly this far apart.
        /// </summary>
        Vector _vector;

        ShiftOffset _shiftAlignment;

        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return _name; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _name = value; } }

        public string Text { [MethodImpl(MethodImplOptions.NoInlining)] get { return _text; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _text = value; } }

        /// <summary>
        /// Write-only; a single value is applied to both extension lines.
        /// </summary>
        public double Padding { [MethodImpl(MethodImplOptions.NoInlining)] set { this.ExtensionLine1.padding = this.ExtensionLine2.padding = value; } }

        /// <summary>
        /// The pins are read back from the extension lines, which hold them.
        /// </summary>
        public PinPoint PinPoint1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.ExtensionLine1.PinPoint; } }

        public PinPoint PinPoint2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.ExtensionLine2.PinPoint; } }

        internal ConnectionPoint ConnectionPoint1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _connectionPoint1; } [MethodImpl(MethodImplOptions.NoInlining)] set { _connectionPoint1 = value; } }

        internal ConnectionPoint ConnectionPoint2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _connectionPoint2; } [MethodImpl(MethodImplOptions.NoInlining)] set { _connectionPoint2 = value; } }

        internal ExtensionLine ExtensionLine1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _extensionLine1; } [MethodImpl(MethodImplOptions.NoInlining)] set { _extensionLine1 = value; } }

        internal ExtensionLine ExtensionLine2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return _extensionLine2; } [MethodImpl(MethodImplOptions.NoInlining)] set { _extensionLine2 = value; } }

        protected internal override List<KeyValuePair<string, Geometry>> Geometries { [MethodImpl(MethodImplOptions.NoInlining)] get { return _geometries; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { _geometries = value; } }

        protected internal override List<KeyValuePair<string, LabelDescription>> Labels { [MethodImpl(MethodImplOptions.NoInlining)] get { return _labels; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { _labels = value; } }

        protected internal Vector Vector { [MethodImpl(MethodImplOptions.NoInlining)] get { return _vector; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { _vector = value; } }

        protected internal ShiftOffset ShiftAlignment { [MethodImpl(MethodImplOptions.NoInlining)] get { return _shiftAlignment; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { _shiftAlignment = value; } }

        /// <summary>
        /// For example, with connection points (0,0) and (10,0), Orientation (1,0) and protuberance
        /// 2, the line starts at (2,0) and ends at (8,0).
        /// </summary>
        Point LineStartPoint { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.ConnectionPoint1.GetPosition() + ( Orientation * protuberance ); } }

        Point LineEndPoint { [MethodImpl(MethodImplOptions.NoInlining)] get { return ( this.ConnectionPoint2.GetPosition() - ( Orientation * protuberance ) ); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(string name, PinPoint pinPoint1, PinPoint pinPoint2, ShiftOffset shiftAlignment = ShiftOffset.Auto, Vector? orientation = null, double padding = 0) : this(name, null, pinPoint1, pinPoint2, shiftAlignment, orientation, padding) { }

        /// <summary>
        /// The dimension runs from its first to its second pin (along orientation when one is given);
        /// its extension lines leave the pins at a right angle to it, each holding one connection
        /// point that starts on its pin. The label shows text, or the name when text is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension(string name, string text, PinPoint pinPoint1, PinPoint pinPoint2, ShiftOffset shiftAlignment = ShiftOffset.Auto, Vector? orientation = null, double padding = 0)
        {
            this.Name = name;
            this.Text = text ?? name;
            this.ShiftAlignment = shiftAlignment;
            // Orientation is stored as the normalised form of this vector and is later passed back
            // to GetVector in RearrangeConnectionPoints.
            this.Vector = DimensionBase.GetVector(pinPoint1, pinPoint2, orientation);
            this.Orientation = this.Vector.Normalise();
            this.Geometries = new List<KeyValuePair<string, Geometry>>();
            this.Labels = new List<KeyValuePair<string, LabelDescription>>();
            this._geometry = new LineGeometry();

            // One direction serves both extension lines, so they stay parallel.
            Vector direction = DimensionBase.GetExtensionLineVector(this.Vector);
            // The first connection point refers back through Dimension1 and the second through
            // Dimension2, recording which end of this dimension each one serves.
            this.ConnectionPoint1 = new ConnectionPoint(pinPoint1.Point) { Dimension1 = this };
            this.ConnectionPoint2 = new ConnectionPoint(pinPoint2.Point) { Dimension2 = this };
            this.ExtensionLine1 = new ExtensionLine(pinPoint1, direction, padding);
            this.ExtensionLine2 = new ExtensionLine(pinPoint2, direction, padding);
            // Registering the connection points here lets AdjustSharedPoints on each extension
            // line move them later.
            this.ExtensionLine1.SharedPoints.Add(this.ConnectionPoint1);
            this.ExtensionLine2.SharedPoints.Add(this.ConnectionPoint2);
        }

        /// <summary>
        /// Stores protuberance, sets both line geometries, and creates and registers the label,
        /// keying each new entry by Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void BuildGeometries(double protuberance)
        {
            this.protuberance = protuberance;

            this._geometry.StartPoint = this.LineStartPoint;
            this._geometry.EndPoint = this.LineEndPoint;

            this._dimensionLine = new LineGeometry(this.LineStartPoint, this.LineEndPoint);
            Geometries.Add(new KeyValuePair<string, Geometry>(Name, _dimensionLine));

            // The label spans the connection points themselves, not the shortened line endpoints.
            this._label = new LabelDescription(this.Text, this.ConnectionPoint1.GetPosition(), this.ConnectionPoint2.GetPosition(), AlignmentX.Center, AlignmentY.Bottom, ShiftAlignment);

            this._label.SpaceChanged += label_SpaceChanged;

            Labels.Add(new KeyValuePair<string, LabelDescription>(Name, _label));
        }

        /// <summary>
        /// Moves only the drawn dimension line; _geometry and the label keep their current
        /// positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
            _dimensionLine.Edit(startPoint, endPoint, duration, null);
        }

        /// <summary>
        /// Throws if BuildGeometries has not run, since _dimensionLine and _label are still null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void UpdateGeometries(Duration duration, double protuberance)
        {
            this.protuberance = protuberance;

            // The endpoints are read once so that both geometries receive the same values.
            Point point1 = this.LineStartPoint;
            Point point2 = this.LineEndPoint;

            this._geometry.StartPoint = point1;
            this._geometry.EndPoint = point2;

            this._dimensionLine.Edit(point1, point2, duration, null);

            this._label.Edit(this.ConnectionPoint1.GetPosition(), this.ConnectionPoint2.GetPosition(), duration);

            // Invokes the space handler directly, so it runs after every update, as the
            // SpaceChanged subscription would.
            this.label_SpaceChanged(this._label, new System.EventArgs());
        }

        /// <summary>
        /// The explicit interface member forwards to the internal override, so both entry points
        /// behave the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IConnectedDimension.RearrangeConnectionPoints(double distance)
        {
            return RearrangeConnectionPoints(distance);
        }

        /// <summary>
        /// Returns true only when a connection point had to move; _geometry is reset in either
        /// case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool RearrangeConnectionPoints(double distance)
        {
            bool result;

            // The current Orientation is passed in, so the vector is recomputed along the same
            // direction as the pins move.
            this.Vector = DimensionBase.GetVector(PinPoint1, PinPoint2, Orientation);

            // Compares the actual offset between the connection points with Vector after rounding
            // to DimensionBase.RoundingDecimals, so differences below that precision count as unchanged.
            var positionsChanged = !((this.ConnectionPoint2.GetPosition() - this.ConnectionPoint1.GetPosition() - this.Vector).Round(DimensionBase.RoundingDecimals) == default(Vector));

            if (positionsChanged)
            {
                this.RearrangeExtensionLines(distance);
                result = true;
            }
            else
            {
                result = false;
            }

            this._geometry.StartPoint = this.LineStartPoint;
            this._geometry.EndPoint = this.LineEndPoint;

            return result;
        }

        /// <summary>
        /// Moves whichever connection point lies further back along the extension-line direction so
        /// that it matches the other. For example, with extensionLineVector (0,1), Vector (10,0),
        /// CP1 (0,0) and CP2 (10,5): direction = (0,0) - (0,5), normalised to (0,-1), sum (0,0) has
        /// squared length 0 &lt; 2, so CP1 moves to (0,5).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RearrangeExtensionLines(double distance)
        {
            Point position1 = this.ConnectionPoint1.GetPosition();
            Point position2 = this.ConnectionPoint2.GetPosition();

            var extensionLineVector = DimensionBase.GetExtensionLineVector(this.Vector);

            // Offset of the first point from where the second point and Vector say it should be;
            // it is non-zero here because the caller only calls this method when the points differ
            // after rounding.
            Vector direction = position1 - (position2 - this.Vector);
            direction.Normalize();

            var sum = extensionLineVector + direction;

            // If extensionLineVector has unit length, a squared sum below 2 means the angle
            // between the two vectors exceeds 90 degrees, so the first point trails.
            if (sum.LengthSquared < 2)
            {
                this.ConnectionPoint1.SetPosition(position2 - this.Vector);
                // The extension line then adjusts the shared points it holds, using distance.
                this.ExtensionLine1.AdjustSharedPoints(distance);
            }
            else
            {
                this.ConnectionPoint2.SetPosition(position1 + this.Vector);
                this.ExtensionLine2.AdjustSharedPoints(distance);
            }
        }

        /// <summary>
        /// Exposes _geometry, not the drawn line stored in Geometries.
        /// </summary>
        LineGeometry IConnectedDimension.Geometry { [MethodImpl(MethodImplOptions.NoInlining)] get { return _geometry; } }

        ConnectionPoint IConnectedDimension.ConnectionPoint1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return ConnectionPoint1; } [MethodImpl(MethodImplOptions.NoInlining)] set { ConnectionPoint1 = value; } }

        ConnectionPoint IConnectedDimension.ConnectionPoint2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return ConnectionPoint2; } [MethodImpl(MethodImplOptions.NoInlining)] set { ConnectionPoint2 = value; } }

        ExtensionLine IConnectedDimension.ExtensionLine1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return ExtensionLine1; } [MethodImpl(MethodImplOptions.NoInlining)] set { ExtensionLine1 = value; } }

        ExtensionLine IConnectedDimension.ExtensionLine2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return ExtensionLine2; } [MethodImpl(MethodImplOptions.NoInlining)] set { ExtensionLine2 = value; } }

        Vector IConnectedDimension.Vector { [MethodImpl(MethodImplOptions.NoInlining)] get { return Vector; } }

        ShiftOffset IConnectedDimension.ShiftAlignment { [MethodImpl(MethodImplOptions.NoInlining)] get { return ShiftAlignment; } }

        Point IConnectedDimension.LineStartPoint { [MethodImpl(MethodImplOptions.NoInlining)] get { return LineStartPoint; } }

        Point IConnectedDimension.LineEndPoint { [MethodImpl(MethodImplOptions.NoInlining)] get { return LineEndPoint; } }
    }
}
