/*
 * Declares cvsAxis, a struct with no members.
 */
namespace BraveRex.OldControls
{
	// Структура cvsAxis


	using System.Windows.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// With no fields, every instance is identical to default(cvsAxis).
	/// </summary>
	public struct cvsAxis
	{
	}
}
