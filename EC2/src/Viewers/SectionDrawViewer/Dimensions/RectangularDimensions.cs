/*
 * Draws a scaled rectangular cross-section with dimension annotations for width b, height h and
 * one or two cover distances d1 and d2. The public section properties hold raw values.
 * UpdateScaledData passes them through the base ScaleValue into the data struct,
 * CalculateGeometryRect turns data.b and data.h into a rect at (0,0), and UpdateGeometryDimensions
 * centres a copy of that rect on the origin and moves the shared pin points the dimensions are
 * attached to. LoadStyle picks which setup method rebuilds the dimension set; later size, cover or
 * scale changes reuse those dimensions and only move the pin points.
 */
namespace EC2.Viewers.SectionDrawViewer.Dimensions
{
    using BraveRex.Controls.Primitives;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Section view whose dimension set depends on LoadStyle: bending load styles get two cover
    /// dimensions (d1 at the bottom, d2 at the top), the other listed styles get only d1.
    /// </summary>
    public class RectangularDimensions : DimensionableShapePartProvider, IDesiganBaseDimension
    {
        protected const double defaultb = 0.5D;
        protected const double defaulth = 0.9D;
        protected const double defaultd1 = 0.2D;
        protected const double defaultd2 = 0.2D;

        protected const string bDimensionName = "b";
        protected const string hDimensionName = "h";
        protected const string d1DimensionName = "d1";
        protected const string d2DimensionName = "d2";

        private StreamGeometry definingGeometry = new StreamGeometry();

        protected Data data;
        /// <summary>
        /// Kept equal to GeometryShape by OnGeometryRectChanged.
        /// </summary>
        protected readonly RectangleGeometry geometry = new RectangleGeometry();
        protected readonly LineGeometry axialLine = new LineGeometry();
        protected Dimension bDimension;
        protected Dimension hDimension;
        protected Dimension d1Dimension;
        protected Dimension d2Dimension;

        /// <summary>
        /// Pin points are created once and never replaced; UpdateGeometryDimensions only moves
        /// their Point, so dimensions built in the setup methods keep following the current rect
        /// without being recreated.
        /// </summary>
        protected readonly PinPoint bottomLeftPinPoint = new PinPoint();
        protected readonly PinPoint bottomCenterPinPoint = new PinPoint();
        protected readonly PinPoint bottomRightPinPoint = new PinPoint();
        protected readonly PinPoint topLeftPinPoint = new PinPoint();
        protected readonly PinPoint topRightPinPoint = new PinPoint();

        protected readonly PinPoint d1TopPinPoint = new PinPoint();
        protected readonly PinPoint d1BottomPinPoint = new PinPoint();

        protected readonly PinPoint d2TopPinPoint = new PinPoint();
        protected readonly PinPoint d2BottomPinPoint = new PinPoint();

        /// <summary>
        /// Every assignment in this class builds it with CalculateGeometryRect, so its location
        /// stays at (0,0) and only its size changes.
        /// </summary>
        protected Rect geometryShape;

        /// <summary>
        /// Starts as SimpleBending, so the constructor builds the two-cover dimension set.
        /// </summary>
        private EC2.Data.LoadsType loadStyle = EC2.Data.LoadsType.SimpleBending;

