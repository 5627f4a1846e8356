/*
 * Finds the depth at which an inclined cut through a section outline gives a compressed zone that
 * balances a target moment, then turns that depth into the returned zone area and a set of out
 * coefficients and slopes. The outline comes from the shape settings, and the section dimensions
 * and factors come from fields of the partial class. The search steps a horizontal axis and
 * measures each trial zone with the clipping and centroid helpers. If the depth comes out too
 * shallow, the work passes to CalculateForRectangle. If it reaches the balanced ratio, the zone is
 * measured again at the balanced depth.
 */
namespace EC2.Math
{
    public static partial class Calculator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double CalculateForShape(double baseValue, double minDepth, EC2.Data.ShapeSettings settings, double offset, double depthLimit, double moment, double axialForce, DiagramType diagramType, out double coefficient, out double gradient, out double slopeTop, out double slopeBottom, out double axisDepth, out double strainLimit)
        {
            // All out values are set before the guard, so an early return leaves them at zero,
            // with strainLimit at initialSlope.
            coefficient = 0d;
            gradient = 0d;
            slopeTop = 0d;
            slopeBottom = 0d;
            axisDepth = 0d;
            strainLimit = initialSlope;

            if (LicenseGuard.Current.IsLocked(1260))
                return 0d;

            // The balanced depth ratio lies between zero and one for a finite divisor; for
            // example, if ratioFactor divided by the absolute ratioBase is 1.5, the ratio is 1 /
            // 2.5 = 0.4.
            double balancedRatio = 1d / (1d + ratioFactor / AbsValue(ratioBase));
            double effectiveDepth = sectionHeight - offset;

            Point2d[] outline = GetShapeOutline(settings);
            Point2d center = GetCenter(outline);
            double centerY = GetY(center);

            // axialForce is a divisor here, so a zero axial force gives an infinite or NaN
            // eccentricity, which the target moment below then leaves out.
            double eccentricity = InterpolateCoefficient(moment / axialForce, diagramType);
            // Target moment is taken about the offset line: the eccentric moment minus the axial
            // force's moment about the outline centre. Under pure bending it is the moment itself.
            double targetMoment = axialForce == 0d ? moment : axialForce * eccentricity - axialForce * (centerY - offset);
            double cosAngle = AngleCos(inclinationAngle);
            double sinAngle = AngleSin(inclinationAngle);

            Point2d topPoint = new Point2d(topPointX, sectionHeight);
            // This is a vertical line through the top point; new axis positions are taken along
            // the segment from where the axis crosses it up to the top point.
            Line2d verticalLine = new Line2d(topPoint, new Point2d(GetX(topPoint), GetY(topPoint) + 1d));
            Point2d axisStart = new Point2d(-1d, sectionHeight / 2d);
            Point2d axisEnd = new Point2d(1d, sectionHeight / 2d);
            Line2d axis = new Line2d(axisStart, axisEnd);

            double leverArm = 0d;
            double area = 0d;
            double force = 0d;
            double stiffness = 0d;
            bool reachedTop = false;

            // The loop ends when the cut reaches the top, the cut leaves the section, the
            // imbalance falls within tolerance or is zero, or the axis depth collapses to zero.
            while (true)
            {
                Line2d cutLine = new Line2d(axis, ProjectPoint(topPoint, axis, cosAngle));
                Point2d[] compressedZone = ClipPolygon(outline, cutLine, topPoint);
                Point2d zoneCentroid = GetGravityCenterOfFigure(compressedZone);
                area = GetArea(compressedZone);
                force = densityFactor * sinAngle * area;
                leverArm = AbsValue(GetY(zoneCentroid) - offset);

                double imbalance = targetMoment - force * leverArm;
                // The relative test divides by the larger moment. If both moments are zero, the
                // result is NaN and the test fails; the zero imbalance ends the loop further down.
                double scale = MaxValue(AbsValue(targetMoment), AbsValue(force * leverArm));

                if (cutLine.GetY() <= 2d * zeroAccuracy)
                {
                    reachedTop = true;
                    break;
                }

                if (GetIntercept(cutLine) >= sectionHeight - 2d * zeroAccuracy)
                {
                    axisDepth = 0d;
                    break;
                }

                if (System.Math.Abs(imbalance) / scale <= convergenceTolerance)
                    break;

                if (imbalance == 0d)
                    break;
                // Each step is a fixed 0.01 along the segment, with its sign set by the sign of
                // the imbalance, so the search moves by equal increments and never bisects.
                double step = -0.01 * System.Math.Sign(imbalance);
                Point2d segmentStart = Intersect(verticalLine, axis);
                LineSeg2d segment = new LineSeg2d(segmentStart, topPoint);
                Point2d axisPoint = PointAlong(segment, step);
                MoveLineTo(axis, axisPoint);
                axisDepth = DistanceTo(axis, topPoint);

                // An axis depth below zeroAccuracy is treated as no compressed zone, so the area
                // and force from the last trial are discarded.
                if (axisDepth < zeroAccuracy)
                {
                    area = 0d;
                    force = 0d;
                    break;
                }
            }

