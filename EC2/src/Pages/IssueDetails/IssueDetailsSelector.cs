/*
 * Maps a unit to its details page type: every IssueData gets DummyDetails, anything else gets
 * null.
 */
using EC2.Data;
using BraveRex.Data;
using BraveRex.Dialogs;
using System;

namespace EC2.Pages.IssueDetails
{
    public class IssueDetailsSelector : IIssueDetailsSelector
    {
        public Type SelectPage(UnitBase item)
        {
            // The as-cast gives null for a null item or a non-IssueData unit, so both reach the
            // null return.
            IssueData data = item as IssueData;
            if (data != null)
            {
                ElementData element = data.Element;
                return typeof(DummyDetails);
            }
            return null;
        }
    }
}
