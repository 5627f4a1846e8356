using System.Windows;
using System.Windows.Documents;

namespace BraveRex.Reporting
{
    /// <summary>
    /// A page that shows a report preview: CalculationNotePage's counterparts in PreviewPage and
    /// PreviewControl, filled by ReportFactory.GeneratePreviewPage.
    /// </summary>
    public interface IPreview
    {
        FlowDocument FullDoc { get; set; }

        FlowDocument SimpleDoc { get; set; }

        void CheckFullSimpleMode();

        void ParseSubSupElements(FlowDocument fDoc);

        ResourceDictionary Resources { get; }
    }

    /// <summary>
    /// Raised by ReportFactory when the selected block changes.
    /// </summary>
    public delegate void EventChangeCurrentBlock(string oldName, string newName);
}
