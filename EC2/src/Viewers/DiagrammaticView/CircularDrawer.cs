/*
 * Draws a circular cross-section: an ellipse outline of the scaled diameter, one circle of
 * reinforcement set in from the edge, a label for that reinforcement, and diameter and
 * edge-distance dimensions. Each part has an Initialize method that clears and rebuilds its
 * geometry, pens, labels or dimensions, and an Edit method that moves the objects already built to
 * new sizes using the current Duration. UpdateSizes is the only place the distance, radius and
 * circumference fields are set, and only the two reinforcement methods call it, so labels and the
 * edge dimension read the values left by the last reinforcement call. The Edit methods expect the
 * objects created by their Initialize counterparts to exist.
 */
using BraveRex.Extensions;
using EC2.Data;
using System;

using System.Windows.Media;
using BraveRex.OldControls.Primitives;
using System.Windows;

namespace EC2.Viewers.DiagrammaticView
{
    public class CircularDrawer : ShapeDrawer
    {
        public CircularDrawer()
        {
            // Created once; only its angle and centre change later, so both dimension methods
            // reuse the same transform.
            _rotationTransform = new RotateTransform();
            // InitializeOutline and EditOutline cast Outline back to EllipseGeometry, so the
            // geometry given here must be an ellipse.
            InitializeOutlineGeometry(new EllipseGeometry());
        }

        private double _distanceToEdge;

        private double _rodsRadius;

        private double _rodsCircumference;

        private double _outerRadius;

        /// <summary>
        /// The pin points and the diameter dimension are kept so EditDimensions can move the
        /// dimensions built by InitializeDimensions instead of rebuilding them.
        /// </summary>
        private PinPoint _diameterEndPoint;

        private PinPoint _diameterStartPoint;

        private PinPoint _edgePoint;

        private PinPoint _rodPoint;

        private Dimension _diameterDimension;

