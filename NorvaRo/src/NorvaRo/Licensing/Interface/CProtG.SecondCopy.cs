/*
 * Gives callers one entry point for license and dongle checks, built on a single ProtStruct that
 * the constructor shares with ProtTools so both see the same state. CProtGManage shows a modal
 * form, then revalidates the license when initialization succeeded and a dongle check passes.
 * CProtGCheck requires initialization, a dongle and a valid license before reporting a module's
 * flag.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using NorvaRo.Licensing.ProdValues;

namespace NorvaRo.Licensing.Interface
{
	public class CProtG
	{
		private ProtStruct protStruct;

		private ProtTools protTools;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CProtG(string l, ProtStructVProd vP)
		{
			// Runs before any form is created, so later dialogs on this thread use culture l.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(l);
			protStruct = new ProtStruct();
			protTools = new ProtTools(protStruct, vP);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CProtGManage()
		{
			ProtF l = new ProtF(protStruct, protTools);
			l.ShowDialog();
			if (protStruct.GLOBAL_INIT_OK && protTools.CheckDongle(true))
			{
				protTools.ValidateLicense(1, 0);
			}
			return l.mustReInit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CProtGInit()
		{
			return protTools.CheckLicense(1, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CProtGFinish()
		{
			return protTools.RunLicenseCheck2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CProtGDongle()
		{
			return protTools.CheckProtectionType(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProtStruct.PROT_TYP CProtGType()
		{
			// Reads a static value, so every instance returns the same type.
			return ProtStruct.PROD_PROTTYP_VAL;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CProtGCheck(string mod)
		{
			if (!protStruct.GLOBAL_INIT_OK)
			{
				return false;
			}
			if (!protTools.CheckDongle(false))
			{
				return false;
			}
			if (!protTools.IsLicenseValid())
			{
				return false;
			}
			// The first code equal to mod decides the result; if the code is at index 2,
			// MOD_CODE_VAL[2] is returned, and an unmatched code returns false.
			for (int l = 0; l < protTools.prodVal.MOD_NUM; l++)
			{
				if (protTools.prodVal.MOD_CODES[l] == mod)
				{
					return protTools.prodVal.MOD_CODE_VAL[l];
				}
			}
			return false;
		}
	}
}
