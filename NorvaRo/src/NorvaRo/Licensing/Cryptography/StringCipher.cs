/*
 * Encrypts and decrypts strings with AES, exchanging key and ciphertext as Base64 text and the IV
 * as an ASCII string. Encrypt decodes the Base64 key, turns the IV into ASCII bytes, passes both
 * through EncryptBytes to EncryptCore and returns the ciphertext as Base64; Decrypt reverses each
 * step through DecryptBytes and DecryptCore. Each core method builds a fresh
 * AesCryptoServiceProvider and stream chain per call, so no cryptographic state is kept between
 * calls. The static constructor checks a hash of an assembly's public key token before any member
 * can run, and the one-line helpers each wrap a single framework call.
 */
namespace NorvaRo.Licensing.Cryptography {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;
    
    
    internal partial class StringCipher {
        
        /// <summary>
        /// Round-trips with Decrypt only when both receive the same key and IV strings. The key
        /// must decode to 16, 24 or 32 bytes (a 44-character Base64 key ending in one '=' gives 32
        /// bytes), and the IV must be 16 ASCII characters, the AES block size; other lengths make
        /// the AES property setters throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Encrypt(string plainText, string key, string iv) {
            byte[] keyBytes = FromBase64(key);
            // Encoding.ASCII maps each character to one byte and replaces non-ASCII characters
            // with '?', so the IV byte count equals the string length.
            byte[] ivBytes = GetBytes(AsciiEncoding(), iv);
            byte[] encrypted = EncryptBytes(plainText, keyBytes, ivBytes);
            // With the default PKCS7 padding the ciphertext is rounded up to the next 16-byte
            // multiple: 5 bytes of UTF-8 text give 16 bytes, or 24 Base64 characters, and exactly
            // 16 bytes give 32 because a full padding block is added.
            return ToBase64(encrypted);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string cipherText, string key, string iv) {
            byte[] cipherBytes = FromBase64(cipherText);
            byte[] keyBytes = FromBase64(key);
            // Produces the same bytes as the IV conversion in Encrypt, which decryption needs to
            // recover the first block.
            byte[] ivBytes = AsciiEncoding().GetBytes(iv);
            return DecryptBytes(cipherBytes, keyBytes, ivBytes);
        }
        
