/*
 * Checks, when the type is first initialized, that an assembly's public key token matches a stored
 * value, and loops on Fail when it does not. The static constructor passes one value through a
 * chain of one-step helpers: ResolveType, TypeFromHandle, the assembly's name, PublicKeyToken,
 * ToBase64, Hash with a fixed salt, and Differs against the stored string. The runtime finishes
 * the static constructor before the instance constructor runs or any static member is used, so the
 * check always comes before Initialize.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Modules
{
    internal class ILLicenseModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ILLicenseModule()
        {
            // This runs only after the static constructor has returned without entering its
            // failure loop.
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ILLicenseModule()
        {
            // The integer given to ResolveType selects the type whose assembly is checked. Any
            // exception in the chain, such as a failed cast, reaches the caller as a
            // TypeInitializationException and leaves the type unusable.
            if (Differs(Hash(ToBase64(PublicKeyToken(TypeFromHandle(ResolveType(33554468)).Assembly.GetName())), "eke2MAS0A"), "H9vlqJovXBPAJI6LmgWNdWSOz4WZECPAmpLhnzYsfP0="))
            {
                // The loop has no exit condition, so control leaves it only if Fail throws or
                // never returns.
                while (true)
                    Fail();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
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
    }
}
