namespace NorvaRo.Library.Cryptograph
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;

    internal partial class LicenseVerify
    {
        /// <summary>
        /// The byte-array fields use an empty array to mean "not loaded yet". They stay null until
        /// the static constructor passes its check.
        /// </summary>
        private static byte[] assemblyImage;
        private static byte[] integrityTable;
        private static byte[] stringTable;
        private static byte[] reservedBuffer;
        private static IntPtr processHandle;
        private static IntPtr remoteAddress;
        private static object reservedNames;
        private static int[] reservedOffsets;
        private static int reservedCounter;
        private static bool reservedFlag;
        private static SortedList stringCache;
        private static int reservedIndex;
        private static long reservedTicks;
        [DllImport("Kernel32.dll", EntryPoint="WriteProcessMemory")]
        private static extern int WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, [Out, In] byte[] lpBuffer, uint nSize, out IntPtr lpNumberOfBytesWritten);
        [DllImport("Kernel32.dll", EntryPoint="ReadProcessMemory")]
        private static extern int ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, [Out, In] byte[] lpBuffer, uint nSize, out IntPtr lpNumberOfBytesRead);
        [DllImport("Kernel32.dll", EntryPoint="OpenProcess")]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);
        [DllImport("Kernel32.dll", EntryPoint="CloseHandle")]
        private static extern int CloseHandle(IntPtr hObject);

        /// <summary>
        /// The token check runs before any field is assigned, so a failing check leaves every field
        /// null. The loop has no exit, so the type initializer does not finish unless Recheck
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LicenseVerify()
        {
            if (AreDifferent(Derive(Convert.ToBase64String((byte[]) GetPublicKeyToken(GetAssemblyName(GetTypeFromHandle(typeof(LicenseVerify).TypeHandle).Assembly))), "e8j3rlsVh"), "y3Q/oABLoRlzB32dCkLPK7Dyqx0QhOFsn3Bt11Ds3sA="))
            {
                while (true)
                {
                    Recheck();
                }
            }
            // These are empty arrays rather than null, so the Length == 0 tests in CheckIntegrity
            // and DecryptString work on the first call.
            assemblyImage = new byte[0];
            integrityTable = new byte[0];
            stringTable = new byte[0];
            reservedBuffer = new byte[0];
            processHandle = IntPtr.Zero;
            remoteAddress = IntPtr.Zero;
            reservedNames = new string[0];
            reservedOffsets = new int[0];
            reservedCounter = 1;
            reservedFlag = false;
            stringCache = new SortedList();
            reservedIndex = 0;
            reservedTicks = 0L;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
        }

        /// <summary>
        /// Tests whether the assembly file has byte 0x80 at the offset stored in the integrity
        /// table at index l. Both arrays are filled once and kept for the life of the process. No
        /// lock guards that first load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckIntegrity(int l)
        {
            // If the decrypted resource is empty, the table stays empty and is decrypted again on
            // every call.
            if (integrityTable.Length == 0)
            {
                BinaryReader reader = new BinaryReader((Stream) OpenResourceStream(ResolveType(typeof(LicenseVerify).TypeHandle).Assembly, "a29a5230-3a4e-43f7-9fdd-960ef0dc8ab7"));
                SetStreamPosition(GetReaderStream(reader), 0L);
                byte[] encrypted = (byte[]) ReadReaderBytes(reader, (int) GetStreamLength(GetReaderStream(reader)));
                byte[] key = new byte[32];
                byte[] iv = new byte[16];
                byte[] token = (byte[]) GetTokenOf(GetNameOf(ResolveType(typeof(LicenseVerify).TypeHandle).Assembly));
                // The odd IV bytes take the eight token bytes in order, token[0] to iv[1] through
                // token[7] to iv[15]. The even bytes stay zero.
                if (token != null && token.Length > 0)
                {
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }
                RijndaelManaged managed = new RijndaelManaged();
                SetCipherMode(managed, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform) CreateKeyedDecryptor(managed, key, iv);
                MemoryStream stream = new MemoryStream();
                CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
                WriteStream(stream2, encrypted, 0, encrypted.Length);
                // FlushFinalBlock writes the last padded block. Reading the MemoryStream before it
                // would lose the tail.
                FlushFinal(stream2);
                integrityTable = (byte[]) GetStreamBytes(stream);
                CloseOutput(stream);
                CloseOutput(stream2);
                CloseBinaryReader(reader);
            }
            // The file is read once, so later changes to it on disk are not seen. An empty path
            // from GetAssemblyPath makes this read throw out of the method, since it sits outside
            // the try blocks.
            if (assemblyImage.Length == 0)
            {
                assemblyImage = (byte[]) LoadFile(AssemblyLocation(ResolveType(typeof(LicenseVerify).TypeHandle).Assembly).ToString());
            }
            int position = 0;
            try
            {
                // The four bytes at l..l+3 form the offset in machine byte order. On little-endian
                // hardware, 10 00 00 00 gives 16. An out-of-range l is swallowed, and offset 0 is
                // tested instead.
                byte[] bytes = new byte[4];
                bytes[0] = integrityTable[l];
                bytes[1] = integrityTable[l + 1];
                bytes[2] = integrityTable[l + 2];
                bytes[3] = integrityTable[l + 3];
                position = ToInt32At(bytes, 0);
            }
            catch
            {
            }
            try
            {
                // An offset that is negative or past the end of the file returns false rather than
                // throwing.
                if (assemblyImage[position] == 0x80)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the string stored at byte offset l of the decrypted table: a four-byte length,
        /// then that many bytes of UTF-16LE text. For example, 06 00 00 00 followed by six bytes
        /// yields three characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string DecryptString(int l)
        {
            if (stringTable.Length == 0)
            {
                BinaryReader reader = new BinaryReader((Stream) OpenResource(TypeFromHandle(typeof(LicenseVerify).TypeHandle).Assembly, "13924f8c-da4e-4983-97f0-91cd0630a828"));
                SeekTo(ReaderBaseStream(reader), 0L);
                byte[] encrypted = (byte[]) ReadAll(reader, (int) StreamLength(ReaderBaseStream(reader)));
                byte[] key = new byte[32];
                byte[] iv = new byte[16];
                byte[] token = (byte[]) PublicKeyTokenOf(AssemblyNameOf(TypeFromHandle(typeof(LicenseVerify).TypeHandle).Assembly));
                if (token != null && token.Length > 0)
                {
                    iv[1] = token[0];
                    iv[3] = token[1];
                    iv[5] = token[2];
                    iv[7] = token[3];
                    iv[9] = token[4];
                    iv[11] = token[5];
                    iv[13] = token[6];
                    iv[15] = token[7];
                }
                RijndaelManaged managed = new RijndaelManaged();
                ApplyMode(managed, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform) MakeDecryptor(managed, key, iv);
                MemoryStream stream = new MemoryStream();
                CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
                WriteTo(stream2, encrypted, 0, encrypted.Length);
                FlushCrypto(stream2);
                stringTable = (byte[]) StreamToArray(stream);
                CloseStream(stream);
                CloseStream(stream2);
                CloseReader(reader);
            }
            // The length is read outside the try, so an l too close to the end of the table throws
            // to the caller.
            int num = ReadInt32(stringTable, l);
            try
            {
                // A negative length, or one running past the table, is caught and gives an empty
                // string.
                byte[] sourceArray = new byte[num];
                CopyBytes(stringTable, l + 4, sourceArray, 0, num);
                return (string) DecodeText(GetUnicode(), sourceArray, 0, sourceArray.Length);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Decodes Base64 text that holds UTF-16LE bytes. Null input or malformed Base64 throws,
        /// since nothing is caught here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string DecodeString(string l)
        {
            "{11111-22222-50001-00000}".Trim();
            byte[] buffer = (byte[]) Convert.FromBase64String(l);
            return (string) Encoding.Unicode.GetString(buffer, 0, buffer.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyPath(object l)
        {
            try
            {
                if (File.Exists(((Assembly) l).Location))
                {
                    return ((Assembly) l).Location;
                }
            }
            catch
            {
            }
            try
            {
                if (File.Exists(((Assembly) l).GetName().CodeBase.ToString().Replace("file:///", "")))
                {
                    return ((Assembly) l).GetName().CodeBase.ToString().Replace("file:///", "");
                }
            }
            catch
            {
            }
            try
            {
                // Reflection reaches a Location property on any object type, not only on Assembly.
                if (File.Exists(l.GetType().GetProperty("Location").GetValue(l, new object[0]).ToString()))
                {
                    return l.GetType().GetProperty("Location").GetValue(l, new object[0]).ToString();
                }
            }
            catch
            {
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ReadAllFileBytes(string l)
        {
            // FileShare.Read lets others keep reading the file while it is open here.
            FileStream stream = new FileStream(l, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                int num = 0;
                long length = stream.Length;
                int count = (int) length;
                byte[] buffer = new byte[count];
                // Read may return fewer bytes than asked for, so the loop advances the offset
                // until the whole length is filled.
                while (count > 0)
                {
                    int num4 = stream.Read(buffer, num, count);
                    num += num4;
                    count -= num4;
                }
                return buffer;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetEmptyKey1()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetEmptyKey2()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetEmptyKey3()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetEmptyKey4()
        {
            return null;
        }

        /// <summary>
        /// Each call returns a new two-byte array, so a caller may change it without affecting
        /// others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetDefaultBytes1()
        {
            if ("{11111-22222-30001-00001}".Length > 0)
            {
                return (byte[]) new byte[] { 1, 2 }.Clone();
            }
            return (byte[]) new byte[] { 1, 2 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetDefaultBytes2()
        {
            if ("{11111-22222-30001-00002}".Length > 0)
            {
                return (byte[]) new byte[] { 1, 2 }.Clone();
            }
            return (byte[]) new byte[] { 1, 2 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] GetDefaultBytes3()
        {
            if ("{11111-22222-40001-00001}".Length > 0)
            {
                return (byte[]) new byte[] { 1, 2 }.Clone();
            }
            return (byte[]) new byte[] { 1, 2 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] GetDefaultBytes4()
        {
            if ("{11111-22222-40001-00002}".Length > 0)
            {
                return (byte[]) new byte[] { 1, 2 }.Clone();
            }
            return (byte[]) new byte[] { 1, 2 };
        }

        /// <summary>
        /// Recheck calls back into this method, so a mismatch nests calls rather than returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyPublicKeyToken()
        {
            if (AreDifferent(Derive(ToBase64(GetPublicKeyToken(GetAssemblyName(GetTypeFromHandle(typeof(LicenseVerify).TypeHandle).Assembly))), " "), "  "))
            {
                while (true)
                {
                    Recheck();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseVerify()
        {
            qf(this);
        }
    }
}
