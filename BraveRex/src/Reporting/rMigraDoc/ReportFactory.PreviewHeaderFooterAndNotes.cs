/*
 * Builds the header and footer shown in a rich-text note preview from a MigraDoc report, and
 * restores saved notes from a binary stream. GeneratePreviewHeaderFooter renders the header, then
 * the footer, to RTF with a temporary Reporter. It loads each into both FullDoc and SimpleDoc and
 * records a matching StringReplacer in mReplacers. LoadNotes clears mReplacers, deserializes a
 * section-info list, then loads one XamlPackage blob per display mode into richTextBox1. It tags
 * sections and images and rebuilds replacers from the caller's list. NotesSerializationBinder
 * limits which types that deserialization may produce.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using MigraDocCore.DocumentObjectModel;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class ReportFactory : Reporting.ReportFactory, IEnumerable<StringReplacer>, System.Collections.IEnumerable
    {
        #region Preview Header/Footer

        /// <summary>
        /// Runs only while IsPersonalisationChanged is set and clears it at the end. The header
        /// pass runs before the footer pass, each removing its old section and replacer first. The
        /// header replacer goes to the front of mReplacers and the footer replacer to the back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void GeneratePreviewHeaderFooter()
        {
            if (!IsPersonalisationChanged)
            {
                return;
            }

            // A Reporter kept from a previous footer pass is disposed here before a new one is
            // made.
            if (mReporter != null)
            {
                mReporter.Dispose();
                mReporter = null;
            }

            // These A4 values are overwritten by the reporter's own page setup before use; the
            // variables exist to restore that setup after rendering.
            MigraDocCore.DocumentObjectModel.Unit pageHeight = new MigraDocCore.DocumentObjectModel.Unit(29.7, UnitType.Centimeter);
            MigraDocCore.DocumentObjectModel.Unit pageWidth = new MigraDocCore.DocumentObjectModel.Unit(21d, UnitType.Centimeter);

            // Header
            RemoveReplacerWithoutSection(HeaderSectionName);
            FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, HeaderSectionName);
            FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, HeaderSectionName);

            mReporter = new Reporter();
            MemoryStream stream = new MemoryStream();
            mReporter.CreateDocument();
            PrepareReporter();
            pageHeight = mReporter.mDocument.DefaultPageSetup.PageHeight;
            pageWidth = mReporter.mDocument.DefaultPageSetup.PageWidth;
            // The page size is forced to 842 by 716 points only for this render; the original
            // values saved just above are written back afterwards.
            mReporter.mDocument.DefaultPageSetup.PageHeight = 842;
            mReporter.mDocument.DefaultPageSetup.PageWidth = 716;

            MigraDocCore.DocumentObjectModel.Document document = mReporter.mDocument;
            double width = 0d;
            MigraDocCore.DocumentObjectModel.Section hSection = null;
            if (document != null)
            {
                // Usable width in points is page width minus both margins; for example, with 2.5
                // cm margins (about 70.9 points each) it is 716 − 141.7 ≈ 574.3.
                width = (float)document.DefaultPageSetup.PageWidth.Point - (float)document.DefaultPageSetup.LeftMargin.Point - (float)document.DefaultPageSetup.RightMargin.Point;
                hSection = document.LastSection;
            }

            // Content goes into the document's last section, and a replacer is recorded only when
            // both a header definition and a section exist.
            if (mReporter.Header != null && hSection != null)
            {
                MigraDocCore.DocumentObjectModel.Tables.Table table = mReporter.Header.GetAsTable(width, true, true);
                if (table != null)
                {
                    hSection.Add(table);
                }
                else
                {
                    // When the header gives no table, the section holds its localized name in
                    // 1-point Arial instead.
                    MigraDocCore.DocumentObjectModel.Paragraph par = hSection.AddParagraph();
                    MigraDocCore.DocumentObjectModel.Font font = new MigraDocCore.DocumentObjectModel.Font("Arial", (Unit)1);
                    par.AddFormattedText(SectionNameToLocalized(HeaderSectionName), font);
                }

                StringReplacer repl = new StringReplacer();
                repl.HasSection = true;
                repl.Name = HeaderSectionName;

                StringReplacer pair = repl;
                // Inserting at index 0 keeps the header replacer ahead of all others.
                InsertReplacer(0, pair);
            }

            mReporter.RenderRTF(stream);
            byte[] rtf = stream.ToArray();

            MemoryStream baStream = new MemoryStream(rtf);
            try
            {
                // The flag stays true only while the two loads run, so LoadPreviewSection can tell
                // these loads apart from other sections.
                isHeaderOrFooter = true;
                LoadPreviewSection(baStream, HeaderSectionName, 0, CalcNotePage.FullDoc);
                // The first load reads the stream forward, so it is rewound so that SimpleDoc gets
                // the same RTF bytes.
                baStream.Seek(0L, SeekOrigin.Begin);
                LoadPreviewSection(baStream, HeaderSectionName, 0, CalcNotePage.SimpleDoc);
                baStream.Close();
            }
            finally
            {
                if (baStream != null) baStream.Dispose();
            }
            isHeaderOrFooter = false;

            System.Windows.Documents.Section section;
            if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, HeaderSectionName, out section))
            {
                // Only the header section of FullDoc is searched, and every image found there is
                // tagged with LogoName.
                System.Windows.Controls.Image[] images = FlowDocumentExtentions.Images(section.Blocks);
                for (int place = 0; place < images.Length; place++)
                {
                    images[place].Tag = LogoName;
                }
            }

            // The saved page size is restored before the header reporter is disposed.
            if (mReporter != null)
            {
                mReporter.mDocument.DefaultPageSetup.PageHeight = pageHeight;
                mReporter.mDocument.DefaultPageSetup.PageWidth = pageWidth;
                mReporter.Dispose();
                mReporter = null;
            }

            // Footer
            RemoveReplacerWithoutSection(FooterSectionName);
            FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, FooterSectionName);
            FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, FooterSectionName);

            // The footer pass repeats the header steps with a new Reporter, this time inside a try
            // block so the RTF stream is disposed.
            mReporter = new Reporter();
            stream = new MemoryStream();
            try
            {
                mReporter.CreateDocument();
                PrepareReporter();
                pageHeight = mReporter.mDocument.DefaultPageSetup.PageHeight;
                pageWidth = mReporter.mDocument.DefaultPageSetup.PageWidth;
                mReporter.mDocument.DefaultPageSetup.PageHeight = 842;
                mReporter.mDocument.DefaultPageSetup.PageWidth = 716;

                document = mReporter.mDocument;
                width = 0d;
                hSection = null;
                if (document != null)
                {
                    width = (float)document.DefaultPageSetup.PageWidth.Point - (float)document.DefaultPageSetup.LeftMargin.Point - (float)document.DefaultPageSetup.RightMargin.Point;
                    hSection = document.LastSection;
                }

                if (mReporter.Footer != null && document != null)
                {
                    MigraDocCore.DocumentObjectModel.Tables.Table footer = mReporter.Footer.GetAsTable(width, true, true);
                    if (footer != null)
                    {
                        hSection.Add(footer);
                    }
                    else
                    {
                        MigraDocCore.DocumentObjectModel.Paragraph par2 = hSection.AddParagraph();
                        MigraDocCore.DocumentObjectModel.Font font3 = new MigraDocCore.DocumentObjectModel.Font("Arial", (Unit)1);
                        par2.AddFormattedText(SectionNameToLocalized(FooterSectionName), font3);
                    }
                    StringReplacer pair1 = new StringReplacer() { HasSection = true, Name = FooterSectionName };
                    // Inserting at the current count appends the footer replacer as the last
                    // entry.
                    InsertReplacer(mReplacers.Count, pair1);
                }

                mReporter.RenderRTF(stream);
                rtf = stream.ToArray();

                baStream = new MemoryStream(rtf);
                try
                {
                    isHeaderOrFooter = true;
                    // The index passed is read after the footer replacer was appended, so it
                    // equals the new replacer count.
                    LoadPreviewSection(baStream, FooterSectionName, mReplacers.Count, CalcNotePage.FullDoc);
                    baStream.Seek(0L, SeekOrigin.Begin);
                    LoadPreviewSection(baStream, FooterSectionName, mReplacers.Count, CalcNotePage.SimpleDoc);
                    baStream.Close();
                }
                finally
                {
                    if (baStream != null) baStream.Dispose();
                }
            }
            finally
            {
                if (stream != null) stream.Dispose();
            }
            isHeaderOrFooter = false;

            if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, FooterSectionName, out section))
            {
                System.Windows.Controls.Image[] images = FlowDocumentExtentions.Images(section.Blocks);
                for (int place = 0; place < images.Length; place++)
                {
                    images[place].Tag = LogoName;
                }
            }

            // Unlike the header pass, the footer reporter stays in mReporter after its page size
            // is restored; the next call disposes it.
            if (mReporter != null)
            {
                mReporter.mDocument.DefaultPageSetup.PageHeight = pageHeight;
                mReporter.mDocument.DefaultPageSetup.PageWidth = pageWidth;
            }

            // Clearing the flag makes later calls return at once until personalisation changes
            // again.
            IsPersonalisationChanged = false;
        }

        #endregion

        #region Preview Type

        /// <summary>
        /// Reads a length-prefixed layout: an Int64 byte count, then the serialized section-info
        /// list, then an Int64 count and XamlPackage bytes for full mode and the same for simple
        /// mode. A null stream returns before any replacer is removed. Replacers and images are
        /// rebuilt only in the full-mode pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void LoadNotes(Stream stream, ObservableCollection<StringReplacer> replacers)
        {
            if (stream == null)
            {
                return;
            }
            // Both documents must exist before switching modes below, so a missing one triggers
            // CheckFullSimpleMode first.
            if (CalcNotePage.FullDoc == null || CalcNotePage.SimpleDoc == null)
            {
                CalcNotePage.CheckFullSimpleMode();
            }
            // mReplacers is emptied here and refilled only from sections found in the stream.
            RemoveAllReplacers();

            using (BinaryReader reader = new BinaryReader(stream))
            {
                long length = reader.ReadInt64();

                byte[] reportSections = new byte[length];
                int bytesRead = reader.Read(reportSections, 0, (int)length);

                ObservableCollection<BraveRex.Reporting.ReportFactory.SectionInfo> collection = null;
                MemoryStream s = new MemoryStream(reportSections);
                try
                {
                    BinaryFormatter deserializer = new BinaryFormatter();
                    // The binder rejects any type outside its allowed set, which makes Deserialize
                    // throw.
                    deserializer.Binder = new NotesSerializationBinder();
                    collection = (ObservableCollection<BraveRex.Reporting.ReportFactory.SectionInfo>)deserializer.Deserialize(s);
                }
                finally
                {
                    if (s != null) s.Dispose();
                }

                // The starting mode is saved because the loop below switches the page into each
                // mode in turn.
                bool temp = CalcNotePage.IsFullMode;

                for (int u = 0; u < 2; u++)
                {
                    // Pass 0 selects full mode and pass 1 simple mode, each via the radio buttons
                    // and CheckFullSimpleMode, so the TextRange below spans the box's document for
                    // that mode.
                    if (u == 0)
                    {
                        CalcNotePage.IsFullMode = true;
                        CalcNotePage.radioButton1.IsChecked = true;
                        CalcNotePage.radioButton2.IsChecked = false;
                        CalcNotePage.CheckFullSimpleMode();
                    }
                    else
                    {
                        CalcNotePage.IsFullMode = false;
                        CalcNotePage.radioButton1.IsChecked = false;
                        CalcNotePage.radioButton2.IsChecked = true;
                        CalcNotePage.CheckFullSimpleMode();
                    }

                    TextRange tr = new TextRange(CalcNotePage.richTextBox1.Document.ContentStart, CalcNotePage.richTextBox1.Document.ContentEnd);

                    // A zero length means that mode has no saved content; the loop moves to the
                    // next pass with the reader already at the next length.
                    length = reader.ReadInt64();
                    if (length == 0)
                    { continue;}

                    reportSections = new byte[length];
                    bytesRead = reader.Read(reportSections, 0, (int)length);

                    s = new MemoryStream(reportSections);
                    try
                    {
                        // Loading into a range spanning the whole document replaces its contents
                        // with the stored blocks.
                        tr.Load(s, DataFormats.XamlPackage);
                    }
                    finally
                    {
                        if (s != null) s.Dispose();
                    }
                    System.Windows.Documents.Section[] sections = FlowDocumentExtentions.Sections(CalcNotePage.richTextBox1.Document.Blocks);
                    // A list of exactly two unnamed entries gets fixed default names before
                    // sections are matched.
                    if (collection.Count == 2)
                    {
                        if (collection[0].Name == null && collection[1].Name == null)
                        {
                            collection[0].Name = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(19702);
                            collection[1].Name = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(19718);
                        }
                    }

                    // Sections pair with list entries by position, which only works when the
                    // counts are equal; otherwise the loaded content is cleared.
                    if (collection != null && sections.GetLength(0) == collection.Count)
                    {
                        int N = sections.GetLength(0);
                        for (int i = 0; i < N; i++)
                        {
                            string name = collection[i].Name;
                            // Each section is tagged with its stored name and gets hover and click
                            // handlers plus a style looked up from the page resources.
                            sections[i].Tag = name;
                            sections[i].MouseEnter += new MouseEventHandler(MouseUnderSection);
                            sections[i].MouseLeave += new MouseEventHandler(MouseLeaveSection);
                            sections[i].MouseDown += new MouseButtonEventHandler(MouseDownSection);
                            sections[i].Style = CalcNotePage.Resources[OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(19734)] as System.Windows.Style;

                            // Replacers are added only in the full-mode pass, so each section
                            // contributes at most one replacer.
                            if (u == 0)
                            {

                                bool hasReplacer = false;
                                StringReplacer findReplacer = null;
                                if (replacers != null && replacers.Count > 0)
                                {
                                    // The first non-null caller replacer whose name equals the
                                    // section name is taken; null entries are skipped.
                                    for (int j = 0; j < replacers.Count; j++)
                                    {
                                        if (replacers[j] != null)
                                        {
                                            if (replacers[j].Name == name) { hasReplacer = true; findReplacer = replacers[j]; break; }
                                        }
                                    }
                                }

                                if (hasReplacer)
                                {
                                    findReplacer.HasSection = true;
                                    // A matched replacer is reused as is, marked as having a
                                    // section, and appended to mReplacers.
                                    mReplacers.Add(findReplacer);

                                    System.Windows.Controls.Image[] images = FlowDocumentExtentions.Images(sections[i].Blocks);

                                    if (collection[i].Images != null)
                                    {
                                        // Image tags are applied by position only when the stored
                                        // tag count equals the number of images in the section.
                                        if (images.Length == collection[i].Images.Count)
                                        {
                                            int M = images.Length;
                                            for (int j = 0; j < M; j++)
                                            {
                                                string tag = collection[i].Images[j];
                                                images[j].Tag = tag;
                                                // Images tagged StaticImage keep their tag but their
                                                // bytes are not stored or registered.
                                                if (tag == CallbackParser.StaticImage) continue;

                                                // Other images have their bytes put in ImageStore,
                                                // and the replacer maps the tag to the stored
                                                // result.
                                                byte[] data = ReportFactory.ImageToByteArray(images[j]);
                                                findReplacer.AddReplacementImage(tag, ImageStore.PutImage(data));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a match, the first section is renamed to the header
                                    // name and the last to the footer name. With 3 sections, index
                                    // 0 becomes the header, index 2 the footer, and index 1 keeps
                                    // its stored name. A single section becomes the header.
                                    if (i == 0) name = ReportFactory.HeaderSectionName;
                                    else if (i == N - 1) name = ReportFactory.FooterSectionName;
                                    StringReplacer newr = new StringReplacer() { HasSection = true, Name = name };
                                    mReplacers.Add(newr);
                                    System.Windows.Controls.Image[] images = FlowDocumentExtentions.Images(sections[i].Blocks);
                                    foreach (var img in images)
                                    {
                                        // Every image in an unmatched section is tagged with
                                        // LogoName.
                                        img.Tag = ReportFactory.LogoName;
                                    }
                                }
                            }
                        }
                    }
                    else CalcNotePage.richTextBox1.Document.Blocks.Clear();   
                }
                // The loop ends in simple mode, so only a saved full mode needs switching back.
                if (temp == true)
                {
                    CalcNotePage.radioButton1.IsChecked = true;
                    CalcNotePage.radioButton2.IsChecked = false;
                    CalcNotePage.CheckFullSimpleMode();
                }
            }
            // After loading, the header section is made the current block.
            SetCurrentBlock(BraveRex.Reporting.ReportFactory.HeaderSectionName);
        }

        private sealed class NotesSerializationBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                // The type is resolved from the assembly-qualified name; a name that does not
                // resolve gives null, which the check below rejects.
                System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
                if (!IsAllowedNotesType(type))
                {
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type in notes data.");
                }
                return type;
            }

            private static bool IsAllowedNotesType(System.Type type)
            {
                if (type == null) return false;
                // Arrays are judged by their element type, recursively, so string[] is accepted.
                if (type.IsArray) return IsAllowedNotesType(type.GetElementType());
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object) || type == typeof(System.Collections.ArrayList)) return true;
                if (type.IsGenericType)
                {
                    System.Type definition = type.GetGenericTypeDefinition();
                    // Only List<>, ObservableCollection<> or types nested in
                    // ObservableCollection<> are accepted as generic definitions, and every type
                    // argument must pass too. For example, List<string> is accepted and
                    // Dictionary<string,int> is rejected.
                    if (definition != typeof(List<>) && definition != typeof(ObservableCollection<>) && definition.DeclaringType != typeof(ObservableCollection<>)) return false;
                    foreach (System.Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowedNotesType(argument)) return false;
                    }
                    return true;
                }
                // Any other type is accepted only if it comes from the same assembly as
                // SectionInfo.
                return type.Assembly == typeof(BraveRex.Reporting.ReportFactory.SectionInfo).Assembly;
            }
        }

        #endregion
    }
}