        /// <summary>
        /// Raw, unscaled values as set through the public properties; only the data struct holds
        /// scaled ones.
        /// </summary>
        private double sectionWidth;
        private double sectionHeight;
        private double sectionBottomDistanceToEdge;
        private double sectionTopDistanceToEdge;
        private double sectionDistanceToEdge;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RectangularDimensions()
        {
            // Subscribed before OnLoadStyleChanged runs so that an Initialized event raised during
            // setup already clears the dimensions list.
            this.dimensionDrawer.Initialized += this.OnDimensionDrawerInitialized;
            this.OnLoadStyleChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Size ArrangeOverride(Size finalSize)
        {
            var value = base.ArrangeOverride(finalSize);
            // Each arrange pass rebuilds the rect from the scaled data, which also refreshes
            // geometry.Rect and the pin points through OnGeometryRectChanged.
            this.ArrangeGeometry();
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Size MeasureOverride(Size availableSize)
        {
            // Desired size is the rect size grown by one stroke thickness in each direction, e.g.
            // 50 by 90 with thickness 2 gives 52 by 92; availableSize is not consulted.
            var desiredSize = this.geometryShape.Size;
            var strokeThickness = this.StrokeThickness;
            desiredSize.Width += strokeThickness;
            desiredSize.Height += strokeThickness;

            return desiredSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);

            // Order matters: data must be rescaled before the pin points are moved and before
            // ArrangeGeometry sizes the rect from data.b and data.h.
            this.UpdateScaledData();
            this.UpdateGeometryDimensions();
            this.ArrangeGeometry();
        }

        protected override Geometry DefiningGeometry => this.definingGeometry;

        /// <summary>
        /// Bottom centre (b/2, h) with size b by h yields Rect(0, 0, b, h); assigning through
        /// GeometryShape runs OnGeometryRectChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ArrangeGeometry() => this.GeometryShape = RectangularDimensions.CalculateGeometryRect(new Point(this.data.b / 2d, this.data.h), this.data.b, this.data.h);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnGeometryRectChanged(Rect newValue)
        {
            this.geometry.Rect = newValue;
            this.UpdateScaledData();
            this.UpdateGeometryDimensions();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateGeometryDimensions()
        {
            var geometryShape = this.GeometryShape;
            // Rect is a struct, so this moves only the local copy. For a rect at (0,0), e.g. 50 by
            // 90, the location becomes (-25, -45), centring it on the origin without changing the
            // stored GeometryShape.
            geometryShape.Location = new Point(-geometryShape.Width / 2d, -geometryShape.Bottom / 2d);

            // With the 50 by 90 example: bottom left (-25, 45), bottom right (25, 45), top left
            // (-25, -45), top right (25, -45), in a y-down space.
            this.bottomLeftPinPoint.Point = geometryShape.BottomLeft;
            this.bottomRightPinPoint.Point = geometryShape.BottomRight;
            this.topLeftPinPoint.Point = geometryShape.TopLeft;
            this.topRightPinPoint.Point = geometryShape.TopRight;

            this.bottomCenterPinPoint.Point = new Point(geometryShape.Width / 2, geometryShape.Bottom);

            this.d1TopPinPoint.Point = this.bottomLeftPinPoint.Point;
            // Y grows downward, so subtracting d1 moves up from the bottom edge; with d1 = 5 the
            // second point is (-25, 40).
            this.d1BottomPinPoint.Point = new Point(this.bottomLeftPinPoint.Point.X, this.bottomLeftPinPoint.Point.Y - this.data.d1);

            // Adding d2 moves down from the top edge; with d2 = 5 this point is (-25, -40).
            this.d2TopPinPoint.Point = new Point(this.topLeftPinPoint.Point.X, this.topLeftPinPoint.Point.Y + this.data.d2);
            this.d2BottomPinPoint.Point = this.topLeftPinPoint.Point;

            // Lets the drawer reposition the existing dimensions from the moved pin points.
            this.dimensionDrawer.UpdateLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static Rect CalculateGeometryRect(Point bottomCenter, double b, double h) =>
            new Rect(bottomCenter.X - b / 2, bottomCenter.Y - h, b, h);

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateScaledData()
        {
            // Writes straight into the data field; this only compiles because data is a field, not
            // a property, since Data is a struct.
            this.data.b = base.ScaleValue(this.SectionWidth);
            this.data.h = base.ScaleValue(this.SectionHeight);

            // Only the bending styles use separate bottom and top covers.
            if (this.LoadStyle == EC2.Data.LoadsType.SimpleBending || this.LoadStyle == EC2.Data.LoadsType.AxialForceWithBending)
            {
                this.data.d1 = base.ScaleValue(this.SectionBottomDistanceToEdge);
                this.data.d2 = base.ScaleValue(this.SectionTopDistanceToEdge);
            }
            else
            {
                // d2 is not written here, so it keeps its previous value; the setup methods reset
                // data to default first, leaving it 0.
                this.data.d1 = base.ScaleValue(this.SectionDistanceToEdge);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnLoadStyleChanged()
        {
            // Any load style not listed leaves the current dimension set unchanged.
            switch (this.LoadStyle)
            {
                case EC2.Data.LoadsType.AxialForce:
                case EC2.Data.LoadsType.AxialForceWithBiaxialBending:
                case EC2.Data.LoadsType.ShearAndTorsion:
                    this.SetUpSingleCoverDimensions();
                    break;
                case EC2.Data.LoadsType.SimpleBending:
                case EC2.Data.LoadsType.AxialForceWithBending:
                    this.SetUpTwoCoverDimensions();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUpSingleCoverDimensions()
        {
            // Clears b, h, d1 and d2 to 0 before rescaling, so a d2 from a previous two-cover
            // setup does not survive.
            this.data = default(Data);
            this.UpdateScaledData();

            // Assigned to the field rather than GeometryShape, so geometry.Rect is not updated
            // here; the next ArrangeGeometry call writes it.
            this.geometryShape = CalculateGeometryRect(new Point(this.data.b / 2, this.data.h), this.data.b, this.data.h);
            this.UpdateGeometryDimensions();

            // Both the drawer's dimensions and the labels are emptied so the new set does not
            // stack on the old one.
            this.dimensionDrawer.Dimensions.Clear();
            this.dimensionLabels.Clear();

            var dimensionCollection = this.dimensionDrawer.Dimensions;

            // Width from the bottom-right to the bottom-left corner; it is the only dimension
            // created with a null vector argument.
            this.bDimension = CreateDimension<Dimension>(
                CreateDimension,
                null,
                dimensionCollection,
                this.dimensionLabels,
                "b",
                this.bottomRightPinPoint,
                this.bottomLeftPinPoint,
                null);

            this.hDimension = CreateDimension<Dimension>(
                CreateDimension,
                null,
                dimensionCollection,
                this.dimensionLabels,
                "h",
                this.topRightPinPoint,
                this.bottomRightPinPoint,
                new Vector(0D, 1D));

            // Cover measured from the bottom edge up by d1, with its label shifted down.
            this.d1Dimension = CreateDimension<Dimension>(
                CreateDimension,
                label => label.ShiftDirection = ShiftDirection.Down,
                dimensionCollection,
                this.dimensionLabels,
                "d1",
                this.d1TopPinPoint,
                this.d1BottomPinPoint,
                new Vector(0D, 1D));

            // If this raises Initialized, the handler clears the dimensions list before the loop
            // below refills it from the drawer's geometries.
            this.dimensionDrawer.Initialize();

            foreach (var geometries in this.dimensionDrawer.Geometries)
            {
                this.dimensions.Add(new GeometryShapePart(geometries));
            }

            foreach (var dim in this.dimensions)
            {
                // Every part, new or kept, gets the current DimensionPen.
                dim.Pen = this.DimensionPen;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetUpTwoCoverDimensions()
        {
            // Same reset and geometry pass as the single-cover setup, followed by one extra d2
            // dimension.
            this.data = default(Data);
            this.UpdateScaledData();

            this.geometryShape = CalculateGeometryRect(new Point(this.data.b / 2, this.data.h), this.data.b, this.data.h);
            this.UpdateGeometryDimensions();

            this.dimensionDrawer.Dimensions.Clear();
            this.dimensionLabels.Clear();

            var dimensionCollection = this.dimensionDrawer.Dimensions;

            this.bDimension = CreateDimension<Dimension>(
                CreateDimension,
                null,
                dimensionCollection,
                this.dimensionLabels,
                "b",
                this.bottomRightPinPoint,
                this.bottomLeftPinPoint,
                null);

            this.hDimension = CreateDimension<Dimension>(
                CreateDimension,
                null,
                dimensionCollection,
                this.dimensionLabels,
                "h",
                this.topRightPinPoint,
                this.bottomRightPinPoint,
                new Vector(0D, 1D));

            this.d1Dimension = CreateDimension<Dimension>(
                CreateDimension,
                label => label.ShiftDirection = ShiftDirection.Down,
                dimensionCollection,
                this.dimensionLabels,
                "d1",
                this.d1TopPinPoint,
                this.d1BottomPinPoint,
                new Vector(0D, 1D));

            // Cover measured from the top edge down by d2, with its label shifted up, the opposite
            // of d1.
            this.d2Dimension = CreateDimension<Dimension>(
                CreateDimension,
                label => label.ShiftDirection = ShiftDirection.Up,
                dimensionCollection,
                this.dimensionLabels,
                "d2",
                this.d2TopPinPoint,
                this.d2BottomPinPoint,
                new Vector(0D, 1D));

            this.dimensionDrawer.Initialize();

            foreach (var geometries in this.dimensionDrawer.Geometries)
            {
                this.dimensions.Add(new GeometryShapePart(geometries));
            }

            foreach (var dim in this.dimensions)
            {
                dim.Pen = this.DimensionPen;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDimensionDrawerInitialized(object sender, EventArgs e)
        {
            // Empties the shape parts so the setup loops rebuild them only from the drawer's
            // current geometries.
            this.dimensions.Clear();
        }

        #region
        public double SectionWidth
        {
            get => this.sectionWidth;
            set
            {
                // Exact equality check; setting the same value does nothing.
                if (this.sectionWidth == value) return;

                this.sectionWidth = value;
                // The unscaled width is put into the rect briefly; ArrangeGeometry below replaces
                // it with a rect sized from the scaled data.b and data.h.
                this.geometryShape.Width = this.sectionWidth;
                this.OnGeometryRectChanged(this.geometryShape);
                this.ArrangeGeometry();
            }
        }

        public double SectionHeight
        {
            get => this.sectionHeight;
            set
            {
                if (this.sectionHeight == value) return;

                this.sectionHeight = value;
                this.geometryShape.Height = this.sectionHeight;
                this.OnGeometryRectChanged(this.geometryShape);
                this.ArrangeGeometry();
            }
        }

        public double SectionBottomDistanceToEdge
        {
            get => this.sectionBottomDistanceToEdge;
            set
            {
                if (this.sectionBottomDistanceToEdge == value) return;

                this.sectionBottomDistanceToEdge = value;
                // Only the cover changes, so the rect is rebuilt from the unchanged data.b and
                // data.h while d1 moves the d1 pin point.
                this.UpdateScaledData();
                this.UpdateGeometryDimensions();
                this.ArrangeGeometry();
            }
        }

        public double SectionDistanceToEdge
        {
            get => this.sectionDistanceToEdge;
            set
            {
                if (this.sectionDistanceToEdge == value) return;

                this.sectionDistanceToEdge = value;
                // Used as d1 only for the non-bending load styles; under bending styles the new
                // value is stored but does not change data.
                this.UpdateScaledData();
                this.UpdateGeometryDimensions();
                this.ArrangeGeometry();
            }
        }

        public double Diameter { get; set; }
        public double SectionBottomFlangeWidth { get; set; }
        public double SectionBottomFlangeHeight { get; set; }
        public double SectionTopFlangeWidth { get; set; }
        public double SectionTopFlangeHeight { get; set; }
        #endregion

        public double SectionTopDistanceToEdge
        {
            get => this.sectionTopDistanceToEdge;
            set
            {
                // Used as d2 only under SimpleBending and AxialForceWithBending.
                if (this.sectionTopDistanceToEdge == value) return;

                this.sectionTopDistanceToEdge = value;
                this.UpdateScaledData();
                this.UpdateGeometryDimensions();
                this.ArrangeGeometry();
            }
        }

        protected Vector ZeroOffset { get; set; } = default;

        protected Rect GeometryShape
        {
            get { return this.geometryShape; }
            set
            {
                this.geometryShape = value;
                // Every assignment, even of an equal rect, rescales the data and moves the pin
                // points.
                this.OnGeometryRectChanged(value);
            }
        }

        public EC2.Data.LoadsType LoadStyle
        {
            get => this.loadStyle;

            set
            {
                // No equality check: setting the same load style again still clears and rebuilds
                // every dimension.
                this.loadStyle = value;
                this.OnLoadStyleChanged();
            }
        }

        /// <summary>
        /// Scaled drawing values: b and h size the rect, d1 and d2 offset the cover pin points from
        /// the bottom and top edges.
        /// </summary>
        protected struct Data
        {
            public double b { get; set; }
            public double h { get; set; }
            public double d1 { get; set; }
            public double d2 { get; set; }
        }
    }
}
