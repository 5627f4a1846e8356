/*
 * Holds four separate copies of one assembly check, each in the static constructor of its own
 * private nested struct. Each copy resolves a type handle from an integer and takes the public key
 * token of that type's assembly. It Base64-encodes the token and passes it with a fixed salt to
 * the same routine on BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG. It then compares the result with a
 * stored string and loops on the failure call when they differ. The copies differ in integer, salt
 * and expected string, and in which steps use local helpers and which are inline, so a change to
 * the shared logic must be made four times. None of the structs declares fields.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NorvaRo.Licensing
{
    internal class IntegrityChecks
    {
        /// <summary>
        /// The explicit layout with Size 16 and Pack 1 gives this struct, which has no fields, a
        /// size of 16 bytes. By C# rules a struct's static constructor runs on first use of a
        /// static member or of an explicitly declared instance constructor. Creating a default
        /// value does not trigger it.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
        private struct FirstCheck
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static FirstCheck()
            {
                // Unlike the other structs, this one calls the salted routine directly rather than
                // through a Hash helper. It also reads the assembly name with Assembly.GetName
                // inline.
                if (Differs(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)ToBase64(PublicKeyToken(TypeFromHandle(ResolveType(33554463)).Assembly.GetName())), "e2VXTWRfZ"), "i5eLCX1jAtGg0E0wTnZqJf0qy0/wPTxHNoZcw6lAg8k="))
                {
                    // The loop ends only if the failure call throws. Such an exception escapes as
                    // TypeInitializationException, and the struct's type then stays unusable for
                    // the rest of the application domain.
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

        /// <summary>
        /// Size 256 with Pack 1 fixes this struct's size. The struct has no fields, and only its
        /// static constructor does any work.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 256)]
        private struct SecondCheck
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static SecondCheck()
            {
                // This follows the same chain as IntegrityCheck, with GetAssemblyName as a
                // separate helper. Only the integer, salt and expected string differ.
                if (Differs(Hash(ToBase64(PublicKeyToken(GetAssemblyName(TypeFromHandle(ResolveType(33554464)).Assembly))), "eMGYSoPKt"), "cZmJKHnVBq5o2XCp9uW8Rii49xbDanqAQHGYteS7zK0="))
                {
                    // This struct has no Fail helper, so the loop calls the failure routine
                    // directly. It still exits only by an exception.
                    while (true)
                        OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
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
        }

        /// <summary>
        /// Size 30 with Pack 1 sets this struct's size. It has no fields, so its type initializer
        /// is its only behaviour.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 30)]
        private struct ThirdCheck
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ThirdCheck()
            {
                // Base64 encoding and the final inequality are written inline, so this struct has
                // no ToBase64 or Differs helpers. The != comparison is ordinal, and a result from
                // Hash that is not a string throws InvalidCastException during initialization.
                if ((string)Hash(Convert.ToBase64String((byte[])PublicKeyToken(GetAssemblyName(TypeFromHandle(ResolveType(33554465)).Assembly))), "emNZdOmMh") != "rg+S7sXggAT/Iuu8q9dhREHxKB1UgP2Ys6VlzyuYZ2g=")
                {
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

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PublicKeyToken(object assemblyName)
            {
                return ((AssemblyName)assemblyName).GetPublicKeyToken();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Hash(object value, object salt)
            {
                return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)value, (string)salt);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Fail()
            {
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
            }
        }

        /// <summary>
        /// Size 24 with Pack 1 sets this struct's size. Like the other three structs, it holds no
        /// fields.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 24)]
        private struct FourthCheck
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static FourthCheck()
            {
                // This copy uses the ToBase64 helper for encoding but compares the result with !=
                // inline instead of through a Differs helper.
                if ((string)Hash(ToBase64(PublicKeyToken(GetAssemblyName(TypeFromHandle(ResolveType(33554466)).Assembly))), "en107dDkR") != "Oe3oB8TFBNL+h2LT4LiyiquvZk54St9BrYUT+DZdfhk=")
                {
                    // The loop repeats Fail until Fail throws or never returns.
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
            internal static void Fail()
            {
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
            }
        }
    }
}
