/*
 * Shows a report preview in a WPF page. A RichTextBox displays one of two FlowDocuments, a full
 * one and a simple one, chosen by a toggle button. The page finds its ReportFactory through its
 * own DataContext, or through the main window's when its own is not CommonData, and hands document
 * generation, scrolling and note-page work to that factory. The first CheckFullSimpleMode call,
 * made on load, takes the shown document as the checked mode's document. Later calls swap which
 * document is shown. Command handlers edit issues, add issues and run calculations on CommonData,
 * and the IPreview members forward to the public ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing.Imaging;


using BraveRex.Data;
using BraveRex.Dialogs;

namespace BraveRex.Reporting
{
  /// <summary>
  /// Implements Visual Preview as a Page.
  /// </summary>
  public partial class PreviewPage : Page, IPreview
  {
    public string path;
    /// <summary>
    /// Stays false until the first CheckFullSimpleMode call creates both documents; after that,
    /// each call swaps the shown document and scrolls instead.
    /// </summary>
    bool suppressScrollOnCalcLoad = false;
    /// <summary>
    /// Passed as the owner of the issue dialogs opened from the toolbar commands.
    /// </summary>
    Window OwnerWindow;

    public string HeaderSectionName { get; set; }

    public string FooterSectionName { get; set; }

    public bool PreviewModeIsPartial { get; set; }

    /// <summary>
    /// While this is true, GeneratePreview returns without generating; the constructor starts it at
    /// true.
    /// </summary>
    public bool DataIsOutOfDate { get; set; }

    public bool IsFullMode { get; set; }

    public FlowDocument SimpleDoc { get; set; }

    public FlowDocument FullDoc { get; set; }

    /// <summary>
    /// Initializes a new instance of the PreviewPage class.
    /// </summary>
    /// <param name="ownerWindow">The owner of this Preview.</param>
    public PreviewPage(Window ownerWindow)
    {
      InitializeComponent();
      DataIsOutOfDate = true;
      OwnerWindow = ownerWindow;
    }

    /// <summary>
    /// Gets the Report Factory that is running this preview.
    /// </summary>
    public ReportFactory ReportFactory
    {
      get
      {
        ReportFactory rf;
        // Looks first at this page's DataContext and then at the main window's; the property
        // returns null if neither is CommonData.
        BraveRex.Data.CommonData CommonData = this.DataContext as CommonData;

        if (CommonData == null)
        {
          CommonData = Application.Current.MainWindow.DataContext as CommonData;
        }

        if (CommonData != null)
        {
          rf = CommonData.ReportFactory;
        }
        else
        {
          rf = null;
        }
        return rf;
      }
    }

    /// <summary>
    /// Generates the Full and Simple Reports for a standard ec3 report.
    /// </summary>
    public void GeneratePreviewEC3()
    {
      // In partial mode the header and footer sections are kept. Otherwise they are removed from
      // both documents before regenerating, which needs FullDoc and SimpleDoc to be set.
      if (!PreviewModeIsPartial)
      {
        List<string> removeMarkers = new List<string>();
        removeMarkers.Add(HeaderSectionName);
        removeMarkers.Add(FooterSectionName);
        FlowDocumentExtentions.RemoveAllSections(FullDoc.Blocks, removeMarkers);
        FlowDocumentExtentions.RemoveAllSections(SimpleDoc.Blocks, removeMarkers);
      }

      GeneratePreview();
    }

    /// <summary>
    /// Removes Full and Simple Reports for a standard ec3 report.
    /// </summary>
    public void RemovePreviewEC3()
    {
      List<string> removeMarkers;

      // Does nothing before both documents exist, or in partial mode.
      if (FullDoc != null && SimpleDoc != null)
      {
        if (PreviewModeIsPartial)
          return;

        removeMarkers = new List<string>();
        removeMarkers.Add(HeaderSectionName);
        removeMarkers.Add(FooterSectionName);
        FlowDocumentExtentions.RemoveAllSections(FullDoc.Blocks, removeMarkers);
        FlowDocumentExtentions.RemoveAllSections(SimpleDoc.Blocks, removeMarkers);
      }
    }

    /// <summary>
    /// Generates a Flow Document for Preview
    /// </summary>
    public void GeneratePreview()
    {
      ReportFactory rf;

      if (DataIsOutOfDate == true) return;

      rf = this.ReportFactory;

      if (rf != null)
      {
        rf.GeneratePreviewDocument();
      }
    }

    public void ParseSubSupElements()
    {
      FlowDocument tempDoc;

      tempDoc = this.richTextBox1.Document;

      // A null factory or a TextSharp factory uses the default conversion, and MigraDoc passes
      // true; any other factory leaves the document as it is.
      if (this.ReportFactory == null || this.ReportFactory.IsTextSharp())
      {
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(tempDoc.Blocks);
      }
      else if (this.ReportFactory.IsMigraDoc())
      {
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(tempDoc.Blocks, true);
      }
    }

    /// <summary>
    /// Makes the same choice as the parameterless overload, but on the given document instead of
    /// the box's.
    /// </summary>
    public void ParseSubSupElements(FlowDocument fDoc)
    {
      if (this.ReportFactory == null || this.ReportFactory.IsTextSharp())
      {
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks);
      }
      else if (this.ReportFactory.IsMigraDoc())
      {
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks, true);
      }
    }

    /// <summary>
    /// Switches between Full and Simple modes.
    /// </summary>
    public void CheckFullSimpleMode()
    {
      ReportFactory rf;

      // First call: no documents are stored yet, so they are built from what the box shows now.
      if (suppressScrollOnCalcLoad == false)
      {
        if (fullButton.IsChecked == true)
        {
          // If Full is checked at load, FullDoc becomes the shown document and SimpleDoc starts
          // empty; the reverse holds when Full is unchecked.
          FullDoc = richTextBox1.Document;
          SimpleDoc = new FlowDocument();
        }
        else
        {
          SimpleDoc = richTextBox1.Document;
          FullDoc = new FlowDocument();
        }
        FullDoc.Tag = ReportFactory.FullDocName;
        SimpleDoc.Tag = ReportFactory.SimpleDocName;
        suppressScrollOnCalcLoad = true;
      }
      else
      {
        // Only an explicit false shows SimpleDoc; an indeterminate (null) state shows FullDoc.
        if (fullButton.IsChecked == false)
          richTextBox1.Document = SimpleDoc;
        else
          richTextBox1.Document = FullDoc;

        rf = this.ReportFactory;

        // Asks the factory to scroll the newly shown document to its current block.
        if (rf != null)
          rf.ScrollToCurrentBlock();
      }
    }

    private void fullButton_Click(object sender, RoutedEventArgs e)
    {
      // Only false clears IsFullMode, so a null IsChecked counts as full.
      if (fullButton.IsChecked == false)
      {
        IsFullMode = false;
      }
      else
      {
        IsFullMode = true;
      }

      // Before the first CheckFullSimpleMode call, a click only records the mode; the swap waits
      // until both documents exist.
      if (suppressScrollOnCalcLoad == true)
        CheckFullSimpleMode();
    }

    /// <summary>
    /// Clears the Flow Document in the Preview Window.
    /// </summary>
    public void ClearPreviewWindow()
    {
      // Empties the current document in place by selecting all of its content and replacing it
      // with empty text, so the FlowDocument object stays the same.
      richTextBox1.Selection.Select(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd);
      richTextBox1.Selection.Text = string.Empty;
    }

    public void ShowProgressBar(int percent)
    {

    }

    private void HideProgressBar()
    {

    }

    /// <summary>
    /// Forwards the event to the factory, if there is one.
    /// </summary>
    private void RTB_MouseLeave(object sender, MouseEventArgs e)
    {
      ReportFactory rf = this.ReportFactory;

      if (rf != null)
        rf.RTB_MouseLeave(sender, e);
    }

    private void Page_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
      // Sets up the documents first, so they exist when the factory does its note-page work on
      // load.
      CheckFullSimpleMode();

      ReportFactory rf = this.ReportFactory;

      if (rf == null)
        return;

      rf.CalcNotePageOnLoad();
    }

    /// <summary>
    /// IsFullChecked Property - Equals TRUE if the Full Mode Toggle button Is checked.
    /// </summary>
    public bool IsFullChecked
    {
      get
      {
        return fullButton.IsChecked.Value; ;
      }
    }

    private void ToolbarButton_Click(object sender, ExecutedRoutedEventArgs e)
    {
      CommonData commonData = this.DataContext as CommonData;
      IssueDescriptionDialog idd;
      bool? result;

      if (commonData != null)
      {
        // Runs before the dialog is built, so any binding update it makes reaches commonData
        // first.
        FocusedControl.UpdateBindingSource();
        idd = new IssueDescriptionDialog(this.OwnerWindow);
        // The dialog starts with the current issue name, and an accepted result updates that
        // issue; the handler below starts blank and adds a new issue instead.
        idd.Result=commonData.IssueName;
        idd.Project = commonData;

        // Only true (accepted) changes data; false or null leaves commonData as it was.
        result = idd.ShowDialog();

        if (result == true)
        {
          commonData.UpdateIssue(idd.Result);
        }
      }
    }

    private void ToolbarButton_Click1(object sender, ExecutedRoutedEventArgs e)
    {
      CommonData commonData = this.DataContext as CommonData;
      IssueDescriptionDialog idd;
      bool? result;

      if (commonData != null)
      {
        FocusedControl.UpdateBindingSource();
        idd = new IssueDescriptionDialog(this.OwnerWindow);
        idd.Project = commonData;

        result = idd.ShowDialog();

        if (result == true)
        {
          commonData.AddIssue(idd.Result);
        }
      }
    }

    private void CalculateExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      CommonData commonData = this.DataContext as CommonData;
      // The out value Calculate returns is not used here.
      int i = 0;

      if (commonData != null)
        commonData.Calculate(out i);
    }

    #region IPreview Interface Implementation

    /// <summary>
    /// The explicit interface members forward to the public ones, so callers through IPreview and
    /// direct callers share the same documents and mode logic.
    /// </summary>
    FlowDocument IPreview.FullDoc
    {
      get
      {
        return this.FullDoc;
      }

      set
      {
        this.FullDoc = value;
      }
    }

    FlowDocument IPreview.SimpleDoc
    {
      get
      {
        return this.SimpleDoc;
      }

      set
      {
        this.SimpleDoc = value;
      }
    }

    void IPreview.CheckFullSimpleMode()
    {
      this.CheckFullSimpleMode();
    }

    void IPreview.ParseSubSupElements(FlowDocument fDoc)
    {
      ParseSubSupElements(fDoc);
    }

    /// <summary>
    /// Exposes the page's own resource dictionary through the interface.
    /// </summary>
    ResourceDictionary IPreview.Resources
    {
      get
      {
        return Resources;
      }
    }

    #endregion IPreview Interface Implementation
  }
}
