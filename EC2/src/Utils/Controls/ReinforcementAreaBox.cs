using System.Windows.Controls;

namespace EC2.Utils.Controls
{
	/// <summary>
	/// Entry box of a reinforcement area (AnalysisDataForm.xaml names it); a plain text box whose
	/// Text the form binds to the area.
	/// </summary>
	public class ReinforcementAreaBox : TextBox
	{
	}
}
