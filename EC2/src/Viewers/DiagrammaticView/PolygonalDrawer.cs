/*
 * Draws a regular polygonal section with WPF geometries. The outline is the polygon whose corners
 * lie on a circle of diameter scaledData.Diameter centred at (Xpoint, Xpoint). The reinforcement
 * bars form a smaller polygon inset by DistanceToEdge, and labels and dimensions are placed from
 * the same sizes. Outline corners, bar corners and cover pins are all found by rotating one top
 * point about the centre with the shared angleConverter; odd vertex counts start at that top
 * point, and even counts are turned back by half a step so a flat side sits on top. Initialize
 * methods build objects into the base-class lookups, while Edit methods animate the existing ones
 * over Duration.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;
using EC2.Data;
using BraveRex.OldControls.Primitives;

namespace EC2.Viewers.DiagrammaticView
{
    public class PolygonalDrawer : ShapeDrawer
    {
        public PolygonalDrawer()
        {
            // InitializeOutline casts Outline to PathGeometry and fills its figures, and the
            // geometry supplied here is a PathGeometry.
            InitializeOutlineGeometry(new PathGeometry());
        }

        /// <summary>
        /// Shared by every layout method. Each one resets CenterX, CenterY and Angle before use and
        /// then advances Angle step by step, so no earlier rotation carries over.
        /// </summary>
        readonly RotateTransform angleConverter = new RotateTransform();
        /// <summary>
        /// The circle through the outline corners, with radius Xpoint; InitializeOutline sets it
        /// and EditOutline animates it.
        /// </summary>
        readonly EllipseGeometry strokeArea = new EllipseGeometry();
        /// <summary>
        /// The inset from the outer circle to the bar circle, taken from DistanceToEdge by
        /// UpdateSizes.
        /// </summary>
        Double strokeAreaWidth;
        /// <summary>
        /// The radius of the circle through the bar corners, Xpoint minus strokeAreaWidth; for
        /// example, Diameter 400 and DistanceToEdge 50 give 200 - 50 = 150.
        /// </summary>
        Double strokeAreaRadius;
        /// <summary>
        /// Half the diameter; it is both centre coordinates and the outer radius.
        /// </summary>
        Double Xpoint;
        /// <summary>
        /// Values from before the latest size update; EditDimensions compares them with the current
        /// ones to decide whether to animate.
        /// </summary>
        Double previousStrokeAreaWidth;
        Double previousXpoint;
        /// <summary>
        /// Created by InitializeOutline and edited in place by EditOutline, so InitializeOutline
        /// has to run first.
        /// </summary>
        PathFigure outlineFigure;
        PolyLineSegment outlineSegment = new PolyLineSegment();
        /// <summary>
        /// The dimensions hold these pins, and EditDimensions moves them by assigning Point rather
        /// than replacing them.
        /// </summary>
        PinPoint rightPinPoint;
        PinPoint leftPinPoint;
        PinPoint topPinPoint;
        PinPoint coverPinPoint;
        Dimension diameterDimension;

        #region Outline 

        /// <summary>
        /// Initialises the outline.
        /// </summary>
        protected override void InitializeOutline()
        {
            Point point,
                  realPoint;
            PathGeometry outlineGeometry;
            PointCollection polyContourPoints;
            Double angle;

            // The old radius is kept before overwriting so EditDimensions can tell whether the
            // size changed.
            previousXpoint = Xpoint;
            Xpoint = scaledData.Diameter / 2.0;

            point = new Point(Xpoint, 0.0);

            angleConverter.CenterX = Xpoint;
            angleConverter.CenterY = Xpoint;

            // With 3 vertices the first corner is the top point itself. With 4 vertices and Xpoint
            // 200, Angle -45 moves (200,0) to about (58.6,58.6), and the next +90 step gives
            // (341.4,58.6), a flat top side.
            if (scaledData.VertexCount % 2 != 0)
            {
                angleConverter.Angle = 0;
                realPoint = point;
            }
            else
            {
                angleConverter.Angle = -180.0 / scaledData.VertexCount;
                realPoint = angleConverter.Transform(point);
            }

            // The angular step between neighbouring corners, for example 90 for a square.
            angle = 360.0 / scaledData.VertexCount;

            outlineFigure = new PathFigure();
            outlineFigure.StartPoint = realPoint;
            outlineFigure.IsClosed = true;

            polyContourPoints = new PointCollection(scaledData.VertexCount);

            // Only VertexCount - 1 further corners are generated; the start corner is appended
            // afterwards so the polyline ends where the figure began.
            for (Int32 j = 1; j < scaledData.VertexCount; j++)
            {
                angleConverter.Angle += angle;
                polyContourPoints.Add(angleConverter.Transform(point));
            }

            polyContourPoints.Add(realPoint);

            outlineSegment.Points = polyContourPoints;
            outlineSegment = new PolyLineSegment(polyContourPoints, true);

            outlineFigure.Segments.Add(outlineSegment);

            outlineGeometry = Outline as PathGeometry;
            // Clearing first makes a repeated initialisation replace the figure instead of
            // stacking a second polygon.
            outlineGeometry.Figures.Clear();
            outlineGeometry.Figures.Add(outlineFigure);

            // The circle is circumscribed: it passes through every outline corner.
            strokeArea.RadiusX = Xpoint;
            strokeArea.RadiusY = Xpoint;
            strokeArea.Center = new Point(Xpoint, Xpoint);
        }

        /// <summary>
        /// Edits the outline.
        /// </summary>
        protected override void EditOutline()
        {
            Point point,
                  realPoint;
            Double angle;

            // Same construction as InitializeOutline; the corners are produced in the same order
            // so the animation moves each corner to its counterpart.
            previousXpoint = Xpoint;
            Xpoint = scaledData.Diameter / 2;

            point = new Point(Xpoint, 0.0);

            angleConverter.CenterX = Xpoint;
            angleConverter.CenterY = Xpoint;

            if (scaledData.VertexCount % 2 != 0)
            {
                angleConverter.Angle = 0;
                realPoint = point;
            }
            else
            {
                angleConverter.Angle = -180.0 / scaledData.VertexCount;
                realPoint = angleConverter.Transform(point);
            }

            angle = 360.0 / scaledData.VertexCount;

            PointCollection polyContourPoints = new PointCollection(scaledData.VertexCount);

            for (Int32 j = 1; j < scaledData.VertexCount; j++)
            {
                angleConverter.Angle += angle;

                polyContourPoints.Add(angleConverter.Transform(point));
            }

            polyContourPoints.Add(realPoint);

            // StartPoint and corners are animated over Duration instead of rebuilding the figure.
            outlineFigure.Edit(realPoint, polyContourPoints, Duration, null);

            strokeArea.Edit(Xpoint, Xpoint, new Point(Xpoint, Xpoint), Duration, null);
        }

        #endregion Outline 

        /// <summary>
        /// Updates the sizes of the section and of the stroke area.
        /// </summary>
        private void UpdateSizes()
        {
            // Only the inset's previous value is captured here; previousXpoint is left to the
            // outline methods, so EditDimensions still compares against the radius from before the
            // outline step.
            previousStrokeAreaWidth = strokeAreaWidth;
            strokeAreaWidth = scaledData.DistanceToEdge;
            Xpoint = scaledData.Diameter / 2.0;
            strokeAreaRadius = Xpoint - strokeAreaWidth;
        }

        #region Reinforecement 

        /// <summary>
        /// Initialises the reinforcement.
        /// </summary>
        protected override void InitializeReinforcement()
        {
            Point point,
                  barPoint;
            Double angle;
            Int32 counter;
            LineGeometry reinforcementBar;
            EllipseGeometry strokeAreaGeometry;

            GeometryList.Clear();

            // Sizes are refreshed before the pens, because InitializeRodsPens reads Xpoint for the
            // pen thickness.
            UpdateSizes();
            InitializeRodsPens();

            // Hatch is reset so that only ShearAndTorsion, below, leaves a hatch geometry in
            // place.
            Geometries[ShapeSkins.SkinName.Hatch] = null;

            switch (scaledData.LoadStyle)
            {
                case LoadsType.ShearAndTorsion:
                    ShearGeometryList.Clear();

                    strokeAreaGeometry = new EllipseGeometry(
                        new Point(Xpoint, Xpoint),
                        strokeAreaRadius,
                        strokeAreaRadius);

                    // It is stored under its own key so EditReinforcement can animate it and can
                    // leave it out when counting bars.
                    reinforecementGeometries[ShapeDrawer.strokeAreaName] = strokeAreaGeometry;

                    BraveRex.Extensions.StringGeometryListExtensions.Add(ShearGeometryList, ShapeDrawer.As, strokeAreaGeometry);

                    Geometries[ShapeSkins.SkinName.Hatch] = BraveRex.Extensions.StringGeometryListExtensions.GetGeometriesLookup(ShearGeometryList);
                    break;
            }

            // The top of the bar circle: it lies strokeAreaWidth below the outer top, which is
            // strokeAreaRadius above the centre.
            point = new Point(Xpoint, strokeAreaWidth);

            angleConverter.CenterX = Xpoint;
            angleConverter.CenterY = Xpoint;

            if (scaledData.VertexCount % 2 != 0)
            {
                angleConverter.Angle = 0;
                barPoint = point;
            }
            else
            {
                angleConverter.Angle = -180.0 / scaledData.VertexCount;
                barPoint = angleConverter.Transform(point);
            }

            angle = 360.0 / scaledData.VertexCount;

            counter = 1;
            // The loop runs VertexCount times, and each bar is one side between neighbouring
            // corners. The last step brings the angle a full 360 degrees past the start, so the
            // last bar ends where the first began and the ring is closed. Keys are Rod + counter,
            // counting from 1.
            while (counter <= scaledData.VertexCount)
            {
                angleConverter.Angle += angle;

                reinforcementBar = new LineGeometry();

                reinforcementBar.StartPoint = barPoint;
                barPoint = angleConverter.Transform(point);
                reinforcementBar.EndPoint = barPoint;

                reinforecementGeometries[ShapeSkins.SkinName.Rod + counter] = reinforcementBar;

                BraveRex.Extensions.StringGeometryListExtensions.Add(GeometryList, ShapeDrawer.As, reinforcementBar);

                counter++;
            }

            // The Rod skin is rebuilt from the freshly cleared list, so it holds only the current
            // bars.
            Geometries[ShapeSkins.SkinName.Rod] = BraveRex.Extensions.StringGeometryListExtensions.GetGeometriesLookup(GeometryList);
        }

        /// <summary>
        /// Edits the reinforcement.
        /// </summary>
        protected override void EditReinforcement()
        {
            Point point,
                  startPoint,
                  barPoint;
            Double angle;
            Int32 counter;
            LineGeometry reinforcementBar;
            EllipseGeometry strokeAreaGeometry;

            // EditRodsPens clears RodPens rather than rebuilding them.
            UpdateSizes();
            EditRodsPens();

            switch (scaledData.LoadStyle)
            {
                case LoadsType.ShearAndTorsion:
                    // This expects the stroke-area entry made by InitializeReinforcement under
                    // ShearAndTorsion.
                    strokeAreaGeometry = reinforecementGeometries[ShapeDrawer.strokeAreaName] as EllipseGeometry;

                    strokeAreaGeometry.Edit(
                        strokeAreaRadius, strokeAreaRadius,
                        new Point(Xpoint, Xpoint),
                        Duration,
                        null);
                    break;
            }

            point = new Point(Xpoint, strokeAreaWidth);

            angleConverter.CenterX = Xpoint;
            angleConverter.CenterY = Xpoint;

            if (scaledData.VertexCount % 2 != 0)
            {
                angleConverter.Angle = 0.0;
                barPoint = point;
            }
            else
            {
                angleConverter.Angle = -180.0 / scaledData.VertexCount;
                barPoint = angleConverter.Transform(point);
            }

            angle = 360.0 / scaledData.VertexCount;

            // The stroke-area entry is not counted. Six bars plus the stroke area give 7 - 1 = 6,
            // so with six vertices the bars are animated; if the count is now 8, they are rebuilt
            // without animation.
            if (reinforecementGeometries.Count - (reinforecementGeometries.ContainsKey(ShapeDrawer.strokeAreaName) ? 1 : 0) == scaledData.VertexCount)
            {
                counter = 1;
                while (counter <= scaledData.VertexCount)
                {
                    angleConverter.Angle += angle;

                    startPoint = barPoint;
                    barPoint = angleConverter.Transform(point);

                    reinforcementBar = reinforecementGeometries[ShapeSkins.SkinName.Rod + counter] as LineGeometry;

                    reinforcementBar.Edit(startPoint, barPoint, Duration, null);

                    counter++;
                }
            }
            else
            {
                // Bars from the previous layout are removed; the stroke-area entry is kept.
                for (counter = 1; reinforecementGeometries.Remove(ShapeSkins.SkinName.Rod + counter); counter++)
                {
                }

                // The bars are rebuilt from an empty list so the Rod skin holds only the new set.
                GeometryList.Clear();

                counter = 1;
                while (counter <= scaledData.VertexCount)
                {
                    angleConverter.Angle += angle;

                    reinforcementBar = new LineGeometry();
                    reinforcementBar.StartPoint = barPoint;
                    barPoint = angleConverter.Transform(point);
                    reinforcementBar.EndPoint = barPoint;

                    reinforecementGeometries[ShapeSkins.SkinName.Rod + counter] = reinforcementBar;

                    BraveRex.Extensions.StringGeometryListExtensions.Add(GeometryList, ShapeDrawer.As, reinforcementBar);

                    counter++;
                }

                Geometries[ShapeSkins.SkinName.Rod] = BraveRex.Extensions.StringGeometryListExtensions.GetGeometriesLookup(GeometryList);
            }
        }

        #endregion  Reinforecement 

        #region Rods pens 

        /// <summary>
        /// Initialises the rods pens.
        /// </summary>
        protected override void InitializeRodsPens()
        {
            Double penThickness;
            Int32[] rodsNumbers;

            PenList.Clear();

            RodPens = null;

            // The side length of a regular polygon inscribed in a circle of radius Xpoint; for
            // example, 6 vertices and Xpoint 200 give 2 * 200 * sin(30°) = 200.
            penThickness = 2.0 * Xpoint * System.Math.Sin(System.Math.PI / scaledData.VertexCount);

            switch (scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                case LoadsType.ShearAndTorsion:
                    // Both early returns leave PenList empty and RodPens null, as set above, so no
                    // per-rod pens are published.
                    if (!rods.IsRodsDispatched)
                    {
                        return;
                    }

                    if (rods.RodsNumbers.Length < scaledData.VertexCount)
                    {
                        return;
                    }

                    rodsNumbers = rods.RodsNumbers;

                    // The first VertexCount rod numbers are taken in order, giving one pen per bar
                    // side.
                    for (Int32 i = 0; i < scaledData.VertexCount; i++)
                    {
                        BraveRex.Extensions.StringGeometryListExtensions.Add(PenList, ShapeDrawer.As, CreateRodPen(penThickness, rodsNumbers[i]));
                    }
                    break;
            }

            // For load styles not listed above, the lookup is built from the empty PenList.
            RodPens = ShapeDrawerExtensions.GetPensLookup(PenList);
        }

        /// <summary>
        /// Edits the rods pens.
        /// </summary>
        protected override void EditRodsPens()
        {
            RodPens = null;
        }
        #endregion Rods pens 

        #region Labels 

        /// <summary>
        /// Initialises the labels.
        /// </summary>
        protected override void InitializeLabels()
        {
            LabelDescription label;
            LoadsType labelTypeForProfile;

            // The list is rebuilt each time, while the labels dictionary keeps label objects
            // across calls.
            LabelList.Clear();

            labelTypeForProfile = scaledData.LoadStyle;

            switch (labelTypeForProfile)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:

                    // An existing label is edited rather than replaced, so the entry under As
                    // stays the same instance.
                    if (labels.TryGetValue(ShapeDrawer.As, out label))
                    {
                        // The span covers the bar circle's width, from x = w to w + 2r at height
                        // 2w; with w 50 and r 150 it runs from (50,100) to (350,100).
                        label.Edit(
                            new Point(strokeAreaWidth, 2 * strokeAreaWidth),
                            new Point(strokeAreaWidth + 2 * strokeAreaRadius, 2 * strokeAreaWidth),
                            default(Duration));
                    }
                    else
                    {
                        label = new LabelDescription(
                            ShapeDrawer.As,
                            new Point(strokeAreaWidth, 2 * strokeAreaWidth),
                            new Point(strokeAreaWidth + 2 * strokeAreaRadius, 2 * strokeAreaWidth),
                            System.Windows.Media.AlignmentX.Center,
                            System.Windows.Media.AlignmentY.Top,
                            ShiftOffset.MediumNegative
                            );
                    }

                    labels[ShapeDrawer.As] = label;

                    BraveRex.Extensions.LabelDescriptionListExtensions.Add(LabelList, ShapeDrawer.As, label);

                    break;

                case LoadsType.ShearAndTorsion:

                    if (labels.TryGetValue(ShapeDrawer.Asw, out label))
                    {
                        // The span always ends at the centre, since w + r equals Xpoint. Triangles
                        // start r/2 left of the centre and other polygons 5r/6 left; with w 50 and
                        // r 150 that is 125→200 against 75→200.
                        if (scaledData.VertexCount == 3)
                        {
                            label.Edit(
                                new Point(strokeAreaWidth + strokeAreaRadius / 2.0, Xpoint),
                                new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                                default(Duration));
                        }
                        else
                        {
                            label.Edit(
                                new Point(strokeAreaWidth + strokeAreaRadius / 6.0, Xpoint),
                                new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                                default(Duration));
                        }
                    }
                    else
                    {
                        if (scaledData.VertexCount == 3)
                        {
                            label = new LabelDescription(
                                ShapeDrawer.Asw,
                                new Point(strokeAreaWidth + strokeAreaRadius / 2.0, Xpoint),
                                new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                                System.Windows.Media.AlignmentX.Left,
                                System.Windows.Media.AlignmentY.Center,
                                ShiftOffset.MediumNegative);
                        }
                        else
                        {
                            label = new LabelDescription(
                                ShapeDrawer.Asw,
                                new Point(strokeAreaWidth + strokeAreaRadius / 6.0, Xpoint),
                                new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                                AlignmentX.Left,
                                AlignmentY.Center,
                                ShiftOffset.MediumNegative);
                        }
                    }

                    labels[ShapeDrawer.Asw] = label;

                    BraveRex.Extensions.LabelDescriptionListExtensions.Add(LabelList, ShapeDrawer.Asw, label);

                    break;  
            }

            // Only the label for the current load style is added, so the Rod label lookup holds at
            // most that one entry.
            Labels[ShapeSkins.SkinName.Rod] = BraveRex.Extensions.LabelDescriptionListExtensions.GetLabelsLookup(LabelList);
        }

        /// <summary>
        /// Edits the labels.
        /// </summary>
        protected override void EditLabels()
        {
            LabelDescription label;
            // This needs the labels entries created by InitializeLabels for the same load style,
            // and it uses the sizes from the latest UpdateSizes.
            LoadsType labelTypeForProfile = scaledData.LoadStyle;

            switch (labelTypeForProfile)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                    label = labels[ShapeDrawer.As];

                    // The As span is moved to height strokeAreaWidth and animated over Duration.
                    label.Edit(
                            new Point(strokeAreaWidth, strokeAreaWidth),
                            new Point(strokeAreaWidth + 2 * strokeAreaRadius, strokeAreaWidth),
                            Duration
                            );

                    break;

                case LoadsType.ShearAndTorsion:

                    label = labels[ShapeDrawer.Asw];

                    if (scaledData.VertexCount == 3)
                    {
                        // Same triangle and other-polygon split as in InitializeLabels, animated
                        // over Duration.
                        label.Edit(
                            new Point(strokeAreaWidth + strokeAreaRadius / 2.0, Xpoint),
                            new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                            Duration
                            );
                    }
                    else
                    {
                        label.Edit(
                            new Point(strokeAreaWidth + strokeAreaRadius / 6.0, Xpoint),
                            new Point(strokeAreaWidth + strokeAreaRadius, Xpoint),
                            Duration
                            );
                    }

                    break;
            }

        }

        #endregion Labels 

        #region Dimension 

        /// <summary>
        /// Initialises the dimensions.
        /// </summary>
        protected override void InitializeDimensions()
        {
            DirectDimension coverDimension;
            LoadsType loadType;

            dimensionDrawer.Clear();

            // The pins are the ends of the horizontal diameter through the centre, at x 0 and x
            // Diameter.
            leftPinPoint = new PinPoint(new Point(0, Xpoint));

            rightPinPoint = new PinPoint(new Point(scaledData.Diameter, Xpoint));

            // The last argument is half the diameter truncated to an integer; for example,
            // Diameter 401 gives 200.
            diameterDimension = new Dimension(
                DimensionKind.Diameter,
                rightPinPoint,
                leftPinPoint,
                ShiftOffset.MediumNegative,
                null,
                (Int32)(scaledData.Diameter / 2.0));

            dimensionDrawer.Dimensions.Add(diameterDimension);

            loadType = scaledData.LoadStyle;

            // AxialForceWithBending gets no cover dimension; topPinPoint and coverPinPoint stay
            // from an earlier call or null, and EditDimensions moves them only when they exist.
            switch (loadType)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBiaxialBending:
                case LoadsType.ShearAndTorsion:
                    // topPinPoint is the middle of the first outer side and coverPinPoint the
                    // middle of the first bar side, so the dimension spans the cover between them.
                    // With 4 vertices, Xpoint 200 and inset 50, the points are about (200,58.6)
                    // and (200,93.9).
                    topPinPoint = new PinPoint(ApplyTransformation(new Point(Xpoint, 0.0)));

                    coverPinPoint = new PinPoint(ApplyTransformation(new Point(Xpoint, strokeAreaWidth)));

                    coverDimension = new DirectDimension(
                        DimensionKind.Cover,
                        topPinPoint,
                        coverPinPoint,
                        ShiftOffset.Negative,
                        null);

                    dimensionDrawer.Dimensions.Add(coverDimension);
                    break;
            }

            // The drawer builds its geometries and labels only after all dimensions have been
            // added.
            dimensionDrawer.InitializeDimensions();

            Geometries[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Geometries;
            Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels;
        }

        /// <summary>
        /// Edits the dimensions.
        /// </summary>
        protected override void EditDimensions()
        {
            Boolean flag;
            Int32 xDimesionOffset;

            flag = false;

            // Equal values mean the radius and inset did not change since the previous outline and
            // size updates, so the animation is skipped.
            if (previousXpoint == Xpoint && previousStrokeAreaWidth == strokeAreaWidth)
            {
                flag = true;
            }

            // Existing pin points and padding are always refreshed, even when the animation is skipped.
            leftPinPoint.Point = new Point(0, Xpoint);
            rightPinPoint.Point = new Point(scaledData.Diameter, Xpoint);
            if (topPinPoint != null && coverPinPoint != null)
            {
                topPinPoint.Point = ApplyTransformation(new Point(Xpoint, 0.0));
                coverPinPoint.Point = ApplyTransformation(new Point(Xpoint, strokeAreaWidth));
            }

            // The padding is recomputed the same way as in InitializeDimensions, half the diameter
            // truncated.
            xDimesionOffset = (Int32)(scaledData.Diameter / 2);
            diameterDimension.Padding = xDimesionOffset;

            if (flag)
            {
                return;
            }

            // The dimension drawer animates to the pin points that were moved above.
            dimensionDrawer.UpdateDimensions(Duration);
        }
        #endregion Dimension 

        /// <summary>
        /// Applies the transformation.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The middle of the first side reached from the point.</returns>
        private Point ApplyTransformation(Point point)
        {
            Point realPoint,
                  nextPoint;
            Double angle;
            Vector angleVector;

            // This changes the shared angleConverter; callers that use it afterwards set their own
            // centre and angle first.
            angleConverter.CenterX = Xpoint;
            angleConverter.CenterY = Xpoint;

            // The start corner follows the same odd and even rule as the outline, so the result
            // lies on the same side the outline draws first.
            if (scaledData.VertexCount % 2 != 0)
            {
                angleConverter.Angle = 0;

                realPoint = point;
            }
            else
            {
                angleConverter.Angle = -180.0 / scaledData.VertexCount;

                realPoint = angleConverter.Transform(point);
            }

            angle = 360.0 / scaledData.VertexCount;

            angleConverter.Angle += angle;

            nextPoint = angleConverter.Transform(point);
            // Half the chord from the start corner to the next corner, added to the start, gives
            // the chord midpoint. With 4 vertices and Xpoint 200, the start is about (58.6,58.6)
            // and the next corner (341.4,58.6), giving (200,58.6). With 3 vertices the side runs
            // from the top vertex, and the midpoint is about (286.6,150).
            angleVector = (nextPoint - realPoint) / 2.0;

            return realPoint + angleVector;
        }
    }
    
}
