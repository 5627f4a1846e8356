/*
 * Fixes k2 at 1.1 and k6 at 1.0, and makes k5 depend on t raised by 5 percent.
 */
using System;
using System.Xml.Serialization;

namespace NationalAnnexVariants
{
    class CustomRedistributionNationalAnnex : EC2.NationalAnnex.NationalAnnex
	{
		public override double Get_k5_ForRedistributionFactor(double t, double p)
		{
			// The branch is taken when t ≥ about 0.0238. For example, t = 0.05 gives max(0.9 −
			// 0.169, 0.67) ≈ 0.73.
			if (100.0 * t * 1.05 >= 2.5)
			{
				return global::System.Math.Max(0.9 - 3.21 * t * 1.05, 0.67);
			}
			return 1.0;
		}

		public override double Get_k2_ForRedistributionFactor(double t)
		{
			return 1.1;
		}

		public override double Get_k6_ForRedistributionFactor(double t)
		{
			return 1.0;
		}
	}
}
