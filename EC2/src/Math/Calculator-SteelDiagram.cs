/*
 * Finds ξ by a stepping search. ξFromInclinationOverTableValue gets ε_cf from ComputeEpsilonCf,
 * converts it to promille, and passes it to ξFromInclination. That method starts from
 * OmegaXFromEpsilonCf and lowers its guess until IsInclinationSatisfied holds.
 * KcfFromPlasticFCtable is a separate piecewise factor.
 */
using System;

using BraveRex.Data;

namespace EC2.Math
{
    using Converters.Birl;
    using Data;
    using Fem.Lab.Math.Functions;
    using Stress = BraveRex.Converters.ValueFor<double, Units.Stress>;
    using Strain = BraveRex.Converters.ValueFor<double, Units.Dimensionless>;

    /// <summary>
    /// Contains mathematical methods for steel diagram.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Gets ξk value from given values using table values.
        /// </summary>
        public static double ξFromInclinationOverTableValue(BraveRex.Data.Strain epsilonNc, Stress fcd, Stress fyd)
        {
            return ξFromInclination(epsilonNc, ComputeEpsilonCf(epsilonNc, fcd, fyd).Value.ValueToPromil());
        }

        /// <summary>
        /// Each pass lowers x0 by 0.0005 (0.5 → 0.4995 → 0.4990) and stores it as the result, so
        /// both ξ arguments of IsInclinationSatisfied are equal on every check. Once
        /// IsBelowLimit(x0, 0.01) is true, the loop stops with εN / 0.035 instead; for example,
        /// 0.0035 gives 0.1.
        /// </summary>
        private static double ξFromInclination(BraveRex.Data.Strain epsilonNC, double epsilonCF)
        {
            double x0 = OmegaXFromEpsilonCf(epsilonCF);

            double result = x0;

            var epsilonN = epsilonNC.Value;
            while (!IsInclinationSatisfied(x0, epsilonCF, result, epsilonN))
            {
                x0 -= 0.0005;
                if (!IsBelowLimit(x0, 0.01))
                {
                    result = x0;
                }
                else
                {
                    x0 = OmegaXFromEpsilonCf(epsilonCF);
                    result = epsilonN / 0.035;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// When εN ≤ 0.002, returns 1 below ω = 0.2 and 2.25 − 5.5ω + 6.25ω² from there on (1.4 at
        /// ω = 0.2). Otherwise it keeps that value only while ω / (2(0.5 − ω/6)²) is under a limit,
        /// and returns 0.9 if not. The limit is 0.05 for fcd ≤ 30 MPa and a term in fyd and fcd
        /// above that.
        /// </summary>
        private static double KcfFromPlasticFCtable(Stress fyd, Stress fcd, double epsilonN, double omega)
        {
            if (omega < 0.2)
            {
                if (fcd <= 30.MPaToValue())
                {
                    if (epsilonN <= 0.002)
                    {
                        return 1;
                    }

                    return omega / (2 * Sqr(0.5 - omega / 6)) < 0.05 ? 1 : 0.9;
                }

                if (epsilonN <= 0.002)
                {
                    return 1;
                }

                return omega / (2 * Sqr(0.5 - omega / 6)) < fyd.ValueToMega() / 10 + 9.8 / Sqr(fcd.ValueToMega() - 25.3) ? 1 : 0.9;
            }

            var fromFormula = 2.25 - 5.5 * omega + 6.25 * Sqr(omega);
            if (fcd <= 30.MPaToValue())
            {
                if (epsilonN <= 0.002)
                {
                    return fromFormula;
                }

                return omega / (2 * Sqr(0.5 - omega / 6)) < 0.05 ? fromFormula : 0.9;
            }

            if (epsilonN <= 0.002)
            {
                return fromFormula;
            }

            return omega / (2 * Sqr(0.5 - omega / 6)) < fyd.ValueToMega() / 200000 + 5 / Sqr(fcd.ValueToMega() - 30) ? fromFormula : 0.9;

        }

        /// <summary>
        /// An εN of zero makes the right side infinite or NaN.
        /// </summary>
        private static bool IsInclinationSatisfied(double omega, double epsilonCF, double x0, double epsilonN)
        {
            double left = AngleFunctionB(System.Math.Sqrt((epsilonCF + 0.002) / 0.035) * 100 * (1 - omega) / 2);
            double right = Sqr(AngleFunctionB(100 * (1 - x0) / 2)) / epsilonN;

            return left < right;
        }
    }
}
