/*
 * Turns metadata tokens into runtime type and field handles, resolved against one module captured
 * when the class is first used. The static constructor stores the handle of the first module of
 * the assembly that holds this class. Both resolvers read that shared field, so every token must
 * come from that module.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MetadataSupport
{
	internal partial class MetadataResolver
	{
		/// <summary>
		/// Registration hook for another part of this class; none implements it, so the call does nothing.
		/// </summary>
		static partial void Register(MetadataResolver resolver);

		internal static ModuleHandle module;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			// Relies on module already being set by the static constructor, which the runtime runs
			// before this first static call.
			return module.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return module.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataResolver()
		{
			// EnsureInitialized forwards to the startup initializer, whose method body is empty.
			MetadataResolver.EnsureInitialized();
			MetadataResolver.Register(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static MetadataResolver()
		{
			MetadataResolver.EnsureInitialized();
			MetadataResolver.module = MetadataResolver.GetModuleHandle(MetadataResolver.TypeFromHandle(typeof(MetadataResolver).TypeHandle).Assembly.GetModules()[0]);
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type TypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object value)
		{
			return ((Module)value).ModuleHandle;
		}
	}
}
