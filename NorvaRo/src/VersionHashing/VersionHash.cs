/*
 * Turns a dotted version string into an int by folding its numeric parts through a modulus built
 * from a factor, one entry of a scale list and the largest part. ComputeSwapped first swaps two
 * entries of the caller's scale list in place, then hashes with the shared multiplier and the
 * first scale. The static constructor must pass a salted public key token check before it calls
 * EnsureRuntime and sets the three shared fields that ComputeSwapped reads.
 */
namespace VersionHashing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class VersionHash
    {
        /// <summary>
        /// Becomes true on the first ComputeSwapped call and stays true. It records that a swap
        /// happened but does not undo it.
        /// </summary>
        internal static bool scalesSwapped;
        internal static int multiplier;
        internal static int swapIndex;

        /// <summary>
        /// Example: version "1.2.3", scales [5], factor 2 and index 0 give numbers [1,2,3]. The
        /// cube root of int.MaxValue truncates to 1290, so modulus is (2*5*3) % 1290 = 30, and the
        /// loop yields ((1*30+2)*30+3)*30 = 28890.
        /// </summary>
        internal static int Compute(string version, System.Collections.Generic.IList<int> scales, int factor, int scaleIndex)
        {
            // Blank input returns the current UtcNow ticks truncated to int, so the result differs
            // between calls; the same happens when no part parses.
            int result = (int)System.DateTime.UtcNow.Ticks;
            if (string.IsNullOrWhiteSpace(version))
                return result;
            bool parsed = false;
            string[] parts = version.Split(new char[] { '.' });
            int[] numbers = new int[parts.Length];
            for (int i = 0; i < numbers.Length; i++)
            {
                // Unparsed parts count as 0, but a single parsed part is enough to take the
                // hashing path, so "1.x" hashes the same as "1.0".
                if (int.TryParse(parts[i], out numbers[i])) parsed = true;
                else numbers[i] = 0;
            }
            if (parsed)
            {
                result = 0;
                // Multiplication and % group left to right, so the whole product is formed before
                // the remainder. If the largest part is 0, or the product is a multiple of the
                // root, modulus is 0 and the result is 0.
                int modulus = factor * scales[scaleIndex] * numbers.Max() % (int)Math.Pow(2147483647, 1.0 / numbers.Length);
                for (int i = 0; i < numbers.Length; i++)
                {
                    result += numbers[i];
                    // Multiplying after each addition means the last part is also scaled by
                    // modulus. The int products can exceed the int range for long versions or
                    // large parts.
                    result *= modulus;
                }
            }
            return result;
        }

        internal static int ComputeSwapped(string version, System.Collections.Generic.IList<int> scales)
        {
            // The swap changes the caller's list, so it outlasts the call. With swapIndex 0, as
            // set by the static constructor, the list is unchanged. Scales must be non-empty and
            // swapIndex must be in range.
            int first = scales[0];
            scales[0] = scales[swapIndex];
            scales[swapIndex] = first;
            scalesSwapped = true;
            // Uses the shared multiplier, 2 after static construction, as the factor and reads
            // whichever scale is now at index 0.
            int hash = Compute(version, scales, multiplier, 0);
            return hash;
        }

        static VersionHash()
        {
            // Same check as the proxy client's static constructor, with its own token, salt and
            // expected value. On a mismatch the loop never returns, so the fields below are never
            // set.
            if (Differs(HashWithSalt(ToBase64(GetPublicKeyToken(GetAssemblyName(TypeFromHandle(TypeHandleFromToken(33554457)).Assembly))), "e2SSJox1y"), "1eUBL/iFAj2DwXBKCUj0HmJ3iNpjoOY/HxrXTHFAF8o="))
            {
                for (; ; )
                {
                    OnTamper();
                }
            }
            // Runs only after the check passes, and before the shared fields get their starting
            // values.
            EnsureRuntime();
            scalesSwapped = false;
            multiplier = 2;
            swapIndex = 0;
        }

        /// <summary>
        /// Resolves a type handle by passing the given token to
        /// CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe.
        /// </summary>
        internal static System.RuntimeTypeHandle TypeHandleFromToken(int token)
        {
            return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
        }

        internal static System.Type TypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        internal static object GetAssemblyName(object assembly)
        {
            return ((System.Reflection.Assembly)(assembly)).GetName();
        }

        internal static object GetPublicKeyToken(object assemblyName)
        {
            return ((System.Reflection.AssemblyName)(assemblyName)).GetPublicKeyToken();
        }

        internal static object ToBase64(object bytes)
        {
            return System.Convert.ToBase64String(((byte[])(bytes)));
        }

        internal static object HashWithSalt(object value, object salt)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(((string)(value)), ((string)(salt)));
        }

        internal static bool Differs(object left, object right)
        {
            return ((string)(left)) != ((string)(right));
        }

        internal static void OnTamper()
        {
            OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
        }

        internal static void EnsureRuntime()
        {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }
    }
}
