/*
 * Holds the settable state of a drawable profile and keeps it in step with its WPF transforms. The
 * rotation and scale setters push their values into GroupTransform and ScaleTransform, the point
 * setters move those transforms' centers, and IDType picks the ProfileType from a numeric code.
 * When a cut geometry is held, changing the rotation or the cut itself re-runs CutByObject.
 * InsertionPoint writes the centers of both transforms, so setting TransformOrigin or
 * ScaleTransOrigin after it moves only one of them, and setting InsertionPoint afterwards
 * overwrites both again.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        #region "--- PROPERTIES ---"

        public double StratAxisLength { get; set; }
        public double EndAxisLength { get; set; }
        public double MiddleDistance { get; set; }
        /// <summary>
        /// Setting the angle rotates the whole group about GroupTransform's current center, then
        /// re-applies any stored cut geometry so the cut follows the new angle.
        /// </summary>
        public double RotationAngle
        {
            get
            {
                return _RotationAngle;
            }
            set
            {
                _RotationAngle = value;
                GroupTransform.Angle = _RotationAngle;
                if (CutObject != null) CutByObject(CutObject);
            }
        }
        /// <summary>
        /// The same factor is applied to both axes, so the profile scales uniformly; UpdateScale is
        /// then called with the insertion point and the transform origin.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                return _ScaleFactor;
            }
            set
            {
                _ScaleFactor = value;
                ScaleTransform.ScaleX = _ScaleFactor;
                ScaleTransform.ScaleY = _ScaleFactor;
                UpdateScale(_InsertionPoint, _TransformOrigin, _ScaleFactor);
            }
        }
        public double StrockeThickness { get; set; }
        /// <summary>
        /// Setting the code also sets Type. Ranges are checked in order and the first match wins.
        /// For example, 12 gives H_Shape, 16 gives HH_Shape, 3 gives L_Shape and 36 gives O_Shape.
        /// Codes that match no branch, such as 0, 5 or 7, fall back to H_Shape, the same result as
        /// -1.
        /// </summary>
        public int IDType
        {
            get { return _IDType; }
            set
            {
                _IDType = value;
           
                //Gets the profile type.
                if (_IDType == -1 | (_IDType >= 10 & _IDType <= 15) | (_IDType >= 20 & _IDType <= 25) | _IDType == 30)
                    Type = ProfileType.H_Shape;
                else if (_IDType == 16 | _IDType == 19)
                    Type = ProfileType.HH_Shape;
                else if (_IDType >= 1 & _IDType <= 4)
                    Type = ProfileType.L_Shape;
                else if (_IDType == 6 | _IDType == 8 | _IDType == 9)
                    Type = ProfileType.LL_Shape;
                else if ((_IDType >= 26 & _IDType <= 29) | _IDType == 32 | _IDType == 33)
                    Type = ProfileType.T_Shape;
                else if (_IDType == 37 | _IDType == 38 | _IDType == 42 | _IDType == 1004 | _IDType == 46)
                    Type = ProfileType.C_Shape;
                else if (_IDType == 39 | _IDType == 40)
                    Type = ProfileType.JC_Shape;
                else if (_IDType == 48)
                    Type = ProfileType.CJ_Shape;
                else if (_IDType == 36)
                    Type = ProfileType.O_Shape;
                else if (_IDType == 31 | _IDType == 35 | _IDType == 47)
                    Type = ProfileType.D_Shape;
                else if (_IDType == 45 | _IDType == 1005 | _IDType == 1010)
                    Type = ProfileType.G_Shape;
                else
                    Type = ProfileType.H_Shape;
            }
        }
        public string Name { get; set; }
        public ProfileType Type { get; set; }
        public Direction SideDirection { get; set; }
        /// <summary>
        /// Moves the centers of both the rotation and the scale transform to this point, replacing
        /// any center set earlier through TransformOrigin or ScaleTransOrigin.
        /// </summary>
        public Point InsertionPoint
        {
            get
            {
                return _InsertionPoint;
            }
            set
            {
                _InsertionPoint = value;
                GroupTransform.CenterX = _InsertionPoint.X;
                GroupTransform.CenterY = _InsertionPoint.Y;
                ScaleTransform.CenterX = _InsertionPoint.X;
                ScaleTransform.CenterY = _InsertionPoint.Y;
            }
        }
        /// <summary>
        /// Changes only the rotation center. The scale center stays where it was.
        /// </summary>
        public Point TransformOrigin
        {
            get
            {
                return _TransformOrigin;
            }

            set
            {
                _TransformOrigin = value;
                GroupTransform.CenterX = value.X;
                GroupTransform.CenterY = value.Y;
            }
        }
        /// <summary>
        /// Changes only the scale center and leaves the rotation center alone.
        /// </summary>
        public Point ScaleTransOrigin
        {
            get
            {
                return _ScaletransOrigin;
            }

            set
            {
                _ScaletransOrigin = value;
                ScaleTransform.CenterX = value.X;
                ScaleTransform.CenterY = value.Y;
            }
        }
        public Geometry Cutting { get; set; }
        public ViewType View { get; set; }
        public SolidColorBrush FillColor { get; set; }
        public SolidColorBrush StrokeColor { get; set; }
        public SolidColorBrush SelectedColor { get; set; }
        /// <summary>
        /// Exposes the CutPath collection directly rather than a copy, so changes made through it
        /// affect the profile.
        /// </summary>
        public EC3Collection<Point> PathPoints { get { return CutPath; } }
        public EC3Collection<Path> Figures { get { return _Figures; } }
        /// <summary>
        /// The setter always calls CutByObject, including when the new value is null. The
        /// RotationAngle setter, by contrast, calls it only when a cut object is present.
        /// </summary>
        public Geometry CutObject
        {
            get { return _CutObject; }
            set
            {
                _CutObject = value;
                CutByObject(value);
            }
        }
        public bool IsStartGaped { get; set; }
        public bool IsEndGaped { get; set; }

        public object Tag { get; set; }

        #endregion


    }
}
