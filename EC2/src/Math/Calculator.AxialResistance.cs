/*
 * Estimates the axial resistance of a reinforced section under an eccentric force, using the
 * relative depth of the compression zone. CalculateAxialResistance solves for that depth in closed
 * form. FindLimitForce instead raises the force in fixed steps until a moment check fails.
 * CalculateSectionResults reads the areas and eccentricity from a load case, solves a
 * flanged-section quadratic inside a buckling loop, and writes the force, moment and total area
 * back. All three methods read H, B, the covers, Fcd and Fyd shared across the partial class.
 */
using System;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Both outputs are set on every path. m, n and o are the quadratic's terms, scaled by d
        /// and by b·d·fcd. For example, H 0.5, both covers 0.05 and eccentricity ±0.3 give d 0.45,
        /// tensionArm 0.5, compressionArm 0.1 and m about -0.111.
        /// </summary>
        private static void CalculateAxialResistance(double areaTension, double areaCompression, double eccentricity, out double axialResistance, out double relativeDepth)
        {
            double effectiveDepth = H - BottomCover;
            double absEccentricity = System.Math.Abs(eccentricity);
            double tensionArm = absEccentricity + H / 2d - BottomCover;
            double compressionArm = System.Math.Abs(absEccentricity - H / 2d + TopCover);
            double concreteForce = B * effectiveDepth * Fcd;
            double m = 1d - tensionArm / effectiveDepth;
            double n = areaTension * tensionArm * Fyd / effectiveDepth / concreteForce;
            double o = areaCompression * compressionArm * Fyd / effectiveDepth / concreteForce;

            // A tension arm beyond d minus TopCover means |eccentricity| exceeds H/2 minus
            // TopCover, so the force lies outside the compression steel and o enters with a minus
            // sign. In the example, 0.5 > 0.4 selects n - o.
            if (tensionArm > effectiveDepth - TopCover)
                relativeDepth = m + System.Math.Sqrt(System.Math.Pow(m, 2) + 2d * (n - o));
            else
                relativeDepth = m + System.Math.Sqrt(System.Math.Pow(m, 2) + 2d * (n + o));

            // This is the boundary depth 1/(1 + EpsilonYd/|StrainInConcrete2|); equal strains
            // would give 0.5.
            double limit = 1d / (1d + EpsilonYd / System.Math.Abs(StrainInConcrete2));

            if (relativeDepth <= limit)
            {
                // Below 2·TopCover/d (about 0.222 in the example), the concrete and compression
                // steel are dropped. The resistance is then the tension-steel moment about the
                // compression steel divided by the signed arm.
                if (relativeDepth < 2d * TopCover / effectiveDepth)
                {
                    compressionArm = absEccentricity - H / 2d + TopCover;
                    axialResistance = areaTension * Fyd * (effectiveDepth - TopCover) / compressionArm;
                    return;
                }
            }
            else
            {
                // Above the limit, the quadratic is solved again with q = 2n/(1 - limit). The
                // result is capped at 1 so that the zone never exceeds d.
                double q = 2d * n / (1d - limit);
                relativeDepth = m - q + System.Math.Sqrt(System.Math.Pow(m - q, 2) + 2d * (q - n + o));
                if (relativeDepth > 1d)
                    relativeDepth = 1d;
            }

            // This is moment equilibrium about the tension steel: the concrete block ξ(1 -
            // ξ/2)·d·b·d·fcd plus As2·fyd·(d - TopCover), divided by the tension arm.
            axialResistance = (relativeDepth * (1d - 0.5 * relativeDepth) * effectiveDepth * concreteForce
                + areaCompression * Fyd * (effectiveDepth - TopCover)) / tensionArm;
        }

        /// <summary>
        /// Raises the force from zero in steps of 10. Because force is advanced after the checks, a
        /// failure at 30 leaves force at 40. Capacities and arms set on earlier passes carry over
        /// whenever a branch does not overwrite them.
        /// </summary>
        private static void FindLimitForce(double areaTension, double areaCompression, double eccentricity, out double force, out double relativeDepth)
        {
            double effectiveDepth = H - BottomCover;
            relativeDepth = 0d;
            force = 0d;
            double tensionCapacity = 0d;
            double compressionCapacity = 0d;
            double compressionArm = 0d;
            double tensionArm = 0d;
            bool compressionOk;
            bool tensionOk;
            double step = 10d;

            do
            {
                // The eccentricity is not made absolute here. Past H/2 minus BottomCover, the
                // depth comes from force equilibrium and the table coefficient supplies the
                // concrete moment.
                if (eccentricity > 0.5 * H - BottomCover)
                {
                    double limit = 1d / (1d + EpsilonYd / System.Math.Abs(StrainInConcrete2));
                    relativeDepth = (areaTension * Fyd - areaCompression * Fyd - force)
                        / (B * effectiveDepth * Fcd);
                    double coefficient = GetCapacityCoeffFromTable62(relativeDepth * effectiveDepth, false);

                    // When the depth is clamped to the boundary, the coefficient is read again for
                    // the clamped depth.
                    if (relativeDepth > limit)
                    {
                        relativeDepth = limit;
                        coefficient = GetCapacityCoeffFromTable62(relativeDepth * effectiveDepth, false);
                        compressionCapacity = coefficient * B * effectiveDepth * effectiveDepth * Fcd
                            + areaCompression * Fyd * (effectiveDepth - TopCover);
                        tensionArm = eccentricity - 0.5 * H + BottomCover;
                    }
                    else if (relativeDepth <= 2d * TopCover / effectiveDepth)
                    {
                        // For a shallow zone, only the tension-steel moment about the compression
                        // steel is tested, against compressionArm.
                        tensionCapacity = areaTension * Fyd * (effectiveDepth - TopCover);
                        compressionArm = eccentricity + 0.5 * H - TopCover;
                    }
                    else
                    {
                        compressionCapacity = coefficient * B * effectiveDepth * effectiveDepth * Fcd
                            + areaCompression * Fyd * (effectiveDepth - TopCover);
                        tensionArm = eccentricity - 0.5 * H + BottomCover;
                    }
                }
                else
                {
                    // For a force between the layers, each layer must carry the moment about the
                    // other one.
                    compressionCapacity = areaCompression * Fyd * (effectiveDepth - TopCover);
                    tensionCapacity = areaTension * Fyd * (effectiveDepth - TopCover);
                    tensionArm = 0.5 * H - BottomCover - eccentricity;
                    compressionArm = eccentricity + 0.5 * H - TopCover;
                }

                // A check whose capacity and arm were never set stays at 0 <= 0 and so passes.
                compressionOk = force * tensionArm <= compressionCapacity;
                tensionOk = force * compressionArm <= tensionCapacity;
                force = force + step;
            }
            while (compressionOk && tensionOk);
        }

        /// <summary>
        /// Throws if both areas are zero or if the eccentricity is zero. Otherwise the force is
        /// iterated under section buckling settings taken from the Y data.
        /// </summary>
        private static void CalculateSectionResults(EC2.Data.ProjectData data)
        {
            EC2.Data.LoadCase loadCase = (EC2.Data.LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));

            double compression = (double)CellToBoxedDouble(GetAs2(GetCaseArea(loadCase)));
            double tension = (double)CellToBoxedDouble(GetAs1(GetCaseArea(loadCase)));
            double eccentricity = (double)CellToBoxedDouble(GetAreaEccentricity(GetCaseArea(loadCase)));

            if (compression == 0d && tension == 0d)
                throw new Exception((string)GetReinforcementNotRequiredText());
            if (eccentricity == 0d)
                throw new Exception(EC2.Properties.Resources.EccentricityShouldBeNonZero);

            BucklingContext settings = default(BucklingContext);
            settings.Data = (EC2.Data.BucklingData)GetBucklingY(GetAFWithBending(GetAnalysis(data.Issue)));
            settings.Result = (EC2.Data.BucklingResult)GetResultBucklingY(GetRoData(loadCase));
            settings.Options = BucklingOptions.Section;
            settings.CalculationType = EC2.Data.Core.CalculationType.Analysis;
            settings.IsCalculated = true;
            settings.IsEnabled = true;

            double force;
            do
            {
                double offset = CalcTotalEccentricity(eccentricity, settings);
                Point2d[] outline = InputSectionPointsShapes((EC2.Data.ShapeSettings)GetShapeData(data.Element));
                Point2d firstPoint = outline[0];
                double ordinate = firstPoint.Y;
                double barArea = GetStressBlockEta(Fck);
                double stiffness = Fcd * barArea;

                // This first assumes the zone lies within the flange, solving x² + p·x + s = 0
                // with FlangeWidth and taking the smaller root t.
                double p = -2d * FlangeWidth * (H + offset - ordinate);
                double depth = H - BottomCover;
                double r = Fyd * ((compression - tension) * (offset - ordinate + BottomCover)
                    - tension * (depth - TopCover)) / stiffness;
                double s = r * 2d * FlangeWidth;
                double t = Equation.QuadraticMinRoot(1d, p, s);
                Equation.QuadraticRoots(1d, p, s);

                // If t is negative or exceeds FlangeWidth·FlangeThickness, the equation is rebuilt
                // using web width B together with the flange-overhang terms.
                if (t < 0d || t > FlangeWidth * FlangeThickness)
                {
                    p = 2d * FlangeThickness * (B - FlangeWidth)
                        - 2d * B * (H + offset - ordinate);
                    s = r * 2d * B
                        + System.Math.Pow(FlangeThickness, 2) * FlangeWidth * (FlangeWidth - B);
                    t = Equation.QuadraticMinRoot(1d, p, s);
                }

                // The net steel force minus stiffness·t gives the force. The loop repeats, with
                // offset recomputed, while CalcBuckling returns true for this force.
                force = (compression - tension) * Fyd - stiffness * t;
            }
            while (CalcBuckling(data.Element, ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone,
                settings, settings, compression, tension, 0d, 0d, force));

            SetNmax(GetLoad(loadCase), ToDataCell(force));
            // The moment uses the input eccentricity rather than the total offset, and the stored
            // area is the sum of both layers.
            SetMmax(GetLoad(loadCase), ToDataCell(eccentricity * force));
            SetAs(GetCaseArea(loadCase), ToDataCell(compression + tension));
        }
    }
}
