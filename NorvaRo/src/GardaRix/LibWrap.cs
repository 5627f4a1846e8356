/*
 * Declares native entry points for the Windows registry, thread error codes and an external token
 * library so managed code can call them directly; each function returns a UInt32 status and takes
 * handles as UInt32.
 */
using System;
using System.Runtime.InteropServices;

namespace GardaRix
{
    public class LibWrap
    {
		[DllImport("Kernel32.dll")]
        public static extern UInt32 GetLastError();

        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern void SetLastError(UInt32 dwErrCode);

        [DllImport("AdvApi32.dll")]
        public static extern UInt32 RegCreateKeyEx(UInt32 hKey, String lpSubKey, UInt32 Reserved, String lpClass, UInt32 dwOptions, UInt32 samDesired, UInt32 lpSecurityAttributes, ref UInt32 phkResult, ref UInt32 lpdwDisposition);

        /// <summary>
        /// Passing ref to a byte lets a caller supply an array's first element as the output
        /// buffer; lpcbData carries the buffer size in and the bytes written out.
        /// </summary>
        [DllImport("AdvApi32.dll")]
        public static extern UInt32 RegQueryValueEx(UInt32 hKey, String lpValueName, UInt32 lpReserved, ref UInt32 lpType, ref byte lpData, ref UInt32 lpcbData);

        /// <summary>
        /// The byte array is marshaled as a pointer to its data, and cbData says how many bytes are
        /// stored.
        /// </summary>
        [DllImport("AdvApi32.dll")]
        public static extern UInt32 RegSetValueEx(UInt32 hKey, String lpValueName, UInt32 Reserved, UInt32 dwType, byte[] lpData, UInt32 cbData);

        [DllImport("AdvApi32.dll")]
        public static extern UInt32 RegCloseKey(UInt32 hKey);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_GetVersion(ref UInt32 Ver, ref UInt32 SubVer, ref UInt32 ApiVer);

        /// <summary>
        /// Each ref byte parameter takes an array's first element, so every buffer must be large
        /// enough for what the library reads or writes.
        /// </summary>
        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_Talk(UInt32 TokenH, UInt32 TimeOut, UInt32 OutKey, ref byte OutDataA, ref byte OutDataB, ref UInt32 Key, ref byte InDataA, ref byte InDataB);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_FindToken(ref UInt32 TokenH, UInt32 TimeOut, UInt32 OwnerID, byte OwnerMsk, byte Skip, ref UInt32 FeatureTblSize, ref UInt32 FeatureTbl);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_StartSession(UInt32 TokenH, UInt32 TimeOut);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_EndSession(UInt32 TokenH);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_FreeToken(UInt32 TokenH);

        [DllImport("TeleToken.dll")]
        public static extern UInt32 TVTT_GetSerialNr(UInt32 TokenH, UInt32 TimeOut, ref byte SerialNr);
    }
}
