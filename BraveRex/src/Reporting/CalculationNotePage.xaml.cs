/*
 * Shows a calculation note in a rich text box and lets the user switch between a full and a simple
 * version, save the note as PDF or RTF, and move or delete report blocks. Almost every action goes
 * to a ReportFactory taken from the CommonData data context of the page or, failing that, of the
 * main window. The first CheckFullSimpleMode call sets up the two FlowDocuments, and later calls
 * swap them into the box. The copy constructor takes over another page's documents and state and
 * gives that page's box an empty document.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Microsoft.Win32;

using BraveRex.Data;


namespace BraveRex.Reporting
{
  public partial class CalculationNotePage
  {
    #region FIELDS
    private const string PlainButtonsAppName = "APPLICATION_NAME";
    /// <summary>
    /// Stays false until the first CheckFullSimpleMode call has split the box's content into
    /// FullDoc and SimpleDoc.
    /// </summary>
    private bool _isInitialized = false;
    /// <summary>
    /// Last CommonData seen on the page's own DataContext, stored and read only when the
    /// application type is EC7FD.
    /// </summary>
    private BraveRex.Data.CommonData _cachedData;
    private FlowDocument _simpleDoc;
    private FlowDocument _fullDoc;
    private bool _isDataOutOfDate = false;
    private bool _isFullMode = false;
    public string path = null;
    #endregion // FIELDS

    #region PROPERTIES

    /// <summary>
    /// Is false when no ReportFactory can be resolved; otherwise it is the factory's own setting.
    /// </summary>
    public bool PreviewModeIsPartial
    {
      get
      {
        if (ReportFactory != null)
          return ReportFactory.PreviewModeIsPartial;
        return false;
      }
    }

    public bool DataIsOutOfDate { get => _isDataOutOfDate; set => _isDataOutOfDate = value; }

    public bool IsFullMode { get => _isFullMode; set => _isFullMode = value; }

    public FlowDocument SimpleDoc { get => _simpleDoc; set => _simpleDoc = value; }

    public FlowDocument FullDoc { get => _fullDoc; set => _fullDoc = value; }

    #endregion // PROPERTIES

    #region CONSTRUCTORS

    public CalculationNotePage()
    {
      InitializeComponent();

      // Every Button in sButtons gets BigButtonStyle unless the application name equals
      // PlainButtonsAppName.
      if (Workspace.GetApplicationName() != PlainButtonsAppName)
      {
        foreach (FrameworkElement b in sButtons.Children)
        {
          if (b is Button)
          {
            b.Style = (Style)System.Windows.Application.Current.Resources["BigButtonStyle"];
          }
        }
      }

      // A new page starts with its data marked out of date and with its documents not yet set up.
      DataIsOutOfDate = true;
      _isInitialized = false;
    }

    public CalculationNotePage(CalculationNotePage page)
    {
      InitializeComponent();

      if (Workspace.GetApplicationName() != PlainButtonsAppName)
      {
        foreach (FrameworkElement b in sButtons.Children)
        {
          if (b is Button)
          {
            b.Style = (Style)System.Windows.Application.Current.Resources["BigButtonStyle"];
          }
        }
      }

      if (page != null)
      {
        SimpleDoc = page.SimpleDoc;
        FullDoc = page.FullDoc;
        _isInitialized = page._isInitialized;

        // The source page's box gets a fresh document so that the FlowDocuments taken over here
        // are no longer held by that box, since a WPF FlowDocument can belong to only one
        // RichTextBox at a time.
        page.richTextBox1.Document = new FlowDocument();
        
        DataIsOutOfDate = page.DataIsOutOfDate;
        IsFullMode = page.IsFullMode;
      }
      else
      {
        // With no page to copy, the state matches that of the default constructor.
        DataIsOutOfDate = true;
      }
    }
    #endregion // CONSTRUCTORS

    #region METHODS PUBLIC

    /// <summary>
    /// Looks for the data first on the page's DataContext, then on the main window's; if neither
    /// has CommonData, an EC7FD application falls back to _cachedData and any other application
    /// gets null.
    /// </summary>
    public ReportFactory ReportFactory
    {
      get
      {
        BraveRex.Data.CommonData data = DataContext as BraveRex.Data.CommonData;

        if (data == null)
        {
          data = Application.Current.MainWindow.DataContext as BraveRex.Data.CommonData;
          if (data == null)
          {
            if (Workspace.GetApplicationType() == AppType.EC7FD && _cachedData != null)
              return _cachedData.ReportFactory;
            return null;
          }
        }
        else if (Workspace.GetApplicationType() == AppType.EC7FD)
        {
          // The cache is refreshed only from the page's own DataContext, never from the main
          // window's.
          _cachedData = DataContext as BraveRex.Data.CommonData;
        }

        return data.ReportFactory;
      }
    }

    public void ParseSubSupElements()
    {
      var doc = this.richTextBox1.Document;
      // With no factory, or with a TextSharp factory, blocks are converted the default way; a
      // MigraDoc factory converts with the extra true flag; any other factory leaves the document
      // unchanged.
      if (this.ReportFactory != null && !this.ReportFactory.IsTextSharp())
      {
        if (!this.ReportFactory.IsMigraDoc())
          return;
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(doc.Blocks, true);
      }
      else
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(doc.Blocks);
    }

    public void ParseSubSupElements(FlowDocument fDoc)
    {
      if (this.ReportFactory != null && !this.ReportFactory.IsTextSharp())
      {
        if (!this.ReportFactory.IsMigraDoc())
          return;
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks, true);
      }
      else
        FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks);
    }

    public void CheckFullSimpleMode()
    {
      // On the first call the document already shown becomes the one that matches the radio
      // button. For example, if radioButton1 is checked, the loaded content becomes FullDoc and
      // SimpleDoc starts empty; the method then returns without touching the box.
      if (!_isInitialized)
      {
        if ((bool)radioButton1.IsChecked)
        {
          FullDoc = richTextBox1.Document;
          SimpleDoc = new FlowDocument();
        }
        else
        {
          SimpleDoc = richTextBox1.Document;
          FullDoc = new FlowDocument();
        }
        // The Tag values name each document for the ReportFactory.
        FullDoc.Tag = BraveRex.Reporting.ReportFactory.FullDocName;
        SimpleDoc.Tag = BraveRex.Reporting.ReportFactory.SimpleDocName;
        _isInitialized = true;
        return;
      }

      // Later calls show the stored document that matches the radio button and then let the
      // factory scroll to its current block.
      if ((bool)radioButton1.IsChecked)
        richTextBox1.Document = FullDoc;
      else
        richTextBox1.Document = SimpleDoc;

      ReportFactory factory = this.ReportFactory;
      if (factory == null)
        return;

      factory.ScrollToCurrentBlock();
    }

    public void ShowProgressBar(int percent)
    {
    }
    #endregion // METHODS PUBLIC

    #region METHODS PRIVATE
    private void RadioButton_Checked(object sender, RoutedEventArgs e)
    {
      // The mode is always recorded. Before setup nothing is swapped, because Page_Loaded performs
      // the first CheckFullSimpleMode call.
      IsFullMode = (bool)radioButton1.IsChecked;

      if (!_isInitialized)
        return;

      CheckFullSimpleMode();
    }

    public void ClearPreviewWindow()
    {
      // Selecting the whole content and replacing it with empty text empties whichever stored
      // document is shown, rather than replacing it with a new one.
      richTextBox1.Selection.Select
        (richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd);
      richTextBox1.Selection.Text = string.Empty;
    }

    private void RTB_MouseLeave(object sender, MouseEventArgs e)
    {
      ReportFactory factory = this.ReportFactory;
      if (factory == null)
      {
        return;
      }
      factory.RTB_MouseLeave(sender, e);
    }

    private void DockPanel_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
      // The documents are set up before the factory's load handling runs.
      CheckFullSimpleMode();
      ReportFactory factory = this.ReportFactory;
      if (factory == null)
      {
        return;
      }
      factory.CalcNotePageOnLoad();
    }

    public bool IsFullChecked
    {
      get
      {
        return radioButton1.IsChecked.Value;
      }
    }

    private void SaveAsPDFCommandHandler(object sender, ExecutedRoutedEventArgs e)
    {
      SaveFileDialog dlg;
      string filePath;

      dlg = new SaveFileDialog();

      dlg.Filter = "PDF documents (.pdf)|*.pdf";
      dlg.DefaultExt = "*.pdf";

      bool? result = dlg.ShowDialog();

      // A cancelled or closed dialog returns null or false, so nothing is written.
      if (result != true)
        return;

      filePath = dlg.FileName;
      ReportFactory factory = ReportFactory;
      if (factory == null)
        return;

      try
      {
        // The saved path is then passed to Process.Start. IOException is caught before the general
        // Exception so that a locked file shows its own message.
        factory.GeneratePDF(filePath);
        Process.Start(filePath);
      }
      catch (IOException)
      {
        MessageBox.Show(
          Properties.Resources.FileAlreadyInUse,
          Properties.Resources.SaveAsPDF, MessageBoxButton.OK, MessageBoxImage.Error);
      }
      catch (Exception)
      {
        MessageBox.Show(
          Properties.Resources.SavePDFError,
          Properties.Resources.SaveAsPDF,
          MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    private void SaveAsDOCCommandHandler(object sender, ExecutedRoutedEventArgs e)
    {
      SaveFileDialog dlg;
      string filePath;

      dlg = new SaveFileDialog();

      dlg.Filter = "Rich Text documents (.rtf)|*.rtf";
      dlg.DefaultExt = "*.rtf";

      bool? result = dlg.ShowDialog();

      if (result != true)
        return;

      filePath = dlg.FileName;
      ReportFactory factory = ReportFactory;
      if (factory == null)
        return;

      try
      {
        // Writes the chosen .rtf file through GenerateRTF. Only IOException is caught here, so
        // other failures propagate.
        factory.GenerateRTF(filePath);
        Process.Start(filePath);
      }
      catch (IOException)
      {
        MessageBox.Show(
          Properties.Resources.FileAlreadyInUse,
          Properties.Resources.SaveAsDOC, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    private void BtnUpClickHandler(object sender, ExecutedRoutedEventArgs e)
    {
      // With no ReportFactory nothing happens, and a combo with nothing selected passes null to
      // LocalizedToSectionName.
      ReportFactory?.MoveReplacerUp(
        BraveRex.Reporting.ReportFactory.LocalizedToSectionName((string)CurTextBlockCombo.SelectedItem));
    }

    private void BtnDownClickHandler(object sender, ExecutedRoutedEventArgs e)
    {
      ReportFactory?.MoveReplacerDown(
        BraveRex.Reporting.ReportFactory.LocalizedToSectionName((string)CurTextBlockCombo.SelectedItem));
    }

    private void BtnDelClickHandler(object sender, ExecutedRoutedEventArgs e)
    {
      ReportFactory?.RemoveBlock(
        BraveRex.Reporting.ReportFactory.LocalizedToSectionName((string)CurTextBlockCombo.SelectedItem));
    }
    #endregion // METHODS PRIVATE
  }
}