        private readonly RotateTransform _rotationTransform;     // Pole w ktorym przechowywany jest wektor rotacji


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeOutline()
        {
            EllipseGeometry outline = Outline as EllipseGeometry;
            // Centring at (radius, radius) places the circle's bounding box at the origin, e.g.
            // diameter 400 gives radius 200 and a box from 0 to 400 on both axes.
            double radius = scaledData.Diameter / 2d;

            outline.RadiusX = radius;
            outline.RadiusY = radius;
            outline.Center = new Point(radius, radius);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void EditOutline()
        {
            EllipseGeometry outline = Outline as EllipseGeometry;
            double radius = scaledData.Diameter / 2d;

            // Changes the existing ellipse in place with the current Duration rather than
            // replacing the Outline object.
            outline.Edit(radius, radius, new Point(radius, radius), this.Duration, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateSizes()
        {
            // Example: diameter 400 and edge distance 50 give outer radius 200, rods radius 150
            // and rods circumference about 942.48.
            _distanceToEdge = scaledData.DistanceToEdge;
            _outerRadius = scaledData.Diameter / 2d;
            _rodsRadius = _outerRadius - _distanceToEdge;
            _rodsCircumference = System.Math.PI * _rodsRadius * 2d;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeReinforcement()
        {
            EllipseGeometry rodsCircle;

            GeometryList.Clear();
            // Cleared first so that load styles other than shear and torsion are left with no
            // hatch geometry.
            Geometries[ShapeSkins.SkinName.Hatch] = null;

            UpdateSizes();
            InitializeRodsPens();

            if (scaledData.LoadStyle == LoadsType.ShearAndTorsion)
            {
                ShearGeometryList.Clear();

                // A separate ellipse instance from the rod circle below; each is stored under its
                // own key and edited on its own in EditReinforcement.
                rodsCircle = new EllipseGeometry(new Point(_outerRadius, _outerRadius), _rodsRadius, _rodsRadius);
                reinforecementGeometries[strokeAreaName] = rodsCircle;
                ShearGeometryList.Add(As, rodsCircle);
                Geometries[ShapeSkins.SkinName.Hatch] = ShearGeometryList.GetGeometriesLookup();
            }

            rodsCircle = new EllipseGeometry(new Point(_outerRadius, _outerRadius), _rodsRadius, _rodsRadius);
            reinforecementGeometries[ShapeSkins.SkinName.Rod] = rodsCircle;
            GeometryList.Add(As, rodsCircle);
            // In every load style the rod skin gets one circle concentric with the outline, of the
            // rods radius.
            Geometries[ShapeSkins.SkinName.Rod] = GeometryList.GetGeometriesLookup();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void EditReinforcement()
        {
            EllipseGeometry rodsCircle;

            UpdateSizes();
            EditRodsPens();

            if (scaledData.LoadStyle == LoadsType.ShearAndTorsion)
            {
                rodsCircle = reinforecementGeometries[strokeAreaName] as EllipseGeometry;
                rodsCircle.Edit(_rodsRadius, _rodsRadius, new Point(_outerRadius, _outerRadius), Duration, null);
            }

            rodsCircle = reinforecementGeometries[ShapeSkins.SkinName.Rod] as EllipseGeometry;
            rodsCircle.Edit(_rodsRadius, _rodsRadius, new Point(_outerRadius, _outerRadius), Duration, null);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeRodsPens()
        {
            PenList.Clear();
            RodPens = null;

            // When rods are not dispatched, are too dense or have no counts, no pen is made and
            // RodPens stays null.
            if (!rods.IsRodsDispatched || rods.IsRodsTooDense || rods.RodsNumbers.Length < 1)
            {
                return;
            }

            int[] rodsNumbers = rods.RodsNumbers;
            // Only the first rod count is used; the pen is built for the full rods circumference
            // with that count plus one.
            PenList.Add(As, CreateRodPen(_rodsCircumference, rodsNumbers[0] + 1));

            RodPens = PenList.GetPensLookup();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void EditRodsPens()
        {
            // Only drops the lookup; PenList still holds the pen built by InitializeRodsPens.
            RodPens = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeLabels()
        {
            LabelDescription label;

            LabelList.Clear();

            // Load styles not listed here add no label, so the Rod label lookup is built from an
            // empty list.
            switch (scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                    // An existing label is moved rather than recreated, so the same object stays
                    // in labels across rebuilds.
                    if (labels.TryGetValue(As, out label))
                    {
                        // Example: edge distance 50 and rods radius 150 give a horizontal line
                        // from (50, 50) to (350, 50), level with the top of the rods circle.
                        label.Edit(new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + 2d * _rodsRadius, _distanceToEdge), default(Duration));
                    }
                    else
                    {
                        label = new LabelDescription(As, new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + 2d * _rodsRadius, _distanceToEdge), AlignmentX.Center, AlignmentY.Top, ShiftOffset.ParallelOut);
                    }

                    labels[As] = label;
                    LabelList.Add(As, label);
                    break;

                case LoadsType.ShearAndTorsion:
                    if (labels.TryGetValue(Asw, out label))
                    {
                        // Example: edge distance 50 and outer radius 200 give a horizontal line
                        // from (50, 200) to (250, 200) at the height of the centre.
                        label.Edit(new Point(_distanceToEdge, _outerRadius), new Point(_distanceToEdge + _outerRadius, _outerRadius), default(Duration));
                    }
                    else
                    {
                        label = new LabelDescription(Asw, new Point(_distanceToEdge, _outerRadius), new Point(_distanceToEdge + _outerRadius, _outerRadius), AlignmentX.Left, AlignmentY.Center, ShiftOffset.ParallelOut);
                    }

                    labels[Asw] = label;
                    LabelList.Add(Asw, label);
                    break;
            }

            base.Labels[ShapeSkins.SkinName.Rod] = LabelList.GetLabelsLookup();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void EditLabels()
        {
            LabelDescription label;

            switch (scaledData.LoadStyle)
            {
                case LoadsType.AxialForce:
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                case LoadsType.AxialForceWithBiaxialBending:
                    // Expects the label stored by InitializeLabels for the same load style.
                    label = labels[As];
                    label.Edit(new Point(_distanceToEdge, _distanceToEdge), new Point(_distanceToEdge + 2d * _rodsRadius, _distanceToEdge), Duration);
                    break;

                case LoadsType.ShearAndTorsion:
                    label = labels[Asw];
                    label.Edit(new Point(_distanceToEdge, _outerRadius), new Point(_distanceToEdge + _outerRadius, _outerRadius), Duration);
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeDimensions()
        {
            double radius;
            DirectDimension edgeDimension;

            dimensionDrawer.Clear();

            radius = scaledData.Diameter / 2d;

            // When RodsNumbers is null the angle keeps its last value, starting from zero.
            if (rods.RodsNumbers != null)
            {
                if (rods.IsRodsDispatched && !rods.IsRodsTooDense && rods.RodsNumbers.Length > 0 && rods.RodsNumbers[0] % 2 == 0)
                {
                    // With an even rod count the edge dimension is turned by half the angular
                    // spacing of the rods, e.g. 6 rods give 180/6 = 30 degrees.
                    _rotationTransform.Angle = 180d / rods.RodsNumbers[0];
                }
                else
                {
                    _rotationTransform.Angle = 0d;
                }
            }

            _rotationTransform.CenterX = radius;
            _rotationTransform.CenterY = radius;

            // The diameter dimension runs along the horizontal line through the centre, from the
            // left edge to the right edge.
            _diameterEndPoint = new PinPoint(new Point(0d, radius));
            _diameterStartPoint = new PinPoint(new Point(scaledData.Diameter, radius));

            _diameterDimension = new Dimension(DimensionKind.Diameter, _diameterStartPoint, _diameterEndPoint, ShiftOffset.ParallelOut, null, radius);
            dimensionDrawer.Dimensions.Add(_diameterDimension);

            // Both points lie on the horizontal radius and are turned together about the centre,
            // so the dimension stays one edge distance long at any angle.
            _edgePoint = new PinPoint(_rotationTransform.Transform(new Point(0d, radius)));
            _rodPoint = new PinPoint(_rotationTransform.Transform(new Point(_distanceToEdge, radius)));

            edgeDimension = new DirectDimension(DimensionKind.DistanceToEdge, _edgePoint, _rodPoint, ShiftOffset.PerpendicularIn, null);
            dimensionDrawer.Dimensions.Add(edgeDimension);

            dimensionDrawer.InitializeDimensions();

            Geometries[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Geometries;
            // The dimension drawer's geometries and labels are published under the Dimensions skin
            // next to those of the rest of the shape.
            base.Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void EditDimensions()
        {
            double radius = scaledData.Diameter / 2d;

            if (rods.RodsNumbers != null)
            {
                if (rods.IsRodsDispatched && !rods.IsRodsTooDense && rods.RodsNumbers.Length > 0 && rods.RodsNumbers[0] % 2 == 0)
                {
                    _rotationTransform.Angle = 180d / rods.RodsNumbers[0];
                }
                else
                {
                    _rotationTransform.Angle = 0d;
                }
            }

            _rotationTransform.CenterX = radius;
            _rotationTransform.CenterY = radius;

            _diameterEndPoint.Point = new Point(0d, radius);
            _diameterStartPoint.Point = new Point(scaledData.Diameter, radius);

            // Moving the pins updates the dimensions created in InitializeDimensions, which must
            // have run first.
            _edgePoint.Point = _rotationTransform.Transform(new Point(0d, radius));
            _rodPoint.Point = _rotationTransform.Transform(new Point(_distanceToEdge, radius));

            // Padding follows the radius so the diameter dimension stays the same distance from
            // the circle as it grows or shrinks.
            _diameterDimension.Padding = radius;

            // Applies all moved points to the dimensions at once with the current Duration.
            dimensionDrawer.UpdateDimensions(Duration);
        }
    }
}
