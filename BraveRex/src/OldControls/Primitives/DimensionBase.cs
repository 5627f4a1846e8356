/*
 * Provides the shared base for dimension annotations. GetVector measures the vector between two
 * pin points, optionally projected onto an orientation, and GetExtensionLineVector turns a
 * direction into its perpendicular using one static rotation shared by every instance.
 * label_SpaceChanged moves a label outside the span when it is too wide to fit, then calls the
 * EnlargeGeometry hook. Subclasses supply the named geometries and labels and the build, update
 * and rearrange steps. The static constructor sets the rotation and rounding before any of these
 * run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using BraveRex.Common;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives
{
    public abstract class DimensionBase
    {
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DimensionBase()
        {
            // Fixed +X reference direction that label_SpaceChanged measures Orientation against.
            axisXVector = new Vector(1.0, 0.0);
        }

        #endregion

        #region Constants and Fields

        /// <summary>
        /// Shared by all instances; rotating by -90 degrees maps (1,0) to (0,-1).
        /// </summary>
        protected static RotateTransform transform;
        /// <summary>
        /// Number of decimals passed to Round on every computed vector; it is set to 11 in the
        /// static constructor.
        /// </summary>
        internal static readonly int RoundingDecimals;

        protected readonly Vector axisXVector;
        protected double protuberance;

        private Vector orientation;

        #endregion

        #region Properties

        /// <summary>
        ///   Corresponds to the direction and orientation of the dimension line.
        /// </summary>
        public Vector Orientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return orientation; }
            [MethodImpl(MethodImplOptions.NoInlining)] protected set { orientation = value; }
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static Vector GetVector(PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            var dimensionVector = pinPoint2.Point - pinPoint1.Point;

            // Without an orientation the raw difference is returned. Otherwise length times the
            // cosine of the angle between the two vectors is the signed projection, and it is
            // passed to Lenghten on the orientation. For example, a difference of (3,4) on
            // orientation (1,0) gives 5 × cos(0.927) = 3. The value goes negative past 90 degrees.
            if (orientation == null)
                return dimensionVector;

            // ReSharper disable PossibleInvalidOperationException
            var unitOrientation = orientation.Value;
            // ReSharper restore PossibleInvalidOperationException

            return
              unitOrientation.Lenghten(
                dimensionVector.Length * Math.Cos(Math.Atan2(dimensionVector.Y, dimensionVector.X) -
                                                  Math.Atan2(unitOrientation.Y, unitOrientation.X))).Round(
                                                    RoundingDecimals);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static Vector GetExtensionLineVector(Vector vector)
        {
            // For example, (2,0) rotates to (0,-2) and is then normalised.
            return transform.Transform(vector).Normalise().Round(RoundingDecimals);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void label_SpaceChanged(object sender, EventArgs e)
        {
            // Assumes this instance is an IConnectedDimension and the sender a LabelDescription;
            // otherwise the casts give null.
            var dimensionLine = this as IConnectedDimension;
            var label = sender as LabelDescription;

            var labelWidth = label.CurrentWidth;
            var connectionPoint1 = dimensionLine.ConnectionPoint1.ToPoint();
            var connectionPoint2 = dimensionLine.ConnectionPoint2.ToPoint();
            var spanVector = connectionPoint2 - connectionPoint1;

            // The label fits when the span is at least √1.25 ≈ 1.118 times its width. With width
            // 40 the limit on LengthSquared is 2000, so a span of 40 (1600) is too short.
            if (!(spanVector.LengthSquared < labelWidth * labelWidth * 1.25))
            {
                // The label fits between the connection points
                if (label.StartPoint != connectionPoint1 || label.EndPoint != connectionPoint2)
                    label.Edit(connectionPoint1, connectionPoint2, label.AnimationDuration);

                // The fitting case returns early, so EnlargeGeometry is not called.
                return;
            }

            // AngleBetween yields degrees in (-180, 180].
            var angle = Vector.AngleBetween(axisXVector, Orientation);

            var lineStartPoint = new Point();
            var lineEndPoint = new Point();

            // Which ShiftOffset value means "past the end" flips when the orientation points
            // against +X.
            var alignedWithAxis = angle < 90 && angle >= -90;
            var endAlignment = alignedWithAxis ? ShiftOffset.Right : ShiftOffset.Left;
            var startAlignment = alignedWithAxis ? ShiftOffset.Left : ShiftOffset.Right;

            if (label.ShiftAlignment == endAlignment)
            {
                // Place the label beyond the second connection point
                lineStartPoint = dimensionLine.LineStartPoint;
                lineEndPoint = connectionPoint2 + Orientation * labelWidth;

                label.Edit(connectionPoint2, lineEndPoint, label.AnimationDuration);
            }
            else if (label.ShiftAlignment == startAlignment)
            {
                // Place the label before the first connection point
                lineStartPoint = connectionPoint1 - Orientation * labelWidth;
                lineEndPoint = dimensionLine.LineEndPoint;

                label.Edit(lineStartPoint, connectionPoint1, label.AnimationDuration);
            }

            // If ShiftAlignment matches neither case, both points keep their default (0,0) values.
            EnlargeGeometry(lineStartPoint, lineEndPoint, label.AnimationDuration);
        }

        /// <summary>
        /// Does nothing by default. label_SpaceChanged calls it after moving the label outside the
        /// span.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
        }
        #endregion

        #region Abstract properties

        protected internal abstract List<KeyValuePair<string, Geometry>> Geometries { get; protected set; }
        protected internal abstract List<KeyValuePair<string, LabelDescription>> Labels { get; protected set; }

        #endregion

        internal abstract bool RearrangeConnectionPoints(double distance);
        protected internal abstract void BuildGeometries(double protuberance);
        protected internal abstract void UpdateGeometries(Duration duration, double protuberance);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DimensionBase()
        {
            RoundingDecimals = 11;

            transform = new RotateTransform(-90);
        }
    }
}
