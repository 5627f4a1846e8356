// The other names under which the parts call the protection runtime: each is a
// one-line face of the string table or the guard in ProtectionRuntime.cs, in the namespace its callers
// import, compiled with it into CALVOTIA. The guard stays in force and hidden strings stay hidden.
using System.Runtime.CompilerServices;
using ProtectionRuntime = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG;

/// <summary>
/// Every class in this file passes its offset unchanged to one of two ProtectionRuntime members.
/// The bool members reach the guard and the string members reach the string table, so the result
/// depends only on the offset and on which of the two is called.
/// </summary>
public static class RuntimeGuard
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool Check(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
}

public sealed class LicenseGuard
{
	/// <summary>
	/// Current is a shared instance with no state of its own.
	/// </summary>
	public static readonly LicenseGuard Current = new LicenseGuard();

	/// <summary>
	/// Returns the guard's value unchanged, so a true here is the same true that RuntimeGuard.Check
	/// and RuntimeSettings.IsEnabled return for that offset.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsLocked(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
}

public sealed class RuntimeSettings
{
	public static readonly RuntimeSettings Current = new RuntimeSettings();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsEnabled(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
}

public static class BasServices
{
	/// <summary>
	/// Registers nothing. It only returns the guard's value for the offset.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool RegisterAvailabilityCode(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
}

public static class ProtectedStrings
{
	/// <summary>
	/// IsValid and Get go to different runtime members, so calling one with an offset tells nothing
	/// about the result of the other.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsValid(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
}

public static class NoteText
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
}

public static class EncryptedStrings
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
}

public static class AllText
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetText(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
}

namespace HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG
{
	public static class HKJHOAMEAPOBIHICOILALLENCCFPFENFENEG
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string PNCJLLJAOINHLNAPLOFEEIEKPDLIPLMNDBHG(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace restest
{
	public static class RESTEST
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsLocked(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }
	}
}

namespace Protection
{
	/// <summary>
	/// Check and GetString reach the same two targets as RuntimeGuard.Check and
	/// ProtectedStrings.Get.
	/// </summary>
	public static class Runtime
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Check(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}

	public static class StringStore
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace Internal
{
	public static class Lookup
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEnabled(int offset) { return ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(offset); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace EncodedStrings
{
	public static class StringTable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace StringEncryption
{
	public static class StringDecoder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Decode(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace StringProtection
{
	public static class StringDecryptor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Get(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace Runtime2
{
	public static class RuntimeHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}

namespace Phoenix
{
	public static class Yoghurt
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getResource(int offset) { return ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(offset); }
	}
}
