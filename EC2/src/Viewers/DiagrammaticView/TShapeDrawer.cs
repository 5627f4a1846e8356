/*
 * Draws a T-shaped cross-section for a diagrammatic view: a flange rectangle across the top and a
 * narrower web rectangle centred under it. Over this it lays reinforcement lines, stirrup hooks,
 * rod labels and dimension lines, chosen by scaledData.LoadStyle. Each Initialize method builds
 * fresh geometry, pens, labels or dimensions and puts them in the shared Geometries, Labels and
 * RodPens lookups. The matching Edit method moves the objects already stored under the same keys,
 * passing Duration. InitializeBeam is the common step: it turns the scaled outer sizes into the
 * inner sizes and edge offsets that the reinforcement, label and dimension methods read from
 * fields. Only the two reinforcement methods call it, so the label and dimension methods see
 * whatever it last computed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraveRex.Extensions;
using BraveRex.OldControls.Primitives;
using System.Linq;


namespace EC2.Viewers.DiagrammaticView
{
    /// <summary>
    /// Every coordinate is measured from the top-left corner of the flange, with y growing
    /// downward. The web rectangle also starts at y = 0, so scaledData.Height is the full height of
    /// the section.
    /// </summary>
    public class TShapeDrawer: ShapeDrawer
    {
        /// <summary>
        /// Hands the base two empty RectangleGeometry objects inside a CombinedGeometry, whose
        /// default combine mode is Union. InitializeOutline later casts Outline back to
        /// CombinedGeometry and fills Geometry1 as the flange and Geometry2 as the web, so the
        /// outline object must keep the form built here.
        /// </summary>
        public TShapeDrawer()
        {
            InitializeOutlineGeometry(new CombinedGeometry(new RectangleGeometry(), new RectangleGeometry()));
        }

        /// <summary>
        /// These suffixes make two distinct keys in the labels dictionary for the two As3 labels,
        /// while LabelList receives both under the plain As3 key.
        /// </summary>
        private const string leftKeySuffix = "Left";
        private const string rightKeySuffix = "Right";

        /// <summary>
        /// Anchor points for the dimension lines, created in InitializeDimensions and moved in
        /// EditDimensions. The corner pins are each shared by several Dimension objects. rodsPin
        /// serves every load style except the two bending ones, which use bendingRodsPin and
        /// topRodsPin instead.
        /// </summary>
        PinPoint topLeftPin,
            topRightPin,
            flangeRightPin,
            bottomLeftPin,
            bottomRightPin,
            rodsPin,
            bendingRodsPin,
            topRodsPin;

        /// <summary>
        /// Inner sizes and offsets filled by InitializeBeam from scaledData. webWidth, webHeight,
        /// flangeWidth and flangeHeight are outer sizes minus twice an edge distance, so they
        /// describe the inner rectangle along which the rod lines run. tail shortens both ends of
        /// the flange side lines in the biaxial case.
        /// </summary>
        double cornerRadius,
            webWidth,
            webHeight,
            flangeWidth,
            flangeHeight,
            distanceToEdge,
            topDistanceToEdge,
            stirrupCornerRadius,
            tailLength,
            tail;

        /// <summary>
        /// The flange and web rectangles inside the combined outline, set in InitializeOutline.
        /// </summary>
        Geometry flangeGeometry,
            webGeometry;

        /// <summary>
        /// Sizes the two rectangles inside the CombinedGeometry built by the constructor; the casts
        /// assume Outline is still that object.
        /// </summary>
        protected override void InitializeOutline()
        {
            // temp is the gap between each flange end and the web, which centres the web. With
            // TopFlangeWidth 300 and Width 100, temp is 100, so the web spans x = 100 to x = 200.
            var temp=(scaledData.TopFlangeWidth-scaledData.Width)/2;
            var outline = Outline as CombinedGeometry;

            (outline.Geometry1 as RectangleGeometry).Rect = new Rect(new Size(scaledData.TopFlangeWidth, scaledData.TopFlangeHeight));
            (outline.Geometry2 as RectangleGeometry).Rect = new Rect(new Point(temp, 0), new Size(scaledData.Width, scaledData.Height));

            flangeGeometry = outline.Geometry1;
            webGeometry = outline.Geometry2;
        }

        /// <summary>
        /// Reuses the same two rectangles and the same centring offset as InitializeOutline, moving
        /// the web first and then the flange, each with Duration.
        /// </summary>
        protected override void EditOutline()
        {
            
            var temp=(scaledData.TopFlangeWidth-scaledData.Width)/2;

            (((Outline as CombinedGeometry).Geometry2) as RectangleGeometry).Edit(temp, 0, scaledData.Width, scaledData.Height, Duration);
         
            ((Outline as CombinedGeometry).Geometry1 as RectangleGeometry).Edit(new Size(scaledData.TopFlangeWidth, scaledData.TopFlangeHeight), Duration);
            
        }

        /// <summary>
        /// Computes the inner rod-line rectangle for the current load style. The bending styles
        /// shrink web sizes by twice BottomDistanceToEdge and flange sizes by twice
        /// TopDistanceToEdge; the other styles shrink every size by twice DistanceToEdge. With
        /// TopFlangeWidth 300 and TopDistanceToEdge 30, flangeWidth becomes 240. A style without a
        /// case leaves every field at its previous value.
        /// </summary>
        private void InitializeBeam()
        {
            cornerRadius = scaledData.CornerR;
            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        distanceToEdge = scaledData.BottomDistanceToEdge;
                        topDistanceToEdge = scaledData.TopDistanceToEdge;
                        flangeWidth = scaledData.TopFlangeWidth - 2 * topDistanceToEdge;
                        flangeHeight = scaledData.TopFlangeHeight - 2 * topDistanceToEdge;
                        webWidth = scaledData.Width - 2 * distanceToEdge;
                        webHeight = scaledData.Height - 2 * distanceToEdge;
                    }
                    break;
                case Data.LoadsType.AxialForce:
                    {
                        distanceToEdge = scaledData.DistanceToEdge;
                        var temp = 2 * distanceToEdge;
                        webWidth = scaledData.Width - temp;
                        webHeight = scaledData.Height - temp;
                        flangeWidth = scaledData.TopFlangeWidth - temp;
                        flangeHeight = scaledData.TopFlangeHeight - temp;
                    }
                    break;
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        distanceToEdge = scaledData.DistanceToEdge;
                        flangeWidth = scaledData.TopFlangeWidth - 2 * distanceToEdge;
                        flangeHeight = scaledData.TopFlangeHeight - 2 * distanceToEdge;
                        webWidth = scaledData.Width - 2 * distanceToEdge;
                        webHeight = scaledData.Height - 2 * distanceToEdge;
                    }
                    break;
                // ShearAndTorsion also copies CornerR into stirrupCornerRadius, which is used for
                // the rounded stirrup rectangle.
                case Data.LoadsType.ShearAndTorsion:
                    {
                        distanceToEdge = scaledData.DistanceToEdge;
                        var temp = 2 * distanceToEdge;
                        webWidth = scaledData.Width - temp;
                        webHeight = scaledData.Height - temp;
                        flangeWidth = scaledData.TopFlangeWidth - temp;
                        stirrupCornerRadius = scaledData.CornerR;
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds every reinforcement geometry from scratch. InitializeBeam refreshes the inner
        /// sizes and the rod pens are rebuilt against them. GeometryList is then emptied and the
        /// hatch skin cleared, so only ShearAndTorsion, which sets the hatch again below, has one.
        /// Each line is also stored in reinforecementGeometries under a fixed name so that
        /// EditReinforcement can find and move it later.
        /// </summary>
        protected override void InitializeReinforcement()
        {
            InitializeBeam();
            InitializeRodsPens();
            GeometryList.Clear();
            Geometries[ShapeSkins.SkinName.Hatch] = null;

            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        // The start x reduces to (TopFlangeWidth - Width)/2 +
                        // BottomDistanceToEdge, which is the web's inner left face. With
                        // TopFlangeWidth 300, Width 100, top edge 30 and bottom edge 20,
                        // flangeWidth is 240 and webWidth 60. The line then runs from x = 120 to x
                        // = 180, which is 20 inside both web faces.
                        var webBottom = new LineGeometry(new Point((flangeWidth - webWidth) / 2 + topDistanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + topDistanceToEdge, distanceToEdge + webHeight));
                        reinforecementGeometries[webBottomName] = webBottom;
                        GeometryList.Add(As1, webBottom);

                        // The top rod line lies topDistanceToEdge below and inside the flange's
                        // top corners and spans flangeWidth. It is keyed under As2, while the
                        // bottom line uses As1.
                        var flangeTop = new LineGeometry(new Point(topDistanceToEdge, topDistanceToEdge), new Point(topDistanceToEdge + flangeWidth, topDistanceToEdge));
                        reinforecementGeometries[flangeTopName] = flangeTop;
                        GeometryList.Add(As2, flangeTop);
                    }
                    break;
                // AxialForce traces one closed loop of eight segments, each starting where the
                // previous one ends. The order is: flange top, flange right side, flange underside
                // to the web, web right side, web bottom, web left side, flange underside back to
                // the left, and flange left side.
                case Data.LoadsType.AxialForce:
                    {
                        var flangeTop = new LineGeometry(new Point(distanceToEdge, distanceToEdge), new Point(flangeWidth + distanceToEdge, distanceToEdge));
                        reinforecementGeometries[flangeTopName] = flangeTop;

                        var flangeRight = new LineGeometry(new Point(flangeWidth + distanceToEdge, distanceToEdge), new Point(flangeWidth + distanceToEdge, distanceToEdge + flangeHeight));
                        reinforecementGeometries[flangeRightName] = flangeRight;

                        var flangeBottom = new LineGeometry(new Point(flangeWidth + distanceToEdge, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + flangeHeight));
                        reinforecementGeometries[flangeBottomName] = flangeBottom;

                        var webRight = new LineGeometry(new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + webHeight));
                        reinforecementGeometries[webRightName] = webRight;

                        var webBottom = new LineGeometry(new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + webHeight),
                            new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight));
                        reinforecementGeometries[webBottomName] = webBottom;

                        var webLeft = new LineGeometry(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight),
                            new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + flangeHeight));
                        reinforecementGeometries[webLeftName] = webLeft;

                        var flangeBottomLeft = new LineGeometry(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge, distanceToEdge + flangeHeight));
                        reinforecementGeometries[flangeBottomLeftName] = flangeBottomLeft;

                        var flangeLeft = new LineGeometry(new Point(distanceToEdge, distanceToEdge + flangeHeight), new Point(distanceToEdge, distanceToEdge));
                        reinforecementGeometries[flangeLeftName] = flangeLeft;

                        // These segments go under the single As key in a different order from the
                        // loop above: top, left, right, the two underside pieces, the two web
                        // sides, then the web bottom. InitializeRodsPens computes its eight pen
                        // lengths in this same order, so change the two sequences together.
                        GeometryList.Add(As, flangeTop);
                        GeometryList.Add(As, flangeLeft);
                        GeometryList.Add(As, flangeRight);
                        GeometryList.Add(As, flangeBottomLeft);
                        GeometryList.Add(As, flangeBottom);
                        GeometryList.Add(As, webLeft);
                        GeometryList.Add(As, webRight);
                        GeometryList.Add(As, webBottom);
                    }
                    break;
                case Data.LoadsType.ShearAndTorsion:
                    {
                        // This style draws a stirrup: a rounded rectangle on the web's inner
                        // rectangle plus two short diagonal hooks near its top-left corner.
                        ShearGeometryList.Clear();

                        // Hook sizes follow the smaller inner web side. With webWidth 60 and
                        // webHeight 400, size is 60, hookLength is 60 / 3 / 1.4 ≈ 14.3 and
                        // hookOffset is 12. Each hook moves equally in x and y, so it runs at 45
                        // degrees.
                        var size = System.Math.Min(webWidth, webHeight);
                        var hookLength = size / 3 / 1.4;
                        var hookOffset = size / 5;
                        // left is the x of the web's inner left face, and the stirrup rectangle
                        // starts there too.
                        var left = (flangeWidth - webWidth) / 2 + distanceToEdge;

                        // Both hooks and the rectangle go into one GeometryGroup registered once
                        // under As, while each child is also kept by name for EditReinforcement.
                        var stirrup = new GeometryGroup();
                        var hook1 = new LineGeometry(new Point(left + hookOffset, distanceToEdge),
                            new Point(left + hookOffset + hookLength, distanceToEdge + hookLength));
                        var hook2 = new LineGeometry(new Point(left, distanceToEdge + hookOffset),
                            new Point(left + hookLength, distanceToEdge + hookOffset + hookLength));
                        stirrup.Children.Add(hook1);
                        stirrup.Children.Add(hook2);
                        reinforecementGeometries[shearLine1] = hook1;
                        reinforecementGeometries[shearLine2] = hook2;

                        var roundedRectangle = new RectangleGeometry(new Rect(left, distanceToEdge, webWidth, webHeight), stirrupCornerRadius, stirrupCornerRadius);
                        reinforecementGeometries[roundedRectangleName] = roundedRectangle;
                        stirrup.Children.Add(roundedRectangle);
                        GeometryList.Add(As, stirrup);

                        // strokeArea is the web's outer rectangle. Its x equals (TopFlangeWidth -
                        // Width)/2 because both inner widths shrink by 2 * distanceToEdge, and
                        // adding that distance back gives Width by Height from y = 0. It goes into
                        // ShearGeometryList, which feeds the Hatch skin instead of the Rod skin.
                        var strokeArea = new RectangleGeometry(new Rect((flangeWidth - webWidth) / 2, 0
                                    , webWidth + 2 * distanceToEdge
                                    , webHeight + 2 * distanceToEdge));
                        reinforecementGeometries[strokeAreaName] = strokeArea;
                        ShearGeometryList.Add(As, strokeArea);
                        Geometries[ShapeSkins.SkinName.Hatch] = ShearGeometryList.GetGeometriesLookup();
                    }
                    break;
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        // The flange side lines keep their full inner height only when the third
                        // rod group is dispatched, not too dense and has at least two counts.
                        // Otherwise both ends are pulled in by tailLength. The same test in
                        // InitializeRodsPens decides whether As3 gets real pens or two empty ones.
                        if (rods.IsRodsDispatched3 && !rods.IsRodsTooDense3 && rods.RodsNumbers3.Length >= 2)
                        {
                            tail = 0;
                        }
                        else
                        {
                            tail = tailLength;
                        }

                        // Both ends use distanceToEdge here. Web and flange shrank by the same
                        // distance, so the line lies distanceToEdge inside both web faces.
                        var webBottom = new LineGeometry(new Point((flangeWidth - webWidth) / 2 + distanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + distanceToEdge, distanceToEdge + webHeight));
                        reinforecementGeometries[webBottomName] = webBottom;
                        GeometryList.Add(As1, webBottom);

                        var flangeTop = new LineGeometry(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge));
                        reinforecementGeometries[flangeTopName] = flangeTop;
                        GeometryList.Add(As2, flangeTop);

                        // Both side lines are keyed As3, added left then right, which matches the
                        // two As3 pens that InitializeRodsPens adds from RodsNumbers3[0] and
                        // RodsNumbers3[1].
                        var flangeLeft = new LineGeometry(new Point(distanceToEdge, distanceToEdge + tail), new Point(distanceToEdge, distanceToEdge + flangeHeight - tail));
                        reinforecementGeometries[flangeLeftName] = flangeLeft;

                        var flangeRight = new LineGeometry(new Point(distanceToEdge + flangeWidth, distanceToEdge + tail),
                            new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight - tail));
                        reinforecementGeometries[flangeRightName] = flangeRight;

                        GeometryList.Add(As3, flangeLeft);
                        GeometryList.Add(As3, flangeRight);
                    }
                    break;
                default:
                    break;

            }

            // This runs after every branch, including default, so the Rod skin takes the lookup of
            // whatever GeometryList now holds, even when it is empty.
            Geometries[ShapeSkins.SkinName.Rod] = GeometryList.GetGeometriesLookup();
        }

        /// <summary>
        /// Recomputes the inner sizes, then moves each stored geometry to where
        /// InitializeReinforcement would place it, passing Duration. It indexes
        /// reinforecementGeometries directly, so the last InitializeReinforcement must have run
        /// with the same LoadStyle. It adds or removes no lines and does not touch GeometryList or
        /// the hatch skin.
        /// </summary>
        protected override void EditReinforcement()
        {
            InitializeBeam();
            EditRodsPens();

            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        (reinforecementGeometries[webBottomName] as LineGeometry).Edit(new Point((flangeWidth - webWidth) / 2 + topDistanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + topDistanceToEdge, distanceToEdge + webHeight), Duration);
                        (reinforecementGeometries[flangeTopName] as LineGeometry).Edit(new Point(topDistanceToEdge, topDistanceToEdge), new Point(topDistanceToEdge + flangeWidth, topDistanceToEdge), Duration);
                        break;
                    }
                case Data.LoadsType.AxialForce:
                    {
                        (reinforecementGeometries[flangeTopName] as LineGeometry).Edit(new Point(distanceToEdge, distanceToEdge), new Point(flangeWidth + distanceToEdge, distanceToEdge), Duration);
                        (reinforecementGeometries[flangeRightName] as LineGeometry).Edit(new Point(flangeWidth + distanceToEdge, distanceToEdge), new Point(flangeWidth + distanceToEdge, distanceToEdge + flangeHeight), Duration);
                        (reinforecementGeometries[flangeBottomName] as LineGeometry).Edit(new Point(flangeWidth + distanceToEdge, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + flangeHeight), Duration);
                        (reinforecementGeometries[webRightName] as LineGeometry).Edit(new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + webHeight), Duration);
                        (reinforecementGeometries[webBottomName] as LineGeometry).Edit(new Point(distanceToEdge + (webWidth + flangeWidth) / 2, distanceToEdge + webHeight),
                            new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight), Duration);
                        (reinforecementGeometries[webLeftName] as LineGeometry).Edit(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight),
                            new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + flangeHeight), Duration);
                        (reinforecementGeometries[flangeBottomLeftName] as LineGeometry).Edit(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + flangeHeight),
                            new Point(distanceToEdge, distanceToEdge + flangeHeight), Duration);
                        (reinforecementGeometries[flangeLeftName] as LineGeometry).Edit(new Point(distanceToEdge, distanceToEdge + flangeHeight), new Point(distanceToEdge, distanceToEdge), Duration);
                        break;
                    }
                case Data.LoadsType.ShearAndTorsion:
                    {
                        // Hook sizes and left use the same formulas as InitializeReinforcement, so
                        // an edited stirrup matches one built from scratch.
                        var size = System.Math.Min(webWidth, webHeight);
                        var hookLength = size / 3 / 1.4;
                        var hookOffset = size / 5;
                        var left = (flangeWidth - webWidth) / 2 + distanceToEdge;

                        var hook1 = reinforecementGeometries[shearLine1] as LineGeometry;
                        var hook2 = reinforecementGeometries[shearLine2] as LineGeometry;
                        hook1.Edit(new Point(left + hookOffset, distanceToEdge),
                            new Point(left + hookOffset + hookLength, distanceToEdge + hookLength), Duration);
                        hook2.Edit(new Point(left, distanceToEdge + hookOffset),
                            new Point(left + hookLength, distanceToEdge + hookOffset + hookLength), Duration);

                        var temp = reinforecementGeometries[roundedRectangleName] as RectangleGeometry;
                        temp.Edit(left, distanceToEdge, webWidth, webHeight, Duration);
                        // The Edit call above takes only position and size, so the corner radius
                        // is moved in a separate call.
                        temp.EditCorners(stirrupCornerRadius, Duration);

                        (reinforecementGeometries[strokeAreaName] as RectangleGeometry).Edit((flangeWidth - webWidth) / 2, 0
                                    , webWidth + 2 * distanceToEdge
                                    , webHeight + 2 * distanceToEdge, Duration);
                        break;
                    }
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        // This is the same tail test as in InitializeReinforcement. If its result
                        // changes, only the side line ends move here, and the pens are left to
                        // EditRodsPens.
                        if (rods.IsRodsDispatched3 && !rods.IsRodsTooDense3 && rods.RodsNumbers3.Length >= 2)
                        {
                            tail = 0;
                        }
                        else
                        {
                            tail = tailLength;
                        }

                        (reinforecementGeometries[webBottomName] as LineGeometry).Edit(new Point((flangeWidth - webWidth) / 2 + distanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + distanceToEdge, distanceToEdge + webHeight), Duration);
                        (reinforecementGeometries[flangeTopName] as LineGeometry).Edit(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge), Duration);
                        (reinforecementGeometries[flangeLeftName] as LineGeometry).Edit(new Point(distanceToEdge, distanceToEdge + tail), new Point(distanceToEdge, distanceToEdge + flangeHeight - tail), Duration);
                        (reinforecementGeometries[flangeRightName] as LineGeometry).Edit(new Point(distanceToEdge + flangeWidth, distanceToEdge + tail),
                            new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight - tail), Duration);
                    }
                    break;
                default:
                    break;

            }

        }

        /// <summary>
        /// Rebuilds PenList from the rods data for the current load style. CreateRodPen gets the
        /// length of the line a pen will stroke and a rod count. RodPens is cleared first and set
        /// only at the end, so AxialForce with incomplete rod data, ShearAndTorsion and any
        /// unlisted style return with RodPens null and PenList empty.
        /// </summary>
        protected override void InitializeRodsPens()
        {
            PenList.Clear();
            RodPens = null;

            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        // A group gets a real pen only if it is dispatched, not too dense and has
                        // at least one count. Otherwise an empty Pen is still added, so As1 and
                        // As2 always hold one pen each in these styles.
                        if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 1)
                        {
                            PenList.Add(As1, CreateRodPen(webWidth, rods.RodsNumbers1[0]));
                        }
                        else
                        {
                            PenList.Add(As1, new Pen());
                        }

                        if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 1)
                        {
                            PenList.Add(As2, CreateRodPen(flangeWidth, rods.RodsNumbers2[0]));
                        }
                        else
                        {
                            PenList.Add(As2, new Pen());
                        }
                    }
                    break;
                case Data.LoadsType.AxialForce:
                    {
                        // AxialForce needs all eight counts, one per segment. If any condition
                        // fails, no pens are added at all, unlike the bending styles, which fall
                        // back to empty pens.
                        if (!rods.IsRodsDispatched || rods.IsRodsTooDense || rods.RodsNumbers.Length < 8)
                        {
                            return;
                        }

                        var numbers = rods.RodsNumbers;
                        PenList.Add(As, CreateRodPen(flangeWidth, numbers[0]));
                        PenList.Add(As, CreateRodPen(flangeHeight, numbers[1]));
                        PenList.Add(As, CreateRodPen(flangeHeight, numbers[2]));
                        // (flangeWidth - webWidth)/2 is the length of each flange underside piece,
                        // and webHeight - flangeHeight is the length of each web side below the
                        // flange. With flangeWidth 240, webWidth 40, webHeight 400 and
                        // flangeHeight 60, these are 100 and 340.
                        PenList.Add(As, CreateRodPen((flangeWidth - webWidth) / 2, numbers[3]));
                        PenList.Add(As, CreateRodPen((flangeWidth - webWidth) / 2, numbers[4]));
                        PenList.Add(As, CreateRodPen(webHeight - flangeHeight, numbers[5]));
                        PenList.Add(As, CreateRodPen(webHeight - flangeHeight, numbers[6]));
                        PenList.Add(As, CreateRodPen(webWidth, numbers[7]));
                        break;
                    }
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 1)
                        {
                            PenList.Add(As1, CreateRodPen(webWidth, rods.RodsNumbers1[0]));
                        }
                        else
                        {
                            PenList.Add(As1, new Pen());
                        }

                        if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 1)
                        {
                            PenList.Add(As2, CreateRodPen(flangeWidth, rods.RodsNumbers2[0]));
                        }
                        else
                        {
                            PenList.Add(As2, new Pen());
                        }

                        // Both As3 pens use the full flangeHeight. This branch is taken exactly
                        // when tail is 0, so whenever the side lines get real pens they are full
                        // length.
                        if (rods.IsRodsDispatched3 && !rods.IsRodsTooDense3 && rods.RodsNumbers3.Length >= 2)
                        {
                            PenList.Add(As3, CreateRodPen(flangeHeight, rods.RodsNumbers3[0]));
                            PenList.Add(As3, CreateRodPen(flangeHeight, rods.RodsNumbers3[1]));
                        }
                        else
                        {
                            PenList.Add(As3, new Pen());
                            PenList.Add(As3, new Pen());
                        }
                    }
                    break;
                default:
                    return;
            }

            // Only the two bending styles and the biaxial style reach this line.
            RodPens = ShapeDrawerExtensions.GetPensLookup(PenList);
        }

        /// <summary>
        /// Clears RodPens without rebuilding PenList, so RodPens stays null until
        /// InitializeRodsPens runs again.
        /// </summary>
        protected override void EditRodsPens()
        {
            RodPens = null;
        }

        /// <summary>
        /// Rebuilds LabelList, while the labels dictionary keeps LabelDescription objects across
        /// calls. An existing label is moved with default(Duration) and a missing one is created
        /// with its alignment; either way it is stored back and added to LabelList. LabelList is
        /// emptied first, so a label left from another style stays in labels but is not in the new
        /// Rod lookup.
        /// </summary>
        protected override void InitializeLabels()
        {
            LabelList.Clear();
            LabelDescription Label;

            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        // This As1 label spans the full inner flange width at the height of the
                        // bottom rod line and is aligned to the bottom. EditLabels later moves it
                        // to the web bottom line's own endpoints.
                        if (labels.TryGetValue(As1, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge + webHeight), new Point(distanceToEdge + flangeWidth, distanceToEdge + webHeight), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As1, new Point(distanceToEdge, distanceToEdge + webHeight),
                                                             new Point(distanceToEdge + flangeWidth, distanceToEdge + webHeight),
                                                             System.Windows.Media.AlignmentX.Center,
                                                             System.Windows.Media.AlignmentY.Bottom,
                                                             ShiftOffset.Aside);
                        }
                        labels[As1] = Label;
                        LabelList.Add(As1, Label);

                        if (labels.TryGetValue(As2, out Label))
                        {
                            Label.Edit(new Point(topDistanceToEdge, topDistanceToEdge), new Point(topDistanceToEdge + flangeWidth, topDistanceToEdge), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As2, new Point(topDistanceToEdge, topDistanceToEdge),
                                                             new Point(topDistanceToEdge + flangeWidth, topDistanceToEdge),
                                                             System.Windows.Media.AlignmentX.Center,
                                                             System.Windows.Media.AlignmentY.Top,
                                                             ShiftOffset.Aside);
                        }
                        labels[As2] = Label;
                        LabelList.Add(As2, Label);
                        break;
                    }
                case Data.LoadsType.AxialForce:
                    {
                        if (labels.TryGetValue(As, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As, new Point(distanceToEdge, distanceToEdge),
                                new Point(distanceToEdge + flangeWidth, distanceToEdge), System.Windows.Media.AlignmentX.Center,
                              System.Windows.Media.AlignmentY.Top, ShiftOffset.Aside);
                        }
                        labels[As] = Label;
                        LabelList.Add(As, Label);
                        break;
                    }
                case Data.LoadsType.ShearAndTorsion:
                    {
                        if (labels.TryGetValue(Asw, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight / 2),
                                new Point(distanceToEdge + (flangeWidth + webWidth) / 2, distanceToEdge + webHeight / 2), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(Asw, new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight / 2),
                                                        new Point(distanceToEdge + (flangeWidth + webWidth) / 2, distanceToEdge + webHeight / 2),
                                                        System.Windows.Media.AlignmentX.Left,
                                                        System.Windows.Media.AlignmentY.Center,
                                                        ShiftOffset.Aside);
                        }
                        labels[Asw] = Label;
                        LabelList.Add(Asw, Label);
                        break;
                    }
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        if (labels.TryGetValue(As1, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge + webHeight), new Point(distanceToEdge + flangeWidth, distanceToEdge + webHeight), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As1, new Point(distanceToEdge, distanceToEdge + webHeight),
                                                             new Point(distanceToEdge + flangeWidth, distanceToEdge + webHeight),
                                                             System.Windows.Media.AlignmentX.Center,
                                                             System.Windows.Media.AlignmentY.Bottom,
                                                             ShiftOffset.Aside);
                        }
                        labels[As1] = Label;
                        LabelList.Add(As1, Label);

                        if (labels.TryGetValue(As2, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As2, new Point(distanceToEdge, distanceToEdge),
                                new Point(distanceToEdge + flangeWidth, distanceToEdge),
                                System.Windows.Media.AlignmentX.Center,
                                System.Windows.Media.AlignmentY.Top,
                                ShiftOffset.Aside);
                        }
                        labels[As2] = Label;
                        LabelList.Add(As2, Label);

                        // The one As3 group gets two labels over the same segment across mid
                        // flange height. They differ only in horizontal alignment, Left and Right,
                        // and are told apart in labels by the suffixes.
                        if (labels.TryGetValue(As3 + leftKeySuffix, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge + flangeHeight / 2), new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As3, new Point(distanceToEdge, distanceToEdge + flangeHeight / 2),
                                new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2),
                                System.Windows.Media.AlignmentX.Left,
                                System.Windows.Media.AlignmentY.Center, ShiftOffset.Aside);
                        }
                        labels[As3 + leftKeySuffix] = Label;
                        LabelList.Add(As3, Label);

                        if (labels.TryGetValue(As3 + rightKeySuffix, out Label))
                        {
                            Label.Edit(new Point(distanceToEdge, distanceToEdge + flangeHeight / 2), new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2), default(Duration));
                        }
                        else
                        {
                            Label = new LabelDescription(As3, new Point(distanceToEdge, distanceToEdge + flangeHeight / 2),
                                new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2),
                                System.Windows.Media.AlignmentX.Right,
                                System.Windows.Media.AlignmentY.Center, ShiftOffset.Aside);
                        }
                        labels[As3 + rightKeySuffix] = Label;
                        LabelList.Add(As3, Label);
                    }
                    break;
                default:
                    break;
            }

            Labels[ShapeSkins.SkinName.Rod] = LabelList.GetLabelsLookup();
        }

        /// <summary>
        /// Moves labels already held in the labels dictionary, passing Duration. It indexes by key,
        /// so InitializeLabels must first have run for the same LoadStyle. A style without a case
        /// is left unchanged.
        /// </summary>
        protected override void EditLabels()
        {
            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    {
                        labels[As1].Edit(new Point((flangeWidth - webWidth) / 2 + topDistanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + topDistanceToEdge, distanceToEdge + webHeight), Duration);
                        labels[As2].Edit(new Point(topDistanceToEdge, topDistanceToEdge), new Point(topDistanceToEdge + flangeWidth, topDistanceToEdge), Duration);

                        break;

                    }
                case Data.LoadsType.AxialForce:
                    {
                        labels[As].Edit(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge), Duration);

                        break;
                    }
                case Data.LoadsType.ShearAndTorsion:
                    {
                        labels[Asw].Edit(new Point(distanceToEdge + (flangeWidth - webWidth) / 2, distanceToEdge + webHeight / 2),
                            new Point(distanceToEdge + (flangeWidth + webWidth) / 2, distanceToEdge + webHeight / 2), Duration);

                    }
                    break;
                case Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        labels[As1].Edit(new Point((flangeWidth - webWidth) / 2 + distanceToEdge, webHeight + distanceToEdge),
                            new Point((flangeWidth + webWidth) / 2 + distanceToEdge, distanceToEdge + webHeight), Duration);
                        labels[As2].Edit(new Point(distanceToEdge, distanceToEdge), new Point(distanceToEdge + flangeWidth, distanceToEdge), Duration);
                        labels[As3 + leftKeySuffix].Edit(new Point(distanceToEdge, distanceToEdge + flangeHeight / 2), new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2), Duration);
                        labels[As3 + rightKeySuffix].Edit(new Point(distanceToEdge, distanceToEdge + flangeHeight / 2), new Point(distanceToEdge + flangeWidth, distanceToEdge + flangeHeight / 2), Duration);

                        break;
                    }
            }
        }

        /// <summary>
        /// Recreates all pins and dimensions: four fixed ones for web width, total height, flange
        /// width and flange height, plus edge-distance dimensions that depend on the load style.
        /// The corner pins are shared; for example, bottomLeftPin is an end of the web width, total
        /// height and bottom edge distance dimensions. Once dimensionDrawer is filled, its
        /// geometries and labels are published under the Dimensions skin.
        /// </summary>
        protected override void InitializeDimensions()
        {
            Dimension Dimension;
            dimensionDrawer.Clear();

            topLeftPin = new PinPoint(new Point(0, 0));
            topRightPin = new PinPoint(new Point(scaledData.TopFlangeWidth, 0));
            flangeRightPin = new PinPoint(new Point(scaledData.TopFlangeWidth, scaledData.TopFlangeHeight));
            // The web's bottom corners use the same centring as the outline. With TopFlangeWidth
            // 300, Width 100 and Height 500, they sit at (100, 500) and (200, 500).
            bottomLeftPin = new PinPoint(new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height));
            bottomRightPin = new PinPoint(new Point((scaledData.TopFlangeWidth + scaledData.Width) / 2, scaledData.Height));

            Dimension = new Dimension(DimensionKind.WebWidth, bottomRightPin, bottomLeftPin, ShiftOffset.Aside, null, 0);
            dimensionDrawer.Dimensions.Add(Dimension);

            // TotalHeight runs from the web's bottom-left corner up to the flange's top-left
            // corner and is the only dimension given a direction vector, (0, 1); the others pass
            // null.
            Dimension = new Dimension(DimensionKind.TotalHeight, bottomLeftPin, topLeftPin, ShiftOffset.Aside, new Vector(0, 1), 0);
            dimensionDrawer.Dimensions.Add(Dimension);

            Dimension = new Dimension(DimensionKind.FlangeWidth, topLeftPin, topRightPin, ShiftOffset.Aside, null, 0);
            dimensionDrawer.Dimensions.Add(Dimension);

            Dimension = new Dimension(DimensionKind.FlangeHeight, topRightPin, flangeRightPin, ShiftOffset.Right, null, 0);
            dimensionDrawer.Dimensions.Add(Dimension);

            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    // bendingRodsPin sits distanceToEdge above bottomLeftPin and topRodsPin sits
                    // topDistanceToEdge below topLeftPin. Both values come from the last
                    // InitializeBeam run, so they match the rod lines only if a reinforcement
                    // method has run with current data.
                    bendingRodsPin = new PinPoint(new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height - distanceToEdge));
                    Dimension = new Dimension(DimensionKind.BottomDistanceToEdge, bottomLeftPin, bendingRodsPin, ShiftOffset.Left, null, 0);
                    dimensionDrawer.Dimensions.Add(Dimension);

                    topRodsPin = new PinPoint(new Point(0, topDistanceToEdge));
                    Dimension = new Dimension(DimensionKind.TopDistanceToEdge, topRodsPin, topLeftPin, ShiftOffset.Right, null, 0);
                    dimensionDrawer.Dimensions.Add(Dimension);
                    break;
                default:
                    // Every other style, including ShearAndTorsion, gets one dimension built with
                    // both the DistanceToEdge and BottomDistanceToEdge kinds. It runs from the
                    // web's bottom-left corner up by distanceToEdge.
                    rodsPin = new PinPoint(new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height - distanceToEdge));
                    Dimension = new Dimension(DimensionKind.DistanceToEdge, DimensionKind.BottomDistanceToEdge, bottomLeftPin, rodsPin, ShiftOffset.Left, null, 0);
                    dimensionDrawer.Dimensions.Add(Dimension);
                    break;
            }

            dimensionDrawer.InitializeDimensions();
            Geometries[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Geometries;
            Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels;


        }

        /// <summary>
        /// Moves the existing PinPoint objects instead of building new Dimensions, then asks
        /// dimensionDrawer to update with Duration. The pins each branch uses are assigned only in
        /// InitializeDimensions, so it must first have run for the same group of styles, or those
        /// pins are still null.
        /// </summary>
        protected override void EditDimensions()
        {
            topLeftPin.Point = new Point(0, 0);

            topRightPin.Point = new Point(scaledData.TopFlangeWidth, 0);

            flangeRightPin.Point = new Point(scaledData.TopFlangeWidth, scaledData.TopFlangeHeight);

            bottomLeftPin.Point = new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height);

            bottomRightPin.Point = new Point((scaledData.TopFlangeWidth + scaledData.Width) / 2, scaledData.Height);


            switch (scaledData.LoadStyle)
            {
                case Data.LoadsType.SimpleBending:
                case Data.LoadsType.AxialForceWithBending:
                    bendingRodsPin.Point = new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height - distanceToEdge);
                    topRodsPin.Point = new Point(0, topDistanceToEdge);
                    break;
                default:
                    rodsPin.Point = new Point((scaledData.TopFlangeWidth - scaledData.Width) / 2, scaledData.Height - distanceToEdge);
                    break;
            }

            dimensionDrawer.UpdateDimensions(Duration);
        }
    }
}
