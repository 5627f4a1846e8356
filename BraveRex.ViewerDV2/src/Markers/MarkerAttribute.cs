/*
 * Defines an attribute that may be placed several times on almost any code element and is not
 * inherited by derived types. Each instance first runs the shared startup check through
 * EnsureReady, then switches its three boolean flags on, and only after that hands itself to
 * Attach. StringSwitchMap holds a shared static table from strings to numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Startup;

namespace Markers 
{
	[ComVisible(true)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple=true, Inherited=false)]
	internal sealed partial class MarkerAttribute : Attribute
	{
		private bool exclude;
		private bool stripAfterObfuscation;
		private bool applyToMembers;

		public bool Exclude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return exclude; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { exclude = value; }
		}

		public bool StripAfterObfuscation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return stripAfterObfuscation; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { stripAfterObfuscation = value; }
		}

		public bool ApplyToMembers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return applyToMembers; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { applyToMembers = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MarkerAttribute()
		{
			// The startup check runs before any field is set, so every construction passes through
			// StartupGuard.EnsureInitialized first.
			EnsureReady();
			// All three flags start as true, and named arguments in an attribute usage are applied
			// after the constructor, so they can switch a flag back off.
			exclude = true;
			stripAfterObfuscation = true;
			applyToMembers = true;
			Attach(this);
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
	}
}

internal class StringSwitchMap {
	internal static Dictionary<string, int> Entries;
}
