/*
 * Gathers small non-inlined wrappers in ProtTools that each forward one call: to framework APIs
 * for user identity, OS, runtime and CPU facts, to GardaRix.TeleToken session functions, or to
 * unshown members, mostly taking and returning object and casting inside. The nested BufferHelper
 * clears and copies byte ranges, and the nested SessionState keeps static words and buffers for a
 * session. Both nested static constructors Base64-encode the public key token of the assembly
 * holding a type resolved from a number. They pass it with a fixed string to an unshown method and
 * compare the result with a fixed string, looping forever on a mismatch.
 */
using System;
using System.Runtime.CompilerServices;

namespace NorvaRo.Licensing
{
  public partial class ProtTools {

    /// <summary>
    /// The argument must really be an object[], or the cast throws InvalidCastException;
    /// string.Concat turns null elements into empty text and throws ArgumentNullException for a
    /// null array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatValues(object values)
    {
      return string.Concat((object[]) values);
    }

    /// <summary>
    /// WindowsIdentity.GetCurrent describes the Windows account the process runs under; callers get
    /// it as object and pass it back to GetIdentityName, which casts it again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentIdentity()
    {
      return (object) System.Security.Principal.WindowsIdentity.GetCurrent();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetIdentityName(object identity)
    {
      return (object) ((System.Security.Principal.WindowsIdentity) identity).Name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetOSVersion()
    {
      return (object) Environment.OSVersion;
    }

    /// <summary>
    /// VersionString gives the platform name and version number as one string, so its format is for
    /// display and not for parsing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetVersionString(object operatingSystem)
    {
      return (object) ((OperatingSystem) operatingSystem).VersionString;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRuntimeVersion()
    {
      return (object) Environment.Version;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetProcessorCount()
    {
      return Environment.ProcessorCount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Is64BitOperatingSystem()
    {
      return Environment.Is64BitOperatingSystem;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool Is64BitProcess()
    {
      return Environment.Is64BitProcess;
    }

    /// <summary>
    /// Each TeleToken wrapper passes the token handle through unchanged and returns the uint status
    /// from GardaRix; nothing here checks that status, so callers must.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint StartTokenSession(uint TokenH, uint TimeOut)
    {
      return GardaRix.TeleToken.TVTT_StartSession(TokenH, TimeOut);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint EndTokenSession(uint TokenH)
    {
      return GardaRix.TeleToken.TVTT_EndSession(TokenH);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint FreeToken(uint TokenH)
    {
      return GardaRix.TeleToken.TVTT_FreeToken(TokenH);
    }

    /// <summary>
    /// With only text given, MessageBox.Show shows a single OK button, so the result is
    /// DialogResult.OK once the user closes the box.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static System.Windows.Forms.DialogResult ShowMessage(object text)
    {
      return System.Windows.Forms.MessageBox.Show((string) text);
    }

    /// <summary>
    /// The three Run...Check wrappers and RunByteCheck return just the bool of the member they
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RunFirstCheck()
    {
      return HCLMMDAKBHNFPINILGBNABKEAGKFLBFIHOFL();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SleepMilliseconds(int milliseconds)
    {
      System.Threading.Thread.Sleep(milliseconds);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RunByteCheck(byte value)
    {
      return OICJDIJMOCGMHELGKJDMAECJPIPHOEBKELDE(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RunSecondCheck()
    {
      return IEHNNGOPLLEILCGNNHGHFDNPBMBCOKOJFGGJ();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RunThirdCheck()
    {
      return DOJLLGHPNHFBGMJAFFPNKMNPKKEEFIOOOFNI();
    }

    /// <summary>
    /// Index must lie in 0..Length-1 of the string, or the indexer throws IndexOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static char GetCharAt(object text, int index)
    {
      return ((string) text)[index];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetLength(object text)
    {
      return ((string) text).Length;
    }

    /// <summary>
    /// ManagementObject.Get binds to WMI and reloads the object's properties; it has no result, so
    /// failures surface only as exceptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RefreshManagementObject(object managementObject)
    {
      ((System.Management.ManagementObject) managementObject).Get();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
    {
      return Type.GetTypeFromHandle(handle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object assemblyName)
    {
      return (object) ((System.Reflection.AssemblyName) assemblyName).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object bytes)
    {
      return (object) Convert.ToBase64String((byte[]) bytes);
    }

    /// <summary>
    /// Both arguments must be strings or null; the result is whatever the called member returns for
    /// them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ApplySalt(object value, object salt)
    {
      return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) value, (string) salt);
    }

    /// <summary>
    /// String != compares by ordinal character value, so two nulls count as equal and null differs
    /// from an empty string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreDifferent(object first, object second)
    {
      return (string) first != (string) second;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReportTampering()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }

    /// <summary>
    /// RuntimeHelpers.InitializeArray fills the array from the static data attached to the field
    /// handle; the array's element type and length must match that data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeArray(object array, RuntimeFieldHandle field)
    {
      System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array) array, field);
    }

    private partial class BufferHelper
    {
      /// <summary>
      /// Each new instance first runs InitializeProtection, then hands itself to the shown call.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public BufferHelper()
      {
        BufferHelper.InitializeProtection();
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object) this);
      }

      /// <summary>
      /// Clears backwards: with count 3 and offset 5, count steps to 2, 1, 0 and zeroes buffer[7],
      /// [6], [5], then stops at -1; a count of 0 or less writes nothing.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void ClearBytes(ref byte[] buffer, int count, int offset)
      {
        while (--count >= 0)
          buffer[count + offset] = (byte) 0;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void ClearBytes(ref byte[] buffer, int count)
      {
        ProtTools.BufferHelper.ClearBytes(ref buffer, count, 0);
      }

      /// <summary>
      /// Each char is cast to byte, keeping only its low 8 bits, so 'A' (65) stays 65 and U+20AC
      /// becomes 0xAC; buffer needs at least offset + text.Length bytes, and a null text throws at
      /// GetLength.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CopyString(
        ref byte[] buffer,
        uint offset,
        string text)
      {
        // AlwaysTrue returns true, so the loop always runs.
        if (ProtTools.BufferHelper.AlwaysTrue())
        {
          int index;
          for (index = 0; index < ProtTools.BufferHelper.GetLength((object) text); ++index)
            buffer[index + offset] = (byte) ProtTools.BufferHelper.GetCharAt((object) text, index);
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CopyString(
        ref byte[] buffer,
        string text)
      {
        ProtTools.BufferHelper.CopyString(ref buffer, 0U, text);
      }

      /// <summary>
      /// Both conditions hold for every call, so the copy always runs; it goes from the last byte
      /// down, e.g. count 2, targetOffset 4, sourceOffset 0 sets target[5]=source[1] then
      /// target[4]=source[0].
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CopyBytes(
        ref byte[] target,
        byte[] source,
        int targetOffset,
        int sourceOffset,
        int count)
      {
        if (ProtTools.BufferHelper.AlwaysTrue() && !ProtTools.BufferHelper.AlwaysFalse())
        {
          // Because higher indexes are written first, copying within one array with targetOffset
          // above sourceOffset reads every source byte before it is overwritten.
          while (--count >= 0)
            target[count + targetOffset] = source[count + sourceOffset];
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CopyBytes(
        ref byte[] target,
        byte[] source,
        int count)
      {
        ProtTools.BufferHelper.CopyBytes(ref target, source, 0, 0, count);
      }

      /// <summary>
      /// Runs once, before the first use of BufferHelper; until it returns, no member of the class
      /// can be used.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      static BufferHelper()
      {
        // Chain from inside out: resolve a type handle from the number, take that type's assembly,
        // its AssemblyName, the public key token bytes, Base64 them, pass the text with the first
        // fixed string to ApplySalt, then compare with the second fixed string.
        if (ProtTools.BufferHelper.AreDifferent(ProtTools.BufferHelper.ApplySalt(ProtTools.BufferHelper.ToBase64((object) ((System.Reflection.AssemblyName) ProtTools.BufferHelper.GetAssemblyName((object) ProtTools.BufferHelper.GetTypeFromHandle(ProtTools.BufferHelper.ResolveTypeHandle(33554441)).Assembly)).GetPublicKeyToken()), (object) "eiEFJrTem"), (object) "LZ73zpL3QxEmGVr63SIeIwL1fNQAkLwGpThgiWOrHz8="))
        {
          // On a mismatch the loop only ends if the called method throws or stops the process; a
          // throw here reaches callers as TypeInitializationException.
          while (true)
            OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void InitializeProtection()
      {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
      }

      internal static bool AlwaysTrue()
      {
        return true;
      }

      internal static bool AlwaysFalse()
      {
        return false;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static char GetCharAt(object text, int index)
      {
        return ((string) text)[index];
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static int GetLength(object text)
      {
        return ((string) text).Length;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static RuntimeTypeHandle ResolveTypeHandle(int token)
      {
        return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
      {
        return Type.GetTypeFromHandle(handle);
      }

      /// <summary>
      /// GetName builds a new AssemblyName describing the assembly; the static constructors read
      /// its public key token.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetAssemblyName(object assembly)
      {
        return (object) ((System.Reflection.Assembly) assembly).GetName();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ToBase64(object bytes)
      {
        return (object) Convert.ToBase64String((byte[]) bytes);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ApplySalt(object value, object salt)
      {
        return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) value, (string) salt);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AreDifferent(object first, object second)
      {
        return (string) first != (string) second;
      }
    }

    private partial class SessionState
    {
      /// <summary>
      /// These static words are never assigned in this class, so they start at 0 as the language
      /// requires for static fields.
      /// </summary>
      public static uint StateA;
      public static uint StateB;
      public static uint StateC;
      public static uint StateD;
      public static uint StateE;
      /// <summary>
      /// StateWords holds nine words and each buffer 16 bytes, all zero-filled when allocated in
      /// the static constructor.
      /// </summary>
      public static uint[] StateWords;
      public static uint StateF;
      public static uint StateG;
      public static byte[] BufferA;
      public static byte[] BufferB;
      public static uint StateH;
      public static byte[] BufferC;
      public static byte[] BufferD;
      public static byte[] BufferE;
      public static byte Flag;
      /// <summary>
      /// Local time in 100-nanosecond ticks, taken once when the class is first used.
      /// </summary>
      public static long StartTicks;
      public static byte[] ShortBuffer;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public SessionState()
      {
        SessionState.InitializeProtection();
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object) this);
      }

      /// <summary>
      /// The check must pass before anything is allocated; if it fails, the arrays stay null and
      /// the type never finishes initializing.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      static SessionState()
      {
        // Same chain as in BufferHelper, with a different resolved type, fixed string and expected
        // value.
        if ((string) ProtTools.SessionState.ApplySalt(ProtTools.SessionState.ToBase64(ProtTools.SessionState.GetPublicKeyToken(ProtTools.SessionState.GetAssemblyName((object) ProtTools.SessionState.GetTypeFromHandle(ProtTools.SessionState.ResolveTypeHandle(33554442)).Assembly))), (object) "eAGGZaC8x") != "M0lCcHZ2nLeqvbwH4drvG2sCFj43wF2iJtS2XARbhWk=")
        {
          while (true)
            ProtTools.SessionState.ReportTampering();
        }
        // InitializeProtection runs here even when no instance is created, so every static use of
        // SessionState goes through it first.
        ProtTools.SessionState.InitializeProtection();
        ProtTools.SessionState.StateWords = new uint[9];
        ProtTools.SessionState.BufferA = new byte[16];
        ProtTools.SessionState.BufferB = new byte[16];
        ProtTools.SessionState.BufferC = new byte[16];
        ProtTools.SessionState.BufferD = new byte[16];
        ProtTools.SessionState.BufferE = new byte[16];
        // Flag is set to 0 explicitly although a static byte already starts at 0.
        ProtTools.SessionState.Flag = (byte) 0;
        DateTime now = ProtTools.SessionState.GetNow();
        ProtTools.SessionState.StartTicks = now.Ticks;
        ProtTools.SessionState.ShortBuffer = new byte[4];
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void InitializeProtection()
      {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
      }

      internal static bool AlwaysTrue()
      {
        return true;
      }

      internal static bool AlwaysFalse()
      {
        return false;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static RuntimeTypeHandle ResolveTypeHandle(int token)
      {
        return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
      {
        return Type.GetTypeFromHandle(handle);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetAssemblyName(object assembly)
      {
        return (object) ((System.Reflection.Assembly) assembly).GetName();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object GetPublicKeyToken(object assemblyName)
      {
        return (object) ((System.Reflection.AssemblyName) assemblyName).GetPublicKeyToken();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ToBase64(object bytes)
      {
        return (object) Convert.ToBase64String((byte[]) bytes);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ApplySalt(object value, object salt)
      {
        return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) value, (string) salt);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void ReportTampering()
      {
        OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static DateTime GetNow()
      {
        return DateTime.Now;
      }
    }

    /// <summary>
    /// Without explicit values these get 0, 1 and 2 in the order written, so reordering them
    /// changes their numbers.
    /// </summary>
    public enum ErrId
    {
      ERR_NoInternet,
      ERR_NoDongle,
      ERR_BadMail,
    }
  }
}
