/*
 * Holds ReinforcementSection.Reason values in one public observable collection field, with no
 * other logic.
 */
using BraveRex.Data;
using EC2.Data;
using BraveRex.Common;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EC2.Data.V3
{
	public class ReasonCollection
	{
		public ObservableCollection<ReinforcementSection.Reason> Reasons;
	}
}
