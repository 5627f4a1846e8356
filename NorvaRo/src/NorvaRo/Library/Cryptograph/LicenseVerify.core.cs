namespace NorvaRo.Library.Cryptograph
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;

    internal partial class LicenseVerify
    {
        /// <summary>
        /// Each helper in this part does one cast and one framework call. A wrong argument type
        /// throws InvalidCastException, and null reaches the framework call unchanged. This helper
        /// and the ones through CloseReader serve DecryptString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle l)
        {
            return System.Type.GetTypeFromHandle(l);
        }

        /// <summary>
        /// GetManifestResourceStream returns null for an unknown name, and the BinaryReader built
        /// from that null then throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenResource(object l, object @as)
        {
            return ((Assembly) l).GetManifestResourceStream((string) @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReaderBaseStream(object l)
        {
            return ((BinaryReader) l).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SeekTo(object l, long @as)
        {
            ((Stream) l).Position = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long StreamLength(object l)
        {
            return ((Stream) l).Length;
        }

        /// <summary>
        /// ReadBytes returns fewer bytes than asked for if the stream ends first. The callers seek
        /// to 0 and ask for the full length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadAll(object l, int @as)
        {
            return ((BinaryReader) l).ReadBytes(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssemblyNameOf(object l)
        {
            return ((Assembly) l).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublicKeyTokenOf(object l)
        {
            return ((AssemblyName) l).GetPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyMode(object l, System.Security.Cryptography.CipherMode @as)
        {
            ((SymmetricAlgorithm) l).Mode = @as;
        }

        /// <summary>
        /// The key must be a valid Rijndael size (32 bytes here) and the IV must match the 16-byte
        /// block, or CreateDecryptor throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MakeDecryptor(object l, object @as, object by)
        {
            return ((SymmetricAlgorithm) l).CreateDecryptor((byte[]) @as, (byte[]) by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTo(object l, object @as, int by, int @do)
        {
            ((Stream) l).Write((byte[]) @as, by, @do);
        }

        /// <summary>
        /// Writes the final block and strips the padding. Bad padding or a wrong key surfaces here
        /// as a CryptographicException. Call it once, before ToArray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushCrypto(object l)
        {
            ((CryptoStream) l).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StreamToArray(object l)
        {
            return ((MemoryStream) l).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object l)
        {
            ((Stream) l).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object l)
        {
            ((BinaryReader) l).Close();
        }

        /// <summary>
        /// Uses machine byte order. Throws if fewer than four bytes remain after the offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadInt32(object l, int @as)
        {
            return BitConverter.ToInt32((byte[]) l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyBytes(object l, int @as, object by, int @do, int id)
        {
            Array.Copy((Array) l, @as, (Array) by, @do, id);
        }

        /// <summary>
        /// UTF-16 little-endian, with two bytes per character.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnicode()
        {
            return System.Text.Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeText(object l, object @as, int by, int @do)
        {
            return ((System.Text.Encoding) l).GetString((byte[]) @as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// This helper and the ones through ToInt32At serve CheckIntegrity. They repeat the work of
        /// the set above for that path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveType(RuntimeTypeHandle l)
        {
            return GetTypeFromHandle(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenResourceStream(object l, object @as)
        {
            return ((Assembly) l).GetManifestResourceStream((string) @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReaderStream(object l)
        {
            return ((BinaryReader) l).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStreamPosition(object l, long @as)
        {
            ((Stream) l).Position = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object l)
        {
            return ((Stream) l).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadReaderBytes(object l, int @as)
        {
            return ((BinaryReader) l).ReadBytes(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNameOf(object l)
        {
            return ((Assembly) l).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTokenOf(object l)
        {
            return ((AssemblyName) l).GetPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCipherMode(object l, System.Security.Cryptography.CipherMode @as)
        {
            ((SymmetricAlgorithm) l).Mode = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateKeyedDecryptor(object l, object @as, object by)
        {
            return ((SymmetricAlgorithm) l).CreateDecryptor((byte[]) @as, (byte[]) by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteStream(object l, object @as, int by, int @do)
        {
            ((Stream) l).Write((byte[]) @as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushFinal(object l)
        {
            ((CryptoStream) l).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStreamBytes(object l)
        {
            return ((MemoryStream) l).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseOutput(object l)
        {
            ((Stream) l).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseBinaryReader(object l)
        {
            ((BinaryReader) l).Close();
        }

        /// <summary>
        /// Returns an empty string when no path is found, and LoadFile then throws on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssemblyLocation(object l)
        {
            return GetAssemblyPath(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadFile(object l)
        {
            return ReadAllFileBytes((string) l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt32At(object l, int @as)
        {
            return BitConverter.ToInt32((byte[]) l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsFalse()
        {
            return false;
        }

        /// <summary>
        /// Shared by the static constructor and VerifyPublicKeyToken, and ResolveType delegates
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Type GetTypeFromHandle(RuntimeTypeHandle l)
        {
            return System.Type.GetTypeFromHandle(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAssemblyName(object l)
        {
            return ((Assembly) l).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPublicKeyToken(object l)
        {
            return ((AssemblyName) l).GetPublicKeyToken();
        }

        /// <summary>
        /// Both arguments must be strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object Derive(object l, object @as)
        {
            return INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) l, (string) @as);
        }

        /// <summary>
        /// String != compares contents by ordinal value, not references. Two nulls count as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool AreDifferent(object l, object @as)
        {
            return ((string) l != (string) @as);
        }

        /// <summary>
        /// Calls VerifyPublicKeyToken, which calls back here on a mismatch, so each round adds a
        /// stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Recheck()
        {
            VerifyPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object TrimText(object l)
        {
            return ((string) l).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object FromBase64(object l)
        {
            return System.Convert.FromBase64String((string) l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetUnicodeEncoding()
        {
            return System.Text.Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetString(object l, object @as, int by, int @do)
        {
            return ((System.Text.Encoding) l).GetString((byte[]) @as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool FileExists(object l)
        {
            return System.IO.File.Exists((string) l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLocationProperty(object l)
        {
            return ((Assembly) l).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetCodeBase(object l)
        {
            return ((AssemblyName) l).CodeBase;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReplaceText(object l, object @as, object by)
        {
            return ((string) l).Replace((string) @as, (string) by);
        }

        /// <summary>
        /// by holds index arguments. Null or an empty array fits a non-indexed property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPropertyValue(object l, object @as, object by)
        {
            return ((System.Reflection.PropertyInfo) l).GetValue(@as, (object[]) by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static long StreamLengthOf(object l)
        {
            return ((System.IO.Stream) l).Length;
        }

        /// <summary>
        /// Returns the count actually read, which can be less than requested. A return of 0 means
        /// the stream has ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ReadStream(object l, object @as, int by, int @do)
        {
            return ((System.IO.Stream) l).Read((byte[]) @as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void DisposeObject(object l)
        {
            ((System.IDisposable) l).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateRijndael()
        {
            return System.Security.Cryptography.Rijndael.Create();
        }

        /// <summary>
        /// The field handle must point to static data whose size matches the array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InitializeArray(object l, System.RuntimeFieldHandle @as)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array) l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKey(object l, object @as)
        {
            ((System.Security.Cryptography.SymmetricAlgorithm) l).Key = (byte[]) @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIV(object l, object @as)
        {
            ((System.Security.Cryptography.SymmetricAlgorithm) l).IV = (byte[]) @as;
        }

        /// <summary>
        /// Uses the algorithm's current Key and IV, so SetKey and SetIV must come first. Reading
        /// them before they are set makes the algorithm generate random ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateDefaultDecryptor(object l)
        {
            return ((System.Security.Cryptography.SymmetricAlgorithm) l).CreateDecryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Write(object l, object @as, int by, int @do)
        {
            ((System.IO.Stream) l).Write((byte[]) @as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Close(object l)
        {
            ((System.IO.Stream) l).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ToArray(object l)
        {
            return ((System.IO.MemoryStream) l).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static int TextLength(object l)
        {
            return ((string) l).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ToBase64(object l)
        {
            return System.Convert.ToBase64String((byte[]) l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBytes(object l, object @as)
        {
            return ((System.Text.Encoding) l).GetBytes((string) @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ComputeHash(object l, object @as)
        {
            return ((System.Security.Cryptography.HashAlgorithm) l).ComputeHash((byte[]) @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateEncryptor(object l)
        {
            return ((System.Security.Cryptography.SymmetricAlgorithm) l).CreateEncryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetManifestResourceStream(object l, object @as)
        {
            return ((System.Reflection.Assembly) l).GetManifestResourceStream((string) @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetBaseStream(object l)
        {
            return ((System.IO.BinaryReader) l).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPosition(object l, long @as)
        {
            ((System.IO.Stream) l).Position = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReadBytes(object l, int @as)
        {
            return ((System.IO.BinaryReader) l).ReadBytes(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetMode(object l, System.Security.Cryptography.CipherMode @as)
        {
            ((System.Security.Cryptography.SymmetricAlgorithm) l).Mode = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CreateDecryptor(object l, object @as, object by)
        {
            return ((System.Security.Cryptography.SymmetricAlgorithm) l).CreateDecryptor((byte[]) @as, (byte[]) by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void FlushFinalBlock(object l)
        {
            ((System.Security.Cryptography.CryptoStream) l).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CloseReaderCore(object l)
        {
            ((System.IO.BinaryReader) l).Close();
        }

        /// <summary>
        /// Follows the same machine byte order rule as ReadInt32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ToInt32(object l, int @as)
        {
            return System.BitConverter.ToInt32((byte[]) l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CopyArray(object l, int @as, object by, int @do, int id)
        {
            System.Array.Copy((System.Array) l, @as, (System.Array) by, @do, id);
        }

        /// <summary>
        /// Same as AssemblyLocation and LoadFile: an empty path makes ReadFile throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object GetLocation(object l)
        {
            return GetAssemblyPath(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReadFile(object l)
        {
            return ReadAllFileBytes((string) l);
        }
    }
}
