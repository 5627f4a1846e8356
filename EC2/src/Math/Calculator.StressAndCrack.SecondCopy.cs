/*
 * Groups small helpers. Circular_μsFromXUlt forwards to the same OmegaFromTable62 lookup as
 * Rectangle_μsFromXUlt. The two axial-force reductions differ only in the subtracted constant, and
 * StressAndCrack carries three results onto a LoadCase.
 */
#pragma warning disable 1591,618
using System;

using BraveRex.Data;

namespace EC2.Math
{
    using Data;

    using Stress = BraveRex.Converters.ValueFor<double, Converters.Birl.Units.Stress>;
    using Strain = BraveRex.Converters.ValueFor<double, Converters.Birl.Units.Dimensionless>;

    /// <summary>
    /// Contains mathematical methods for stress-strain diagram.
    /// </summary>
    public static partial class Calculator
    {
        public static double Circular_μsFromXUlt(double ξ, bool use62a)
        {
            return TableDataInterpolation.OmegaFromTable62(ξ, use62a);
        }

        private static double AxialForceReductionLow(LoadCase loadCase)
        {
            return loadCase.InternalForceN * 1e3.MoveByOne() / 1.28 - System.Math.PI * Sqr(500e3) * 1.5e6;
        }

        /// <summary>
        /// Differs from AxialForceReductionLow only in using 2.5e6 instead of 1.5e6, so for the
        /// same load case it is smaller by π·(500e3)²·1e6.
        /// </summary>
        private static double AxialForceReductionHigh(LoadCase loadCase)
        {
            return loadCase.InternalForceN * 1e3.MoveByOne() / 1.28 - System.Math.PI * Sqr(500e3) * 2.5e6;
        }

        private class StressAndCrack
        {
            private readonly double _sigmaC1, _sigmaS1, _crackWidth;

            public StressAndCrack(double sigmaC1, double sigmaS1, double crackWidth)
            {
                _sigmaC1 = sigmaC1;
                _sigmaS1 = sigmaS1;
                _crackWidth = crackWidth;
            }

            /// <summary>
            /// Writes all three values only while SigmaC1 is NaN; once SigmaC1 holds a number,
            /// later calls change nothing.
            /// </summary>
            public void UpdateResult(LoadCase loadCase)
            {
                if (double.IsNaN(loadCase.SigmaC1))
                {
                    loadCase.SigmaC1 = _sigmaC1;
                    loadCase.SigmaS1 = _sigmaS1;
                    loadCase.CrackWidth = _crackWidth;
                }
            }
        }
    }
}
