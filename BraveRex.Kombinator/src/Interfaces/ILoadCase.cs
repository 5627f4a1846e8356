/*
 * Read-only view of a load case: its kind, nature, extended name and integer index.
 */
using System;

namespace BraveRex.Kombinator.Interfaces
{
    public interface ILoadCase
    {
        LoadCaseExType CaseExType { get; }
        LoadCaseNature CaseNature { get; }
        string ExtendedName { get; }
        int Index { get; }

    }
}
