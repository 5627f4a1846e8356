/*
 * Fills the product protection data, builds and runs a CProtG check for one module, and turns the
 * outcome into an integer code from CompareCodeCalculator. ReducedVersion cuts the version down
 * before it reaches protection. The caller gets the created CProtG back through the ref parameter.
 */
namespace NorvaRo.Licensing
{
	using NorvaRo.Licensing.Interface;
	using NorvaRo.Licensing.ProdValues;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public static class ProtectionExecute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReducedVersion(string version, int dots)
		{
			if (string.IsNullOrWhiteSpace(version))
			{
				return version;
			}
			int length = 0;
			if (version.Length > 1)
			{
				for (int i = 0; i < dots; i++)
				{
					// Each pass moves to the next dot after the current one, and a missing dot
					// gives -1, which Max ignores. For "1.2.3" with dots 2, the indexes are 1 then
					// 3, giving "1.2".
					length = Math.Max(version.IndexOf('.', length + 1), length);
				}
			}
			return version.Substring(0, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int ProtectionFailed(ref CProtG prot, ref ProtStructVProd protStruct, string prodName, string prodCode, string modCode, string version, string cultureName, int dots, IList<int> factors)
		{
			// The structure is filled with this single module only when Check(60) returns false.
			// PROD_CODE is static, so every instance shares it.
			if (!ProtectedStrings.Check(60))
			{
				protStruct.PROD_NAME = prodName;
				ProtStructVProd.PROD_CODE = prodCode;
				protStruct.MOD_NUM = 1;
				protStruct.MOD_CODES = new string[] { modCode };
				protStruct.MOD_NAMES_PL = new string[] { ProtectedStrings.Get(4572) };
				protStruct.MOD_NAMES_FR = new string[] { ProtectedStrings.Get(4610) };
				protStruct.MOD_NAMES_EN = new string[] { ProtectedStrings.Get(4646) };
				protStruct.MOD_NAMES_RU = new string[] { ProtectedStrings.Get(4682) };
				protStruct.MOD_CODE_VAL = new bool[1];
			}
			protStruct.PROD_VER_CUR_VAL = ReducedVersion(version, dots);
			protStruct.PROD_TRIAL_DAYS = 30;
			prot = new CProtG(cultureName, protStruct);
			// Each outcome picks a different index into factors: 3 for a failed module check after
			// init, 9 after manage, 1 when manage fails, and 0 otherwise. The modulo throws if
			// factors is empty.
			if (prot.CProtGInit())
			{
				if (!prot.CProtGCheck(modCode))
				{
					return CompareCodeCalculator.Calculate(version, factors, dots, 3 % factors.Count);
				}
			}
			else if (prot.CProtGType() != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE)
			{
				if (prot.CProtGManage())
				{
					if (!prot.CProtGCheck(modCode))
					{
						return CompareCodeCalculator.Calculate(version, factors, dots, 9 % factors.Count);
					}
				}
				else
				{
					return CompareCodeCalculator.Calculate(version, factors, dots, 1 % factors.Count);
				}
			}
			return CompareCodeCalculator.Calculate(version, factors, dots, 0 % factors.Count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int CalcCompareCode(IList<int> scales, string version, int position, int factor)
		{
			// Both values go into static members of CompareCodeCalculator before Compute runs, so
			// they stay set for later calls.
			CompareCodeCalculator.Factor = factor;
			CompareCodeCalculator.Position = position;
			return CompareCodeCalculator.Compute(version, scales);
		}
	}
}
