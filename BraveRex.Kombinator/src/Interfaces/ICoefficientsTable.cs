/*
 * Looks up one coefficient row per load nature; Type gives the table's limit state.
 */
using System;

namespace BraveRex.Kombinator.Interfaces
{
    public interface ICoefficientsTable
    {
        ICoefficientsRow GetRow(LoadCaseNature rowNature);
        LimitStateType Type { get; }
    }
}
