using System;
using BraveRex.Data;

namespace BraveRex.Dialogs
{
    /// <summary>
    /// Chooses the page type that IssueSelector shows in an issue's expanded details.
    /// </summary>
    public interface IIssueDetailsSelector
    {
        Type SelectPage(UnitBase item);
    }
}
