/*
 * Observable string list that starts with two spacing options, in fixed order.
 */
using System.Collections.ObjectModel;

namespace EC2.Data
{
	public class SpacingCollectonType : ObservableCollection<string>
	{
		public SpacingCollectonType()
		{
            base.Add("General");
			base.Add("Clause 8.2(2)");
		}
	}
}
