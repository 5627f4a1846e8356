#region

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;

#endregion

namespace BraveRex.Controls.OldPrimitives
{
    /// <summary>Represents a dimension with generic geometry.</summary>
    public abstract class DimensionBase
    {
        /// <summary>The number of decimal digits calculated vectors are rounded to.</summary>
        internal static readonly int RoundingDigits;

        /// <summary>The transformation used to rotate vectors by -90 degrees.</summary>
        protected static RotateTransform transform;

        /// <summary>Holds the distance (in document units) a leader point will protrude past the dimension geometry.</summary>
        protected double
            protuberance;

        /// <summary>Holds a vector describing the x-axis of the dimension geometry.</summary>
        protected readonly Vector
            axisXVector;

        /// <summary>Gets the vector in the direction the dimension is orientated (i.e. the position of the dimensioning plane).</summary>
        public Vector
            Orientation
        {
            get;
            protected set;
        }

        /// <summary>Gets or sets a list of names of geometries (e.g. visual elements) and their associated geometry.</summary>
        protected internal abstract List<KeyValuePair<string, Geometry>>
            Geometries
        {
            get;
            protected set;
        }

        /// <summary>Gets or sets a collection of labels.</summary>
        protected internal abstract List<KeyValuePair<string, LabelDescription>>
            Labels
        {
            get;
            protected set;
        }

        #region Methods
        /// <summary>Returns the vector between two pin points, projected onto the orientation when one is given.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static Vector GetVector(PinPoint pinPoint1, PinPoint pinPoint2, Vector? orientation)
        {
            var vector = pinPoint2.Point - pinPoint1.Point;

            // Without an orientation, the raw, unrounded difference is returned.
            if (!orientation.HasValue) return vector;

            var orientationValue = (Vector) orientation;

            // Signed length along the orientation is |v|·cos(angle of v minus angle of
            // orientation). For example, v = (3,4) with orientation (1,0) gives 5·cos(atan2(4,3))
            // = 3. A vector pointing against the orientation gives a negative length. Rounding to
            // RoundingDigits decimals removes trigonometric residue.
            return
                (orientationValue.Lenghten(vector.Length * Math.Cos(Math.Atan2(vector.Y, vector.X) - Math.Atan2(orientationValue.Y, orientationValue.X))).Round(RoundingDigits));
        }

        /// <summary>This method initializes the geometry for the dimension.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal abstract void InitializeGeometries(double protuberance);

        /// <summary>Returns the normalised vector rotated by -90 degrees.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static Vector GetExtensionLineVector(Vector vector)
        {
            // Rotating by -90 degrees maps (x, y) to (y, -x). For example, (3, 0) becomes (0, -3),
            // which normalises to (0, -1).
            return
                transform.Transform(vector).Normalise().Round(RoundingDigits);
        }

        /// <summary>This method edits the geometry for the dimension.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal abstract void EditGeometries(Duration duration, double protuberance);

        internal abstract bool RearrangeConnectionPoints(double distance);

        /// <summary>Places the label beside the dimension line when it does not fit between the connection points.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void label_SpaceChanged(object sender, EventArgs e)
        {
            // Both casts use 'as', so this handler needs a dimension implementing
            // IDoubleExtendableDimension and a LabelDescription sender. Otherwise a null
            // dereference follows.
            var dimension = this as IDoubleExtendableDimension;

            var labelDescription = sender as LabelDescription;

            var labelWidth = labelDescription.CurrentWidth;

            var point1 = dimension.ConnectionPoint1.Point();

            var point2 = dimension.ConnectionPoint2.Point();

            var vector = point2 - point1;

            // Comparing squared lengths avoids a square root. The label fits when the distance is
            // at least √1.25 × width, about 1.118 × width. For example, width 10 needs a squared
            // distance of at least 125. A NaN length also counts as fitting because the test is
            // negated.
            if (!(vector.LengthSquared < labelWidth * labelWidth * 1.25))
            {
                // The edit is skipped only when both label ends already sit on their connection points.
                if (labelDescription.StartPoint != point1 || labelDescription.EndPoint != point2)
                {
                    labelDescription.Edit(point1, point2, labelDescription.AnimationDuration);
                }

                return;
            }

            // AngleBetween gives degrees in (-180, 180]. Outside [-90, 90) the orientation points
            // leftwards, so the roles of Left and Right swap below.
            var orientationAngle = Vector.AngleBetween(axisXVector, Orientation);

            var startPoint = new Point();

            var endPoint = new Point();

            if (orientationAngle < 90 && orientationAngle >= -90)
            {
                if (labelDescription.ShiftAlignment == ShiftOffset.Right)
                {
                    startPoint = dimension.LineStartPoint;

                    // The label runs from ConnectionPoint2 outward along Orientation by its width.
                    // The enlarged span covers LineStartPoint to that far end.
                    endPoint = dimension.ConnectionPoint2.Point() + Orientation * labelWidth;

                    labelDescription.Edit(point2, endPoint, labelDescription.AnimationDuration);
                }
                else if (labelDescription.ShiftAlignment == ShiftOffset.Left)
                {
                    // In this mirror case the label ends at ConnectionPoint1 and starts one label
                    // width before it.
                    startPoint = dimension.ConnectionPoint1.Point() - Orientation * labelWidth;

                    endPoint = dimension.LineEndPoint;

                    labelDescription.Edit(startPoint, point1, labelDescription.AnimationDuration);
                }
            }
            else
            {
                if (labelDescription.ShiftAlignment == ShiftOffset.Left)
                {
                    startPoint = dimension.LineStartPoint;

                    endPoint = dimension.ConnectionPoint2.Point() + Orientation * labelWidth;

                    labelDescription.Edit(point2, endPoint, labelDescription.AnimationDuration);
                }
                else if (labelDescription.ShiftAlignment == ShiftOffset.Right)
                {
                    startPoint = dimension.ConnectionPoint1.Point() - Orientation * labelWidth;

                    endPoint = dimension.LineEndPoint;

                    labelDescription.Edit(startPoint, point1, labelDescription.AnimationDuration);
                }
            }

            // If ShiftAlignment is neither Left nor Right, both points are still the origin here.
            EnlargeGeometry(startPoint, endPoint, labelDescription.AnimationDuration);
        }

        /// <summary>Enlarges the dimension geometry to span the given points.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void EnlargeGeometry(Point startPoint, Point endPoint, Duration duration)
        {
        }

        static DimensionBase()
        {
            RoundingDigits = 11;

            // One transform is shared by all instances.
            transform = new RotateTransform(-90);
        }
        #endregion
    }
}