            double ratio;
            if (reachedTop)
            {
                ratio = balancedRatio + 2d * zeroAccuracy;
            }
            else
            {
                ratio = axisDepth / effectiveDepth;
                if (axisDepth <= 0d)
                {
                    gradient = targetMoment / stiffnessLimit / (effectiveDepth - depthLimit);
                    coefficient = (axialForce - AbsValue(gradient * stiffnessLimit)) / stiffnessLimit;
                }
                else if (axisDepth < minDepth)
                {
                    // Every out value is replaced by the rectangle calculation, but the area
                    // returned is still the one from this shape's last trial cut.
                    CalculateForRectangle(topPointX, sectionHeight, offset, depthLimit, moment, axialForce, diagramType, out coefficient, out gradient, out slopeTop, out slopeBottom, out axisDepth, out strainLimit);
                    return area;
                }
                else if (ratio <= balancedRatio)
                {
                    double remainingDepth = effectiveDepth - axisDepth;
                    // For example, with strainLimit 0.0035, effective depth 0.5 and axis depth
                    // 0.2, slopeTop is -0.0035 × 0.3 / 0.2 = -0.00525.
                    slopeTop = -strainLimit * remainingDepth / axisDepth;
                    stiffness = slopeTop * modulusFactor;
                    // If the stiffness is above stiffnessLimit, the coefficient is left unset here
                    // and is computed by the balanced branch, which this stiffness also triggers.
                    if (stiffness <= stiffnessLimit)
                        coefficient = targetMoment * leverArm / stiffness;
                }
            }

            if (ratio >= balancedRatio || stiffness > stiffnessLimit)
            {
                ratio = balancedRatio;
                // The axis is pinned at the balanced depth, and the zone, force and lever arm are
                // measured again there, so the zone's moment is taken at that depth instead of the
                // searched one.
                axisDepth = ratio * effectiveDepth;

                Point2d balancedPoint = new Point2d(0d, sectionHeight - axisDepth);
                MoveLineTo(axis, balancedPoint);
                Line2d balancedLine = new Line2d(axis, ProjectPoint(topPoint, axis, cosAngle));

                Point2d[] balancedZone = ClipPolygon(outline, balancedLine, topPoint);
                Point2d balancedCenter = GetGravityCenterOfFigure(balancedZone);
                area = GetArea(balancedZone);
                force = densityFactor * sinAngle * area;
                leverArm = AbsValue(GetY(balancedCenter) - offset);
                double forceMoment = force * leverArm;

                double depthBelow = axisDepth - depthLimit;
                slopeBottom = strainLimit * depthBelow / axisDepth;
                double bottomStiffness = slopeBottom * modulusFactor;
                // The gradient spreads the moment left over after the compressed zone's share
                // across the distance between depthLimit and the effective depth.
                gradient = (targetMoment - forceMoment) / (effectiveDepth - depthLimit) / bottomStiffness;

                double depthAbove = effectiveDepth - axisDepth;
                slopeTop = -strainLimit * depthAbove / axisDepth;
                stiffness = slopeTop * modulusFactor;
                coefficient = targetMoment * leverArm / stiffness + gradient * bottomStiffness / stiffnessLimit;
            }

            return area;
        }
    }
}