        /// <summary>
        /// Rejects null and empty inputs alike with ArgumentNullException, whose argument string is
        /// fetched from another class by number. The text is written through a StreamWriter into a
        /// CryptoStream that encrypts into a MemoryStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] EncryptCore(string plainText, byte[] key, byte[] iv) {
            if (plainText == null || plainText.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3248));
            }
            if (key == null || key.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3270));
            }
            if (iv == null || iv.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3280));
            }
            byte[] encrypted;
            ICryptoTransform encryptor;
            MemoryStream memoryStream;
            CryptoStream cryptoStream;
            StreamWriter writer;
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            try {
                SetKey(aes, key);
                aes.IV = iv;
                // Key and IV are read back from the provider, so the encryptor uses exactly the
                // values just assigned; the provider defaults to CBC mode.
                encryptor = aes.CreateEncryptor(GetKey(aes), GetIV(aes));
                memoryStream = new MemoryStream();
                try {
                    cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                    try {
                        // StreamWriter over a stream encodes the text as UTF-8 without a byte
                        // order mark, which DecryptCore's StreamReader reads back as UTF-8.
                        writer = new StreamWriter(cryptoStream);
                        try {
                            WriteText(writer, plainText);
                        }
                        finally {
                            // Disposing the writer flushes it and closes the CryptoStream, which
                            // writes the final padded block; ToArray must come after this or the
                            // last block would be missing from the result.
                            if (writer != null) {
                                DisposeObject(writer);
                            }
                        }
                        // Taken before the MemoryStream is disposed in the outer finally.
                        encrypted = ToArray(memoryStream);
                    }
                    finally {
                        if (cryptoStream != null) {
                            DisposeObject(cryptoStream);
                        }
                    }
                }
                finally {
                    if (memoryStream != null) {
                        DisposeObject(memoryStream);
                    }
                }
            }
            finally {
                if (aes != null) {
                    DisposeObject(aes);
                }
            }
            // If any step throws, the finally blocks still dispose each object created so far and
            // the exception propagates, so no partial ciphertext is returned.
            return encrypted;
        }
        
        /// <summary>
        /// Mirrors EncryptCore with the CryptoStream in read mode, pulling ciphertext from a
        /// MemoryStream over cipherBytes and decrypting it as the reader consumes it. A wrong key
        /// or altered ciphertext usually surfaces as a CryptographicException when the padding is
        /// checked, while a wrong IV alone only garbles the first 16 bytes of text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DecryptCore(byte[] cipherBytes, byte[] key, byte[] iv) {
            if (cipherBytes == null || cipherBytes.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3290));
            }
            if (key == null || key.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3314));
            }
            if (iv == null || iv.Length <= 0) {
                throw new ArgumentNullException(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3324));
            }
            string plainText = null;
            ICryptoTransform decryptor;
            MemoryStream memoryStream;
            CryptoStream cryptoStream;
            StreamReader reader;
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            try {
                SetKey(aes, key);
                SetIV(aes, iv);
                // Passes the IV read back from the provider, equal to the one just set by SetIV.
                decryptor = CreateDecryptor(aes, GetKey(aes), aes.IV);
                memoryStream = new MemoryStream(cipherBytes);
                try {
                    cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                    try {
                        reader = new StreamReader(cryptoStream);
                        try {
                            // ReadToEnd drains the stream, so the whole ciphertext is decrypted
                            // and its padding removed before the reader is disposed.
                            plainText = ReadToEnd(reader);
                        }
                        finally {
                            if (reader != null) {
                                DisposeObject(reader);
                            }
                        }
                    }
                    finally {
                        if (cryptoStream != null) {
                            DisposeObject(cryptoStream);
                        }
                    }
                }
                finally {
                    if (memoryStream != null) {
                        DisposeObject(memoryStream);
                    }
                }
            }
            finally {
                if (aes != null) {
                    DisposeObject(aes);
                }
            }
            return plainText;
        }
        
        /// <summary>
        /// Constructing an instance first triggers the static constructor's check, so a failed
        /// check stops construction before either call here runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringCipher() {
            InitializeRuntime();
            gm(this);
        }
        
        /// <summary>
        /// Runs once before the type is first used. It resolves a type from a numeric token, takes
        /// the public key token of that type's assembly, Base64-encodes it, passes it with a fixed
        /// second string through HashToken and compares the result with a fixed string. On a
        /// mismatch it calls a method in an endless loop, so the type initializer never finishes
        /// and the thread that first touched the class never returns from that access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static StringCipher() {
            if (StringsDiffer(HashToken(EncodeToken(GetPublicKeyToken(GetAssemblyName(GetTypeFromHandle(ResolveTypeHandle(33554444)).Assembly))), "eXpIiby11"), "3QZ5Jm49WnZ9IX9QppzvPerw/TORseufZmbP/a0Veko=")) {
                while (true) {
                    OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
        }
        
        /// <summary>
        /// Throws FormatException for text that is not valid Base64.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] FromBase64(string value) {
            return Convert.FromBase64String(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Encoding AsciiEncoding() {
            return Encoding.ASCII;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] GetBytes(Encoding encoding, string value) {
            return encoding.GetBytes(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] EncryptBytes(string plainText, byte[] key, byte[] iv) {
            return EncryptCore(plainText, key, iv);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToBase64(byte[] value) {
            return Convert.ToBase64String(value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string DecryptBytes(byte[] cipherBytes, byte[] key, byte[] iv) {
            return DecryptCore(cipherBytes, key, iv);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKey(SymmetricAlgorithm algorithm, byte[] key) {
            algorithm.Key = key;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] GetKey(SymmetricAlgorithm algorithm) {
            return algorithm.Key;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] GetIV(SymmetricAlgorithm algorithm) {
            return algorithm.IV;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(TextWriter writer, string value) {
            writer.Write(value);
        }
        
        /// <summary>
        /// Every finally block in both core methods releases its reader or writer, stream or AES
        /// provider through this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(IDisposable value) {
            value.Dispose();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] ToArray(MemoryStream stream) {
            return stream.ToArray();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIV(SymmetricAlgorithm algorithm, byte[] iv) {
            algorithm.IV = iv;
        }
        
        /// <summary>
        /// DecryptCore builds its transform through this helper, whereas EncryptCore calls
        /// CreateEncryptor on the provider directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ICryptoTransform CreateDecryptor(SymmetricAlgorithm algorithm, byte[] key, byte[] iv) {
            return algorithm.CreateDecryptor(key, iv);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadToEnd(TextReader reader) {
            return reader.ReadToEnd();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }
        
        /// <summary>
        /// Forwards the token to another class's method and returns the handle it gives; the static
        /// constructor passes it a fixed number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token) {
            return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AssemblyName GetAssemblyName(Assembly assembly) {
            return assembly.GetName();
        }
        
        /// <summary>
        /// The static constructor Base64-encodes this token in EncodeToken before hashing it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] GetPublicKeyToken(AssemblyName name) {
            return name.GetPublicKeyToken();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string EncodeToken(byte[] token) {
            return Convert.ToBase64String(token);
        }
        
        /// <summary>
        /// The static constructor compares this result with a fixed string, so it must return the
        /// same value for a given token and salt on every run for the check to pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string HashToken(string token, string salt) {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(token, salt);
        }
        
        /// <summary>
        /// Uses the string inequality operator, an ordinal, case-sensitive comparison in which two
        /// nulls count as equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsDiffer(string first, string second) {
            return first != second;
        }
    }
}
