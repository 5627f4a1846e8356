/*
 * Shows a report preview in a RichTextBox and hands the work of building it to a ReportFactory
 * that is created on first use and keeps a reference back to this control. Assigning Replacer runs
 * Update. With a replacer, Update marks the data current and asks the factory for a preview page.
 * Without one, Update shows the placeholder text block and removes sections by the header and
 * footer names. Two FlowDocuments, full and simple, share the one RichTextBox: the first
 * CheckFullSimpleMode call (at Loaded) adopts the box's current document as one of them, and later
 * calls swap which one is shown.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BraveRex.Controls;
using BraveRex.Data;
using BraveRex.Dialogs;
using BraveRex.Reporting.rMigraDoc;

namespace BraveRex.Reporting.PreviewControl {
    /// <summary>
    /// Interaction logic for PreviewControl.xaml
    /// </summary>
    public partial class  PreviewControl : UserControl, IPreview {

        /// <summary>
        /// Each change of Replacer, including a change to null, runs Update on the control. The
        /// callback fires only when the new value differs from the old one.
        /// </summary>
        public static readonly DependencyProperty ReplacerProperty =
            DependencyProperty.Register(nameof(Replacer), typeof(StringReplacer), typeof(PreviewControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender,
    delegate(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var target = d as PreviewControl;
            var valid = target != null;

            if (valid) {
                target.Update();
            }
        }));

        public static DependencyProperty CalculateCommandProperty = DependencyProperty.Register("CalculateCommand", typeof(ICommand), typeof(PreviewControl));
        public static DependencyProperty AddToNoteCommandProperty = DependencyProperty.Register("AddToNoteCommand", typeof(ICommand), typeof(PreviewControl));
        public static DependencyProperty UpdateNoteCommandProperty = DependencyProperty.Register("UpdateNoteCommand", typeof(ICommand), typeof(PreviewControl));
        public static DependencyProperty SaveToDXFCommandProperty = DependencyProperty.Register("SaveToDXFCommand", typeof(ICommand), typeof(PreviewControl));

        /// <summary>
        /// The default is false, and WPF runs the callback only on a change. So btnSaveToDXF keeps
        /// the visibility set in XAML until ShowSaveToDXF is first set to true.
        /// </summary>
        public static readonly DependencyProperty ShowSaveToDXFProperty =
            DependencyProperty.Register(nameof(ShowSaveToDXF), typeof(bool), typeof(PreviewControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender,
    delegate(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var target = d as PreviewControl;
            var valid = target != null;

            if (!valid)
                return;

            if (!target.ShowSaveToDXF) {
                target.btnSaveToDXF.Visibility = Visibility.Collapsed;
            } else {
                target.btnSaveToDXF.Visibility = Visibility.Visible;
            }
        }));

        public StringReplacer Replacer {
            get {
                return (StringReplacer)GetValue(ReplacerProperty);
            }
            set {
                SetValue(ReplacerProperty, value);
            }
        }

        public ICommand CalculateCommand {
            get {
                return (ICommand)GetValue(CalculateCommandProperty);
            }
            set {
                SetValue(CalculateCommandProperty, value);
            }
        }

        public ICommand AddToNoteCommand {
            get {
                return (ICommand)GetValue(AddToNoteCommandProperty);
            }
            set {
                SetValue(AddToNoteCommandProperty, value);
            }
        }

        public ICommand UpdateNoteCommand {
            get {
                return (ICommand)GetValue(UpdateNoteCommandProperty);
            }
            set {
                SetValue(UpdateNoteCommandProperty, value);
            }
        }

        public ICommand SaveToDXFCommand {
            get {
                return (ICommand)GetValue(SaveToDXFCommandProperty);
            }
            set {
                SetValue(SaveToDXFCommandProperty, value);
            }
        }

        public bool ShowSaveToDXF {
            get {
                return (bool)GetValue(ShowSaveToDXFProperty);
            }
            set {
                SetValue(ShowSaveToDXFProperty, value);
            }
        }

        public string path;

        private Window ownerWindow = null;

        bool dataIsOutOfDate;
        /// <summary>
        /// true hides richTextBox1 and shows outTextBlock, and false does the reverse. The
        /// constructor sets true, so the placeholder shows until a replacer arrives.
        /// </summary>
        public bool DataIsOutOfDate {
            get {
                return dataIsOutOfDate;
            }
            set {
                dataIsOutOfDate = value;

                if (value) {
                    richTextBox1.Visibility = Visibility.Collapsed;
                    outTextBlock.Visibility = Visibility.Visible;
                    return;
                }

                richTextBox1.Visibility = Visibility.Visible;
                outTextBlock.Visibility = Visibility.Collapsed;
            }
        }

        string headerSectionName;
        public string HeaderSectionName {
            get {
                return headerSectionName;
            }
            set {
                headerSectionName = value;
            }
        }

        string footerSectionName;
        public string FooterSectionName {
            get {
                return footerSectionName;
            }
            set {
                footerSectionName = value;
            }
        }

        /// <summary>
        /// When true, both GeneratePreviewBraveRex and RemovePreviewBraveRex skip section removal.
        /// </summary>
        bool previewModeIsPartial;
        public bool PreviewModeIsPartial {
            get {
                return previewModeIsPartial;
            }
            set {
                previewModeIsPartial = value;
            }
        }

        private ReportFactory reportFactory;
        /// <summary>
        /// Created on first read with Preview set to this control, so the factory can call back
        /// through IPreview.
        /// </summary>
        public ReportFactory ReportFactory {
            get {
                if (reportFactory is null) {
                    reportFactory = new rMigraDoc.ReportFactory();
                    reportFactory.Preview = this;
                }

                return reportFactory;
            }

        }
        /// <summary>
        /// The flag is cleared before page generation because GeneratePreview returns early while
        /// DataIsOutOfDate is true. Clearing it first keeps that path open while the page is built.
        /// </summary>
        public void Update() {
            if (!(Replacer is null)) {
                DataIsOutOfDate = false;

                ReportFactory.GeneratePreviewPage(Replacer);

                return;
            }

            DataIsOutOfDate = true;

            RemovePreviewBraveRex();
        }

        /// <summary>
        /// This has no null guard on FullDoc or SimpleDoc, unlike RemovePreviewBraveRex. In
        /// non-partial mode it needs CheckFullSimpleMode to have created both documents first.
        /// </summary>
        public void GeneratePreviewBraveRex() {
            List<string> tmpList;
            var previewModeIsPartial = PreviewModeIsPartial;

            if (!previewModeIsPartial) {
                tmpList = new List<string>();
                tmpList.Add(HeaderSectionName);
                tmpList.Add(FooterSectionName);
                FlowDocumentExtentions.RemoveAllSections(FullDoc.Blocks, tmpList);

                FlowDocumentExtentions.RemoveAllSections(SimpleDoc.Blocks, tmpList);
            }

            GeneratePreview();
        }

        public void RemovePreviewBraveRex() {
            List<string> tmpList;

            // Both documents exist only after the first CheckFullSimpleMode call at Loaded. Update
            // can run earlier when Replacer is set before the control loads, and this guard covers
            // that case.
            if (FullDoc is null || SimpleDoc is null)
                return;

            var previewModeIsPartial = PreviewModeIsPartial;
            if (previewModeIsPartial)
                return;

            // The same header and footer names are applied to both documents, so the full and
            // simple views stay in step.
            tmpList = new List<string>();
            tmpList.Add(HeaderSectionName);
            tmpList.Add(FooterSectionName);

            FlowDocumentExtentions.RemoveAllSections(FullDoc.Blocks, tmpList);

            FlowDocumentExtentions.RemoveAllSections(SimpleDoc.Blocks, tmpList);
        }

        /// <summary>
        /// Does nothing while the data is out of date, so a missing replacer never produces a
        /// preview document.
        /// </summary>
        public void GeneratePreview() {
            ReportFactory reportFactory;

            if (DataIsOutOfDate)
                return;

            reportFactory = ReportFactory;
            if (reportFactory is null)
                return;

            reportFactory.GeneratePreviewDocument();
        }

        /// <summary>
        /// Works on the document currently shown. A null factory or a TextSharp factory gets the
        /// default conversion. A MigraDoc factory gets the conversion with true. A factory that is
        /// neither leaves the blocks untouched.
        /// </summary>
        public void ParseSubSupElements() {
            FlowDocument fDoc;

            fDoc = richTextBox1.Document;
            if (!(ReportFactory is null) && !ReportFactory.IsTextSharp()) {
                if (!ReportFactory.IsMigraDoc())
                    return;

                FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks, true);
                return;
            }

            FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks);
        }

        /// <summary>
        /// Same branching as the overload above, but on a document the caller passes in, which need
        /// not be the one displayed.
        /// </summary>
        public void ParseSubSupElements(FlowDocument fDoc) {
            if (!(ReportFactory is null) && !ReportFactory.IsTextSharp()) {
                if (!ReportFactory.IsMigraDoc())
                    return;

                FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks, true);
                return;
            }

            FlowDocumentExtentions.ConvertSubSupToRTBFormat(fDoc.Blocks);
        }

        private bool fullSimpleModeInitialized = false;
        /// <summary>
        /// On the first call, the box's current document becomes SimpleDoc or FullDoc according to
        /// fullButton, and the other one starts empty. Both are tagged with the factory's names,
        /// and nothing is swapped or scrolled. IsChecked.Value assumes the toggle is never
        /// indeterminate.
        /// </summary>
        public void CheckFullSimpleMode() {
            ReportFactory reportFactory;

            if (!fullSimpleModeInitialized) {
                if (!fullButton.IsChecked.Value) {
                    SimpleDoc = richTextBox1.Document;
                    FullDoc = new FlowDocument();
                } else {
                    FullDoc = richTextBox1.Document;
                    SimpleDoc = new FlowDocument();
                }

                FullDoc.Tag = ReportFactory.FullDocName;

                SimpleDoc.Tag = ReportFactory.SimpleDocName;

                fullSimpleModeInitialized = true;
                return;
            }

            // On later calls the box is pointed at the stored document for the selected mode. The
            // factory then scrolls back to its current block, since swapping documents loses the
            // scroll position.
            if (!fullButton.IsChecked.Value) {
                richTextBox1.Document = SimpleDoc;
            } else {
                richTextBox1.Document = FullDoc;
            }

            reportFactory = ReportFactory;
            if (reportFactory is null)
                return;

            reportFactory.ScrollToCurrentBlock();
        }

        /// <summary>
        /// IsFullMode is always recorded. Documents are swapped only after initialization, because
        /// a Checked event raised while the XAML loads would otherwise run CheckFullSimpleMode
        /// before the control is ready.
        /// </summary>
        private void ModeButton_Checked(object sender, RoutedEventArgs e) {
            bool valid;

            valid = fullButton.IsChecked.Value;

            if (valid) {
                IsFullMode = true;
            } else {
                IsFullMode = false;
            }

            if (!fullSimpleModeInitialized)
                return;

            CheckFullSimpleMode();
        }

        public bool IsFullChecked {
            get {
                return fullButton.IsChecked.Value;
            }
        }

        /// <summary>
        /// Selects the whole document and replaces the selection with empty text, which empties the
        /// document in place rather than replacing it.
        /// </summary>
        public void ClearPreviewWindow() {
            richTextBox1.Selection.Select(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd);

            richTextBox1.Selection.Text = string.Empty;

        }

        public void ShowProgressBar(int percent) {


        }

        bool isFullMode;
        public bool IsFullMode {
            get {
                return isFullMode;
            }
            set {
                isFullMode = value;
            }
        }

        /// <summary>
        /// Forwards the mouse-leave event to the factory, which handles the preview's hover
        /// behaviour.
        /// </summary>
        private void richTextBox1_MouseLeave(object sender, MouseEventArgs e) {
            if (!(ReportFactory is null))
                ReportFactory.RTB_MouseLeave(sender, e);
        }

        private void DockPanel_GotFocus(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// The first CheckFullSimpleMode call happens here, so both documents exist from this point
        /// on. The factory's note page is then calculated.
        /// </summary>
        private void PreviewControl_Loaded(object sender, RoutedEventArgs e) {
            CheckFullSimpleMode();

            var reportFactory = ReportFactory;
            if (reportFactory is null)
                return;

            reportFactory.CalcNotePageOnLoad();
        }

        FlowDocument simpleDoc;
        public FlowDocument SimpleDoc {
            get {
                return simpleDoc;
            }
            set {
                simpleDoc = value;
            }
        }

        FlowDocument fullDoc;
        public FlowDocument FullDoc {
            get {
                return fullDoc;
            }
            set {
                fullDoc = value;
            }
        }

        public PreviewControl() {
            InitializeComponent();

            DataIsOutOfDate = true;
        }

        /// <summary>
        /// The explicit IPreview members only forward to the public members of the same name, so
        /// the factory and callers of this class see the same state.
        /// </summary>
        FlowDocument IPreview.FullDoc {
            get {
                return this.FullDoc;
            }
            set {
                this.FullDoc = value;
            }
        }

        FlowDocument IPreview.SimpleDoc {
            get {
                return this.SimpleDoc;
            }
            set {
                this.SimpleDoc = value;
            }
        }

        void IPreview.CheckFullSimpleMode() {
            CheckFullSimpleMode();
        }

        void IPreview.ParseSubSupElements(FlowDocument fDoc) {
            ParseSubSupElements(fDoc);
        }

        ResourceDictionary IPreview.Resources {
            get {
                return this.Resources;
            }
        }

        /// <summary>
        /// Runs only when DataContext is a CommonData. The result from Calculate is read into a
        /// local and then discarded.
        /// </summary>
        private void Calculate(object sender, ExecutedRoutedEventArgs e) {
            CommonData data = DataContext as CommonData;
            if (data == null)
                return;

            int Result;
            data.Calculate(out Result);
        }

        /// <summary>
        /// UpdateBindingSource pushes any pending edit in the focused control into the data before
        /// the dialog reads the project. A dialog closed without a result counts as cancelled, so
        /// no issue is added.
        /// </summary>
        private void AddToNote(object sender, ExecutedRoutedEventArgs e) {
            CommonData data = DataContext as CommonData;
            if (data == null)
                return;

            FocusedControl.UpdateBindingSource();
            IssueDescriptionDialog Dialog = new IssueDescriptionDialog(ownerWindow);
            Dialog.Project = data;
            bool? dialogResult = Dialog.ShowDialog();
            bool accepted = dialogResult.HasValue ? dialogResult.Value : false;
            if (accepted) {
                data.AddIssue(Dialog.Result);
            }
        }

        /// <summary>
        /// Same flow as AddToNote, but the dialog is prefilled with the current IssueName, and on
        /// accept the existing issue is updated instead of a new one being added.
        /// </summary>
        private void UpdateNote(object sender, ExecutedRoutedEventArgs e) {
            CommonData data = DataContext as CommonData;
            if (data == null)
                return;

            FocusedControl.UpdateBindingSource();
            IssueDescriptionDialog Dialog = new IssueDescriptionDialog(ownerWindow);
            Dialog.Result = data.IssueName;
            Dialog.Project = data;
            bool? dialogResult = Dialog.ShowDialog();
            bool accepted = dialogResult.HasValue ? dialogResult.Value : false;
            if (accepted) {
                data.UpdateIssue(Dialog.Result);
            }
        }
    }
}
