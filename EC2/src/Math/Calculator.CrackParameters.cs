/*
 * Computes cracked-section values for crack-width checks from static members shared across the
 * class, such as Cover, B, H, Radius, the flange sizes and the coefficients table.
 * SetEffectiveTensionArea writes the effective tension area for the current section shape into a
 * PhaseIICoeffs object. IterativeCalculationRangeCompresionZone_x lowers a trial compression depth
 * step by step, and CheckStressAtDepth rewrites transformed area, centroid and inertia into the
 * same PhaseIICoeffs on each trial. Get_k2 and GetS_r_max turn load type, strains, cover and bar
 * size into crack coefficients and a maximum crack spacing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetPolygonFactor(int sideCount, ShapeSettings shapeSettings)
        {
            // Twice Sin(π/n) is the side length of a unit-radius polygon, and dividing by twice
            // Tan(π/n) leaves the apothem; with the usual trig functions the result is Cos(π/n),
            // about 0.707 for 4 sides.
            double sideLength = 2d * Sin(System.Math.PI / sideCount);
            return sideLength / (2d * Tan(System.Math.PI / sideCount));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetEffectiveTensionArea(SectionType sectionType, PhaseIICoeffs phaseIICoeffs)
        {
            // Each band depth below is bounded through bis by this doubled
            // Cover and by half the matching dimension.
            double effectiveDepth = 2 * Cover;
            double depth1, depth2, depth3, depth4, depth5, flangeOverhang, webLength, halfAngle, polygonSize;

            // Section types not listed here leave A_ceff unchanged.
            switch (sectionType)
            {
                case SectionType.Rectangular:
                    depth1 = GetMinimum(effectiveDepth, H / 2);
                    depth2 = GetMinimum(effectiveDepth, B / 2);
                    // Gross area minus an inner core shrunk by 2·depth each way; taking GetMinimum
                    // as the smaller value, B=300, H=500, Cover=30 give depths 60 and 60 and
                    // 150000 − 440·180 = 70800.
                    phaseIICoeffs.A_ceff = B * H - (H - 2 * depth1) * (B - 2 * depth2);
                    break;

                case SectionType.LShape:
                    depth1 = GetMinimum(effectiveDepth, H / 2);
                    depth2 = GetMinimum(effectiveDepth, B / 2);
                    depth3 = GetMinimum(effectiveDepth, FlangeThickness / 2);
                    depth4 = GetMinimum(effectiveDepth, FlangeWidth / 2);
                    flangeOverhang = FlangeWidth - B;
                    // Web area less its inner core, plus the overhang strip FlangeWidth − B less
                    // the part of it deeper than depth3 from either flange face.
                    phaseIICoeffs.A_ceff = B * H - (B - 2 * depth2) * (H - depth1 - depth3) + (FlangeThickness * flangeOverhang - (flangeOverhang - depth4 + depth2) * (FlangeThickness - 2 * depth3));
                    break;

                case SectionType.TShape:
                    depth1 = GetMinimum(effectiveDepth, H / 2);
                    depth2 = GetMinimum(effectiveDepth, B / 2);
                    depth3 = System.Math.Min(effectiveDepth, FlangeThickness / 2);
                    depth4 = GetMinimum(effectiveDepth, FlangeWidth / 2);
                    webLength = H - FlangeThickness;
                    // Flange area less its core, plus the web below the flange less its core; the
                    // web core is lengthened by depth3 because the flange band already covers that
                    // part.
                    phaseIICoeffs.A_ceff = FlangeWidth * FlangeThickness - (FlangeWidth - 2 * depth4) * (FlangeThickness - 2 * depth3) + (webLength * B - (webLength - depth1 + depth3) * (B - 2 * depth2));
                    break;

                case SectionType.HShape:
                    depth2 = GetMinimum(effectiveDepth, B / 2);
                    depth4 = GetMinimum(effectiveDepth, FlangeWidth / 2);
                    depth3 = GetMinimum(effectiveDepth, FlangeThickness / 2);
                    depth5 = GetMinimum(effectiveDepth, BottomFlangeThickness / 2);
                    // Gross area of both flanges and the web, minus the three cores; the web core
                    // is lengthened by depth3 and depth5, which the flange cores already exclude.
                    phaseIICoeffs.A_ceff = FlangeWidth * FlangeThickness + BottomFlangeThickness * BottomFlangeWidth + B * (H - FlangeThickness - BottomFlangeThickness) - ((FlangeThickness - 2 * depth3) * FlangeWidth + (BottomFlangeThickness - 2 * depth5) * BottomFlangeWidth + (B - 2 * depth2) * (H - FlangeThickness - BottomFlangeThickness + depth3 + depth5));
                    break;

                case SectionType.Circular:
                    // Half an annulus of width Cover: Radius 200 and Cover 40 give π·(40000 −
                    // 25600)/2 ≈ 22619.
                    phaseIICoeffs.A_ceff = System.Math.PI * (Sqr(Radius) - Sqr(Radius - Cover)) / 2;
                    break;

                case SectionType.Polygonal:
                    // The per-side term is multiplied back by
                    // NumBars, which must be non-zero.
                    halfAngle = System.Math.PI / NumBars;
                    polygonSize = Radius * Cos(halfAngle);
                    depth1 = GetMinimum(effectiveDepth, polygonSize / 2);
                    // Each side contributes a band of depth depth1 inside a triangle of height
                    // polygonSize; its area is (a² − (a − d)²)·Tan(π/n), summed over all sides and
                    // halved.
                    phaseIICoeffs.A_ceff = NumBars * (Sqr(polygonSize) - Sqr(polygonSize - depth1)) * Tan(halfAngle) / 2;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckStressAtDepth(double x, double d_eff, double hf, double b, double b_eff, double α_e, double A_s1, double A_s2, double Nc, double Mc, double eccentricity, PhaseIICoeffs phaseIICoeffs)
        {
            // If the compression depth lies within the flange, the zone is treated as one
            // rectangle of width b_eff.
            if (x <= hf)
            {
                hf = 0;
                b = b_eff;
            }

            // Transformed area: compressed concrete plus both steel areas scaled by α_e.
            double area = (x - hf) * b + hf * b_eff + α_e * (A_s1 + A_s2);
            double firstMoment = (x - hf) * b * (0.5 * (x - hf) + hf) + hf * b_eff * 0.5 * hf + α_e * A_s1 * d_eff + α_e * A_s2 * TopCover;
            double centroid = firstMoment / area;
            // Own inertia of each concrete part plus parallel-axis terms about the centroid, with
            // steel at d_eff and TopCover.
            double inertia = b * System.Math.Pow(x - hf, 3) / 12 + hf * hf * hf * b_eff / 12 + hf * b_eff * (centroid - 0.5 * hf) * (centroid - 0.5 * hf) + b * (x - hf) * PowOperator(x - 0.5 * (x - hf) - centroid, 2d) + α_e * A_s1 * (d_eff - centroid) * (d_eff - centroid) + α_e * A_s2 * (centroid - TopCover) * (centroid - TopCover);
            // Axial stress plus bending stress at depth x; the trial passes when this is zero or
            // negative.
            double stress = Nc / area + (x - centroid) * (Mc * eccentricity) / inertia;

            // These are written on every call, so after a search they describe the last depth
            // tried.
            phaseIICoeffs.Aii = area;
            phaseIICoeffs.x0 = centroid;
            phaseIICoeffs.Iii = inertia;

            return stress <= 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IterativeCalculationRangeCompresionZone_x(double h, double d_eff, double hf, double b, double b_eff, double α_e, double A_s1, double A_s2, double Nc, double Mc, double eccentricity, out double x, PhaseIICoeffs phaseIICoeffs)
        {
            // In the units of h; h = 0.5 needs up to about 500 trials.
            const double step = 0.001;

            double depth = h;
            bool found = CheckStressAtDepth(depth, d_eff, hf, b, b_eff, α_e, A_s1, A_s2, Nc, Mc, eccentricity, phaseIICoeffs);
            // Stops at the first passing depth, or once depth reaches zero or below; in that case
            // x ends at or below zero and false is returned.
            while (!found && depth > 0)
            {
                depth -= step;
                found = CheckStressAtDepth(depth, d_eff, hf, b, b_eff, α_e, A_s1, A_s2, Nc, Mc, eccentricity, phaseIICoeffs);
            }

            x = depth;
            return found;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Get_k2(EC2.Data.LoadsType loadType, double ε_s1, double ε_s2)
        {
            EC2.Data.CrackCoefficients crackCoefficients = (EC2.Data.CrackCoefficients)GetCrackCoefficients(coefficients);

            // A value held in the coefficients is returned in place of the load-type rule unless
            // it is marked automatic (GetIsAuto).
            if (!GetIsAuto(GetK2(crackCoefficients)))
            {
                // A fixed value replaces the load-type rule below.
                return ToDouble(GetK2(crackCoefficients));
            }

            switch (loadType)
            {
                case EC2.Data.LoadsType.AxialForce:
                    return 1d;
                case EC2.Data.LoadsType.AxialForceWithBending:
                    {
                        // With ε_s1 = 0.002 and ε_s2 = 0.001, and GetMaxExternalMoment giving the
                        // larger, the result is 0.5·0.003/0.002 = 0.75; εMax must be non-zero.
                        double εMax = GetMaxExternalMoment(ε_s1, ε_s2);
                        double εMin = GetMinimum(ε_s1, ε_s2);
                        return 0.5 * (εMax + εMin) / εMax;
                    }
                default:
                    // Covers SimpleBending and every other load type.
                    return 0.5;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetS_r_max(ElementData element, LoadCase SLSCase, double ρ_p_eff, double ε1, double ε2)
        {
            // Diameter of the selected tension bar; it feeds both the cover adjustment and the
            // spacing term.
            double barDiameter = (double)GetBarSize(((BraveRex.Data.Selector<BarThickness>)GetTensionBarsThicknesses(element)).SelectedClone);
            LoadData loadData = (LoadData)GetLoad(SLSCase);
            double cover = 0d;
            bool useElementCover = GetUseCnom(GetCalculation(element));
            double elementCover = (double)CellToBoxedDouble(GetCnom(GetCalculation(element)));

            // The element cover is used as stored, without the half-bar reduction below.
            if (useElementCover)
            {
                cover = elementCover;
            }
            else
            {
                LoadsType loadsType = GetLoadType(loadData);
                double moment = 0d;

                switch (loadsType)
                {
                    case LoadsType.AxialForce:
                        cover = Cover;
                        break;
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        if (loadsType == LoadsType.SimpleBending)
                        {
                            moment = (double)CellToBoxedDouble(GetMmin(loadData));
                        }
                        else
                        {
                            moment = (double)CellToBoxedDouble(loadData.M);
                        }

                        // The sign of the moment, matched against
                        // applyCoefficientTables, picks which face distance applies.
                        cover = (moment < 0d == applyCoefficientTables) ? TopCover : BottomCover;
                        break;
                }

                // Reduces the derived distance by half the bar diameter; load types not matched
                // above reach this with cover still 0, so the result is negative.
                cover -= barDiameter / 2d;
            }

            CrackCoefficients crackCoefficients = (CrackCoefficients)GetCrackCoefficients(coefficients);
            double k1 = (double)CellToBoxedDouble(GetK1(crackCoefficients));
            double k2 = GetK2ForLoad(GetLoadType(loadData), ε1, ε2);
            double k3 = GetK3ForCrackCalculation(EC2.NationalAnnex.NationalAnnexContext.GetAnnex(), elementCover, cover);
            double k4 = (double)CellToBoxedDouble(GetK4(crackCoefficients));

            // For this standard name with the EN1992_3 crack standard, the four coefficients
            // computed above are replaced by fixed values.
            if (AreEqual(((CultureInfo)GetConstructionStandard(GetCalculation(element))).Name, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(24988))
                && GetCrackCalculationStandard(GetCalculation(element)) == EC2.Data.CalculationData.CrackCalculationStandardType.EN1992_3)
            {
                k1 = 1d;
                k2 = 1d;
                k4 = 0.2777777777777778;
                k3 = 2d;
            }

            // With cover 30, bar 16, ρ_p_eff 0.02, k1 0.8, k2 0.5, k3 3.4 and k4 0.425: 102 +
            // 0.17·16/0.02 = 102 + 136 = 238; ρ_p_eff must be non-zero.
            return k3 * cover + k1 * k2 * k4 * barDiameter / ρ_p_eff;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetScaledRatio(double divisor, double factor)
        {
            double function = 0.4;
            // For divisor 2 and factor 5 the result is
            // 0.4·Fctm/2·11; divisor must be non-zero.
            return function * Fctm / divisor * (1d + factor * divisor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ScaleValue(double value)
        {
            // Multiplies by 10⁹, so 2.1e-4 becomes 2.1e5.
            double function = value * PowOperator(10d, 9d);
            return function;
        }
    }
}
