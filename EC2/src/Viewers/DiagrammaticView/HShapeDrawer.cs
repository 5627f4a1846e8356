/*
 * Draws a flanged cross-section for a ShapeDrawer: an outline made of top flange, web and bottom
 * flange rectangles, reinforcement lines and rod pens that depend on scaledData.LoadStyle, labels
 * placed on those lines, and dimension lines. x positions are centred on the wider of the two
 * flanges, whose left edge sits at x = 0, and reinforcement is inset from the outline by the cover
 * distances read from scaledData. Each Initialize method builds objects and stores them in
 * Outline, reinforecementGeometries, GeometryList, PenList, the labels cache or dimensionDrawer.
 * The matching Edit methods mostly reuse those same objects and pass the drawer's Duration, so an
 * Edit call only works on what the preceding Initialize built for the same load style.
 * InitializeSizes runs at the start of both reinforcement methods and fills the inner-size fields
 * that the label and dimension methods read later.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;
using BraveRex.OldControls.Primitives;
using EC2.Data;

namespace EC2.Viewers.DiagrammaticView
{
    /// <summary>
    /// Provides drawer for H shapes.
    /// </summary>
    public class HShapeDrawer : ShapeDrawer
    {
        /// <summary>
        /// Hands the base class a fresh, empty CombinedGeometry as the outline. InitializeOutline
        /// and EditOutline later cast Outline back to CombinedGeometry and fill or walk its
        /// Geometry1 and Geometry2, so the outline must stay a CombinedGeometry.
        /// </summary>
        public HShapeDrawer()
        {
            InitializeOutlineGeometry(new CombinedGeometry());
        }

        #region Attributes

        /// <summary>
        /// Appended to the As3 and As4 keys in the labels cache, because each of those rod groups
        /// gets two labels, one aligned left and one aligned right, which would otherwise share a
        /// key. LabelList still receives both labels under the bare As3 or As4 key.
        /// </summary>
        private const string LeftLabelSuffix = "Left";
        private const string RightLabelSuffix = "Right";

        /// <summary>
        /// Corner and edge points of the outer section that InitializeDimensions creates and passes
        /// to the Dimension instances. EditDimensions assigns new Point values to these same fields
        /// and then asks dimensionDrawer to update, instead of rebuilding the dimension list.
        /// </summary>
        private PinPoint _upperLeftPoint;
        private PinPoint _upperRightPoint;
        private PinPoint _upperFlangeRightPoint;
        private PinPoint _bottomFlangeLeftPoint;
        private PinPoint _bottomRightPoint;
        private PinPoint _middleRightPoint;
        private PinPoint _bottomWebLeftPoint;
        private PinPoint _bottomWebRightPoint;
        /// <summary>
        /// _coverPoint is set only outside the bending styles, while _bottomCoverPoint and
        /// _topCoverPoint are set only for SimpleBending and AxialForceWithBending. Each keeps
        /// whatever the last InitializeDimensions call of its branch assigned.
        /// </summary>
        private PinPoint _coverPoint;
        private PinPoint _bottomCoverPoint;
        private PinPoint _topCoverPoint;

        /// <summary>
        /// Inner sizes written by InitializeSizes: the flange and web sizes shrunk by twice the
        /// relevant cover wherever the load style calls for it. For example, with AxialForce, a
        /// TopFlangeWidth of 300 and a cover of 20 give _topFlangeWidth = 260. Each branch of
        /// InitializeSizes writes only the fields it lists, so the other fields keep the values
        /// from an earlier call.
        /// </summary>
        private double _bottomFlangeHeight;
        private double _bottomFlangeWidth;
        private double _height;
        private double _topFlangeHeight;
        private double _topFlangeWidth;
        private double _width;
        /// <summary>
        /// _distanceToEdge is the bottom cover in the bending styles and the cover for every side
        /// in the other styles. _topDistanceToEdge is assigned only for SimpleBending and
        /// AxialForceWithBending.
        /// </summary>
        private double _distanceToEdge;
        private double _topDistanceToEdge;
        /// <summary>
        /// Assigned only for ShearAndTorsion, where it rounds the corners of the inner web
        /// rectangle.
        /// </summary>
        private double _cornerRadius;
        /// <summary>
        /// _shortening is scratch state for AxialForceWithBiaxialBending. It is first set from the
        /// group 3 rod checks and used by the top flange side lines, then overwritten from the
        /// group 4 checks for the bottom flange side lines, so the two groups must be built in that
        /// order. _undefinedRodsShortening is the amount taken off each end of a side line whose
        /// rods fail those checks.
        /// </summary>
        private double _undefinedRodsShortening;
        private double _shortening;
        
        /// <summary>
        /// The flange rectangles as InitializeOutline built them. _bottomFlange is read back from
        /// the outline, so it is the same instance as the outline's Geometry2.
        /// </summary>
        private Geometry _bottomFlange;
        private Geometry _topFlange;
        #endregion

        #region Methods Editing And Initializing

        /// <summary>
        /// Initializes the outline of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeOutline()
        {
            // Offsets that center every part on the wider flange, which is pinned at x = 0. For
            // example, a top flange of 300, a bottom
            // flange of 200 and a web of 100 give bottomLeft = 50 and webLeft = 100.
            double max = System.Math.Max(scaledData.TopFlangeWidth, scaledData.BottomFlangeWidth);
            double bottomLeft = (max - scaledData.BottomFlangeWidth) / 2;
            double bottomTop = scaledData.Height - scaledData.BottomFlangeHeight;
            double webLeft = (max - scaledData.Width) / 2;

            // The top flange starts at y = 0, and the web rectangle spans the full Height, so it
            // overlaps both flanges. CombinedGeometry defaults to a Union, so only the merged
            // shape is drawn, with no seams between the parts.
            Geometry topFlange = new RectangleGeometry(new Rect(new Point((max - scaledData.TopFlangeWidth) / 2, 0), new Size(scaledData.TopFlangeWidth, scaledData.TopFlangeHeight)));
            Geometry web = new RectangleGeometry(new Rect(new Point(webLeft, 0), new Size(scaledData.Width, scaledData.Height)));
            // The bottom flange's lower edge lies on y = Height, and bottomTop is its upper edge.
            // With Height 600 and BottomFlangeHeight 100 it spans y = 500 to 600.
            Geometry bottomFlange = new RectangleGeometry(new Rect(new Point(bottomLeft, bottomTop), new Size(scaledData.BottomFlangeWidth, scaledData.BottomFlangeHeight)));

            // The outline tree is fixed here: Geometry1 holds a CombinedGeometry of the top flange
            // followed by the web, and Geometry2 holds the bottom flange. EditOutline walks this
            // exact shape through casts, so any change to the nesting or order here needs the same
            // change there.
            var areaZone = Outline as CombinedGeometry;
            areaZone.Geometry1 = new CombinedGeometry(topFlange, web);
            areaZone.Geometry2 = bottomFlange;

            _topFlange = topFlange;
            _bottomFlange = areaZone.Geometry2;
        }

        /// <summary>
        /// Edits the outline of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditOutline()
        {
            // Resizes the three rectangles InitializeOutline built instead of replacing them,
            // passing the drawer's Duration to each Edit. The offsets come out the same as
            // InitializeOutline's (max − part) / 2 formula, reached by branching: the wider flange
            // gets 0 and the other parts are centred on it. When the flanges are equal the else
            // branch runs and both flange offsets are 0, which the formula gives too.
            double topLeft;
            double webLeft;
            double bottomLeft;
            double topTop = 0;
            double webTop = 0;
            // The top edge of the bottom flange is the only y value that depends on the data; the
            // top flange and the web both start at 0.
            double bottomTop = scaledData.Height - scaledData.BottomFlangeHeight;

            if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
            {
                topLeft = 0;
                webLeft = (scaledData.TopFlangeWidth - scaledData.Width) / 2;
                bottomLeft = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2;
            }
            else
            {
                topLeft = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2;
                webLeft = (scaledData.BottomFlangeWidth - scaledData.Width) / 2;
                bottomLeft = 0;
            }

            // These casts assume the nesting InitializeOutline set up. If that method has not run,
            // Geometry1 is still null, lineDb is null, and the next statement throws.
            var areaZone = Outline as CombinedGeometry;
            var lineDb = areaZone.Geometry1 as CombinedGeometry;

            (lineDb.Geometry1 as RectangleGeometry).Edit(topLeft, topTop, scaledData.TopFlangeWidth, scaledData.TopFlangeHeight, this.Duration);
            (lineDb.Geometry2 as RectangleGeometry).Edit(webLeft, webTop, scaledData.Width, scaledData.Height, this.Duration);
            (areaZone.Geometry2 as RectangleGeometry).Edit(bottomLeft, bottomTop, scaledData.BottomFlangeWidth, scaledData.BottomFlangeHeight, this.Duration);
        }

        /// <summary>
        /// Computes the inner sizes of the section for the current load style.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeSizes()
        {
            // Fills the inner-size fields for the current LoadStyle, where inner means shrunk by
            // the cover on each side. Only the fields a case lists are written; the others keep
            // what an earlier call left, and a LoadStyle with no case writes nothing. Both
            // reinforcement methods call this first, and the labels and dimensions read its
            // results afterwards.
            double padding;
            switch (scaledData.LoadStyle)
            {
                // The bending styles use separate top and bottom covers. The top flange shrinks by
                // twice TopDistanceToEdge and the bottom flange by twice BottomDistanceToEdge,
                // while the web keeps its full Width and Height because these styles draw no web
                // lines. For example, a TopFlangeWidth of 300 with a top cover of 25 gives
                // _topFlangeWidth = 250.
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    _distanceToEdge = scaledData.BottomDistanceToEdge;
                    _topDistanceToEdge = scaledData.TopDistanceToEdge;
                    _topFlangeWidth = scaledData.TopFlangeWidth - 2 * _topDistanceToEdge;
                    _topFlangeHeight = scaledData.TopFlangeHeight - 2 * _topDistanceToEdge;
                    _bottomFlangeWidth = scaledData.BottomFlangeWidth - 2 * _distanceToEdge;
                    _bottomFlangeHeight = scaledData.BottomFlangeHeight - 2 * _distanceToEdge;
                    _width = scaledData.Width;
                    _height = scaledData.Height;
                    break;

                // Biaxial bending uses one cover on every flange side. The web again keeps its
                // outer sizes, and the label positions rely on this: they subtract the cover from
                // _height themselves.
                case LoadsType.AxialForceWithBiaxialBending:
                    _distanceToEdge = scaledData.DistanceToEdge;
                    _topFlangeWidth = scaledData.TopFlangeWidth - 2 * _distanceToEdge;
                    _topFlangeHeight = scaledData.TopFlangeHeight - 2 * _distanceToEdge;
                    _bottomFlangeWidth = scaledData.BottomFlangeWidth - 2 * _distanceToEdge;
                    _bottomFlangeHeight = scaledData.BottomFlangeHeight - 2 * _distanceToEdge;
                    _width = scaledData.Width;
                    _height = scaledData.Height;
                    break;

                // The web shrinks on all four sides to give the inner stirrup rectangle; for
                // example, Width 200, Height 600 and a cover of 30 give 140 by 540. Of the flange
                // sizes, only _topFlangeWidth is written here.
                case LoadsType.ShearAndTorsion:
                    _distanceToEdge = scaledData.DistanceToEdge;
                    padding = 2 * _distanceToEdge;
                    _width = scaledData.Width - padding;
                    _height = scaledData.Height - padding;
                    _cornerRadius = scaledData.CornerR;
                    _topFlangeWidth = scaledData.TopFlangeWidth - padding;
                    break;

                // Axial force shrinks every part by the cover on both sides, because its
                // reinforcement is a single closed loop that follows the whole inset perimeter.
                case LoadsType.AxialForce:
                    _distanceToEdge = scaledData.DistanceToEdge;
                    padding = 2 * _distanceToEdge;
                    _width = scaledData.Width - padding;
                    _height = scaledData.Height - padding;
                    _topFlangeWidth = scaledData.TopFlangeWidth - padding;
                    _topFlangeHeight = scaledData.TopFlangeHeight - padding;
                    _bottomFlangeWidth = scaledData.BottomFlangeWidth - padding;
                    _bottomFlangeHeight = scaledData.BottomFlangeHeight - padding;
                    break;
            }
        }

        /// <summary>
        /// Initializes the reinforcement geometry of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeReinforcement()
        {
            // Sizes come first because every coordinate below uses the inner fields, and the pens
            // are rebuilt next from those same sizes. The rod geometry list is emptied and the
            // hatch skin reset to null, so only ShearAndTorsion, which sets the hatch again, ends
            // up with a hatch geometry.
            InitializeSizes();
            InitializeRodsPens();
            GeometryList.Clear();
            Geometries[ShapeSkins.SkinName.Hatch] = null;

            double topX, topY, webX, webY, bottomX, bottomY;

            switch (scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                    {
                        // topY is the cover below the top edge. webY is the underside of the top
                        // flange moved up by the cover (cover + inner flange height =
                        // TopFlangeHeight − cover), and bottomY is the top of the bottom flange
                        // moved down by the cover. With TopFlangeHeight 100, Height 600,
                        // BottomFlangeHeight 100 and a cover of 20, this gives topY 20, webY 80
                        // and bottomY 520.
                        topY = _distanceToEdge;
                        webY = _distanceToEdge + _topFlangeHeight;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        // The x starts follow the outline: the wider flange begins at 0, the other
                        // parts are centred on it, and each then moves in by the cover. With
                        // TopFlangeWidth 300, BottomFlangeWidth 200, Width 100 and a cover of 20,
                        // this gives topX 20, webX 120 and bottomX 70, with inner widths 260, 60
                        // and 160.
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _distanceToEdge;
                            webX = (scaledData.TopFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _distanceToEdge;
                            webX = (scaledData.BottomFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        // Twelve segments form one closed loop, running clockwise from the
                        // top-left corner. Each segment starts where the previous one ends, and
                        // the last one ends at (topX, topY). Each is also stored in
                        // reinforecementGeometries under its name, which is how EditReinforcement
                        // finds it again.
                        LineGeometry topFlangeTop = new LineGeometry(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY));
                        reinforecementGeometries[topFlangeTopName] = topFlangeTop;

                        LineGeometry topFlangeRight = new LineGeometry(new Point(topX + _topFlangeWidth, topY), new Point(topX + _topFlangeWidth, topY + _topFlangeHeight));
                        reinforecementGeometries[topFlangeRightName] = topFlangeRight;

                        // Runs from the inner end of the top flange underside to the inner right
                        // face of the web; it is horizontal because topY + _topFlangeHeight equals
                        // webY. In the example above it goes from x 280 to x 180, a length of 100,
                        // which is (TopFlangeWidth − Width) / 2.
                        LineGeometry topFlangeBottomRight = new LineGeometry(new Point(topX + _topFlangeWidth, topY + _topFlangeHeight), new Point(webX + _width, webY));
                        reinforecementGeometries[topFlangeBottomRightName] = topFlangeBottomRight;

                        LineGeometry webRight = new LineGeometry(new Point(webX + _width, webY), new Point(webX + _width, bottomY));
                        reinforecementGeometries[webRightName] = webRight;

                        LineGeometry bottomFlangeTopRight = new LineGeometry(new Point(webX + _width, bottomY), new Point(bottomX + _bottomFlangeWidth, bottomY));
                        reinforecementGeometries[bottomFlangeTopRightName] = bottomFlangeTopRight;

                        LineGeometry bottomFlangeRight = new LineGeometry(new Point(bottomX + _bottomFlangeWidth, bottomY), new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight));
                        reinforecementGeometries[bottomFlangeRightName] = bottomFlangeRight;

                        LineGeometry bottomFlangeBottom = new LineGeometry(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight), new Point(bottomX, bottomY + _bottomFlangeHeight));
                        reinforecementGeometries[bottomFlangeBottomName] = bottomFlangeBottom;

                        LineGeometry bottomFlangeLeft = new LineGeometry(new Point(bottomX, bottomY + _bottomFlangeHeight), new Point(bottomX, bottomY));
                        reinforecementGeometries[bottomFlangeLeftName] = bottomFlangeLeft;

                        LineGeometry bottomFlangeTopLeft = new LineGeometry(new Point(bottomX, bottomY), new Point(webX, bottomY));
                        reinforecementGeometries[bottomFlangeTopLeftName] = bottomFlangeTopLeft;

                        LineGeometry webLeft = new LineGeometry(new Point(webX, bottomY), new Point(webX, webY));
                        reinforecementGeometries[webLeftName] = webLeft;

                        LineGeometry topFlangeBottomLeft = new LineGeometry(new Point(webX, webY), new Point(topX, webY));
                        reinforecementGeometries[topFlangeBottomLeftName] = topFlangeBottomLeft;

                        LineGeometry topFlangeLeft = new LineGeometry(new Point(topX, webY), new Point(topX, topY));
                        reinforecementGeometries[topFlangeLeftName] = topFlangeLeft;

                        // The order of these twelve Adds under As differs from the drawing order.
                        // It runs: top, top flange sides, top flange undersides, bottom flange
                        // tops, bottom, bottom flange sides, web sides. The lengths
                        // InitializeRodsPens passes to CreateRodPen follow the same sequence
                        // (flange width, two flange heights, two overhangs, and so on), so
                        // reordering either list needs the same change in the other.
                        GeometryList.Add(As, topFlangeTop);
                        GeometryList.Add(As, topFlangeLeft);
                        GeometryList.Add(As, topFlangeRight);
                        GeometryList.Add(As, topFlangeBottomLeft);
                        GeometryList.Add(As, topFlangeBottomRight);
                        GeometryList.Add(As, bottomFlangeTopLeft);
                        GeometryList.Add(As, bottomFlangeTopRight);
                        GeometryList.Add(As, bottomFlangeBottom);
                        GeometryList.Add(As, bottomFlangeLeft);
                        GeometryList.Add(As, bottomFlangeRight);
                        GeometryList.Add(As, webLeft);
                        GeometryList.Add(As, webRight);
                        break;
                    }

                // Bending draws only two horizontal bars, each inset by its own cover: the lower
                // layer of the bottom flange under As1 and the upper layer of the top flange under
                // As2. The bottom bar lies at y = bottomY + _bottomFlangeHeight = Height − cover;
                // with Height 600 and a bottom cover of 40 that is 560. Like the bottom segment of
                // the AxialForce loop, it is drawn right to left.
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    {
                        topY = _topDistanceToEdge;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _topDistanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _topDistanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        LineGeometry bottomFlangeBottom = new LineGeometry(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight), new Point(bottomX, bottomY + _bottomFlangeHeight));
                        reinforecementGeometries[bottomFlangeBottomName] = bottomFlangeBottom;
                        GeometryList.Add(As1, bottomFlangeBottom);

                        LineGeometry topFlangeTop = new LineGeometry(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY));
                        reinforecementGeometries[topFlangeTopName] = topFlangeTop;
                        GeometryList.Add(As2, topFlangeTop);
                        break;
                    }

                // Biaxial bending draws the same two horizontal bars as bending, using one cover
                // for both. It adds the vertical side lines of each flange, under As3 for the top
                // flange and As4 for the bottom flange.
                case LoadsType.AxialForceWithBiaxialBending:
                    {
                        topY = _distanceToEdge;
                        webY = _distanceToEdge + _topFlangeHeight;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _distanceToEdge;
                            webX = (scaledData.TopFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _distanceToEdge;
                            webX = (scaledData.BottomFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        LineGeometry bottomFlangeBottom = new LineGeometry(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight), new Point(bottomX, bottomY + _bottomFlangeHeight));
                        reinforecementGeometries[bottomFlangeBottomName] = bottomFlangeBottom;
                        GeometryList.Add(As1, bottomFlangeBottom);

                        LineGeometry topFlangeTop = new LineGeometry(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY));
                        reinforecementGeometries[topFlangeTopName] = topFlangeTop;
                        GeometryList.Add(As2, topFlangeTop);

                        // This is the exact negation of the condition under which
                        // InitializeRodsPens builds real As3 pens. The top flange side lines are
                        // therefore shortened exactly when their pens are the default
                        // placeholders, and the shortening is taken off both ends of each line.
                        if (!rods.IsRodsDispatched3 || rods.IsRodsTooDense3 || rods.RodsNumbers3.Length < 2)
                        {
                            _shortening = _undefinedRodsShortening;
                        }
                        else
                        {
                            _shortening = 0;
                        }

                        // The left line runs from bottom to top and the right line from top to
                        // bottom. Because webY equals topY + _topFlangeHeight here, both span the
                        // inner flange height less the shortening at each end.
                        LineGeometry topFlangeLeft = new LineGeometry(new Point(topX, webY - _shortening), new Point(topX, topY + _shortening));
                        reinforecementGeometries[topFlangeLeftName] = topFlangeLeft;

                        LineGeometry topFlangeRight = new LineGeometry(new Point(topX + _topFlangeWidth, topY + _shortening), new Point(topX + _topFlangeWidth, topY + _topFlangeHeight - _shortening));
                        reinforecementGeometries[topFlangeRightName] = topFlangeRight;

                        // _shortening is overwritten here, after the top flange side lines have
                        // already used it. The same test, applied to group 4, governs the bottom
                        // flange sides.
                        if (!rods.IsRodsDispatched4 || rods.IsRodsTooDense4 || rods.RodsNumbers4.Length < 2)
                        {
                            _shortening = _undefinedRodsShortening;
                        }
                        else
                        {
                            _shortening = 0;
                        }

                        LineGeometry bottomFlangeRight = new LineGeometry(new Point(bottomX + _bottomFlangeWidth, bottomY + _shortening), new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight - _shortening));
                        reinforecementGeometries[bottomFlangeRightName] = bottomFlangeRight;

                        LineGeometry bottomFlangeLeft = new LineGeometry(new Point(bottomX, bottomY + _bottomFlangeHeight - _shortening), new Point(bottomX, bottomY + _shortening));
                        reinforecementGeometries[bottomFlangeLeftName] = bottomFlangeLeft;

                        // As3 receives its left line then its right line, and As4 does the same.
                        // InitializeRodsPens also adds two pens per group, taken from
                        // RodsNumbers3[0] and [1] and from RodsNumbers4[0] and [1].
                        GeometryList.Add(As3, topFlangeLeft);
                        GeometryList.Add(As3, topFlangeRight);
                        GeometryList.Add(As4, bottomFlangeLeft);
                        GeometryList.Add(As4, bottomFlangeRight);
                        break;
                    }

                // Shear and torsion draws a stirrup: the inner web rectangle with rounded corners
                // plus two short diagonal strokes near its top-left corner, all grouped in one
                // GeometryGroup under As. size is the smaller inner web side. For 140 by 540 it is
                // 140, giving paddingHeight = 140 / 3 / 1.4 ≈ 33.3 and paddingWidth = 28.
                case LoadsType.ShearAndTorsion:
                    {
                        ShearGeometryList.Clear();

                        double size = System.Math.Min(_width, _height);
                        var paddingHeight = size / 3 / 1.4;
                        var paddingWidth = size / 5;
                        var str = new GeometryGroup();

                        double max = System.Math.Max(_topFlangeWidth, _bottomFlangeWidth);

                        // The first stroke starts on the rectangle's top edge, paddingWidth to the
                        // right of its left side. The second starts on its left side, paddingWidth
                        // below its top. Each moves paddingHeight right and paddingHeight down, so
                        // the two strokes run parallel into the rectangle.
                        LineGeometry firstShearLine = new LineGeometry(new Point((max - _width) / 2 + _distanceToEdge + paddingWidth, _distanceToEdge),
                            new Point((max - _width) / 2 + _distanceToEdge + paddingWidth + paddingHeight, _distanceToEdge + paddingHeight));

                        LineGeometry secondShearLine = new LineGeometry(new Point((max - _width) / 2 + _distanceToEdge, _distanceToEdge + paddingWidth),
                            new Point((max - _width) / 2 + _distanceToEdge + paddingHeight, _distanceToEdge + paddingWidth + paddingHeight));

                        str.Children.Add(firstShearLine);
                        str.Children.Add(secondShearLine);
                        reinforecementGeometries[shearLine1] = firstShearLine;
                        reinforecementGeometries[shearLine2] = secondShearLine;

                        // webX centres the web on the wider outer flange from scaledData and adds
                        // the cover. webY is just the cover, because in this style the inner
                        // rectangle spans the whole section height, from the cover down to Height
                        // − cover, not only the stretch between the flanges.
                        webX = (System.Math.Max(scaledData.TopFlangeWidth, scaledData.BottomFlangeWidth) - scaledData.Width) / 2 + _distanceToEdge;
                        webY = _distanceToEdge;

                        Geometry roundedRectangle = new RectangleGeometry(new Rect(webX, webY, _width, _height), _cornerRadius, _cornerRadius);
                        reinforecementGeometries[roundedRectangleName] = roundedRectangle;
                        str.Children.Add(roundedRectangle);
                        GeometryList.Add(As, str);

                        // strokeArea is the inner rectangle grown back out by the cover on every
                        // side, which gives the outer web rectangle from y 0 to Height. It goes
                        // into the separate ShearGeometryList, and its lookup becomes the hatch
                        // skin; no other style sets one.
                        Geometry strokeArea = new RectangleGeometry(new Rect(webX - _distanceToEdge, webY - _distanceToEdge, _width + 2 * _distanceToEdge, _height + 2 * _distanceToEdge));
                        reinforecementGeometries[strokeAreaName] = strokeArea;
                        ShearGeometryList.Add(As, strokeArea);

                        Geometries[ShapeSkins.SkinName.Hatch] = ShearGeometryList.GetGeometriesLookup();
                        break;
                    }
            }

            // Assigned for every style. For a LoadStyle with no case, GeometryList is still empty
            // from the Clear above.
            Geometries[ShapeSkins.SkinName.Rod] = GeometryList.GetGeometriesLookup();
        }

        /// <summary>
        /// Edits the reinforcement geometry of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditReinforcement()
        {
            // Recomputes the sizes, then moves the geometries InitializeReinforcement stored in
            // reinforecementGeometries, passing the drawer's Duration. It creates and removes
            // nothing: each case reads the names its Initialize case wrote, so LoadStyle has to
            // match the one used at the last InitializeReinforcement. EditRodsPens only clears
            // RodPens; the pens are not rebuilt here.
            InitializeSizes();
            EditRodsPens();

            double topX, topY, webX, webY, bottomX, bottomY;

            switch (scaledData.LoadStyle)
            {
                case LoadsType.ShearAndTorsion:
                    {
                        // Positions match those computed in InitializeReinforcement. The corner
                        // radius is edited separately from the rectangle bounds, since the new
                        // _cornerRadius can differ too.
                        webX = (System.Math.Max(scaledData.TopFlangeWidth, scaledData.BottomFlangeWidth) - scaledData.Width) / 2 + _distanceToEdge;
                        webY = _distanceToEdge;

                        RectangleGeometry roundedRectangle = reinforecementGeometries[roundedRectangleName] as RectangleGeometry;
                        roundedRectangle.Edit(webX, webY, _width, _height, this.Duration);
                        roundedRectangle.EditCorners(_cornerRadius, this.Duration);

                        (reinforecementGeometries[strokeAreaName] as RectangleGeometry).Edit(webX - _distanceToEdge, webY - _distanceToEdge,
                                                                                             _width + 2 * _distanceToEdge, _height + 2 * _distanceToEdge, this.Duration);

                        // Stroke positions come from the new inner sizes, so the strokes scale
                        // with the web: a smaller inner side gives shorter strokes that sit closer
                        // to the corner.
                        double size = System.Math.Min(_width, _height);
                        var paddingHeight = size / 3 / 1.4;
                        var paddingWidth = size / 5;

                        LineGeometry firstShearLine = reinforecementGeometries[shearLine1] as LineGeometry;
                        LineGeometry secondShearLine = reinforecementGeometries[shearLine2] as LineGeometry;

                        double max = System.Math.Max(_topFlangeWidth, _bottomFlangeWidth);

                        firstShearLine.Edit(new Point((max - _width) / 2 + _distanceToEdge + paddingWidth, _distanceToEdge),
                                            new Point((max - _width) / 2 + _distanceToEdge + paddingWidth + paddingHeight, _distanceToEdge + paddingHeight), this.Duration);
                        secondShearLine.Edit(new Point((max - _width) / 2 + _distanceToEdge, _distanceToEdge + paddingWidth),
                                             new Point((max - _width) / 2 + _distanceToEdge + paddingHeight, _distanceToEdge + paddingWidth + paddingHeight), this.Duration);
                        break;
                    }

                case LoadsType.AxialForce:
                    {
                        // Uses the same coordinate rules as the AxialForce case of
                        // InitializeReinforcement. All twelve loop segments are edited, so each
                        // one still starts where the previous one ends and the loop stays closed.
                        topY = _distanceToEdge;
                        webY = _distanceToEdge + _topFlangeHeight;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _distanceToEdge;
                            webX = (scaledData.TopFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _distanceToEdge;
                            webX = (scaledData.BottomFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        (reinforecementGeometries[topFlangeTopName] as LineGeometry).Edit(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY), this.Duration);
                        (reinforecementGeometries[topFlangeRightName] as LineGeometry).Edit(new Point(topX + _topFlangeWidth, topY),
                                                                                            new Point(topX + _topFlangeWidth, topY + _topFlangeHeight), this.Duration);
                        (reinforecementGeometries[topFlangeBottomRightName] as LineGeometry).Edit(new Point(topX + _topFlangeWidth, topY + _topFlangeHeight),
                                                                                                  new Point(webX + _width, webY), this.Duration);
                        (reinforecementGeometries[webRightName] as LineGeometry).Edit(new Point(webX + _width, webY), new Point(webX + _width, bottomY), this.Duration);
                        (reinforecementGeometries[bottomFlangeTopRightName] as LineGeometry).Edit(new Point(webX + _width, bottomY),
                                                                                                  new Point(bottomX + _bottomFlangeWidth, bottomY), this.Duration);
                        (reinforecementGeometries[bottomFlangeRightName] as LineGeometry).Edit(new Point(bottomX + _bottomFlangeWidth, bottomY),
                                                                                               new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight), this.Duration);
                        (reinforecementGeometries[bottomFlangeBottomName] as LineGeometry).Edit(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight),
                                                                                                new Point(bottomX, bottomY + _bottomFlangeHeight), this.Duration);
                        (reinforecementGeometries[bottomFlangeLeftName] as LineGeometry).Edit(new Point(bottomX, bottomY + _bottomFlangeHeight),
                                                                                              new Point(bottomX, bottomY), this.Duration);
                        (reinforecementGeometries[bottomFlangeTopLeftName] as LineGeometry).Edit(new Point(bottomX, bottomY), new Point(webX, bottomY), this.Duration);
                        (reinforecementGeometries[webLeftName] as LineGeometry).Edit(new Point(webX, bottomY), new Point(webX, webY), this.Duration);
                        (reinforecementGeometries[topFlangeBottomLeftName] as LineGeometry).Edit(new Point(webX, webY), new Point(topX, webY), this.Duration);
                        (reinforecementGeometries[topFlangeLeftName] as LineGeometry).Edit(new Point(topX, webY), new Point(topX, topY), this.Duration);
                        break;
                    }

                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    {
                        // Only the two bars exist in this style, so only those two are moved.
                        topY = _topDistanceToEdge;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _topDistanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _topDistanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        (reinforecementGeometries[topFlangeTopName] as LineGeometry).Edit(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY), this.Duration);
                        (reinforecementGeometries[bottomFlangeBottomName] as LineGeometry).Edit(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight),
                                                                                                new Point(bottomX, bottomY + _bottomFlangeHeight), this.Duration);
                        break;
                    }

                case LoadsType.AxialForceWithBiaxialBending:
                    {
                        topY = _distanceToEdge;
                        webY = _distanceToEdge + _topFlangeHeight;
                        bottomY = scaledData.Height - scaledData.BottomFlangeHeight + _distanceToEdge;
                        if (scaledData.TopFlangeWidth > scaledData.BottomFlangeWidth)
                        {
                            topX = 0 + _distanceToEdge;
                            webX = (scaledData.TopFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = (scaledData.TopFlangeWidth - scaledData.BottomFlangeWidth) / 2 + _distanceToEdge;
                        }
                        else
                        {
                            topX = (scaledData.BottomFlangeWidth - scaledData.TopFlangeWidth) / 2 + _distanceToEdge;
                            webX = (scaledData.BottomFlangeWidth - scaledData.Width) / 2 + _distanceToEdge;
                            bottomX = 0 + _distanceToEdge;
                        }

                        (reinforecementGeometries[topFlangeTopName] as LineGeometry).Edit(new Point(topX, topY), new Point(topX + _topFlangeWidth, topY), this.Duration);
                        (reinforecementGeometries[bottomFlangeBottomName] as LineGeometry).Edit(new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight),
                                                                                                new Point(bottomX, bottomY + _bottomFlangeHeight), this.Duration);

                        // Re-evaluated on every edit. A group whose rods become dispatched and
                        // valid between calls gets full-length side lines, and the reverse gets
                        // shortened ones.
                        if (!rods.IsRodsDispatched3 || rods.IsRodsTooDense3 || rods.RodsNumbers3.Length < 2)
                        {
                            _shortening = _undefinedRodsShortening;
                        }
                        else
                        {
                            _shortening = 0;
                        }

                        (reinforecementGeometries[topFlangeRightName] as LineGeometry).Edit(new Point(topX + _topFlangeWidth, topY + _shortening),
                                                                                            new Point(topX + _topFlangeWidth, topY + _topFlangeHeight - _shortening), this.Duration);
                        (reinforecementGeometries[topFlangeLeftName] as LineGeometry).Edit(new Point(topX, webY - _shortening),
                                                                                           new Point(topX, topY + _shortening), this.Duration);

                        // The group 4 test replaces the value the top flange lines used before the
                        // bottom flange side lines read it.
                        if (!rods.IsRodsDispatched4 || rods.IsRodsTooDense4 || rods.RodsNumbers4.Length < 2)
                        {
                            _shortening = _undefinedRodsShortening;
                        }
                        else
                        {
                            _shortening = 0;
                        }

                        (reinforecementGeometries[bottomFlangeRightName] as LineGeometry).Edit(new Point(bottomX + _bottomFlangeWidth, bottomY + _shortening),
                                                                                               new Point(bottomX + _bottomFlangeWidth, bottomY + _bottomFlangeHeight - _shortening), this.Duration);
                        (reinforecementGeometries[bottomFlangeLeftName] as LineGeometry).Edit(new Point(bottomX, bottomY + _bottomFlangeHeight - _shortening),
                                                                                              new Point(bottomX, bottomY + _shortening), this.Duration);
                        break;
                    }
            }
        }

        /// <summary>
        /// Initializes the rods pens of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeRodsPens()
        {
            #region Initialize rods pens

            // Starts from an empty PenList and a null RodPens, then adds pens under the same keys
            // GeometryList uses for the style. When a group's rods are not usable (not dispatched,
            // too dense, or too few numbers), a default Pen stands in for each expected pen, so
            // the number of pens is the same either way.
            PenList.Clear();
            RodPens = null;

            switch (scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    {
                        // One pen per bar, with the bar length as its length. As1 uses the inner
                        // bottom flange width and RodsNumbers1[0], and As2 uses the inner top
                        // flange width and RodsNumbers2[0]; the Length check guards the index.
                        if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 1)
                        {
                            PenList.Add(As1, CreateRodPen(_bottomFlangeWidth, rods.RodsNumbers1[0]));
                        }
                        else
                        {
                            PenList.Add(As1, new Pen());
                        }

                        if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 1)
                        {
                            PenList.Add(As2, CreateRodPen(_topFlangeWidth, rods.RodsNumbers2[0]));
                        }
                        else
                        {
                            PenList.Add(As2, new Pen());
                        }

                        break;
                    }

                case LoadsType.AxialForceWithBiaxialBending:
                    {
                        if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 1)
                        {
                            PenList.Add(As1, CreateRodPen(_bottomFlangeWidth, rods.RodsNumbers1[0]));
                        }
                        else
                        {
                            PenList.Add(As1, new Pen());
                        }

                        if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 1)
                        {
                            PenList.Add(As2, CreateRodPen(_topFlangeWidth, rods.RodsNumbers2[0]));
                        }
                        else
                        {
                            PenList.Add(As2, new Pen());
                        }

                        // Each side group needs two entries, one per side line, so the check asks
                        // for at least two numbers. The length passed is the inner flange height
                        // that the side lines span.
                        if (rods.IsRodsDispatched3 && !rods.IsRodsTooDense3 && rods.RodsNumbers3.Length >= 2)
                        {
                            PenList.Add(As3, CreateRodPen(_topFlangeHeight, rods.RodsNumbers3[0]));
                            PenList.Add(As3, CreateRodPen(_topFlangeHeight, rods.RodsNumbers3[1]));
                        }
                        else
                        {
                            PenList.Add(As3, new Pen());
                            PenList.Add(As3, new Pen());
                        }

                        if (rods.IsRodsDispatched4 && !rods.IsRodsTooDense4 && rods.RodsNumbers4.Length >= 2)
                        {
                            PenList.Add(As4, CreateRodPen(_bottomFlangeHeight, rods.RodsNumbers4[0]));
                            PenList.Add(As4, CreateRodPen(_bottomFlangeHeight, rods.RodsNumbers4[1]));
                        }
                        else
                        {
                            PenList.Add(As4, new Pen());
                            PenList.Add(As4, new Pen());
                        }

                        break;
                    }

                case LoadsType.AxialForce:
                    {
                        // The loop needs one number per segment, hence at least 12 entries, and
                        // the lengths follow the segment order of the As list in
                        // InitializeReinforcement. The overhang (_topFlangeWidth − _width) / 2
                        // equals (TopFlangeWidth − Width) / 2 because both inner sizes lose the
                        // same 2 × cover. The web length is the inner height minus both inner
                        // flange heights, which equals the distance from webY down to bottomY.
                        if (rods.IsRodsDispatched && !rods.IsRodsTooDense && rods.RodsNumbers.Length >= 12)
                        {
                            int[] rodsNumbers = rods.RodsNumbers;
                            PenList.Add(As, CreateRodPen(_topFlangeWidth, rodsNumbers[0]));
                            PenList.Add(As, CreateRodPen(_topFlangeHeight, rodsNumbers[1]));
                            PenList.Add(As, CreateRodPen(_topFlangeHeight, rodsNumbers[2]));
                            PenList.Add(As, CreateRodPen((_topFlangeWidth - _width) / 2, rodsNumbers[3]));
                            PenList.Add(As, CreateRodPen((_topFlangeWidth - _width) / 2, rodsNumbers[4]));
                            PenList.Add(As, CreateRodPen((_bottomFlangeWidth - _width) / 2, rodsNumbers[5]));
                            PenList.Add(As, CreateRodPen((_bottomFlangeWidth - _width) / 2, rodsNumbers[6]));
                            PenList.Add(As, CreateRodPen(_bottomFlangeWidth, rodsNumbers[7]));
                            PenList.Add(As, CreateRodPen(_bottomFlangeHeight, rodsNumbers[8]));
                            PenList.Add(As, CreateRodPen(_bottomFlangeHeight, rodsNumbers[9]));
                            PenList.Add(As, CreateRodPen(_height - _topFlangeHeight - _bottomFlangeHeight, rodsNumbers[10]));
                            PenList.Add(As, CreateRodPen(_height - _topFlangeHeight - _bottomFlangeHeight, rodsNumbers[11]));
                        }
                        else
                        {
                            // Without usable rods, the twelve placeholders go under the distinct
                            // keys EmptyRod1 to EmptyRod12 rather than under As.
                            PenList.Add("EmptyRod1", new Pen());
                            PenList.Add("EmptyRod2", new Pen());
                            PenList.Add("EmptyRod3", new Pen());
                            PenList.Add("EmptyRod4", new Pen());
                            PenList.Add("EmptyRod5", new Pen());
                            PenList.Add("EmptyRod6", new Pen());
                            PenList.Add("EmptyRod7", new Pen());
                            PenList.Add("EmptyRod8", new Pen());
                            PenList.Add("EmptyRod9", new Pen());
                            PenList.Add("EmptyRod10", new Pen());
                            PenList.Add("EmptyRod11", new Pen());
                            PenList.Add("EmptyRod12", new Pen());
                        }

                        break;
                    }

                // ShearAndTorsion and any LoadStyle with no case return here, leaving PenList
                // empty and RodPens null.
                default:
                    return;
            }

            RodPens = ShapeDrawerExtensions.GetPensLookup(PenList);
            #endregion
        }

        /// <summary>
        /// Edits the rods pens of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditRodsPens()
        {
            // Only drops the lookup. The PenList built by InitializeRodsPens is left as it was,
            // and no new lookup is assigned here.
            RodPens = null;
        }

        /// <summary>
        /// Initializes the labels of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeLabels()
        {
            // Rebuilds LabelList for the current style but keeps LabelDescription instances across
            // calls in the labels cache. An existing label is moved with Edit, passing
            // Duration.Automatic, and a missing one is created with its alignment. Alignment is
            // set only at creation, so later calls change the end points alone. max is taken over
            // the inner flange widths from the last InitializeSizes call.
            LabelList.Clear();
            double max = System.Math.Max(_topFlangeWidth, _bottomFlangeWidth);
            LabelDescription label;
            switch (scaledData.LoadStyle)
            {
                // A single label spans the top of the section at the cover depth, from x = cover
                // to cover + max, aligned to the top.
                case LoadsType.AxialForce:
                    if (labels.TryGetValue(As, out label))
                    {
                        label.Edit(new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + max, _distanceToEdge), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As, new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + max, _distanceToEdge),
                                                     AlignmentX.Center, AlignmentY.Top, ShiftOffset.Expand);
                    }

                    labels[As] = label;
                    LabelList.Add(As, label);
                    break;

                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // As1 sits at the bottom bar's y = _height − cover and spans the inner bottom
                    // flange width, centred by (max − _bottomFlangeWidth) / 2. As2 does the same
                    // along the top bar at the top cover depth. In these styles _height is the
                    // full Height, so with Height 600 and a cover of 40 the As1 label lies at y =
                    // 560, on the line drawn by InitializeReinforcement.
                    if (labels.TryGetValue(As1, out label))
                    {
                        label.Edit(new Point(_topDistanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                   new Point(_topDistanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As1, new Point(_topDistanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                                     new Point(_distanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                                     AlignmentX.Center, AlignmentY.Bottom, ShiftOffset.Expand);
                    }

                    labels[As1] = label;
                    LabelList.Add(As1, label);

                    if (labels.TryGetValue(As2, out label))
                    {
                        label.Edit(new Point(_topDistanceToEdge + (max - _topFlangeWidth) / 2, _topDistanceToEdge),
                                   new Point(_topDistanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _topDistanceToEdge), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As2, new Point(_topDistanceToEdge + (max - _topFlangeWidth) / 2, _topDistanceToEdge),
                                                     new Point(_topDistanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _topDistanceToEdge),
                                                     AlignmentX.Center, AlignmentY.Top, ShiftOffset.Expand);
                    }

                    labels[As2] = label;
                    LabelList.Add(As2, label);
                    break;

                // The stirrup label runs across the inner web at its mid-height and is left
                // aligned. Here _height is already the inner height, so y = cover + _height / 2
                // equals Height / 2; for Height 600 and a cover of 30 that is 30 + 270 = 300.
                case LoadsType.ShearAndTorsion:
                    if (labels.TryGetValue(Asw, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _width) / 2, _distanceToEdge + _height / 2),
                                   new Point(_distanceToEdge + (max + _width) / 2, _distanceToEdge + _height / 2), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(Asw, new Point(_distanceToEdge + (max - _width) / 2, _distanceToEdge + _height / 2),
                                                     new Point(_distanceToEdge + (max + _width) / 2, _distanceToEdge + _height / 2),
                                                     AlignmentX.Left, AlignmentY.Center, ShiftOffset.Expand);
                    }

                    labels[Asw] = label;
                    LabelList.Add(Asw, label);
                    break;

                // As1 and As2 follow the bottom and top bars, using a single cover for both.
                case LoadsType.AxialForceWithBiaxialBending:
                    if (labels.TryGetValue(As1, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                   new Point(_distanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As1, new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                                     new Point(_distanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                                     AlignmentX.Center, AlignmentY.Bottom, ShiftOffset.Expand);
                    }

                    labels[As1] = label;
                    LabelList.Add(As1, label);

                    if (labels.TryGetValue(As2, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge),
                                   new Point(_distanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _distanceToEdge), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As2, new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge),
                                                     new Point(_distanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _distanceToEdge),
                                                     AlignmentX.Center, AlignmentY.Top, ShiftOffset.Expand);
                    }

                    labels[As2] = label;
                    LabelList.Add(As2, label);

                    // Both As3 labels share the same end points, a line across the top flange at
                    // its mid-height, and differ only in alignment (left and right), so each side
                    // line gets a label. They are cached under the suffixed keys but listed under
                    // As3. With TopFlangeHeight 100 and a cover of 20, y = 20 + 60 / 2 = 50, the
                    // middle of the flange.
                    if (labels.TryGetValue(As3 + LeftLabelSuffix, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As3, new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                                     new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                                     AlignmentX.Left, AlignmentY.Center, ShiftOffset.Expand);
                    }

                    labels[As3 + LeftLabelSuffix] = label;
                    LabelList.Add(As3, label);

                    if (labels.TryGetValue(As3 + RightLabelSuffix, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As3, new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                                     new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                                     AlignmentX.Right, AlignmentY.Center, ShiftOffset.Expand);
                    }

                    labels[As3 + RightLabelSuffix] = label;
                    LabelList.Add(As3, label);

                    // The As4 pair mirrors this on the bottom flange at y = _height − cover −
                    // _bottomFlangeHeight / 2. With Height 600, BottomFlangeHeight 100 and a cover
                    // of 20, that is 600 − 20 − 30 = 550, the middle of the bottom flange.
                    if (labels.TryGetValue(As4 + LeftLabelSuffix, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As4, new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                                     new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                                     AlignmentX.Left, AlignmentY.Center, ShiftOffset.Expand);
                    }

                    labels[As4 + LeftLabelSuffix] = label;
                    LabelList.Add(As4, label);

                    if (labels.TryGetValue(As4 + RightLabelSuffix, out label))
                    {
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2), Duration.Automatic);
                    }
                    else
                    {
                        label = new LabelDescription(As4, new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                                     new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                                     AlignmentX.Right, AlignmentY.Center, ShiftOffset.Expand);
                    }

                    labels[As4 + RightLabelSuffix] = label;
                    LabelList.Add(As4, label);
                    break;
            }

            // Assigned for every style; a style with no case gets the lookup of an empty
            // LabelList.
            Labels[ShapeSkins.SkinName.Rod] = LabelList.GetLabelsLookup();
        }

        /// <summary>
        /// Edits the labels of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditLabels()
        {
            // Moves the labels InitializeLabels cached, reading them through the indexer, and
            // passes the drawer's Duration. It adds no labels, so every key read here must have
            // been stored by InitializeLabels for the same style. The end points use the same
            // formulas as the Edit branch of InitializeLabels for each case.
            double max = System.Math.Max(_topFlangeWidth, _bottomFlangeWidth);
            LabelDescription label;
            switch (scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                    {
                        label = labels[As];
                        label.Edit(new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + max, _distanceToEdge), this.Duration);
                        break;
                    }

                case LoadsType.ShearAndTorsion:
                    {
                        label = labels[Asw];
                        label.Edit(new Point(_distanceToEdge + (max - _width) / 2, _distanceToEdge + _height / 2),
                                   new Point(_distanceToEdge + (max + _width) / 2, _distanceToEdge + _height / 2), this.Duration);
                        break;
                    }

                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    {                       
                        label = labels[As1];
                        label.Edit(new Point(_topDistanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                   new Point(_topDistanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge), this.Duration);

                        label = labels[As2];
                        label.Edit(new Point(_topDistanceToEdge + (max - _topFlangeWidth) / 2, _topDistanceToEdge),
                                   new Point(_topDistanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _topDistanceToEdge), this.Duration);
                        break;
                    }

                case LoadsType.AxialForceWithBiaxialBending:
                    {
                        label = labels[As1];
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge),
                                   new Point(_distanceToEdge + _bottomFlangeWidth + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge), this.Duration);

                        label = labels[As2];
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge),
                                   new Point(_distanceToEdge + _topFlangeWidth + (max - _topFlangeWidth) / 2, _distanceToEdge), this.Duration);

                        // The left and right labels of each group move to the same line, just as
                        // they were placed when created.
                        label = labels[As3 + LeftLabelSuffix];
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2), this.Duration);

                        label = labels[As3 + RightLabelSuffix];
                        label.Edit(new Point(_distanceToEdge + (max - _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _topFlangeWidth) / 2, _distanceToEdge + _topFlangeHeight / 2), this.Duration);

                        label = labels[As4 + LeftLabelSuffix];
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2), this.Duration);

                        label = labels[As4 + RightLabelSuffix];
                        label.Edit(new Point(_distanceToEdge + (max - _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2),
                                   new Point(_distanceToEdge + (max + _bottomFlangeWidth) / 2, _height - _distanceToEdge - _bottomFlangeHeight / 2), this.Duration);
                        break;
                    }
            }
        }

        /// <summary>
        /// Initializes the dimensions of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitializeDimensions()
        {
            // Rebuilds the dimension set from scratch. Points lie on the outer outline, centred on
            // max / 2, which matches the outline offsets because (max − TopFlangeWidth) / 2 equals
            // max / 2 − TopFlangeWidth / 2. With flanges of 300 and 200, the bottom flange corners
            // land at x = 50 and 250.
            dimensionDrawer.Clear();

            double max = System.Math.Max(scaledData.TopFlangeWidth, scaledData.BottomFlangeWidth);

            _upperLeftPoint = new PinPoint(new Point(max / 2 - scaledData.TopFlangeWidth / 2, 0));
            _upperRightPoint = new PinPoint(new Point(max / 2 + scaledData.TopFlangeWidth / 2, 0));
            _bottomFlangeLeftPoint = new PinPoint(new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height));
            _bottomRightPoint = new PinPoint(new Point(max / 2 + scaledData.BottomFlangeWidth / 2, scaledData.Height));
            _upperFlangeRightPoint = new PinPoint(new Point(max / 2 + scaledData.TopFlangeWidth / 2, scaledData.TopFlangeHeight));
            _middleRightPoint = new PinPoint(new Point(max / 2 + scaledData.BottomFlangeWidth / 2, scaledData.Height - scaledData.BottomFlangeHeight));
            // The web-width points are taken at y = Height, the bottom edge of the section, rather
            // than on the web itself. The WebWidth dimension below runs from the right point to
            // the left point.
            _bottomWebLeftPoint = new PinPoint(new Point(max / 2 - scaledData.Width / 2, scaledData.Height));
            _bottomWebRightPoint = new PinPoint(new Point(max / 2 + scaledData.Width / 2, scaledData.Height));

            Dimension length = new Dimension(DimensionKind.WebWidth,
                                 _bottomWebRightPoint,
                                 _bottomWebLeftPoint,
                                 ShiftOffset.Expand);
            dimensionDrawer.Dimensions.Add(length);

            // Height runs from the bottom-left of the bottom flange to the top-left of the top
            // flange. It is the only dimension given an explicit Vector, (0, 1).
            length = new Dimension(DimensionKind.Height,
                                 _bottomFlangeLeftPoint,
                                 _upperLeftPoint,
                                 ShiftOffset.Expand,
                                 new Vector(0, 1));
            dimensionDrawer.Dimensions.Add(length);

            length = new Dimension(DimensionKind.TopFlangeWidth,
                                 _upperLeftPoint,
                                 _upperRightPoint,
                                 ShiftOffset.Expand);
            dimensionDrawer.Dimensions.Add(length);

            // Several dimensions share a PinPoint. For example, _upperRightPoint serves both
            // TopFlangeWidth and TopFlangeHeight, while _upperLeftPoint serves Height,
            // TopFlangeWidth and, for the bending styles, TopCover.
            length = new Dimension(DimensionKind.TopFlangeHeight,
                                 _upperRightPoint,
                                 _upperFlangeRightPoint,
                                 ShiftOffset.Medium);
            dimensionDrawer.Dimensions.Add(length);

            length = new Dimension(DimensionKind.BottomFlangeWidth,
                                 _bottomRightPoint,
                                 _bottomFlangeLeftPoint,
                                 ShiftOffset.Expand);
            dimensionDrawer.Dimensions.Add(length);

            length = new Dimension(DimensionKind.BottomFlangeHeight,
                                 _middleRightPoint,
                                 _bottomRightPoint,
                                 ShiftOffset.Small);
            dimensionDrawer.Dimensions.Add(length);

            // The cover dimensions read _distanceToEdge and _topDistanceToEdge as the last
            // InitializeSizes call left them, so the sizes must be current before this runs. The
            // bending styles get separate bottom and top cover dimensions; every other style,
            // including ShearAndTorsion, gets a single Cover dimension at the bottom-left of the
            // bottom flange.
            switch (scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    {
                        // For example, Height 600 and a bottom cover of 40 put _bottomCoverPoint
                        // at y = 560, the level of the As1 bar.
                        _bottomCoverPoint = new PinPoint(new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height - _distanceToEdge));
                        length = new Dimension(DimensionKind.BottomCover,
                                             _bottomFlangeLeftPoint,
                                             _bottomCoverPoint,
                                             ShiftOffset.Small);
                        dimensionDrawer.Dimensions.Add(length);

                        _topCoverPoint = new PinPoint(new Point(max / 2 - scaledData.TopFlangeWidth / 2, _topDistanceToEdge));
                        length = new Dimension(DimensionKind.TopCover,
                                             _topCoverPoint,
                                             _upperLeftPoint,
                                             ShiftOffset.Medium);
                        dimensionDrawer.Dimensions.Add(length);
                        break;
                    }

                default:
                    {
                        _coverPoint = new PinPoint(new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height - _distanceToEdge));
                        length = new Dimension(DimensionKind.Cover,
                                             DimensionKind.BottomCover,
                                             _bottomFlangeLeftPoint,
                                             _coverPoint,
                                             ShiftOffset.Small);
                        dimensionDrawer.Dimensions.Add(length);
                        break;
                    }
            }

            // dimensionDrawer builds the dimensions only after all of them have been added, and
            // its geometries and labels then become the Dimensions skin.
            dimensionDrawer.InitializeDimensions();
            Geometries[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Geometries;
            Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels; 
        }

        /// <summary>
        /// Edits the dimensions of the drawer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EditDimensions()
        {
            // Reassigns the Point of each PinPoint field using the same formulas as
            // InitializeDimensions, then calls UpdateDimensions with the drawer's Duration; no
            // Dimension is added or removed. Which cover points move depends on the current style,
            // so the style must fall in the same branch (bending or not) as at the last
            // InitializeDimensions, which created those fields.
            double max = System.Math.Max(scaledData.TopFlangeWidth, scaledData.BottomFlangeWidth);

            // Initializing points
            _upperLeftPoint.Point = new Point(max / 2 - scaledData.TopFlangeWidth / 2, 0);
            _upperRightPoint.Point = new Point(max / 2 + scaledData.TopFlangeWidth / 2, 0);
            _bottomFlangeLeftPoint.Point = new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height);
            _bottomRightPoint.Point = new Point(max / 2 + scaledData.BottomFlangeWidth / 2, scaledData.Height);
            _upperFlangeRightPoint.Point = new Point(max / 2 + scaledData.TopFlangeWidth / 2, scaledData.TopFlangeHeight);
            _middleRightPoint.Point = new Point(max / 2 + scaledData.BottomFlangeWidth / 2, scaledData.Height - scaledData.BottomFlangeHeight);
            _bottomWebLeftPoint.Point = new Point(max / 2 - scaledData.Width / 2, scaledData.Height);
            _bottomWebRightPoint.Point = new Point(max / 2 + scaledData.Width / 2, scaledData.Height);

            // Only the cover points that this style's branch created in InitializeDimensions are
            // moved.
            switch (scaledData.LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    _bottomCoverPoint.Point = new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height - _distanceToEdge);
                    _topCoverPoint.Point = new Point(max / 2 - scaledData.TopFlangeWidth / 2, _topDistanceToEdge);
                    break;

                default:
                    _coverPoint.Point = new Point(max / 2 - scaledData.BottomFlangeWidth / 2, scaledData.Height - _distanceToEdge);
                    break;
            }

            // Initializing dimensions
            dimensionDrawer.UpdateDimensions(this.Duration);
        }

        #endregion
    }
}
