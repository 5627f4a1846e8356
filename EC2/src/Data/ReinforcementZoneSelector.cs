/*
 * A Selector over reinforcement zones that adds nothing to its base type.
 */
using BraveRex.Data;

namespace EC2.Data
{
	public class ReinforcementZoneSelector : Selector<ReinforcementZone>
	{
	}
}
