/*
 * Computes the positive and negative design bending resistances of a reinforced concrete section
 * for the current load case. It writes them back into the case data together with the total
 * reinforcement area, the neutral axis depth and over-reinforcement flags. DesignSimpleBending and
 * DesignSectionBending read As1 and As2 and reject the case when both are zero. They evaluate
 * sagging with As1 as tension steel, and hogging by swapping the covers and the areas.
 * CalcBendingResistance does the rectangular-section work from shared static section values and
 * from table lookups keyed by the mechanical ratio omega. It first tries a balanced solution and
 * otherwise iterates the steel strains until they settle.
 */
using System;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region Design Criterion

        /// <summary>
        /// Calculates the positive and negative bending resistances of the simple bending load case
        /// </summary>
        private static void DesignSimpleBending(ProjectData project)
        {
            var loadCase = (LoadCase)GetCaseForCheckboxes(project.Issue.Analysis.SimpleBending);

            var as1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(loadCase)));
            var as2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(loadCase)));
            // One face may have zero area, but with both zero there is no steel to resist a moment
            // in either direction.
            if (as1 == 0 && as2 == 0)
                throw new Exception(Properties.Resources.ValueOfAs1OrAs2ShouldBeNonZero);

            double depthPositive, depthNegative;
            bool exceedsPositive, exceedsNegative;

            #region Positive bending

            var mRdSingle = CalcBendingResistance(B, BottomCover, TopCover, as1, 0, out depthPositive, out exceedsPositive);
            // The larger of the singly and doubly reinforced results is kept. This second call
            // overwrites depthPositive and exceedsPositive, so the stored depth and flag come from
            // the doubly reinforced evaluation.
            var mRdDouble = CalcBendingResistance(B, BottomCover, TopCover, as1, as2, out depthPositive, out exceedsPositive);
            var mRdPositive = System.Math.Max(mRdSingle, mRdDouble);

            SetPositiveLimitExceeded(GetRoData(loadCase), exceedsPositive);
            // A negative result, or no bottom steel at all, is stored as zero sagging resistance.
            SetPositiveResistance(loadCase.Load, (BraveRex.Data.DataCell)(mRdPositive < 0 || as1 == 0 ? 0 : mRdPositive));

            #endregion

            #region Negative bending

            // Hogging swaps roles: the top cover becomes the tension cover, As2 the tension steel,
            // and As1 the compression steel in the doubly reinforced call.
            var mRdNegativeSingle = CalcBendingResistance(B, TopCover, BottomCover, as2, 0, out depthNegative, out exceedsNegative);
            var mRdNegativeDouble = CalcBendingResistance(B, TopCover, BottomCover, as2, as1, out depthNegative, out exceedsNegative);
            var mRdNegative = System.Math.Max(mRdNegativeSingle, mRdNegativeDouble);

            SetNegativeLimitExceeded(GetRoData(loadCase), exceedsNegative);
            // Hogging resistance is stored with a minus sign, e.g. mRdNegative 120 is written as
            // -120, or as 0 when As2 is zero.
            SetNegativeResistance(loadCase.Load, ToDataCell(mRdNegative < 0 || as2 == 0 ? 0 : -mRdNegative));

            #endregion

            // The stored area is the sum of both faces, e.g. As1 8 and As2 4 give 12.
            SetAs(GetCaseArea(loadCase), ToDataCell(as1 + as2));
            // The larger of the two neutral axis depths is reported.
            SetNeutralAxisDepth(GetRoData(loadCase), ToDataCell(System.Math.Max(depthPositive, depthNegative)));
        }

        /// <summary>
        /// Calculates the bending resistance of a section with tension and compression reinforcement
        /// </summary>
        private static double CalcBendingResistance(double width, double tensionCover, double compressionCover, double tensionArea, double compressionArea, out double neutralAxisDepth, out bool exceedsLimit)
        {
            exceedsLimit = false;

            // Effective depth to the tension steel, e.g. H 500 and tensionCover 50 give 450.
            // coverRatio is then 50/450 ≈ 0.111 and feeds the compression strain lookup.
            var depth = H - tensionCover;
            var coverRatio = compressionCover / depth;
            // b·d·fcd is the reference force that normalises every omega below and, times d,
            // scales the capacity coefficient.
            var concreteForce = width * depth * Fcd;

            // Capping compression steel at the tension area keeps the net steel term in the first
            // omega from going negative.
            if (compressionArea > tensionArea)
                compressionArea = tensionArea;

            var omega = (tensionArea - compressionArea) * Fyd / concreteForce;
            // Above the table maximum the section is flagged as over-reinforced and a warning is
            // queued, but the calculation continues.
            if (omega > TableDataInterpolation.ω_max_62c)
            {
                exceedsLimit = true;
                warningCollector.AddWarning(Properties.Resources.SectionIsOverReinforced, null);
            }

            // Yield strain is recomputed on each call and held in shared state; every yield test
            // and iteration below compares against it.
            EpsilonYd = Fyd / Es;

            // Only a NaN balanced result falls through to the strain-based iteration.
            var resistance = CalcBalancedBendingResistance(depth, tensionArea, compressionArea, width, compressionCover, out neutralAxisDepth);
            if (!double.IsNaN(resistance))
                return resistance;

            // A face without steel gets strain zero instead of a table lookup.
            var tensionStrain = tensionArea == 0 ? 0 : TableDataInterpolation.Es1FromTable62FromOmega(omega, assignCombinationTypes);
            var compressionStrain = compressionArea == 0 ? 0 : TableDataInterpolation.Es2FromTable62FromOmega(omega, coverRatio, assignCombinationTypes);

            var tensionYields = Rounded(tensionStrain) >= EpsilonYd;
            var compressionYields = Rounded(compressionStrain) >= EpsilonYd;
            // bothYield is fixed here, before the iterations, and later decides whether
            // compression steel stress is taken as Fyd.
            var bothYield = tensionYields && compressionYields;
            var iteration = 0;

            #region Compression steel strain

            if (compressionYields)
                compressionStrain = EpsilonYd;
            else
            {
                var strain = Rounded(compressionStrain);
                var difference = 2.0;
                var previous = strain;
                // Fixed-point loop in which the compression steel stress from the current strain
                // changes omega, which yields a new strain. It stops once successive rounded
                // strains differ by at most 0.1% of the strain. The starting difference of 2.0
                // forces at least one pass.
                while (difference > 0.001 * Rounded(strain))
                {
                    // If the strain reaches yield mid-iteration, the result is taken halfway
                    // between the first table strain and yield, e.g. 0.0015 and 0.002 give
                    // 0.00175.
                    if (!(Rounded(strain) < EpsilonYd))
                    {
                        strain = (Rounded(compressionStrain) + EpsilonYd) / 2;
                        break;
                    }

                    var yieldStress = Rounded(EpsilonYd * Es);
                    var steelStress = Rounded(strain * Es);
                    omega = (tensionArea * yieldStress - compressionArea * steelStress) / concreteForce;
                    strain = TableDataInterpolation.Es2FromTable62FromOmega(omega, coverRatio, assignCombinationTypes);
                    difference = System.Math.Abs(Rounded(Rounded(strain) - Rounded(previous)));

                    // After a little over a thousand passes without settling, the compression
                    // strain falls back to zero.
                    if (iteration > 1000)
                    {
                        strain = 0;
                        break;
                    }

                    iteration++;
                    previous = strain;
                }

                compressionStrain = strain;
            }

            #endregion

            #region Tension steel strain

            if (tensionYields)
                tensionStrain = EpsilonYd;
            else
            {
                var strain = tensionStrain;
                var bestDifference = double.PositiveInfinity;
                var bestStrain = 0.0;
                var remaining = 100000;
                var difference = 2.0;
                var previous = strain;
                // Mirrors the compression loop with the compression steel held at yield stress.
                // Convergence is a relative change below 1%, within a budget of 100000 passes.
                while (difference > 0.01 && remaining > 0)
                {
                    var steelStress = Rounded(strain * Es);
                    var yieldStress = Rounded(EpsilonYd * Es);
                    omega = (tensionArea * steelStress - compressionArea * yieldStress) / concreteForce;
                    strain = System.Math.Abs(TableDataInterpolation.Es1FromTable62FromOmega(omega, assignCombinationTypes));
                    difference = System.Math.Abs(Rounded(strain) - System.Math.Abs(previous)) / System.Math.Abs(strain);

                    // Tracks the strain with the smallest relative change seen, for use if the
                    // budget runs out.
                    if (difference < bestDifference)
                    {
                        bestDifference = difference;
                        bestStrain = strain;
                    }

                    previous = strain;
                    remaining--;
                }

                // The budget only reaches zero when no pass converged, and then the best tracked
                // strain replaces the last one.
                tensionStrain = remaining > 0 ? strain : bestStrain;
            }

            #endregion

            var tensionStress = Rounded(tensionStrain * Es);
            var compressionStress = Rounded(compressionStrain * Es);
            // The final omega uses the settled stresses of both faces.
            omega = (tensionArea * tensionStress - compressionArea * compressionStress) / concreteForce;

            var mu = TableDataInterpolation.CapacityCoeffFromTable62FromOmega(omega, assignCombinationTypes);
            var compressionSteelStress = bothYield ? Fyd : compressionStress;
            // Moment about the tension steel is the concrete part mu·b·d²·fcd plus the compression
            // steel force times its lever arm, e.g. area 4, stress 400 and d − cover = 450 − 50
            // give 4·400·400.
            var result = mu * depth * concreteForce + compressionArea * compressionSteelStress * (depth - compressionCover);

            // Neutral axis depth is the table's relative depth ξ times d.
            neutralAxisDepth = depth * TableDataInterpolation.KsiFromTable62FromOmega(omega, assignCombinationTypes);
            return result;
        }

        /// <summary>
        /// Calculates the positive and negative bending resistances according to the section type
        /// </summary>
        private static void DesignSectionBending(ProjectData project)
        {
            var loadCase = (LoadCase)GetCaseForCheckboxes(project.Issue.Analysis.SimpleBending);

            var as1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(loadCase)));
            var as2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(loadCase)));
            if (as1 == 0 && as2 == 0)
                throw new Exception(Properties.Resources.ValueOfAs1OrAs2ShouldBeNonZero);

            double depthPositive;
            bool exceedsPositive;

            #region Positive bending

            // Sagging uses the top flange width and thickness with As1 in tension.
            var mRdPositive = CalcFlangedBendingResistance(FlangeWidth, FlangeThickness, BottomCover, TopCover, as1, as2, out depthPositive, out exceedsPositive);

            // This flag is replaced below by the combined positive-or-negative result.
            SetLimitExceeded(GetRoData(loadCase), exceedsPositive);
            SetPositiveResistance(loadCase.Load, ToDataCell(mRdPositive < 0 ? 0 : mRdPositive));

            #endregion

            #region Negative bending

            // These defaults remain for section types the switch does not handle, giving zero
            // hogging resistance.
            var mRdNegative = 0.0;
            var depthNegative = 0.0;
            var exceedsNegative = false;

            var sectionType = GetSectionType(GetShapeData(project.Element));
            // Under hogging, rectangular, L and T sections are treated as rectangles of width B,
            // while H shapes use the bottom flange as the compression zone.
            switch (sectionType)
            {
                case SectionType.Rectangular:
                case SectionType.LShape:
                case SectionType.TShape:
                    mRdNegative = CalcBendingResistance(B, TopCover, BottomCover, as2, as1, out depthNegative, out exceedsNegative);
                    break;
                case SectionType.HShape:
                    mRdNegative = CalcFlangedBendingResistance(BottomFlangeWidth, BottomFlangeThickness, TopCover, BottomCover, as2, as1, out depthNegative, out exceedsNegative);
                    break;
            }

            SetLimitExceeded(GetRoData(loadCase), exceedsPositive || exceedsNegative);
            // Same sign convention as simple bending: hogging is stored negative, or zero when As2
            // is zero or the result is negative.
            SetNegativeResistance(loadCase.Load, (BraveRex.Data.DataCell)(mRdNegative < 0 || as2 == 0 ? 0 : -mRdNegative));

            #endregion

            ((AreaData)GetCaseArea(loadCase)).As = ToDataCell(as1 + as2);
            // As in simple bending, the deeper of the two neutral axes is stored; it stays at the
            // positive depth when no negative case ran.
            SetNeutralAxisDepth(GetRoData(loadCase), ToDataCell(System.Math.Max(depthPositive, depthNegative)));
        }

        #endregion
    }
}
