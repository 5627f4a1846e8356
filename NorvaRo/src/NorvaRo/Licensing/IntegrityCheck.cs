/*
 * Verifies, on first access to any static member, that an assembly's public key token matches a
 * stored string. The token is Base64-encoded and passed with a fixed salt to Hash. The static
 * constructor threads the value through the helpers in order, with GetAssemblyName as a separate
 * step, and calls Fail endlessly on a mismatch.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace NorvaRo.Licensing
{
    internal class IntegrityCheck
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IntegrityCheck()
        {
            // ResolveType yields a handle and TypeFromHandle turns it into a Type. That type's
            // Assembly goes through GetAssemblyName and then PublicKeyToken, which gives a byte
            // array. ToBase64 turns the bytes into text for Hash, and Differs compares the result
            // with the stored value.
            if (Differs(Hash(ToBase64(PublicKeyToken(GetAssemblyName(TypeFromHandle(ResolveType(33554467)).Assembly))), "e4R1Uyemp"), "yhiN6iKx7/6m5JNHNxq3qiCpaxqptDO/zLnoQDM+4wc="))
            {
                // Nothing inside the loop ends it; control leaves only if Fail throws. A thrown
                // exception reaches callers wrapped in TypeInitializationException.
                while (true)
                    Fail();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveType(int token)
        {
            return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object assembly)
        {
            return ((Assembly)assembly).GetName();
        }

        /// <summary>
        /// The cast requires an AssemblyName, and any other argument throws InvalidCastException
        /// inside the type initializer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublicKeyToken(object assemblyName)
        {
            return ((AssemblyName)assemblyName).GetPublicKeyToken();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Hash(object value, object salt)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)value, (string)salt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Differs(object left, object right)
        {
            return (string)left != (string)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Fail()
        {
            OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
