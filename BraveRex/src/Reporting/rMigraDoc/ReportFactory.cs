/*
 * Builds WPF flow-document previews of report blocks by rendering each block's template to RTF
 * twice: once through a reporter for the full document and once through one for the simple
 * document. The results are loaded as named sections into the matching preview documents.
 * GeneratePreviewPartialy walks every StringReplacer in mReplacers and skips blocks whose section
 * is already loaded and flagged by HasSection. ResetPreview clears those flags to force a full
 * rebuild, and ClearPreview first drops sections of removed blocks. GeneratePreviewPageContent
 * renders only mPreviewReplacer into the Preview documents. Section styles are applied only while
 * PreviewModeIsPartial is true.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class ReportFactory : BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
    {
        /// <summary>
        /// Reporter whose RTF is loaded into the full preview document; a new one is created for
        /// every block rendered.
        /// </summary>
        private Reporter mReporter;
        /// <summary>
        /// Reporter whose RTF is loaded into the simple preview document; replaced alongside
        /// mReporter for each block.
        /// </summary>
        private Reporter mSimpleReporter;
        /// <summary>
        /// Set to egRTFPreview by the constructor and again at the start of both preview
        /// generators.
        /// </summary>
        private CallbackParser.eGenerate mGenerateMode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFactory()
            : base(BraveRex.Reporting.ReportFactory.eTypeOfReport.torMigraDoc)
        {
            Initialize();
        }

        private void Initialize()
        {
            mGenerateMode = CallbackParser.eGenerate.egRTFPreview;
        }

        /// <summary>
        /// Builds the whole preview again: header and footer, then every block.
        /// </summary>
        private void ResetPreview()
        {
            // With every HasSection false, the skip test in GeneratePreviewPartialy fails for each
            // block, so all of them are rendered again.
            foreach (StringReplacer sr in mReplacers)
                sr.HasSection = false;
            IsPersonalisationChanged = true;
            GeneratePreviewHeaderFooter();
            GeneratePreviewPartialy();
        }

        /// <summary>
        /// Takes the sections of removed blocks out of both preview documents.
        /// </summary>
        private void ClearPreview()
        {
            // Each removed block's section is dropped by name from both documents so the two stay
            // aligned; the list is then emptied so a block is removed only once.
            foreach (StringReplacer sr in mRemovedReplacers)
            {
                FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, sr.Name);
                FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, sr.Name);
            }
            mRemovedReplacers.Clear();
        }

        private void GeneratePreview()
        {
            GeneratePreviewPageContent();
        }

        /// <summary>
        /// Gives a new reporter the personalization: header and footer bands and whether they
        /// repeat on each page.
        /// </summary>
        private void PrepareReporter()
        {
            // With no Personalization the reporter keeps its own repeat flags, but header and
            // footer are still generated.
            if (Personalization != null)
            {
                mReporter.IsHeaderOnEachPage = Personalization.HeaderOnEachPage;
                mReporter.IsFooterOnEachPage = Personalization.FooterOnEachPage;
            }
            GenerateHeaderAndFooter();
        }

        /// <summary>
        /// Lays out a copy of the table or paragraph on a page of the section's size and returns
        /// its width and height in points.
        /// </summary>
        private static Point MeasureTable(MigraDocCore.DocumentObjectModel.Section section, MigraDocCore.DocumentObjectModel.DocumentObject obj)
        {
            // Measuring in a throwaway document leaves the caller's section and object untouched,
            // since both the page setup and the object are cloned into it.
            MigraDocCore.DocumentObjectModel.Document doc = new MigraDocCore.DocumentObjectModel.Document();
            MigraDocCore.DocumentObjectModel.Section copy = doc.AddSection();
            // The page setup comes from the owning document's default setup, not from the
            // section's own PageSetup.
            copy.PageSetup = section.Document.DefaultPageSetup.Clone();
            copy.Elements.Add((MigraDocCore.DocumentObjectModel.DocumentObject)obj.Clone());
            MigraDocCore.Rendering.DocumentRenderer renderer = new MigraDocCore.Rendering.DocumentRenderer(doc);
            renderer.PrepareDocument();
            double width = 0, height = 0;
            // Only page 1 is inspected: width is the widest content area and height is the sum.
            // For example, areas of 200x50 and 300x40 give (300, 90).
            foreach (MigraDocCore.Rendering.RenderInfo info in renderer.GetRenderInfoFromPage(1))
            {
                width = Math.Max(width, info.LayoutInfo.ContentArea.Width.Point);
                height += info.LayoutInfo.ContentArea.Height.Point;
            }
            return new Point(width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GeneratePreviewDocument()
        {
            // Set before ResetPreview so GeneratePreviewPartialy reaches its styling loops instead
            // of returning early.
            PreviewModeIsPartial = true;

            ResetPreview();

            // With no current block, selection falls to the header section.
            if (mCurrentBlock == null)
            {
                CurrentBlock = HeaderSectionName;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void GeneratePreviewPartialy()
        {
            mGenerateMode = CallbackParser.eGenerate.egRTFPreview;

            if (CalcNotePage.FullDoc == null || CalcNotePage.SimpleDoc == null)
            {
                CalcNotePage.CheckFullSimpleMode();
            }

            // Sections of removed blocks go first, so the loop below only sees blocks still in
            // mReplacers.
            ClearPreview();

            int count = mReplacers.Count;
            for (int i = 0; i < count; i++)
            {
                StringReplacer sr = mReplacers[i];
                string secName = sr.Name;

                System.Windows.Documents.Section secIdx;
                // A block is skipped only when FullDoc already has its section and HasSection is
                // set. If either is missing, it is rendered again. SimpleDoc is not checked.
                if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, secName, out secIdx) && sr.HasSection)
                {
                    continue;
                }

                if (mReporter != null)
                {
                    mReporter.Dispose();
                    mReporter = null;
                }
                mReporter = new Reporter();

                using (MemoryStream str = new MemoryStream())
                {
                    mReporter.CreateDocument();

                    if (mSimpleReporter != null)
                    {
                        mSimpleReporter.Clear();
                    }
                    mSimpleReporter = new Reporter();

                    MemoryStream str1 = new MemoryStream();
                    mSimpleReporter.CreateDocument();

                    List<string> images;

                    // curReplacer holds this block only while ParseHTML runs and is reset to null
                    // right after.
                    curReplacer = sr;

                    // Blocks with an INI path use the overload that also takes the INI file; both
                    // overloads return the list of image paths.
                    if (!string.IsNullOrEmpty(sr.PathToINI))
                    {
                        ParseHTML(sr.PathToTemplateFull, sr.PathToINIFull, out images);
                    }
                    else
                    {
                        ParseHTML(sr.PathToTemplateFull, out images);
                    }

                    curReplacer = null;

                    mReporter.RenderRTF(str);
                    mSimpleReporter.RenderRTF(str1);

                    // ToArray copies the whole rendered buffer into a new stream positioned at 0,
                    // since str sits at its end after RenderRTF.
                    byte[] tmpRTF = str.ToArray();
                    Stream stmpRTF = new MemoryStream(tmpRTF);
                    // The loop index goes to LoadPreviewSection with the section name.
                    LoadPreviewSection(stmpRTF, secName, i, CalcNotePage.FullDoc);
                    stmpRTF.Close();

                    byte[] tmpSimple = str1.ToArray();
                    Stream stmpSimple = new MemoryStream(tmpSimple);
                    LoadPreviewSection(stmpSimple, secName, i, CalcNotePage.SimpleDoc);
                    stmpSimple.Close();

                    // Flags the block as loaded, so the next partial pass skips it while its
                    // section remains in FullDoc.
                    sr.HasSection = true;

                    // Image paths are matched to the section's Image elements by position, only
                    // when both counts agree. Three paths and three images give imgs[0].Tag =
                    // images[0] and so on; three paths and two images set no tags.
                    if (images != null && images.Count > 0)
                    {
                        Section sec;
                        if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, secName, out sec))
                        {
                            Image[] imgs = FlowDocumentExtentions.Images(sec.Blocks);
                            if (imgs.Length == images.Count)
                            {
                                for (int j = 0; j < imgs.Length; j++)
                                {
                                    imgs[j].Tag = images[j];
                                }
                            }
                        }
                    }
                }
            }

            // Outside partial mode the sections keep whatever style they had.
            if (!PreviewModeIsPartial)
            {
                return;
            }

            Section[] ss = FlowDocumentExtentions.Sections(CalcNotePage.FullDoc.Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                // Every section in FullDoc gets section_style; the as cast yields null if the
                // resource is not a Style.
                ss[i].Style = CalcNotePage.Resources["section_style"] as Style;
            }

            ss = FlowDocumentExtentions.Sections(CalcNotePage.SimpleDoc.Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                // SimpleDoc sections use selection_section_style instead.
                ss[i].Style = CalcNotePage.Resources["selection_section_style"] as Style;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void GeneratePreviewPageContent()
        {
            // Unlike the partial path, this renders only mPreviewReplacer, has no HasSection check
            // and does not tag images.
            mGenerateMode = CallbackParser.eGenerate.egRTFPreview;

            if (Preview.FullDoc == null || Preview.SimpleDoc == null)
            {
                Preview.CheckFullSimpleMode();
            }

            // mPreviewReplacer must be set before this runs, as its Name and paths are read right
            // away.
            StringReplacer curr = mPreviewReplacer;
            string secName = curr.Name;

            if (mReporter != null)
            {
                mReporter.Dispose();
                mReporter = null;
            }
            mReporter = new Reporter();

            using (MemoryStream str = new MemoryStream())
            {
                mReporter.CreateDocument();

                if (mSimpleReporter != null)
                {
                    mSimpleReporter.Dispose();
                }
                mSimpleReporter = new Reporter();

                using (MemoryStream str1 = new MemoryStream())
                {
                    mSimpleReporter.CreateDocument();

                    curReplacer = curr;

                    // Same choice as in the partial path, with the test inverted: no INI path
                    // means the template-only overload.
                    if (string.IsNullOrEmpty(curr.PathToINI))
                    {
                        ParseHTML(curr.PathToTemplateFull);
                    }
                    else
                    {
                        ParseHTML(curr.PathToTemplateFull, curr.PathToINIFull);
                    }

                    curReplacer = null;

                    mReporter.RenderRTF(str);
                    mSimpleReporter.RenderRTF(str1);

                    byte[] tmpRTF = str.ToArray();
                    using (Stream stmpRTF = new MemoryStream(tmpRTF))
                    {
                        // The single block always goes in at index 0 of the Preview documents.
                        LoadPreviewSection(stmpRTF, secName, 0, Preview.FullDoc);
                        stmpRTF.Close();
                    }

                    byte[] tmpSimple = str1.ToArray();
                    using (Stream stmpSimple = new MemoryStream(tmpSimple))
                    {
                        LoadPreviewSection(stmpSimple, secName, 0, Preview.SimpleDoc);
                        stmpSimple.Close();
                    }
                }
            }

            if (!PreviewModeIsPartial)
            {
                return;
            }

            // Styling matches the partial path but reads its resources from Preview.
            Section[] ss = FlowDocumentExtentions.Sections(Preview.FullDoc.Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = Preview.Resources["section_style"] as Style;
            }

            ss = FlowDocumentExtentions.Sections(Preview.SimpleDoc.Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = Preview.Resources["selection_section_style"] as Style;
            }
        }
    }
}
