/*
 * Holds the startup hook that MarkerAttribute and ModuleResolver call before their own setup;
 * NoInlining keeps each such call a real call at run time.
 */
using System.Runtime.CompilerServices;

namespace Startup 
{
	partial class StartupGuard
	{
		static bool initialized;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized (
) {
		}
		[MethodImpl (MethodImplOptions.NoInlining)]
		internal static void Register (
string value) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartupGuard () {
			Attach(this);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static StartupGuard () {
		}
	}
}
