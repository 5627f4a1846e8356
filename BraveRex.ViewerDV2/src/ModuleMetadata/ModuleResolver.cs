/*
 * Resolves metadata tokens to runtime type and field handles against the module that contains this
 * class. The static constructor runs before any static member is first used, so CurrentModule is
 * filled before either resolve method reads it. The small wrappers keep each reflection call
 * behind a NoInlining method.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Startup;

namespace ModuleMetadata 
{
	internal partial class ModuleResolver
	{
		internal static ModuleHandle CurrentModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			// A token is read only within CurrentModule, so it must come from this assembly's own
			// metadata.
			return CurrentModule.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return CurrentModule.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleResolver()
		{
			StartupGuard.EnsureInitialized();
			Attach(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleResolver()
		{
			EnsureReady();
			// The Module[] result converts to object[] through array covariance, and modules[0] is
			// taken as this assembly's module.
			object[] modules = (object[])GetModules(TypeFromHandle(typeof(ModuleResolver).TypeHandle).Assembly);
			CurrentModule = GetModuleHandle(modules[0]);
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
		internal static void EnsureReady()
		{
			StartupGuard.EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type TypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object assembly)
		{
			return ((Assembly)assembly).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object module)
		{
			return ((Module)module).ModuleHandle;
		}
	}
}
