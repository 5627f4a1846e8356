using System.Windows;

namespace EC2.Forms.DataRuler
{
	/// <summary>
	/// DesignDataForm calls SetDataRules(this) before InitializeComponent, where the other forms
	/// call their per-instance protection hook (PrepareForm, PreparePage); no readable form of it
	/// exists, so like those it does nothing.
	/// </summary>
	internal static class DataRuler
	{
		internal static void SetDataRules(FrameworkElement element)
		{
		}
	}
}
