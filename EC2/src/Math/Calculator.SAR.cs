/*
 * Computes reinforcement areas for a rectangular section under combined moment and axial force,
 * and builds the thin-walled tube values used for torsion capacity. CalcSAR turns the moment and
 * axial force into an eccentricity and a moment about the tension steel, then picks a path by the
 * sign of the axial force: a direct table lookup, a lookup at the limiting depth ratio with added
 * compression steel, or a stepping search over the depth ratio. It returns steel areas, strains,
 * neutral axis depth and concrete strain only through out parameters. GetTorsionParameters fills
 * the circuit, wall thickness and enclosed area for each section type, and CalcTorsionCapacity
 * turns the wall thickness and enclosed area into a capacity using Fyd.
 */
using System;
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region S_R_A Calculation code

        /// <summary>
        /// Sizes tension and compression steel for a width by height section. Covers are measured
        /// from the tension face and the compression face.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        private static void CalcSAR (
            double width,
            double height,
            double coverTension,
            double coverCompression,
            double moment,
            double axialForce,
            BucklingContext eccentricityMode,
            out double areaTension,
            out double areaCompression,
            out double strainTension,
            out double strainCompression,
            out double neutralAxisDepth,
            out double strainConcrete)
        {
            // Every out value starts at zero. A zero axial force matches neither branch below, so
            // xi stays 0 and the last step also yields a neutral axis depth of 0 and a concrete
            // strain of 0.
            areaTension = 0.0;
            areaCompression = 0.0;
            strainTension = 0.0;
            strainCompression = 0.0;
            strainConcrete = 0.0;
            neutralAxisDepth = 0.0;

            // The moment is moved from mid-height to the tension steel. Example: N = -1000, e =
            // 0.3, h = 0.5 and cover 0.05 give -300 - (-1000 × 0.2) = -100.
            double eccentricity = CalcTotalEccentricity(moment / axialForce, eccentricityMode);
            double momentAboutTension = axialForce * eccentricity - axialForce * (height / 2.0 - coverTension);
            double effectiveDepth = height - coverTension;
            // xiLim is the depth ratio at which the steel strain reaches EpsilonYd while the
            // concrete strain magnitude is StrainInConcrete2, found by similar triangles.
            double xiLim = 1.0 / (1.0 + EpsilonYd / System.Math.Abs (StrainInConcrete2));
            double bdFcd = width * effectiveDepth * Fcd;
            // delta1 and delta2 are the two covers as fractions of the effective depth. delta1
            // selects the table rows in every lookup.
            double delta1 = coverTension / effectiveDepth;
            double delta2 = coverCompression / effectiveDepth;
            double xi = 0.0;
            double muLim = GetCapacityCoeffMaxFromTable63(delta1);

            if (axialForce < 0.0)
            {
                // mu is the moment about the tension steel divided by b·d²·Fcd. At or above muLim,
                // taken from the table for delta1, the direct lookups are skipped and the search
                // below runs instead.
                double mu = Abs (momentAboutTension) / (effectiveDepth * bdFcd);
                bool needsIteration = mu >= muLim;

                if (!needsIteration)
                {
                    // Below muLim the depth ratio comes straight from the table for mu. If it
                    // stays within xiLim, one steel layer is enough, the axial force term is added
                    // to it, and a negative area is clamped to zero.
                    xi = GetKsiFromTable6FromCapacityCoeff(mu, delta1, assignCombinationTypes);
                    if (xi <= xiLim)
                    {
                        double omega = GetOmegaFromTable6(xi, delta1, assignCombinationTypes);
                        areaTension = omega * bdFcd / Fyd + axialForce / Fyd;
                        areaCompression = 0.0;
                        if (areaTension < 0.0)
                            areaTension = 0.0;
                    }
                    else
                    {
                        // Beyond xiLim the depth is held at xiLim and the concrete carries
                        // muAtLimit. The leftover deltaMu is carried by a steel couple with lever
                        // arm (1 - delta2)·d, which adds to the tension steel and sets the
                        // compression steel.
                        double muAtLimit = GetCapacityCoeffFromTable6(xiLim, delta1, assignCombinationTypes);
                        double omegaAtLimit = GetOmegaFromTable6(xiLim, delta1, assignCombinationTypes);
                        double deltaMu = mu - muAtLimit;
                        double omegaCompression = deltaMu / (1.0 - delta2);
                        areaTension = (omegaAtLimit + omegaCompression) * bdFcd / Fyd + axialForce / Fyd;
                        // The compression steel strain scales the fixed edge value -0.0035 by
                        // (xiLim - delta2)/xiLim. Stress is Fyd once the strain magnitude passes
                        // EpsilonYd; otherwise it is strain times Es.
                        strainCompression = -0.0035 * (xiLim - delta2) / xiLim;
                        double stressCompression = Abs (strainCompression) > EpsilonYd
                            ? Fyd
                            : Abs (strainCompression) * Es;
                        areaCompression = omegaCompression * bdFcd / stressCompression;
                        // A negative tension area here is not clamped. It sends the case to the
                        // iterative search instead.
                        if (areaTension < 0.0)
                            needsIteration = true;
                    }
                }

                if (needsIteration)
                {
                    // The search starts from the depth ratio the table gives for the normalised
                    // axial force, rounded to three decimals. compressionCoverRatio has the same
                    // value as delta2.
                    double forceRatio = Abs (axialForce) / bdFcd;
                    double compressionCoverRatio = coverCompression / effectiveDepth;

                    xi = KsiFromTable6(forceRatio, delta1, assignCombinationTypes);
                    xi = RoundValue(xi * 1000.0) / 1000.0;

                    // The trials swing around the start with growing reach. After flooring xi to
                    // three decimals, the search adds 0.01, then -0.02, then 0.03, so from 0.400
                    // the trials are 0.410, 0.390, 0.420, 0.380.
                    int step = 1;
                    int direction = 1;
                    double increment = 0.01;
                    bool converged = false;
                    double omegaCompression;

                    while (true)
                    {
                        // Each pass reads the concrete moment, the concrete force ratio and both
                        // steel strains at the current xi. It then sizes the tension steel so that
                        // the concrete, the compression couple and the axial force balance.
                        double muConcrete = GetCapacityCoeffFromTable6(xi, delta1, assignCombinationTypes);
                        double omegaConcrete = GetOmegaFromTable6(xi, delta1, assignCombinationTypes);
                        strainTension = GetEs1FromTable6(xi, delta1, assignCombinationTypes);
                        strainCompression = TableDataInterpolation.Es2FromTable6 (xi, delta1, delta2, assignCombinationTypes);

                        double stressTension = Abs (strainTension) > EpsilonYd
                            ? Fyd
                            : Abs (strainTension) * Es;
                        double deltaMu = mu - muConcrete;
                        omegaCompression = deltaMu / (1.0 - compressionCoverRatio);
                        double force = (omegaConcrete + omegaCompression) * bdFcd + axialForce;
                        areaTension = force / stressTension;

                        // After convergence, one more pass reruns the lookups at the rounded xi,
                        // so all outputs agree with it, and then the loop exits.
                        if (converged)
                            break;

                        // The search stops in any of these cases: the tension area and strain
                        // share a sign, the strain is nearly zero, the net force is below 1, or xi
                        // is infinite.
                        bool sameSign = areaTension * strainTension > 0.0;
                        bool zeroStrain = System.Math.Abs (strainTension) < 5e-06;
                        bool smallForce = Abs (force) < 1.0;

                        if (sameSign || zeroStrain || smallForce || double.IsPositiveInfinity (xi))
                        {
                            // The final xi is rounded to two decimals. Any value within 0.01 of 1
                            // is pushed to 1.01.
                            xi = RoundValue(xi * 100.0) / 100.0;
                            if (Abs (xi - 1.0) < 0.01)
                                xi = 1.01;
                            converged = true;
                        }
                        else
                        {
                            xi = Floor(xi * 1000.0) / 1000.0;
                            xi += increment * step++ * direction;
                            direction = -direction;
                        }
                    }

                    // The compression steel uses the strain and leftover moment share from the
                    // last pass.
                    double stressCompressionFinal = System.Math.Abs (strainCompression) > EpsilonYd
                        ? Fyd
                        : System.Math.Abs (strainCompression) * Es;
                    areaCompression = omegaCompression * bdFcd / stressCompressionFinal;

                    // && binds before ||, so a compression area above 0.01 triggers this on its
                    // own. Otherwise it needs both b·h < 1 and a tension area above 0.01.
                    bool applyMinimum = (width * height < 1.0 && System.Math.Abs (areaTension) > 0.01) || Abs (areaCompression) > 0.01;
                    if (applyMinimum)
                    {
                        // minArea, half of what GetMaxExternalMoment returns for 0.002·b·h and
                        // 0.1·|N|/Fyd, is the floor applied to both areas below.
                        double minArea = 0.5 * GetMaxExternalMoment(0.002 * width * height, 0.1 * System.Math.Abs (axialForce) / Fyd);
                        double armTension = 0.5 * height - eccentricity - coverCompression;
                        double armCompression = 0.5 * height + eccentricity - coverTension;
                        // depth is the positive root of (depth - cc)² = cc² +
                        // 2·|N|·armTension/(b·Fcd), where cc is the compression cover. It is a
                        // block of width b at stress Fcd balancing the axial force.
                        double depth = coverCompression + Sqrt(coverCompression * coverCompression + 2.0 * Abs (axialForce) * armTension / (width * Fcd));

                        // If the block fits inside the height, the compression steel takes the
                        // moment the block leaves over the lever arm d - cc, and the tension steel
                        // drops to minArea. Otherwise both layers are sized from fixed block
                        // moments and raised to at least minArea.
                        if (depth < height)
                        {
                            areaCompression = (System.Math.Abs (axialForce) * armCompression - depth * (effectiveDepth - 0.5 * depth) * width * Fcd) / ((effectiveDepth - coverCompression) * Fyd);
                            areaCompression = Abs (areaCompression) < minArea ? minArea : areaCompression;
                            areaTension = minArea;
                        }
                        else
                        {
                            areaCompression = (Abs (axialForce) * armCompression - 0.5 * effectiveDepth * effectiveDepth * width * Fcd) / ((effectiveDepth - coverCompression) * Fyd);
                            areaTension = (Abs (axialForce) * armTension - width * height * (0.5 * height - coverCompression) * Fcd) / ((effectiveDepth - coverCompression) * Fyd);
                            areaCompression = Abs (areaCompression) < minArea ? minArea : areaCompression;
                            areaTension = Abs (areaTension) < minArea ? minArea : areaTension;
                        }
                    }
                }
            }
            else if (axialForce > 0.0)
            {
                // For a positive axial force with a negative moment about the tension steel, the
                // steel forms a pure couple over d - cc. Example: M = -20, d - cc = 0.4 and N =
                // 100 give tension (-50 + 100)/Fyd and compression 50/Fyd.
                if (momentAboutTension < 0.0)
                {
                    areaTension = (momentAboutTension / (effectiveDepth - coverCompression) + axialForce) / Fyd;
                    areaCompression = -momentAboutTension / (effectiveDepth - coverCompression) / Fyd;
                    strainCompression = strainTension = EpsilonYd;
                }
                else
                {
                    // Otherwise the table gives xi for the normalised moment. If the tension
                    // strain there reaches EpsilonYd, only tension steel is used; if not, the
                    // limiting-depth couple adds compression steel as in the negative-force path.
                    double muTension = Abs (momentAboutTension) / (effectiveDepth * bdFcd);
                    xi = GetKsiFromTable6FromCapacityCoeff(muTension, delta1, assignCombinationTypes);
                    double omega = GetOmegaFromTable6(xi, delta1, assignCombinationTypes);
                    strainTension = GetEs1FromTable6(xi, delta1, assignCombinationTypes);

                    if (strainTension >= EpsilonYd)
                    {
                        areaTension = (omega * bdFcd + axialForce) / Fyd;
                        areaCompression = 0.0;
                    }
                    else
                    {
                        double muAtLimit = GetCapacityCoeffFromTable6(xiLim, delta1, assignCombinationTypes);
                        double omegaAtLimit = GetOmegaFromTable6(xiLim, delta1, assignCombinationTypes);
                        double deltaMu = muTension - muAtLimit;
                        double omegaCompression = deltaMu / (1.0 - delta2);
                        areaTension = (omegaAtLimit + omegaCompression) * bdFcd / Fyd + axialForce / Fyd;
                        strainCompression = -0.0035 * (xiLim - delta2) / xiLim;
                        double stressCompression = Abs (strainCompression) > EpsilonYd
                            ? Fyd
                            : Abs (strainCompression) * Es;
                        areaCompression = omegaCompression * bdFcd / stressCompression;
                    }
                }
            }

            // An infinite xi sets the neutral axis at the effective depth; otherwise the depth is
            // xi·d. Concrete strain is zero for zero depth, the table value when the axis lies
            // below the section height, and StrainInConcrete2 in all other cases.
            neutralAxisDepth = IsPositiveInfinityValue(xi) ? effectiveDepth : xi * effectiveDepth;
            strainConcrete = neutralAxisDepth == 0.0
                ? 0.0
                : neutralAxisDepth > height ? GetEc2FromTable63(xi, delta1) : StrainInConcrete2;
        }

        #endregion S_R_A Calculation code

        #region S_S_A Calculation code

        /// <summary>
        /// Public entry that runs the shear and torsion design with false as the second argument.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static void DesignCalcShearAndTorsion (ProjectData data)
        {
            DesignCalcShearAndTorsion (data, false);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private static double CalcTorsionCapacity (TorsionParameters parameters, ElementData element)
        {
            double area = parameters.EffectiveAreaOfTorsionModel;
            double wallThickness = parameters.EffectiveWidthOfPipeModel;
            // Capacity is 2 × enclosed area × wall thickness × Fyd, so both tube values must be
            // filled before this is called.
            return 2.0 * area * wallThickness * Fyd;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private static TorsionParameters GetTorsionParameters (ElementData element)
        {
            // The struct starts with every value at zero. Each section type fills the circuit,
            // then the wall thickness, then the enclosed area, in that order, because each value
            // feeds the next. Any other type throws NotSupportedException.
            TorsionParameters parameters = default (TorsionParameters);
            ShapeSettings shape = (ShapeSettings)GetShapeData(element);
            double areaPerCircuit;
            double edgeDistance;
            SectionType sectionType = GetSectionType(GetShapeData(element));

            switch (sectionType)
            {
                case SectionType.Rectangular:
                    // Rectangle example: width 0.3 and length 0.5 give a circuit of 1.6. If the
                    // column area is 0.15, the area per unit circuit is 0.09375, and wall
                    // thickness t gives an enclosed area of (0.3 - t)(0.5 - t).
                    parameters.EffectiveCircuitOfTorsionModel = 2.0 * GetLocalProjLength(shape) + 2.0 * GetShapeWidth (shape);
                    areaPerCircuit = GetColumnArea(GetShapeData(element)) / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = (GetBottomDistanceToEdge(shape) + GetTopDistanceToEdge(shape)) / 2.0;
                    // The wall thickness is whatever GetMaxExternalMoment returns for twice the
                    // mean edge distance and the area per unit circuit.
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    parameters.EffectiveAreaOfTorsionModel = (GetShapeWidth (shape) - parameters.EffectiveWidthOfPipeModel) * (GetLocalProjLength(shape) - parameters.EffectiveWidthOfPipeModel);
                    break;

                case SectionType.LShape:
                    // For an L shape, the circuit uses shape.Height and the top flange width. The
                    // enclosed area is a flange rectangle plus a web rectangle, each reduced by
                    // the wall thickness.
                    parameters.EffectiveCircuitOfTorsionModel = 2.0 * shape.Height + 2.0 * GetTopFlangeWidth(shape);
                    areaPerCircuit = GetColumnArea(GetShapeData(element)) / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = GetShapeDistanceToEdge (shape);
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    parameters.EffectiveAreaOfTorsionModel = (GetTopFlangeWidth(shape) - parameters.EffectiveWidthOfPipeModel) * (GetTopFlangeHeight(shape) - parameters.EffectiveWidthOfPipeModel)
                        + (shape.Width - parameters.EffectiveWidthOfPipeModel) * (GetLocalProjLength(shape) - GetTopFlangeHeight(shape) + 0.5 * parameters.EffectiveWidthOfPipeModel);
                    break;

                case SectionType.TShape:
                    parameters.EffectiveCircuitOfTorsionModel = 2.0 * GetLocalProjLength(shape) + 2.0 * GetTopFlangeWidth(shape);
                    // The T shape reads its area from ShapeSettings.Area rather than from
                    // GetColumnArea.
                    areaPerCircuit = ((ShapeSettings)GetShapeData(element)).Area / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = (GetBottomDistanceToEdge(shape) + GetTopDistanceToEdge(shape)) / 2.0;
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    parameters.EffectiveAreaOfTorsionModel = (GetTopFlangeWidth(shape) - parameters.EffectiveWidthOfPipeModel) * (GetTopFlangeHeight(shape) - parameters.EffectiveWidthOfPipeModel)
                        + (GetShapeWidth (shape) - parameters.EffectiveWidthOfPipeModel) * (GetLocalProjLength(shape) - GetTopFlangeHeight(shape) + 0.5 * parameters.EffectiveWidthOfPipeModel);
                    break;

                case SectionType.HShape:
                    // The H shape circuit adds both flange widths, both flange overhangs counted
                    // twice, and the height. Its enclosed area sums the top flange, the web
                    // between the flanges, and the bottom flange.
                    parameters.EffectiveCircuitOfTorsionModel = GetBottomFlangeWidth(shape) + 2.0 * (GetBottomFlangeWidth(shape) - GetShapeWidth (shape)) + 2.0 * (GetTopFlangeWidth(shape) - GetShapeWidth (shape)) + GetTopFlangeWidth(shape) + shape.Height;
                    areaPerCircuit = GetColumnArea(GetShapeData(element)) / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = GetShapeDistanceToEdge (shape);
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    parameters.EffectiveAreaOfTorsionModel = (GetTopFlangeWidth(shape) - parameters.EffectiveWidthOfPipeModel) * (GetTopFlangeHeight(shape) - parameters.EffectiveWidthOfPipeModel)
                        + (GetShapeWidth (shape) - parameters.EffectiveWidthOfPipeModel) * (GetLocalProjLength(shape) - GetTopFlangeHeight(shape) - shape.BottomFlangeHeight + 0.5 * parameters.EffectiveWidthOfPipeModel)
                        + (GetBottomFlangeWidth(shape) - parameters.EffectiveWidthOfPipeModel) * (GetBottomFlangeHeight(shape) - parameters.EffectiveWidthOfPipeModel);
                    break;

                case SectionType.Circular:
                    // The circle circuit is π times the diameter. The enclosed area is a disc
                    // whose diameter is reduced by twice the wall thickness.
                    parameters.EffectiveCircuitOfTorsionModel = 2.0 * System.Math.PI * GetShapeDiameter (shape) / 2.0;
                    areaPerCircuit = GetColumnArea(GetShapeData(element)) / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = GetShapeDistanceToEdge (shape);
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    parameters.EffectiveAreaOfTorsionModel = PowOperator (GetShapeDiameter (shape) - 2.0 * parameters.EffectiveWidthOfPipeModel, 2.0) * System.Math.PI / 4.0;
                    break;

                case SectionType.Polygonal:
                    double sectorAngle = 2.0 * System.Math.PI / GetVertexCount(shape);
                    double radius = GetShapeDiameter (shape) / 2.0;
                    // The side length is the chord for sector angle 2π/n. For a hexagon of
                    // diameter 1, r = 0.5 and 2r²(1 - cos 60°) = 0.25, so each side is 0.5 and the
                    // circuit is 3.
                    double sideLength = Sqrt(2.0 * radius * radius * (1.0 - Cos(sectorAngle)));
                    parameters.EffectiveCircuitOfTorsionModel = shape.VertexCount * sideLength;
                    areaPerCircuit = GetColumnArea(GetShapeData(element)) / parameters.EffectiveCircuitOfTorsionModel;
                    edgeDistance = GetShapeDistanceToEdge (shape);
                    parameters.EffectiveWidthOfPipeModel = GetMaxExternalMoment(2.0 * edgeDistance, areaPerCircuit);
                    // The polygon's enclosed area is a disc whose diameter is reduced by one wall
                    // thickness, not two.
                    parameters.EffectiveAreaOfTorsionModel = PowOperator (shape.Diameter - parameters.EffectiveWidthOfPipeModel, 2.0) * System.Math.PI / 4.0;
                    break;

                default:
                    throw new NotSupportedException ();
            }

            return parameters;
        }

        #endregion S_S_A Calculation code
    }
}
