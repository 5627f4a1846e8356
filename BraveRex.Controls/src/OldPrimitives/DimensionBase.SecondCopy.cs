/*
 * Defines an abstract base for dimension primitives that hold named geometries and labels, while
 * derived types build and edit them and rearrange connection points. Static helpers project a
 * point-to-point vector onto an optional orientation and turn a vector a quarter turn for
 * extension lines, passing accuracy to Round. A label space handler keeps a label between the
 * connection points when it fits, otherwise moves it outside on the side its shift alignment
 * selects and calls the EnlargeGeometry hook.
 */
namespace BraveRex.Controls.OldPrimitives
{
    using System;
    using System.Collections.Generic;
    using BraveRex.Extensions;
    using netDxf;
    using netDxf.Entities;
    using netDxf.Tables;
    using Pen = System.Windows.Media.Pen;
    using Point = System.Windows.Point;
    using Vector = System.Windows.Vector;
    using BraveRex.Constructs;
    using System.Windows.Media;
    using System.Windows;

    /// <summary>
    /// Provides a base for all dimensions.
    /// </summary>
    public abstract class DimensionBase
    {
        static DimensionBase()
        {
            // One shared rotation of -90 degrees; with WPF's matrix it maps (1,0) to (0,-1).
            transform = new RotateTransform(-90);
        }

        protected readonly Vector axisXVector = new Vector(1, 0);

        internal const int accuracy = 11;

        protected internal abstract List<KeyValuePair<string, Geometry>> Geometries { get; protected set; }

        protected internal abstract List<KeyValuePair<string, LabelDescription>> Labels { get; protected set; }

        protected double protuberance = default(double);

        protected static RotateTransform transform;

        protected internal abstract void InitializeGeometries(double protuberance);

        protected internal abstract void EditGeometries(Duration duration, double protuberance);

        /// <summary>
        /// Overrides the rearrange connection points.
        /// </summary>
        /// <param name="distance">The distance.</param>
        internal abstract bool RearrangeConnectionPoints(double distance);

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>The orientation.</value>
        public Vector Orientation { get; protected set; }

        #region Auxiliary Methods

        protected static Vector GetVector(PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            Vector vector = pinPoint2.Point - pinPoint1.Point;

            if (orientation == null)
                return vector;

            var direction = orientation.Value;
            // Signed length of vector along direction is |vector| times the cosine of their angle
            // difference; for vector (3,4) and direction (1,0) that is 5·cos(atan2(4,3)) = 3.
            return direction.Lenghten(vector.Length * Math.Cos(Math.Atan2(vector.Y, vector.X) - Math.Atan2(direction.Y, direction.X))).Round(accuracy);
        }

        protected internal static Vector GetExtensionLineVector(Vector vector)
        {
            return transform.Transform(vector).Normalise().Round(accuracy);
        }

        protected void label_SpaceChanged(object sender, EventArgs e)
        {
            var linearDimension = this as GeneralLinearDimension;
            var label = sender as LabelDescription;

            double width = label.CurrentWidth;
            Point firstPoint = linearDimension.ConnectionPoint1.Point;
            Point secondPoint = linearDimension.ConnectionPoint2.Point;

            // The label fits when the gap is at least about 1.118 times its width; for width 40
            // the squared gap must reach 2000, a gap of about 44.7.
            if ((secondPoint - firstPoint).LengthSquared >= width * width * 1.25)
            {
                // Edits only when the label's points differ from the connection points.
                if (label.StartPoint != firstPoint || label.EndPoint != secondPoint)
                    label.Edit(firstPoint, secondPoint, label.AnimationDuration);
                return;
            }

            double coef = Vector.AngleBetween(this.axisXVector, Orientation);
            // AngleBetween gives degrees in -180..180, so forward means the orientation's angle
            // from the x axis lies in [-90, 90).
            bool forward = coef < 90 && coef >= -90;

            Point startPoint = default(Point);
            Point endPoint = default(Point);

            // Outside the second point, the label spans width along Orientation, and the line
            // extends from its start to the label's far end.
            if (label.ShiftAlignment == (forward ? ShiftOffset.Right : ShiftOffset.Left))
            {
                startPoint = linearDimension.LineStartPoint;
                endPoint = secondPoint + this.Orientation * width;
                label.Edit(secondPoint, endPoint, label.AnimationDuration);
            }
            else if (label.ShiftAlignment == (forward ? ShiftOffset.Left : ShiftOffset.Right))
            {
                startPoint = firstPoint - this.Orientation * width;
                endPoint = linearDimension.LineEndPoint;
                label.Edit(startPoint, firstPoint, label.AnimationDuration);
            }

            // When neither alignment matches, both points stay at their default (0,0).
            this.EnlargeGeometry(startPoint, endPoint, label.AnimationDuration);
        }

        protected virtual void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {

        }

        #endregion

    }
}
