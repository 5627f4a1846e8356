using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

using SubstSets;

using BraveRex.Controls.Viewers;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class ReportFactory : BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
    {
        private Reporter mReporter;
        private Reporter mSimpleReporter;
        private CallbackParser.eGenerate mGenerateMode;
        private static Dictionary<string, FontsCash> sFontsCash;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFactory()
            : base(BraveRex.Reporting.ReportFactory.eTypeOfReport.torMigraDoc)
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GeneratePreviewDocument()
        {
            // Partial mode is set before the reset, so the regeneration that follows styles the
            // sections.
            PreviewModeIsPartial = true;

            ResetPreview();

            // With no block selected, preview starts at the header section.
            if (mCurrentBlock == null)
            {
                CurrentBlock = HeaderSectionName;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void GeneratePreviewPartialy()
        {
            mGenerateMode = CallbackParser.eGenerate.egRTFPreview;

            // The documents are created lazily on first use; both must exist before sections can
            // be loaded into them.
            if (CalcNotePage.FullDoc == null || CalcNotePage.SimpleDoc == null)
            {
                CalcNotePage.CreateDocuments();
            }

            ClearPreview();

            int count = mReplacers.Count;
            for (int i = 0; i < count; i++)
            {
                StringReplacer sr = mReplacers[i];
                string secName = sr.SectionName;

                int secIdx;
                // A section already present in the full document and already executed is skipped,
                // so only new or not-yet-run replacers are rendered again.
                if (FlowDocumentExtentions.ContainSection(((FlowDocument)CalcNotePage.FullDoc).Blocks, secName, out secIdx) && sr.ExecutedYet)
                {
                    continue;
                }

                // A new reporter is built for each section so no content carries over from the
                // previous one.
                if (mReporter != null)
                {
                    mReporter.Close();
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

                    // The replacer is exposed through curReplacer only while its content is
                    // parsed, so parse callbacks can reach the current replacer; it is reset to
                    // null right after.
                    curReplacer = sr;

                    if (!string.IsNullOrEmpty(sr.HTMLBlockName))
                    {
                        ParseHTML(sr.pqContent, sr.HTMLBlockName, out images);
                    }
                    else
                    {
                        ParseHTML(sr.pqContent, out images);
                    }

                    curReplacer = null;

                    // Both reporters render the same parsed content: the full reporter feeds
                    // FullDoc and the simple reporter feeds SimpleDoc, and both are loaded with
                    // the same section name and index i.
                    mReporter.SaveAsRTF(str);
                    mSimpleReporter.SaveAsRTF(str1);

                    // The RTF bytes are copied into a fresh stream starting at position zero, so
                    // loading reads from the beginning and does not depend on where saving left
                    // the stream.
                    byte[] tmpRTF = str.ToArray();
                    Stream stmpRTF = new MemoryStream(tmpRTF);
                    LoadPreviewSection(stmpRTF, secName, i, (FlowDocument)CalcNotePage.FullDoc);
                    stmpRTF.Close();

                    byte[] tmpSimple = str1.ToArray();
                    Stream stmpSimple = new MemoryStream(tmpSimple);
                    LoadPreviewSection(stmpSimple, secName, i, (FlowDocument)CalcNotePage.SimpleDoc);
                    XRaiseFlowDocument.Close(stmpSimple);

                    // Marking the replacer as executed only after both documents are loaded lets
                    // the skip check at the top of the loop pass over this section next time.
                    sr.ExecutedYet = true;

                    if (images != null && images.Count > 0)
                    {
                        Section sec;
                        if (FlowDocumentExtentions.ContainSection(((FlowDocument)CalcNotePage.FullDoc).Blocks, secName, out sec))
                        {
                            Image[] imgs = FlowDocumentExtentions.Images(sec.Blocks);
                            // Tags are assigned by position, so they are applied only when the
                            // image count in the section matches the source name list; otherwise
                            // no image is tagged.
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

            // Section styles are applied only in partial preview mode. The loops run over every
            // section in each document, not just the ones rendered in this pass.
            if (!PreviewModeIsPartial)
            {
                return;
            }

            Section[] ss = FlowDocumentExtentions.Sections(((FlowDocument)CalcNotePage.FullDoc).Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = CalcNotePage.Resources["section_style"] as Style;
            }

            ss = FlowDocumentExtentions.Sections(((FlowDocument)CalcNotePage.SimpleDoc).Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = CalcNotePage.Resources["selection_section_style"] as Style;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void GeneratePreviewPageContent()
        {
            // Single-page variant: it renders only mPreviewReplacer, at section index 0, and uses
            // the replacer's Name as the section name.
            mGenerateMode = CallbackParser.eGenerate.egRTFPreview;

            if (Preview.BodyDoc == null || Preview.SimpleDoc == null)
            {
                Preview.CreateDocuments();
            }

            StringReplacer curr = mPreviewReplacer;
            string secName = curr.Name;

            if (mReporter != null)
            {
                mReporter.Close();
                mReporter = null;
            }
            mReporter = new Reporter();

            using (MemoryStream str = new MemoryStream())
            {
                mReporter.CreateDocument();

                if (mSimpleReporter != null)
                {
                    mSimpleReporter.Close();
                }
                mSimpleReporter = new Reporter();

                using (MemoryStream str1 = new MemoryStream())
                {
                    mSimpleReporter.CreateDocument();

                    curReplacer = curr;

                    // Without an HTML block name the whole content is parsed; with one, only that
                    // named block is parsed.
                    if (string.IsNullOrEmpty(curr.HTMLBlockName))
                    {
                        ParseContent(curr.pqContent);
                    }
                    else
                    {
                        ParseHTML(curr.pqContent, curr.HTMLBlockName);
                    }

                    curReplacer = null;

                    mReporter.SaveAsRTF(str);
                    mSimpleReporter.SaveAsRTF(str1);

                    byte[] tmpRTF = str.ToArray();
                    using (Stream stmpRTF = new MemoryStream(tmpRTF))
                    {
                        LoadPreviewSection(stmpRTF, secName, 0, Preview.FullDoc);
                        XRaiseFlowDocument.Close(stmpRTF);
                    }

                    byte[] tmpSimple = str1.ToArray();
                    using (Stream stmpSimple = new MemoryStream(tmpSimple))
                    {
                        LoadPreviewSection(stmpSimple, secName, 0, (FlowDocument)Preview.SimpleDoc);
                        XRaiseFlowDocument.Close(stmpSimple);
                    }
                }
            }

            // Styling follows the same partial-mode rule as GeneratePreviewPartialy.
            if (!PreviewModeIsPartial)
            {
                return;
            }

            Section[] ss = FlowDocumentExtentions.Sections(((FlowDocument)Preview.BodyDoc).Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = Preview.Resources["section_style"] as Style;
            }

            ss = FlowDocumentExtentions.Sections(((FlowDocument)Preview.SimpleDoc).Blocks);
            for (int i = 0; i < ss.Length; i++)
            {
                ss[i].Style = Preview.Resources["selection_section_style"] as Style;
            }
        }
    }
}
