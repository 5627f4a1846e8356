// Protection runtime faces: the scrambled runtime classes that the code calls,
// each written once and forwarding to the readable LicenseProtector beside this file. They are compiled
// once, into CALVOTIA, the lowest assembly that calls them (see CALVOTIA.csproj), and are public so that
// every calling assembly sees them. The encrypted tables that LicenseProtector reads are absent: a hidden
// string is unavailable and a guarded body does not run when the program runs here.
namespace BraveRex.Common.Licensing
{
	internal partial class LicenseProtector
	{
		// The instance hook of the constructor does nothing.
		partial void ni(LicenseProtector instance);
	}
}

namespace OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK
{
	using System.Runtime.CompilerServices;
	using BraveRex.Common.Licensing;

	public static class BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG
	{
		/// <summary>
		/// The string table: LicenseProtector.ReadLicenseString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(int offset)
		{
			return LicenseProtector.ReadLicenseString(offset);
		}

		/// <summary>
		/// The guard: LicenseProtector.CheckIntegrity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(int offset)
		{
			return LicenseProtector.CheckIntegrity(offset);
		}
	}
}

namespace PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH
{
	using System.Runtime.CompilerServices;

	public static class OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO
	{
		/// <summary>
		/// The runtime start-up hook. Its readable form, LicenseProtector.RunStartupCheck, is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SLV0fFIsptsZtjvFft17()
		{
		}
	}
}

namespace CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	public static class IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM
	{
		/// <summary>
		/// Resolves a type token of the calling assembly's module to its type handle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
		{
			return Assembly.GetCallingAssembly().ManifestModule.ResolveType(token).TypeHandle;
		}
	}
}
