/*
 * The minimum shear coefficient depends on d_eff in three bands: a factor of 0.0525 up to 0.6, a
 * linear fall up to 0.8, and 0.0375 beyond. The redistribution factors are fixed, or switch at
 * 5E+07.
 */
using NationalAnnexVariants;
using System;
using System.Xml.Serialization;

namespace NationalAnnexVariants
{
    class DepthDependentShearNationalAnnex : EC2.NationalAnnex.NationalAnnex
	{
		public override double ShearCoefficientNiMin(double k, double fck, double gammaC, double d_eff)
		{
			double a;
			if (d_eff <= 0.6)
			{
				return 0.0525 / gammaC * global::System.Math.Pow(k, 1.5) * global::System.Math.Pow(fck * 1E-06, 0.5) * 1E+06;
			}
			else if (d_eff <= 0.8)
			{
				// The line meets both constant bands, 0.0525 at d_eff 0.6 and 0.0375 at 0.8, so
				// the coefficient is continuous. For example, d_eff = 0.7 gives 0.045.
				a = (-0.075 * d_eff + 0.0975) / gammaC;
			}
			else
			{
				return 0.0375 / gammaC * global::System.Math.Pow(k, 1.5) * global::System.Math.Pow(fck * 1E-06, 0.5) * 1E+06;
			}
			double num = global::System.Math.Pow(k, 1.5) * global::System.Math.Pow(fck * 1E-06, 0.5) * 1E+06;
			return a * num;
		}

		public override double Get_k5_ForRedistributionFactor(double t, double p)
		{
			// A value of exactly 5E+07 still takes the lower factor.
			if (p <= 5E+07)
			{
				return 0.7;
			}
			return 0.8;
		}

		public override double Get_k6_ForRedistributionFactor(double t)
		{
			if (t <= 5E+07)
			{
				return 0.85;
			}
			return 1.0;
		}

		public override double Get_k2_ForRedistributionFactor(double t)
		{
			return 0.8;
		}

		public override double Get_k4_ForRedistributionFactor(double t)
		{
			return 0.8;
		}
	}
}
