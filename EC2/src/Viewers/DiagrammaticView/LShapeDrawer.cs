/*
 * Draws an annotated diagram of a cross-section built from two rectangles anchored at the origin:
 * a top flange (TopFlangeWidth by TopFlangeHeight) and the section body (Width by Height).
 * Reinforcement lines, rod pens, labels and dimension lines are then laid over it according to
 * scaledData.LoadStyle. Each part has an Initialize method that builds WPF geometries and keeps
 * them in keyed stores, and an Edit method that moves those same objects with this.Duration-timed
 * edits. CalculateInnerSizes fills the cover and inner-size fields that reinforcement, labels and
 * dimensions all read. Each Edit method therefore assumes the matching Initialize already ran for
 * the same load style.
 */
namespace EC2.Viewers.DiagrammaticView
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using BraveRex.Extensions;
    using EC2.Data;
    using BraveRex.OldControls.Primitives;

    /// <summary>
    /// Overrides the ShapeDrawer Initialize and Edit pairs for the outline, reinforcement, rod
    /// pens, labels and dimensions. Every switch treats SimpleBending and AxialForceWithBending the
    /// same way. Only those two styles use a separate top cover (topDistanceToEdge). All
    /// coordinates are WPF coordinates, where y grows downward, so "top" means the smaller y.
    /// </summary>
    public class LShapeDrawer : ShapeDrawer
    {
        /// <summary>
        /// The outline is a CombinedGeometry, and InitializeOutline and EditOutline cast Outline
        /// back to that type. Its default combine mode is Union, so the flange rectangle and the
        /// section rectangle render as one merged shape.
        /// </summary>
        public LShapeDrawer()
        {
            InitializeOutlineGeometry(new CombinedGeometry());
        }

        /// <summary>
        /// Offsets passed to Dimension and LabelDescription. DefaultShift is used for the overall
        /// dimensions and all labels, MediumShift for the flange height and top cover, and
        /// SmallShift for the bottom cover.
        /// </summary>
        private const ShiftOffset SmallShift = (ShiftOffset)1;
        private const ShiftOffset MediumShift = (ShiftOffset)2;
        private const ShiftOffset DefaultShift = (ShiftOffset)5;

        /// <summary>
        /// Pins are created in InitializeDimensions, and several Dimension objects share them; for
        /// example topLeftPin is used by the height, flange-width and top-cover dimensions.
        /// EditDimensions moves the pins in place, so every dimension holding a pin follows it
        /// without being rebuilt.
        /// </summary>
        private PinPoint topLeftPin;
        private PinPoint flangeTopRightPin;
        private PinPoint flangeBottomRightPin;
        private PinPoint bottomLeftPin;
        private PinPoint bottomRightPin;
        private PinPoint coverPin;
        private PinPoint bottomCoverPin;
        private PinPoint topCoverPin;
        private double cornerRadius;
        /// <summary>
        /// Inner sizes are the outer sizes less a cover on both sides, filled by
        /// CalculateInnerSizes. The flange pair describes the top flange and the plain pair
        /// describes the section body.
        /// </summary>
        private double innerWidth;
        private double innerHeight;
        private double flangeInnerWidth;
        private double flangeInnerHeight;
        /// <summary>
        /// The cover from the outer edge to the reinforcement line. topDistanceToEdge is set only
        /// for the two bending styles; other styles leave its earlier value in place.
        /// </summary>
        private double distanceToEdge;
        private double topDistanceToEdge;
        /// <summary>
        /// Set only for ShearAndTorsion and used as both corner radii of the stirrup rectangle.
        /// </summary>
        private double shearCornerRadius;
        /// <summary>
        /// lineOffset is a scratch value that is recomputed just before each biaxial side line is
        /// built or edited. It is 0 when that side has usable rods; otherwise it is barOffset,
        /// which shortens the line by barOffset at each end.
        /// </summary>
        private double barOffset;
        private double lineOffset;
        /// <summary>
        /// References to the two rectangles placed inside the CombinedGeometry by
        /// InitializeOutline.
        /// </summary>
        private Geometry flangeGeometry;
        private Geometry sectionGeometry;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeOutline()
        {
            // The as-cast yields null, and the next line throws, if Outline is not the
            // CombinedGeometry supplied by the constructor.
            var result = this.Outline as CombinedGeometry;
            // Rect(Size) places both rectangles at (0,0), so the flange and the section share
            // their top-left corner. The visible shape comes from how the two sizes overlap.
            result.Geometry1 = new RectangleGeometry(new Rect(new Size(this.scaledData.TopFlangeWidth, this.scaledData.TopFlangeHeight)));
            result.Geometry2 = new RectangleGeometry(new Rect(new Size(this.scaledData.Width, this.scaledData.Height)));
            this.flangeGeometry = result.Geometry1;
            this.sectionGeometry = result.Geometry2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditOutline()
        {
            // Resizes the existing rectangles through the Edit extension, timed by this.Duration,
            // rather than replacing them. Keeping the same instances keeps flangeGeometry and
            // sectionGeometry valid.
            var result = this.Outline as CombinedGeometry;
            (result.Geometry1 as RectangleGeometry).Edit(new Size(this.scaledData.TopFlangeWidth, this.scaledData.TopFlangeHeight), this.Duration);
            (result.Geometry2 as RectangleGeometry).Edit(new Size(this.scaledData.Width, this.scaledData.Height), this.Duration);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateInnerSizes()
        {
            // Derives cover and inner sizes from scaledData for the current load style. Any
            // LoadStyle value not listed in the switch leaves every size field unchanged from the
            // previous call.
            this.cornerRadius = this.scaledData.CornerR;
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // The bending styles use two covers: the bottom cover for the section body and
                    // the top cover for the flange. Example: Width 300 with BottomDistanceToEdge
                    // 40 gives innerWidth 220. TopFlangeWidth 600 with TopDistanceToEdge 30 gives
                    // flangeInnerWidth 540.
                    this.distanceToEdge = this.scaledData.BottomDistanceToEdge;
                    this.topDistanceToEdge = this.scaledData.TopDistanceToEdge;
                    this.flangeInnerWidth = this.scaledData.TopFlangeWidth - 2d * this.topDistanceToEdge;
                    this.flangeInnerHeight = this.scaledData.TopFlangeHeight - 2d * this.topDistanceToEdge;
                    this.innerWidth = this.scaledData.Width - 2d * this.distanceToEdge;
                    this.innerHeight = this.scaledData.Height - 2d * this.distanceToEdge;
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    // Biaxial bending uses one cover, DistanceToEdge, on every side of both
                    // rectangles.
                    this.distanceToEdge = this.scaledData.DistanceToEdge;
                    this.flangeInnerWidth = this.scaledData.TopFlangeWidth - 2d * this.distanceToEdge;
                    this.flangeInnerHeight = this.scaledData.TopFlangeHeight - 2d * this.distanceToEdge;
                    this.innerWidth = this.scaledData.Width - 2d * this.distanceToEdge;
                    this.innerHeight = this.scaledData.Height - 2d * this.distanceToEdge;
                    break;
                case LoadsType.ShearAndTorsion:
                    // ShearAndTorsion records the corner radius for the stirrup and then falls
                    // into the AxialForce sizing. This goto is the only place shearCornerRadius is
                    // assigned.
                    this.shearCornerRadius = this.scaledData.CornerR;
                    goto case LoadsType.AxialForce;
                case LoadsType.AxialForce:
                    this.distanceToEdge = this.scaledData.DistanceToEdge;
                    // offset is twice the cover because the cover is removed from both sides. For
                    // example, a cover of 25 takes 50 off every width and height.
                    double offset = 2d * this.distanceToEdge;
                    this.innerWidth = this.scaledData.Width - offset;
                    this.innerHeight = this.scaledData.Height - offset;
                    this.flangeInnerWidth = this.scaledData.TopFlangeWidth - offset;
                    this.flangeInnerHeight = this.scaledData.TopFlangeHeight - offset;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeReinforcement()
        {
            // Rebuilds the rod geometry list from scratch. Inner sizes are computed before the
            // pens because InitializeRodsPens passes innerWidth, flangeInnerWidth and the other
            // inner sizes to CreateRodPen as segment lengths.
            this.GeometryList.Clear();
            this.CalculateInnerSizes();
            // InitializeRodsPens also sets the Hatch skin to null. For ShearAndTorsion, the hatch
            // is therefore assigned afterwards in the switch below; reversing the order would
            // erase it.
            this.InitializeRodsPens();
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                {
                    // The bottom line runs right to left at y = cover + innerHeight, spanning the
                    // section body's inner width. It is stored under webBottomName so
                    // EditReinforcement can move the same object.
                    Geometry bottomLine = new LineGeometry(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight));
                    this.reinforecementGeometries[ShapeDrawer.webBottomName] = bottomLine;
                    this.GeometryList.Add(ShapeDrawer.As1, bottomLine);
                    // The top line uses the top cover and spans the flange's inner width, so it
                    // sits inside the flange rather than the body.
                    Geometry topLine = new LineGeometry(
                        new Point(this.topDistanceToEdge, this.topDistanceToEdge),
                        new Point(this.flangeInnerWidth + this.topDistanceToEdge, this.topDistanceToEdge));
                    this.reinforecementGeometries[ShapeDrawer.flangeTopName] = topLine;
                    this.GeometryList.Add(ShapeDrawer.As2, topLine);
                    break;
                }

                case LoadsType.AxialForceWithBiaxialBending:
                {
                    Geometry bottomLine = new LineGeometry(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight));
                    this.reinforecementGeometries[ShapeDrawer.webBottomName] = bottomLine;
                    this.GeometryList.Add(ShapeDrawer.As1, bottomLine);
                    Geometry topLine = new LineGeometry(
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge));
                    this.reinforecementGeometries[ShapeDrawer.flangeTopName] = topLine;
                    this.GeometryList.Add(ShapeDrawer.As2, topLine);

                    // The left side (rod group 4) gets full length only when rods are dispatched,
                    // not too dense and at least one count exists. Otherwise lineOffset trims it
                    // at both ends.
                    if (this.rods.IsRodsDispatched4 && !this.rods.IsRodsTooDense4 && this.rods.RodsNumbers4.Length >= 1)
                    {
                        this.lineOffset = 0d;
                    }
                    else
                    {
                        this.lineOffset = this.barOffset;
                    }

                    // Vertical line at x = cover, running from the top cover down to the bottom
                    // reinforcement level, less lineOffset at each end.
                    Geometry leftLine = new LineGeometry(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.lineOffset),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight - this.lineOffset));
                    this.reinforecementGeometries[ShapeDrawer.leftLineName] = leftLine;
                    this.GeometryList.Add(ShapeDrawer.As4, leftLine);

                    // The same test for rod group 3 decides the trimming of the flange's right
                    // side.
                    if (this.rods.IsRodsDispatched3 && !this.rods.IsRodsTooDense3 && this.rods.RodsNumbers3.Length >= 1)
                    {
                        this.lineOffset = 0d;
                    }
                    else
                    {
                        this.lineOffset = this.barOffset;
                    }

                    // Vertical line at the flange's inner right edge, running from the top cover
                    // to cover + flangeInnerHeight.
                    Geometry flangeRightLine = new LineGeometry(
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.lineOffset),
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.flangeInnerHeight - this.lineOffset));
                    this.reinforecementGeometries[ShapeDrawer.flangeRightName] = flangeRightLine;
                    this.GeometryList.Add(ShapeDrawer.As3, flangeRightLine);
                    break;
                }

                // Traces the whole inner outline as six segments in order: top, flange right,
                // flange bottom step, web right, bottom and left. Each segment ends where the next
                // one starts, so together they form a closed path at the cover distance.
                case LoadsType.AxialForce:
                {
                    Geometry topLine = new LineGeometry(
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge));
                    this.reinforecementGeometries[ShapeDrawer.flangeTopName] = topLine;
                    Geometry flangeRightLine = new LineGeometry(
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge),
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge + this.flangeInnerHeight));
                    this.reinforecementGeometries[ShapeDrawer.flangeRightName] = flangeRightLine;
                    // The step segment runs along y = cover + flangeInnerHeight from the flange's
                    // inner right edge to the body's inner right edge. Its length is
                    // flangeInnerWidth - innerWidth, which is positive only when the flange is
                    // wider than the body.
                    Geometry flangeBottomLine = new LineGeometry(
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge + this.flangeInnerHeight),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.flangeInnerHeight));
                    this.reinforecementGeometries[ShapeDrawer.flangeBottomName] = flangeBottomLine;
                    Geometry webRightLine = new LineGeometry(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.flangeInnerHeight),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight));
                    this.reinforecementGeometries[ShapeDrawer.webRightName] = webRightLine;
                    Geometry bottomLine = new LineGeometry(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight));
                    this.reinforecementGeometries[ShapeDrawer.webBottomName] = bottomLine;
                    Geometry leftLine = new LineGeometry(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge));
                    this.reinforecementGeometries[ShapeDrawer.leftLineName] = leftLine;
                    // All six segments share the As key. They are added in the same order that
                    // InitializeRodsPens adds its six As pens, and that order is what lines
                    // segment i up with rod count i.
                    this.GeometryList.Add(ShapeDrawer.As, topLine);
                    this.GeometryList.Add(ShapeDrawer.As, flangeRightLine);
                    this.GeometryList.Add(ShapeDrawer.As, flangeBottomLine);
                    this.GeometryList.Add(ShapeDrawer.As, webRightLine);
                    this.GeometryList.Add(ShapeDrawer.As, bottomLine);
                    this.GeometryList.Add(ShapeDrawer.As, leftLine);
                    break;
                }

                case LoadsType.ShearAndTorsion:
                {
                    this.ShearGeometryList.Clear();
                    // Shear marks scale with the smaller inner side. Example: inner 300 by 420
                    // gives size 300, length 300/3/1.4 ≈ 71.43 and shift 60. The first line then
                    // runs from (d+60, d) to (d+131.43, d+71.43), and the second from (d, d+60) to
                    // (d+71.43, d+131.43); both are parallel 45-degree strokes.
                    double size = System.Math.Min(this.innerWidth, this.innerHeight);
                    double length = size / 3d / 1.4;
                    double shift = size / 5d;
                    // The two strokes and the stirrup are grouped so they form one geometry entry
                    // under As. Each child is also stored separately so EditReinforcement can move
                    // it alone.
                    var group = new GeometryGroup();
                    var firstShearLine = new LineGeometry(
                        new Point(this.distanceToEdge + shift, this.distanceToEdge),
                        new Point(this.distanceToEdge + shift + length, this.distanceToEdge + length));
                    var secondShearLine = new LineGeometry(
                        new Point(this.distanceToEdge, this.distanceToEdge + shift),
                        new Point(this.distanceToEdge + length, this.distanceToEdge + shift + length));
                    group.Children.Add(firstShearLine);
                    group.Children.Add(secondShearLine);
                    this.reinforecementGeometries[ShapeDrawer.shearLine1] = firstShearLine;
                    this.reinforecementGeometries[ShapeDrawer.shearLine2] = secondShearLine;
                    // The stirrup is a rounded rectangle over the section body's inner area only;
                    // the flange is not included.
                    var stirrup = new RectangleGeometry(
                        new Rect(this.distanceToEdge, this.distanceToEdge, this.innerWidth, this.innerHeight),
                        this.shearCornerRadius,
                        this.shearCornerRadius);
                    this.reinforecementGeometries[ShapeDrawer.roundedRectangleName] = stirrup;
                    group.Children.Add(stirrup);
                    this.GeometryList.Add(ShapeDrawer.As, group);
                    // strokeArea covers the inner area plus one cover on each side, which equals
                    // the body's outer Width by Height. It is drawn through the separate shear
                    // list that feeds the Hatch skin.
                    var strokeArea = new RectangleGeometry(new Rect(0d, 0d, this.innerWidth + 2d * this.distanceToEdge, this.innerHeight + 2d * this.distanceToEdge));
                    this.reinforecementGeometries[ShapeDrawer.strokeAreaName] = strokeArea;
                    this.ShearGeometryList.Add(ShapeDrawer.As, strokeArea);
                    this.Geometries[ShapeSkins.SkinName.Hatch] = this.ShearGeometryList.GetGeometriesLookup();
                    break;
                }
            }

            // Publishes the rod geometries for every load style. For ShearAndTorsion this lookup
            // holds the single grouped geometry.
            this.Geometries[ShapeSkins.SkinName.Rod] = this.GeometryList.GetGeometriesLookup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditReinforcement()
        {
            // Moves the geometries built by InitializeReinforcement instead of recreating them.
            // Every key used here must already exist in reinforecementGeometries for the current
            // load style; after a load-style change, InitializeReinforcement has to run first.
            this.CalculateInnerSizes();
            // EditRodsPens only clears RodPens, so an edit leaves no rod pen lookup in place.
            this.EditRodsPens();
            // Styles not listed here get new inner sizes but no geometry movement.
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    (this.reinforecementGeometries[ShapeDrawer.webBottomName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.flangeTopName] as LineGeometry).Edit(
                        new Point(this.topDistanceToEdge, this.topDistanceToEdge),
                        new Point(this.flangeInnerWidth + this.topDistanceToEdge, this.topDistanceToEdge),
                        this.Duration);
                    break;
                case LoadsType.ShearAndTorsion:
                {
                    // Uses the same formulas as InitializeReinforcement, so the edited strokes
                    // land exactly where a fresh build would place them.
                    double size = System.Math.Min(this.innerWidth, this.innerHeight);
                    double length = size / 3d / 1.4;
                    double shift = size / 5d;
                    var firstShearLine = this.reinforecementGeometries[ShapeDrawer.shearLine1] as LineGeometry;
                    var secondShearLine = this.reinforecementGeometries[ShapeDrawer.shearLine2] as LineGeometry;
                    firstShearLine.Edit(
                        new Point(this.distanceToEdge + shift, this.distanceToEdge),
                        new Point(this.distanceToEdge + shift + length, this.distanceToEdge + length),
                        this.Duration);
                    secondShearLine.Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + shift),
                        new Point(this.distanceToEdge + length, this.distanceToEdge + shift + length),
                        this.Duration);
                    // The rectangle's position, size and corner radii are edited separately. Both
                    // use this.Duration, so they animate together.
                    var stirrup = this.reinforecementGeometries[ShapeDrawer.roundedRectangleName] as RectangleGeometry;
                    stirrup.Edit(this.distanceToEdge, this.distanceToEdge, this.innerWidth, this.innerHeight, this.Duration);
                    // Both corner radii receive the same value, as at creation.
                    stirrup.EditCorners(this.shearCornerRadius, this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.strokeAreaName] as RectangleGeometry).Edit(
                        0d,
                        0d,
                        this.innerWidth + 2d * this.distanceToEdge,
                        this.innerHeight + 2d * this.distanceToEdge,
                        this.Duration);
                    break;
                }

                // Moves the six outline segments to the same endpoints that
                // InitializeReinforcement computes. The Edit overload used here takes four
                // coordinates instead of two Points.
                case LoadsType.AxialForce:
                    (this.reinforecementGeometries[ShapeDrawer.flangeTopName] as LineGeometry).Edit(
                        this.distanceToEdge,
                        this.distanceToEdge,
                        this.flangeInnerWidth + this.distanceToEdge,
                        this.distanceToEdge,
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.flangeRightName] as LineGeometry).Edit(
                        this.flangeInnerWidth + this.distanceToEdge,
                        this.distanceToEdge,
                        this.flangeInnerWidth + this.distanceToEdge,
                        this.distanceToEdge + this.flangeInnerHeight,
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.flangeBottomName] as LineGeometry).Edit(
                        this.flangeInnerWidth + this.distanceToEdge,
                        this.distanceToEdge + this.flangeInnerHeight,
                        this.distanceToEdge + this.innerWidth,
                        this.distanceToEdge + this.flangeInnerHeight,
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.webRightName] as LineGeometry).Edit(
                        this.distanceToEdge + this.innerWidth,
                        this.distanceToEdge + this.flangeInnerHeight,
                        this.distanceToEdge + this.innerWidth,
                        this.distanceToEdge + this.innerHeight,
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.webBottomName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.leftLineName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        this.Duration);
                    break;
                // The rod-availability tests are repeated here because rod counts may change
                // between builds. Each side line's trimming is recomputed just before that line is
                // moved.
                case LoadsType.AxialForceWithBiaxialBending:
                    if (this.rods.IsRodsDispatched4 && !this.rods.IsRodsTooDense4 && this.rods.RodsNumbers4.Length >= 1)
                    {
                        this.lineOffset = 0d;
                    }
                    else
                    {
                        this.lineOffset = this.barOffset;
                    }

                    (this.reinforecementGeometries[ShapeDrawer.leftLineName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.lineOffset),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight - this.lineOffset),
                        this.Duration);

                    if (this.rods.IsRodsDispatched3 && !this.rods.IsRodsTooDense3 && this.rods.RodsNumbers3.Length >= 1)
                    {
                        this.lineOffset = 0d;
                    }
                    else
                    {
                        this.lineOffset = this.barOffset;
                    }

                    (this.reinforecementGeometries[ShapeDrawer.flangeRightName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.lineOffset),
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.flangeInnerHeight - this.lineOffset),
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.webBottomName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        this.Duration);
                    (this.reinforecementGeometries[ShapeDrawer.flangeTopName] as LineGeometry).Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        new Point(this.flangeInnerWidth + this.distanceToEdge, this.distanceToEdge),
                        this.Duration);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeRodsPens()
        {
            // Rebuilds the pen list and clears RodPens and the Hatch skin. Any path that returns
            // early leaves RodPens null, with no lookup built.
            this.PenList.Clear();
            this.RodPens = null;
            this.Geometries[ShapeSkins.SkinName.Hatch] = null;
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                {
                    // Needs six rod counts, one per outline segment. With fewer than six, or rods
                    // that are undispatched or too dense, no pens are made at all.
                    if (!this.rods.IsRodsDispatched || this.rods.IsRodsTooDense || this.rods.RodsNumbers.Length < 6)
                    {
                        return;
                    }

                    int[] reinforcingLines = this.rods.RodsNumbers;
                    // Index 0 through 5 pairs each rod count with the length of the matching
                    // segment: top, flange right, flange step, web right, bottom, left. This is
                    // the order in which InitializeReinforcement adds its As lines.
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.flangeInnerWidth, reinforcingLines[0]));
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.flangeInnerHeight, reinforcingLines[1]));
                    // The step and web-right lengths are differences of inner sizes, matching the
                    // segment endpoints traced in InitializeReinforcement.
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.flangeInnerWidth - this.innerWidth, reinforcingLines[2]));
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.innerHeight - this.flangeInnerHeight, reinforcingLines[3]));
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.innerWidth, reinforcingLines[4]));
                    this.PenList.Add(ShapeDrawer.As, this.CreateRodPen(this.innerHeight, reinforcingLines[5]));
                    break;
                }

                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // Each bending side is tested on its own. Group 1 uses the body's inner width
                    // for the bottom line, and group 2 uses the flange's inner width for the top
                    // line.
                    if (this.rods.IsRodsDispatched1 && !this.rods.IsRodsTooDense1 && this.rods.RodsNumbers1.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As1, this.CreateRodPen(this.innerWidth, this.rods.RodsNumbers1[0]));
                    }
                    else
                    {
                        // A plain Pen placeholder keeps an As1 entry in the list even when that
                        // side has no rods to show.
                        this.PenList.Add(ShapeDrawer.As1, new Pen());
                    }

                    if (this.rods.IsRodsDispatched2 && !this.rods.IsRodsTooDense2 && this.rods.RodsNumbers2.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As2, this.CreateRodPen(this.flangeInnerWidth, this.rods.RodsNumbers2[0]));
                    }
                    else
                    {
                        this.PenList.Add(ShapeDrawer.As2, new Pen());
                    }

                    break;
                // Biaxial bending fills all four keys, each with a real pen or a placeholder.
                // Group 3 is measured along the flange's inner height and group 4 along the body's
                // inner height, matching the side lines they pair with.
                case LoadsType.AxialForceWithBiaxialBending:
                    if (this.rods.IsRodsDispatched1 && !this.rods.IsRodsTooDense1 && this.rods.RodsNumbers1.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As1, this.CreateRodPen(this.innerWidth, this.rods.RodsNumbers1[0]));
                    }
                    else
                    {
                        this.PenList.Add(ShapeDrawer.As1, new Pen());
                    }

                    if (this.rods.IsRodsDispatched2 && !this.rods.IsRodsTooDense2 && this.rods.RodsNumbers2.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As2, this.CreateRodPen(this.flangeInnerWidth, this.rods.RodsNumbers2[0]));
                    }
                    else
                    {
                        this.PenList.Add(ShapeDrawer.As2, new Pen());
                    }

                    if (this.rods.IsRodsDispatched3 && !this.rods.IsRodsTooDense3 && this.rods.RodsNumbers3.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As3, this.CreateRodPen(this.flangeInnerHeight, this.rods.RodsNumbers3[0]));
                    }
                    else
                    {
                        this.PenList.Add(ShapeDrawer.As3, new Pen());
                    }

                    if (this.rods.IsRodsDispatched4 && !this.rods.IsRodsTooDense4 && this.rods.RodsNumbers4.Length >= 1)
                    {
                        this.PenList.Add(ShapeDrawer.As4, this.CreateRodPen(this.innerHeight, this.rods.RodsNumbers4[0]));
                    }
                    else
                    {
                        this.PenList.Add(ShapeDrawer.As4, new Pen());
                    }

                    break;
                // ShearAndTorsion and any unlisted style draw no rod pens, so RodPens stays null.
                default:
                    return;
            }

            // Reached only by the AxialForce and bending branches, after PenList is filled.
            this.RodPens = ShapeDrawerExtensions.GetPensLookup(this.PenList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditRodsPens()
        {
            // Clears the pen lookup rather than rebuilding it.
            this.RodPens = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeLabels()
        {
            LabelDescription description;
            // Builds the list of visible labels for the current load style. LabelDescription
            // objects are kept in labels across calls, so a key seen before reuses its existing
            // object and only its anchor line moves.
            this.LabelList.Clear();
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // A reused label is moved with default(Duration) instead of this.Duration,
                    // because initialization places it directly.
                    if (this.labels.TryGetValue(ShapeDrawer.As2, out description))
                    {
                        description.Edit(
                            new Point(this.topDistanceToEdge, this.topDistanceToEdge),
                            new Point(this.topDistanceToEdge + this.flangeInnerWidth, this.topDistanceToEdge),
                            default(Duration));
                    }
                    else
                    {
                        // Each new label gets an anchor line along its reinforcement, an alignment
                        // and DefaultShift. As2 is aligned to the top of the flange's top line.
                        description = new LabelDescription(
                            ShapeDrawer.As2,
                            new Point(this.topDistanceToEdge, this.topDistanceToEdge),
                            new Point(this.topDistanceToEdge + this.flangeInnerWidth, this.topDistanceToEdge),
                            AlignmentX.Center,
                            AlignmentY.Top,
                            DefaultShift);
                    }

                    // Writing the description back keeps labels holding the object now placed in
                    // LabelList.
                    this.labels[ShapeDrawer.As2] = description;
                    this.LabelList.Add(ShapeDrawer.As2, description);

                    if (this.labels.TryGetValue(ShapeDrawer.As1, out description))
                    {
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                            default(Duration));
                    }
                    else
                    {
                        // As1 follows the bottom line and is aligned to the bottom, at the body's
                        // bottom cover.
                        description = new LabelDescription(
                            ShapeDrawer.As1,
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                            AlignmentX.Center,
                            AlignmentY.Bottom,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As1] = description;
                    this.LabelList.Add(ShapeDrawer.As1, description);
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    // Biaxial bending anchors As2 at the uniform cover, not at topDistanceToEdge.
                    if (this.labels.TryGetValue(ShapeDrawer.As2, out description))
                    {
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.As2,
                            new Point(this.distanceToEdge, this.distanceToEdge),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                            AlignmentX.Center,
                            AlignmentY.Top,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As2] = description;
                    this.LabelList.Add(ShapeDrawer.As2, description);

                    if (this.labels.TryGetValue(ShapeDrawer.As1, out description))
                    {
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.As1,
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                            AlignmentX.Center,
                            AlignmentY.Bottom,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As1] = description;
                    this.LabelList.Add(ShapeDrawer.As1, description);

                    if (this.labels.TryGetValue(ShapeDrawer.As3, out description))
                    {
                        // As3 spans the flange's inner width at half the flange's inner height and
                        // is aligned right, next to the flange's right side line.
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge + this.flangeInnerHeight / 2d),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.flangeInnerHeight / 2d),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.As3,
                            new Point(this.distanceToEdge, this.distanceToEdge + this.flangeInnerHeight / 2d),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.flangeInnerHeight / 2d),
                            AlignmentX.Right,
                            AlignmentY.Center,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As3] = description;
                    this.LabelList.Add(ShapeDrawer.As3, description);

                    if (this.labels.TryGetValue(ShapeDrawer.As4, out description))
                    {
                        // As4 spans the body's inner width at half the body's inner height and is
                        // aligned left, next to the left side line.
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.As4,
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                            AlignmentX.Left,
                            AlignmentY.Center,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As4] = description;
                    this.LabelList.Add(ShapeDrawer.As4, description);
                    break;
                case LoadsType.ShearAndTorsion:
                    // The shear label uses the same mid-height anchor and left alignment as As4.
                    if (this.labels.TryGetValue(ShapeDrawer.Asw, out description))
                    {
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.Asw,
                            new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                            new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                            AlignmentX.Left,
                            AlignmentY.Center,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.Asw] = description;
                    this.LabelList.Add(ShapeDrawer.Asw, description);
                    break;
                case LoadsType.AxialForce:
                    // The AxialForce case has one label on the top segment, even though six
                    // segments are drawn.
                    if (this.labels.TryGetValue(ShapeDrawer.As, out description))
                    {
                        description.Edit(
                            new Point(this.distanceToEdge, this.distanceToEdge),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                            default(Duration));
                    }
                    else
                    {
                        description = new LabelDescription(
                            ShapeDrawer.As,
                            new Point(this.distanceToEdge, this.distanceToEdge),
                            new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                            AlignmentX.Center,
                            AlignmentY.Top,
                            DefaultShift);
                    }

                    this.labels[ShapeDrawer.As] = description;
                    this.LabelList.Add(ShapeDrawer.As, description);
                    break;
            }

            // Labels not used by the current style stay in labels, but only those added to
            // LabelList are published.
            this.Labels[ShapeSkins.SkinName.Rod] = this.LabelList.GetLabelsLookup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditLabels()
        {
            // Indexes labels directly, so InitializeLabels must already have created every key
            // this style uses; a missing key fails. Styles not listed move no labels.
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                    this.labels[ShapeDrawer.As].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                        this.Duration);
                    break;
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    this.labels[ShapeDrawer.As2].Edit(
                        new Point(this.topDistanceToEdge, this.topDistanceToEdge),
                        new Point(this.topDistanceToEdge + this.flangeInnerWidth, this.topDistanceToEdge),
                        this.Duration);
                    this.labels[ShapeDrawer.As1].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        this.Duration);
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    this.labels[ShapeDrawer.As2].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge),
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge),
                        this.Duration);
                    this.labels[ShapeDrawer.As1].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight),
                        this.Duration);
                    this.labels[ShapeDrawer.As3].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.flangeInnerHeight / 2d),
                        new Point(this.distanceToEdge + this.flangeInnerWidth, this.distanceToEdge + this.flangeInnerHeight / 2d),
                        this.Duration);
                    this.labels[ShapeDrawer.As4].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                        this.Duration);
                    break;
                case LoadsType.ShearAndTorsion:
                    this.labels[ShapeDrawer.Asw].Edit(
                        new Point(this.distanceToEdge, this.distanceToEdge + this.innerHeight / 2d),
                        new Point(this.distanceToEdge + this.innerWidth, this.distanceToEdge + this.innerHeight / 2d),
                        this.Duration);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeDimensions()
        {
            // Dimensions are rebuilt from new pins on every initialize. Cover pins read
            // distanceToEdge and topDistanceToEdge, so CalculateInnerSizes must already have run;
            // otherwise they show stale values.
            this.dimensionDrawer.Clear();
            // These five corners are shared by the four overall dimensions: the body's width and
            // height, and the flange's width and height.
            this.topLeftPin = new PinPoint(new Point(0d, 0d));
            this.flangeTopRightPin = new PinPoint(new Point(this.scaledData.TopFlangeWidth, 0d));
            this.flangeBottomRightPin = new PinPoint(new Point(this.scaledData.TopFlangeWidth, this.scaledData.TopFlangeHeight));
            this.bottomLeftPin = new PinPoint(new Point(0d, this.scaledData.Height));
            this.bottomRightPin = new PinPoint(new Point(this.scaledData.Width, this.scaledData.Height));

            // Each Dimension takes a start pin and an end pin. The width dimension runs along the
            // body's bottom edge, from the right corner to the left.
            var widthDimension = new Dimension(DimensionKind.Width, this.bottomRightPin, this.bottomLeftPin, DefaultShift, null, 0d);
            this.dimensionDrawer.Dimensions.Add(widthDimension);
            var heightDimension = new Dimension(DimensionKind.Height, this.bottomLeftPin, this.topLeftPin, DefaultShift, null, 0d);
            this.dimensionDrawer.Dimensions.Add(heightDimension);
            var flangeWidthDimension = new Dimension(DimensionKind.FlangeWidth, this.topLeftPin, this.flangeTopRightPin, DefaultShift, null, 0d);
            this.dimensionDrawer.Dimensions.Add(flangeWidthDimension);
            // The flange height is measured on the flange's right edge with MediumShift rather
            // than DefaultShift.
            var flangeHeightDimension = new Dimension(DimensionKind.FlangeHeight, this.flangeTopRightPin, this.flangeBottomRightPin, MediumShift, null, 0d);
            this.dimensionDrawer.Dimensions.Add(flangeHeightDimension);

            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // The bottom cover is measured up the left edge from the bottom corner. The
                    // top cover is measured down from the top corner using the separate top cover.
                    this.bottomCoverPin = new PinPoint(new Point(0d, this.scaledData.Height - this.distanceToEdge));
                    var bottomCoverDimension = new Dimension(DimensionKind.BottomCover, this.bottomLeftPin, this.bottomCoverPin, SmallShift, null, 0d);
                    this.dimensionDrawer.Dimensions.Add(bottomCoverDimension);
                    this.topCoverPin = new PinPoint(new Point(0d, this.topDistanceToEdge));
                    var topCoverDimension = new Dimension(DimensionKind.TopCover, this.topCoverPin, this.topLeftPin, MediumShift, null, 0d);
                    this.dimensionDrawer.Dimensions.Add(topCoverDimension);
                    break;
                default:
                    // Other styles get one cover dimension at the bottom. It is built with both
                    // the Cover and BottomCover kinds.
                    this.coverPin = new PinPoint(new Point(0d, this.scaledData.Height - this.distanceToEdge));
                    var coverDimension = new Dimension(DimensionKind.Cover, DimensionKind.BottomCover, this.bottomLeftPin, this.coverPin, SmallShift, null, 0d);
                    this.dimensionDrawer.Dimensions.Add(coverDimension);
                    break;
            }

            // Must run after every Dimension has been added; its geometries and labels are then
            // published under the Dimensions skin.
            this.dimensionDrawer.InitializeDimensions();
            this.Geometries[ShapeSkins.SkinName.Dimensions] = this.dimensionDrawer.Geometries;
            this.Labels[ShapeSkins.SkinName.Dimensions] = this.dimensionDrawer.Labels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditDimensions()
        {
            // Moves the cover pins built by InitializeDimensions for the same style. The pin for
            // the other branch may be null if the style changed without a fresh initialize.
            switch (this.scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    this.bottomCoverPin.Point = new Point(0d, this.scaledData.Height - this.distanceToEdge);
                    this.topCoverPin.Point = new Point(0d, this.topDistanceToEdge);
                    break;
                default:
                    this.coverPin.Point = new Point(0d, this.scaledData.Height - this.distanceToEdge);
                    break;
            }

            // Only pin positions change here. UpdateDimensions then animates every Dimension that
            // holds these pins using this.Duration.
            this.topLeftPin.Point = new Point(0d, 0d);
            this.flangeTopRightPin.Point = new Point(this.scaledData.TopFlangeWidth, 0d);
            this.flangeBottomRightPin.Point = new Point(this.scaledData.TopFlangeWidth, this.scaledData.TopFlangeHeight);
            this.bottomLeftPin.Point = new Point(0d, this.scaledData.Height);
            this.bottomRightPin.Point = new Point(this.scaledData.Width, this.scaledData.Height);
            this.dimensionDrawer.UpdateDimensions(this.Duration);
        }
    }
}
