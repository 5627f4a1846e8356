/*
 * Draws a circular cross-section with two measured dimensions: the full diameter D and the
 * distance d1 from the left edge. Raw user values (Diameter, SectionDistanceToEdge) are scaled
 * into the shared `data` struct, and those scaled values place the four pin points along the
 * horizontal line through the circle's center. Changes in diameter, edge distance or scale all go
 * through UpdateScaledData, then UpdateGeometryDimensions, then ArrangeGeometry. A load-style
 * change also discards and recreates both dimension objects and their drawn parts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using BraveRex.Controls.Primitives;
using BraveRex.Controls;
using EC2.Viewers.SectionDrawViewer.Geometries;
using EC2.Data;
using System.Windows;

namespace EC2.Viewers.SectionDrawViewer.Dimensions
{
    public class CircularDimensions :
     BraveRex.Controls.Primitives.DimensionableShapePartProvider,
     IDesiganBaseDimension
    {

        /// <summary>
        /// Initial unscaled values for Diameter and SectionDistanceToEdge; they reach `data` only
        /// after UpdateScaledData scales them.
        /// </summary>
        protected const double defaultD = 0.5;
        protected const double defaultd1 = 0.2;

        #region Shape parts

        /// <summary>
        /// Scaled copies of the user values; every pin-point position is computed from these, never
        /// from the raw properties.
        /// </summary>
        protected Data data;

        protected const string DDimensionName = "D";
        protected readonly PinPoint DLeftPinPoint;
        protected readonly PinPoint DRightPinPoint;
        protected Dimension DDimension;

        protected const string d1DimensionName = "d1";
        protected readonly PinPoint d1LeftPinPoint;
        protected readonly PinPoint d1RightPinPoint;
        protected DirectDimension d1Dimension;

        protected struct Data
        {
            public double D { get; set; }
            public double d1 { get; set; }
        }

        #endregion



        #region Defining geometry

        readonly StreamGeometry geometry = new StreamGeometry();
        protected override Geometry DefiningGeometry { get { return geometry; } }

        #endregion



        #region Constructor

        public CircularDimensions()
        {
            DLeftPinPoint = new PinPoint();
            DRightPinPoint = new PinPoint();
            d1LeftPinPoint = new PinPoint();
            d1RightPinPoint = new PinPoint();

            // Empties the drawn dimension parts when the drawer reports initialization, so
            // OnLoadStyleChanged can refill them without keeping stale entries.
            dimensionDrawer.Initialized += (sender, e) => { dimensions.Clear(); };

            OnLoadStyleChanged();
        }

        #endregion



        #region Layout

        protected override Size ArrangeOverride(Size finalSize)
        {
            var d = base.ArrangeOverride(finalSize);
            // Rebuilds the geometry after each arrange pass, so the pin points match the current
            // scaled sizes.
            ArrangeGeometry();
            return d;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size size;
            var pen = StrokeThickness;
            // The desired size is a square with the geometry's diameter as its side, plus the
            // stroke thickness; for D = 100 and StrokeThickness = 2 it is 102 x 102.
            var sumRect = new Rect(new Size(geometryShape.D, geometryShape.D));
            size = sumRect.Size;

            // Make a border around the dimension for the stroke thickness
            size.Width += pen;
            size.Height += pen;

            return size;
        }

        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);
            // Rescales first, because ArrangeGeometry builds the new shape from `data.D`.
            UpdateScaledData();
            UpdateGeometryDimensions();
            ArrangeGeometry();
        }

        #endregion



        #region Arranging

        protected Vector ZeroOffset { get; set; }


        protected CircularGeometry geometryShape;
        protected CircularGeometry GeometryShape
        {
            get { return geometryShape; }
            // Assigning through this setter also rescales the data and moves the pin points;
            // writing the field directly skips both.
            set
            {
                geometryShape = value;
                OnGeometryShapeChanged(value);
            }
        }



        protected void ArrangeGeometry()
        {
            // Builds the shape from the scaled diameter. Because it goes through the property
            // setter, the pins are recomputed as well.
            GeometryShape = new CircularGeometry(data.D, LoadStyle);
        }

        protected void OnGeometryShapeChanged(CircularGeometry newValue)
        {
            UpdateScaledData();
            UpdateGeometryDimensions();
        }

        protected void UpdateGeometryDimensions()
        {
            // D
            DLeftPinPoint.Point = new Point(
                GeometryShape.Center.X - data.D / 2,
                GeometryShape.Center.Y);
            DRightPinPoint.Point = new Point(
                GeometryShape.Center.X + data.D / 2,
                GeometryShape.Center.Y);

            // d1
            d1LeftPinPoint.Point = new Point(
                GeometryShape.Center.X - data.D / 2,
                GeometryShape.Center.Y);
            d1RightPinPoint.Point = new Point(
                GeometryShape.Center.X - data.D / 2 + data.d1,
                GeometryShape.Center.Y);

            // Pushes the moved pin points to the dimension drawer so the drawn dimensions follow
            // them.
            dimensionDrawer.UpdateLayout(false);
        }

        #endregion



        #region User properties


        public LoadsType LoadStyle
        {
            get
            {
                return loadsType;
            }
            set
            {
                loadsType = value;
                // Runs on every assignment, even when the value is unchanged, so each set rebuilds
                // both dimensions.
                OnLoadStyleChanged();
            }
        }
        LoadsType loadsType = LoadsType.SimpleBending;




        protected void UpdateScaledData()
        {
            data.D = ScaleValue(Diameter);
            data.d1 = base.ScaleValue(SectionDistanceToEdge);
        }


        public double Diameter
        {
            get { return mainLength; }
            set
            {
                // Assigning an equal value does nothing. Otherwise the raw value goes into the
                // current shape first, then the data is rescaled and the shape is replaced by one
                // built from the scaled diameter.
                if (mainLength != value)
                {
                    mainLength = value;
                    geometryShape.D = mainLength;
                    OnGeometryShapeChanged(geometryShape);
                    ArrangeGeometry();
                }
            }
        }
        double mainLength = defaultD;

        public double SectionDistanceToEdge
        {
            get { return d1; }
            set
            {
                // Only a changed value triggers the rescale, pin update and rebuild.
                if (d1 != value)
                {
                    d1 = value;
                    UpdateScaledData();
                    UpdateGeometryDimensions();
                    ArrangeGeometry();
                }
            }
        }
        double d1 = defaultd1;


        #region 2D

        public double SectionWidth { get; set; }
        public double SectionHeight { get; set; }

        public double SectionTopFlangeWidth { get; set; }
        public double SectionTopFlangeHeight { get; set; }
        public double SectionBottomDistanceToEdge { get; set; }
        public double SectionTopDistanceToEdge { get; set; }


        public double SectionBottomFlangeWidth { get; set; }
        public double SectionBottomFlangeHeight { get; set; }

        #endregion

        #endregion





        #region Loads



        protected void OnLoadStyleChanged()
        {
            // Resets the scaled data before refilling it from the current raw Diameter and
            // SectionDistanceToEdge.
            data = default(Data);
            UpdateScaledData();

            // Assigns the field directly, so OnGeometryShapeChanged does not run; the pins are
            // updated explicitly on the next line instead.
            geometryShape = new CircularGeometry(data.D, LoadStyle);
            UpdateGeometryDimensions();

            // Clears the old dimensions and labels before creating new ones, so each load-style
            // change leaves exactly one D and one d1 dimension.
            dimensionDrawer.Dimensions.Clear();
            dimensionLabels.Clear();
            var drawerDimensions = (ISet<DimensionBase>)dimensionDrawer.Dimensions;

            DDimension = BraveRex.Controls.Primitives.
                DimensionableShapePartProvider.CreateDimension<Dimension>(
                BraveRex.Controls.Primitives.DimensionableShapePartProvider.
                CreateDimension,
                null,
                drawerDimensions,
                dimensionLabels,
                "D",
                DRightPinPoint,
                DLeftPinPoint,
                null);

            // d1 is created as a direct dimension, with its label shifted to the side and an
            // offset vector of (0,1). D gets neither a label callback nor an offset.
            d1Dimension = BraveRex.Controls.Primitives.DimensionableShapePartProvider.
                CreateDimension<DirectDimension>(
                BraveRex.Controls.Primitives.DimensionableShapePartProvider.
                CreateDirectDimension,
                delegate(LabelShapePart label)
                {
                    label.ShiftDirection = ShiftDirection.ToTheSide;
                },
                drawerDimensions,
                dimensionLabels,
                "d1",
                d1RightPinPoint,
                d1LeftPinPoint,
                new Vector(0, 1));

            // Initialization produces the drawer's geometries; each one is wrapped as a shape part
            // and given the dimension pen.
            dimensionDrawer.Initialize();

            foreach (var geometries in dimensionDrawer.Geometries)
                dimensions.Add(new GeometryShapePart(geometries));

            foreach (var dimension in dimensions)
                dimension.Pen = DimensionPen;
        }

        #endregion
    }
}
