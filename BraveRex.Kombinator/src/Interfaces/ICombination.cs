/*
 * Read-only view of a combination: its limit-state type, final factors and extended name.
 */
using System;

namespace BraveRex.Kombinator.Interfaces
{
    public interface ICombination
    {
        LimitStateType Type { get; }
        double[] FinalFactors { get; }
        string ExtendedName { get; }
    }
}
