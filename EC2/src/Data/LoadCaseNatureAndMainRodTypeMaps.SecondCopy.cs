/*
 * Two enum-to-value maps, one for load case nature and one for main rod type, each set the
 * inherited static Names to a new instance of itself when the type is first used, after a startup
 * check. Both also return the generated Resources manager and culture as plain objects, and have
 * helpers that return constant true and false.
 */
using System.Runtime.CompilerServices;

using BraveRex.Kombinator.Interfaces;
using EC2.Properties;
using BraveRex.Data;

namespace EC2.Data
{
	public class LoadCaseNatureMap : EnumToValueMap<LoadCaseNature>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LoadCaseNatureMap()
		{
			// This runs before Names is assigned, but the startup initializer's EnsureInitialized
			// body is empty, so nothing happens yet.
			EnsureInitialized();
			Names = new LoadCaseNatureMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			StartupSupport.Initializer.EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceManager()
		{
			return Resources.ResourceManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCulture()
		{
			return Resources.Culture;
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

	public class MainRodTypeMap : EnumToValueMap<MainRodType>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MainRodTypeMap()
		{
			EnsureInitialized();
			// Same order as in LoadCaseNatureMap above.
			Names = new MainRodTypeMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceManager()
		{
			return Resources.ResourceManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCulture()
		{
			return Resources.Culture;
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
		internal static void EnsureInitialized()
		{
			StartupSupport.Initializer.EnsureInitialized();
		}
	}
}
