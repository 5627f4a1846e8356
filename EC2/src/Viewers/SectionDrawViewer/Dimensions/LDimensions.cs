/*
 * Draws the dimension lines of an L-shaped section in a WPF section viewer. Section sizes set
 * through the public properties are scaled into the Data struct, and an LGeometry is built from
 * those scaled values. Twelve pin points are then placed around that geometry's center, and the
 * dimension drawer draws a dimension between each pair. LoadStyle decides which dimensions exist:
 * the two bending styles create six, including the edge distances d1 and d2, while the axial,
 * biaxial and shear-and-torsion styles create five with only d1. Property setters, scale changes
 * and arrange passes all rerun the same sequence: scale, place pins, rebuild geometry.
 */
using System;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;
using System.Windows;
using BraveRex.Controls.Primitives;
using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Dimensions {
    /// <summary>
    /// Uses members not declared here, so they come from the base class: dimensionDrawer,
    /// dimensionLabels, the dimensions part list, ScaleValue, DimensionPen, StrokeThickness and
    /// CreateDimension.
    /// </summary>
    public class LDimensions : DimensionableShapePartProvider, IDesiganBaseDimension {
        /// <summary>
        /// Default proportions for b, h, Bf, Hf, d1 and d2; no code in this class reads them.
        /// </summary>
        protected const double defaultb = 0.5, defaulth = 0.9,
            defaultBf = 0.8, defaultHf = 0.3,
            defaultd1 = 0.2, defaultd2 = 0.2;

        protected const string
            bDimensionName = "b", hDimensionName = "h", BfDimensionName = "Bf", HfDimensionName = "Hf", d1DimensionName = "d1", d2DimensionName = "d2";


        private StreamGeometry definingGeometry;

        /// <summary>
        /// Holds the scaled sizes. Data is a struct, so assigning data.b and the others writes
        /// straight into this field, and new Data() resets all six to zero.
        /// </summary>
        protected Data data;

        protected readonly PinPoint
            bLeftPinPoint, bRightPinPoint, hTopPinPoint, hBottomPinPoint,
            BfLeftPinPoint, BfRightPinPoint, HfTopPinPoint, HfBottomPinPoint, d1TopPinPoint,
            d1BottomPinPoint, d2TopPinPoint, d2BottomPinPoint;

        protected Dimension bDimension, hDimension, BfDimension, HfDimension, d1Dimension, d2Dimension;
        protected LGeometry geometryShape;

        private double sectionWidth, sectionHeight, sectionTopFlangeWidth, sectionTopFlangeHeight,
            sectionBottomDistanceToEdge, sectionTopDistanceToEdge, sectionDistanceToEdge;

        protected Vector ZeroOffset { get; set; }
        /// <summary>
        /// Assigning through this property reruns scaling and pin placement; writing the
        /// geometryShape field directly does not.
        /// </summary>
        protected LGeometry GeometryShape
        {
            get { return geometryShape; }
            set
            {
                geometryShape = value;
                OnGeometryShapeChanged(value);
            }
        }
        LoadsType loadStyle;
        /// <summary>
        /// Every assignment, even of the same value, clears and recreates the whole dimension set
        /// through OnLoadStyleChanged.
        /// </summary>
        public LoadsType LoadStyle
        {
            get { return loadStyle; }
            set
            {
                loadStyle = value;
                OnLoadStyleChanged();
            }
        }



        /// <summary>
        /// An unchanged value returns early. Otherwise the value is written onto the current
        /// geometry and scaling and pins are refreshed. ArrangeGeometry then builds a new
        /// LGeometry, and assigning it refreshes them a second time. The other three size setters
        /// follow the same pattern.
        /// </summary>
        public double SectionWidth
        {
            get { return sectionWidth; }
            set
            {
                if (sectionWidth == value) return;
                sectionWidth = value;
                geometryShape.b = sectionWidth;
                OnGeometryShapeChanged(geometryShape);
                ArrangeGeometry();

            }
        }


        public double SectionHeight
        {
            get { return sectionHeight; }
            set
            {
                if (sectionHeight == value) return;
                sectionHeight = value;
                geometryShape.h = sectionHeight;
                OnGeometryShapeChanged(geometryShape);
                ArrangeGeometry();

            }
        }

        public double SectionTopFlangeWidth
        {
            get { return sectionTopFlangeWidth; }
            set
            {
                if (sectionTopFlangeWidth == value) return;
                sectionTopFlangeWidth = value;
                geometryShape.Bf = sectionTopFlangeWidth;
                OnGeometryShapeChanged(geometryShape);
                ArrangeGeometry();
            }
        }
        public double SectionTopFlangeHeight
        {

            get

            { return sectionTopFlangeHeight; }
            set
            {

                if (sectionTopFlangeHeight == value) return;
                sectionTopFlangeHeight = value;
                geometryShape.Hf = sectionTopFlangeHeight;
                this.OnGeometryShapeChanged(geometryShape);
                ArrangeGeometry();
            }
        }
        /// <summary>
        /// The edge distances leave geometryShape alone. They only reach d1 or d2 through
        /// UpdateScaledData, and LoadStyle decides which of the three distance properties is read.
        /// </summary>
        public double SectionBottomDistanceToEdge
        {

            get
            {
                return sectionBottomDistanceToEdge;
            }
            set
            {
                if (sectionBottomDistanceToEdge != value)
                {
                    sectionBottomDistanceToEdge = value;
                    UpdateScaledData();
                    UpdateGeometryDimensions();
                    ArrangeGeometry();
                }
            }
        }

        public double SectionTopDistanceToEdge
        {
            get { return sectionTopDistanceToEdge; }
            set
            {
                if (sectionTopDistanceToEdge != value)
                {
                    sectionTopDistanceToEdge = value;
                    UpdateScaledData();
                    this.UpdateGeometryDimensions();
                    ArrangeGeometry();
                }
            }
        }
        /// <summary>
        /// Read only by the non-bending load styles, where it becomes d1.
        /// </summary>
        public double SectionDistanceToEdge {
           get { return sectionDistanceToEdge; } 
          set {
              if (sectionDistanceToEdge == value) return;
              sectionDistanceToEdge = value;
              this.UpdateScaledData();
              UpdateGeometryDimensions();
              this.ArrangeGeometry();
          }
        }



        /// <summary>
        /// Diameter and the bottom flange pair below are plain storage that this class never reads.
        /// </summary>
        public double Diameter { get; set; }



        public double SectionBottomFlangeWidth
        {
            get;
            set;
        }

        public double SectionBottomFlangeHeight
        {
            set;
            get;
        }
        /// <summary>
        /// Every arrange pass rebuilds the geometry from the current scaled data, after the base
        /// class has arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var res = base.ArrangeOverride(finalSize);
            ArrangeGeometry();
            return res;
        }

        /// <summary>
        /// Desired size is the top flange width by the full height, widened by one stroke
        /// thickness. For example, Bf 80, h 90 and stroke 2 give 82 by 92.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size res = new Rect(new Size(geometryShape.Bf, geometryShape.h)).Size;
            var strokeThickness = StrokeThickness;
            res.Width += strokeThickness;
            res.Height += strokeThickness;
            return res;
        }


        /// <summary>
        /// Data holds scaled values, so a new scale must be applied first. The pins are then placed
        /// from the new values and the geometry is rebuilt.
        /// </summary>
        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);
            UpdateScaledData();
            UpdateGeometryDimensions();
            ArrangeGeometry();
        }

        protected override Geometry DefiningGeometry {
            get { return definingGeometry; }
        }

        /// <summary>
        /// Uses the scaled data, not the raw section properties, and goes through GeometryShape so
        /// that OnGeometryShapeChanged runs on the new geometry.
        /// </summary>
        protected void ArrangeGeometry() {
            GeometryShape = new LGeometry(data.b, data.h, data.Bf, data.Hf,LoadStyle);
        }
        /// <summary>
        /// newValue is not read; both steps work from the geometryShape field and data.
        /// </summary>
        protected void OnGeometryShapeChanged(LGeometry newValue) {
            UpdateScaledData();
            UpdateGeometryDimensions();
        }

        /// <summary>
        /// Places each pin relative to the geometry center, using the WPF convention that y grows
        /// downward. The left edge is at Center.X - Bf/2, the top at Center.Y - h/2 and the bottom
        /// at Center.Y + h/2.
        /// </summary>
        protected void UpdateGeometryDimensions() {
            // Returns without moving any pin when this check returns true.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2692))
                return;

            // The b dimension runs along the bottom from the left edge to left + b. With center
            // (50,45), Bf 80, h 90 and b 50, the left edge is x 10, the bottom is y 90 and the
            // right pin lands at x 60.
            bLeftPinPoint.Point = new Point(GeometryShape.Center.X - data.Bf / 2, GeometryShape.Center.Y + data.h / 2);
            bRightPinPoint.Point = new Point(GeometryShape.Center.X - data.Bf / 2 + data.b, GeometryShape.Center.Y + data.h / 2);
            // The h pins sit on the left edge, one at the bottom and one at the top.
            hBottomPinPoint.Point = new Point(geometryShape.Center.X - data.Bf / 2, geometryShape.Center.Y + data.h / 2);
            hTopPinPoint.Point = new Point(geometryShape.Center.X - data.Bf / 2, geometryShape.Center.Y - data.h / 2);
            // Bf spans the full top edge.
            BfLeftPinPoint.Point= new Point(geometryShape.Center.X - data.Bf / 2, GeometryShape.Center.Y - data.h / 2);
            BfRightPinPoint.Point = new Point(geometryShape.Center.X + data.Bf / 2, GeometryShape.Center.Y - data.h / 2);
            // Hf runs down the right edge from the top by the flange thickness.
            HfBottomPinPoint.Point = new Point(geometryShape.Center.X + data.Bf / 2, GeometryShape.Center.Y - data.h / 2 + data.Hf);
            HfTopPinPoint.Point = new Point(geometryShape.Center.X + data.Bf / 2, geometryShape.Center.Y - data.h / 2);
            // d1 is measured upward from the bottom-left corner.
            d1BottomPinPoint.Point = new Point(geometryShape.Center.X - data.Bf / 2, geometryShape.Center.Y + data.h / 2);
            d1TopPinPoint.Point = new Point(geometryShape.Center.X - data.Bf / 2, geometryShape.Center.Y + data.h / 2 - data.d1);
            // d2 is measured downward from the top-left corner.
            d2BottomPinPoint.Point = new Point(GeometryShape.Center.X - data.Bf / 2, GeometryShape.Center.Y - data.h / 2 + data.d2);
            d2TopPinPoint.Point = new Point(geometryShape.Center.X - data.Bf / 2, GeometryShape.Center.Y - data.h / 2);
            // Redraws the dimensions from the moved pins.
            dimensionDrawer.UpdateLayout(false);
        }
        protected void UpdateScaledData() {
            // Returns, leaving data unchanged, when this check returns false.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2696))
                return;
            data.b = ScaleValue(SectionWidth);
            data.h = ScaleValue(SectionHeight);
            data.Bf = ScaleValue(SectionTopFlangeWidth);
            data.Hf = ScaleValue(SectionTopFlangeHeight);
            // The bending styles use separate bottom and top edge distances.
            if (LoadStyle == LoadsType.SimpleBending || LoadStyle == LoadsType.AxialForceWithBending) {
                data.d1 = ScaleValue(SectionBottomDistanceToEdge);
                data.d2 = ScaleValue(SectionTopDistanceToEdge);
            }
            else
                data.d1 = ScaleValue(SectionDistanceToEdge);
        }

        /// <summary>
        /// Any LoadStyle not listed leaves the current dimensions untouched.
        /// </summary>
        protected void OnLoadStyleChanged() {

            switch (LoadStyle) {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    OnCreateSimpleBending();
                    break;
                case LoadsType.AxialForce:
                case LoadsType.AxialForceWithBiaxialBending:
                case LoadsType.ShearAndTorsion:
                    OnCreateAxialForce();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the drawer for the axial, biaxial and shear-and-torsion styles, with five
        /// dimensions and no d2.
        /// </summary>
        private void OnCreateAxialForce() {
            // This local hides the dimensions field; below, the field is reached as
            // this.dimensions.
            ObservableDimensionCollection dimensions;
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2700))
                return;
            // Starts from zeroed data so values left from the previous style, such as d2, do not
            // carry over, then rescales from the section properties.
            data = new Data();
            UpdateScaledData();
            // Writes the field, not the property, so the change callback does not run; the pin
            // update follows explicitly.
            geometryShape = new LGeometry(data.b, data.h, data.Bf, data.Hf, LoadStyle);
            UpdateGeometryDimensions();
            // Both collections are cleared first so that recreating the dimensions does not
            // duplicate them or their labels.
            dimensionDrawer.Dimensions.Clear();
            dimensionLabels.Clear();
            dimensions = dimensionDrawer.Dimensions;
            bDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Width), bRightPinPoint, bLeftPinPoint);
            hDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Height), hBottomPinPoint, hTopPinPoint);
            BfDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Dim_Bf), BfLeftPinPoint, BfRightPinPoint);
            HfDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Dim_Hf), HfTopPinPoint, HfBottomPinPoint);
            // d1 is shifted inside the section, along the vertical direction (0,1).
            d1Dimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, a => a.ShiftDirection = ShiftDirection.Inside, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Distancetoedge_dim), d1BottomPinPoint, d1TopPinPoint, new Vector(0, 1));

            // Once the drawer is initialized, the field's part list is rebuilt with one
            // GeometryShapePart per drawer geometry.
            dimensionDrawer.Initialize();
            this.dimensions.Clear();
            foreach (var item in dimensionDrawer.Geometries) {
                this.dimensions.Add(new GeometryShapePart(item));
            }
            // Applies the pen to every part in the collection.
            foreach (var part in this.dimensions) {
                part.Pen = DimensionPen;
            }

        }

        /// <summary>
        /// Same sequence as OnCreateAxialForce, but for the two bending styles, adding the d2
        /// dimension.
        /// </summary>
        private void OnCreateSimpleBending() {
            ObservableDimensionCollection dimensions;
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(2704))
                return;
            data = new Data();
            UpdateScaledData();
            geometryShape = new LGeometry(data.b, data.h, data.Bf, data.Hf,LoadStyle);
            UpdateGeometryDimensions();
            dimensionDrawer.Dimensions.Clear();
            dimensionLabels.Clear();
            dimensions = dimensionDrawer.Dimensions;
            bDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Width), bRightPinPoint, bLeftPinPoint);
            hDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Height), hBottomPinPoint, hTopPinPoint);
            BfDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Dim_Bf), BfLeftPinPoint, BfRightPinPoint);
            HfDimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, null, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Dim_Hf), HfTopPinPoint, HfBottomPinPoint);
            d1Dimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, a => a.ShiftDirection = ShiftDirection.Inside, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Distancetoedge_dim), d1BottomPinPoint, d1TopPinPoint, new Vector(0, 1));
            // d2 uses the same inside shift and direction as d1, with its own label.
            d2Dimension = DimensionableShapePartProvider.CreateDimension<Dimension>(CreateDimension, a => a.ShiftDirection = ShiftDirection.Inside, dimensions, dimensionLabels, Localize.Localize.T(EC2SectionViewer.EC2SectionViewerTexts.Distancetoedge_dim2), d2BottomPinPoint, d2TopPinPoint, new Vector(0, 1));

            dimensionDrawer.Initialize();
            this.dimensions.Clear();
            foreach (var item in dimensionDrawer.Geometries) {
                this.dimensions.Add(new GeometryShapePart(item));
            }
            foreach (var part in this.dimensions) {
                part.Pen = DimensionPen;
            }
        }

        void OnPropertyChanged(object sender, EventArgs e) { dimensions.Clear(); }

        /// <summary>
        /// Scaled b, h, Bf, Hf and the edge distances d1 and d2. New instances start at zero.
        /// </summary>
        protected struct Data {
            public double b { get; set; }
            public double h { get; set; }
            public double Bf { get; set; }
            public double Hf { get; set; }
            public double d1 { get; set; }
            public double d2 { get; set; }
        }
    }
}
