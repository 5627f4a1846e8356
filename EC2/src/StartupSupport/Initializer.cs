using System.Runtime.CompilerServices;
using BraveRex.Common;
using System.Xml.Serialization;
using System.Resources;
using System.Windows;
using EC2.Properties;

namespace StartupSupport
{	
	internal partial class Initializer
	{
		/// <summary>
		/// Registration hook for another part of this class; none implements it, so the call does nothing.
		/// </summary>
		partial void Register(Initializer initializer);

		private static bool initialized;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Notify(string value)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Initializer()
		{
			// Every instance registers itself with Register as soon as it is constructed.
			Register(this);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Initializer()
		{
		}
	}
}
