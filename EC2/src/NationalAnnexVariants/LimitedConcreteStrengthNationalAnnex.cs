/*
 * Caps fck at 6E+07 when computing the minimum shear coefficient, and fixes k6 at 0.8.
 */
using System;
using System.Linq;
using NationalAnnexVariants;

namespace NationalAnnexVariants
{
    internal class LimitedConcreteStrengthNationalAnnex : EC2.NationalAnnex.NationalAnnex
	{
		public override double ShearCoefficientNiMin(double k, double fck, double gammaC, double d_eff)
		{
			// Any fck above the cap gives the same result as 6E+07. For example, 8E+07 uses
			// sqrt(60) rather than sqrt(80).
			double value = global::System.Math.Min(6E+07, fck);
			double val = 0.075 / gammaC * global::System.Math.Pow(k, 1.5);
			return val * global::System.Math.Pow(value * 1E-06, 0.5) * 1E+06;
		}

		public override double Get_k6_ForRedistributionFactor(double t)
		{
			return 0.8;
		}
	}
}
