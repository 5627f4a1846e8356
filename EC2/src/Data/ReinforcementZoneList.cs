/*
 * A MultiSelectableCollection of reinforcement zones that adds no members of its own.
 */
using BraveRex.Data;

namespace EC2.Data
{
	public class ReinforcementZoneList : MultiSelectableCollection<ReinforcementZone>
	{
	}
}
