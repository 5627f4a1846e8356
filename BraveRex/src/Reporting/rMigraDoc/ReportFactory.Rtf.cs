using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using BraveRex.Reporting;

using PdfSharpCore;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using MigraDocCore.RtfRendering;
using PdfSharpCore.Pdf;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class ReportFactory : BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
    {
        /// <summary>
        /// Builds a fresh report layout on each call, sizes header and footer from the page
        /// margins, applies the replacers and writes the RTF file to path.
        /// </summary>
        public override void GenerateRTF(String path)
        {
            Document document = null;
            Table table = null;
            Section section = null;
            HeaderFooter header = null;
            double nWidth = 0;
            double PreScreenHeight = 0;
            Paragraph paragraph = null;
            bool demo = false;
            PathToRTF = path;
            mGenerateMode = CallbackParser.eGenerate.egRTF;
            this.SetAllReplacersMode(!CalcNotePage.IsFullMode);

            // A reporter left by an earlier run is disposed before being replaced, so layout from
            // that run does not carry into this document.
            if (mReporter != null)
            {
                mReporter.Dispose();
                mReporter = null;
            }
            mReporter = new Reporter();
            mReporter.Font = new Font("Tahoma", 36);
            mReporter.CreateDocument();
            PrepareReporter();

            document = mReporter.mDocument;
            if (document != null)
            {
                // Usable width in points is page width minus both margins, e.g. 595 - 56 - 56 =
                // 483; header and footer tables are built to this width.
                nWidth = document.DefaultPageSetup.PageWidth.Point - document.DefaultPageSetup.LeftMargin.Point -
                    document.DefaultPageSetup.RightMargin.Point;
                // A new document has no section yet; the body goes into the one made here.
                section = document.LastSection ?? document.AddSection();
            }

            // When no document exists, nwidth stays 0 and the header, footer and demo line are all
            // skipped; only the replacers and the save still run.
            if (section != null && mReporter.Header != null)
            {
                table = mReporter.Header.GetAsTable(nWidth);
                AppType curEdition = Workspace.GetApplicationType();
                demo = (curEdition == AppType.EC2RC && Workspace.IsEC2DemoMode) ||
                    (curEdition == AppType.EC3SC && Workspace.IsEC3DemoMode);

                if (mReporter.IsHeaderOnEachPage)
                {
                    // the header area is placed in the page header, the top margin grows with it
                    PreScreenHeight = 0;
                    paragraph = null;
                    if (demo)
                    {
                        paragraph = new Paragraph();
                        paragraph.AddFormattedText(mReporter.DemoVersionString, mReporter.Font);
                        paragraph.Format.Alignment = ParagraphAlignment.Center;
                        System.Windows.Point valuepoint = MeasureTable(section, paragraph);
                        PreScreenHeight = valuepoint.Y;
                    }

                    if (table != null)
                    {
                        System.Windows.Point pnt = MeasureTable(section, table);
                        // The top margin is set to the header distance plus the header table height
                        // plus the demo line height, so body text starts below the page header.
                        section.PageSetup.TopMargin = pnt.Y + PreScreenHeight +
                            (section.PageSetup.HeaderDistance.IsEmpty ? document.DefaultPageSetup.HeaderDistance : section.PageSetup.HeaderDistance).Point;
                        header = section.Headers.Primary;
                        if (paragraph != null)
                            header.Add(paragraph);
                        header.Add(table);
                    }
                    else if (paragraph != null)
                    {
                        // With no header table, the top margin is the header distance plus the
                        // height of the demo line.
                        section.PageSetup.TopMargin = PreScreenHeight +
                            (section.PageSetup.HeaderDistance.IsEmpty ? document.DefaultPageSetup.HeaderDistance : section.PageSetup.HeaderDistance).Point;
                        header = section.Headers.Primary;
                        header.Add(paragraph);
                    }
                }
                else
                {
                    if (demo)
                    {
                        // Without a page header, the demo line and header table go into the body
                        // instead, so they appear once rather than on every page.
                        paragraph = section.AddParagraph();
                        paragraph.AddFormattedText(mReporter.DemoVersionString, mReporter.Font);
                        paragraph.Format.Alignment = ParagraphAlignment.Center;
                    }
                    if (table != null)
                        section.Add(table);
                }
            }

            // The replacers run after the header and before the footer, so they see the header
            // content but not the footer table.
            foreach (StringReplacer replacer in mReplacers)
            {
                // curReplacer holds the replacer being applied while ParseHTML or RemoveText runs,
                // and is cleared afterwards.
                curReplacer = replacer;
                // Without an INI file the template is parsed on its own.
                if (!String.IsNullOrEmpty(replacer.PathToINI))
                    ParseHTML(replacer.PathToTemplateFull, replacer.PathToINIFull);
                else
                    ParseHTML(replacer.PathToTemplateFull);
            }
            curReplacer = null;

            if (section != null && mReporter.Footer != null)
            {
                table = mReporter.Footer.GetAsTable(nWidth);
                if (table != null)
                {
                    if (mReporter.IsFooterOnEachPage)
                    {
                        System.Windows.Point pnt = MeasureTable(section, table);
                        // The bottom margin is set to the footer distance plus the footer table
                        // height so the footer does not overlap the body.
                        section.PageSetup.BottomMargin = pnt.Y +
                            (section.PageSetup.FooterDistance.IsEmpty ? document.DefaultPageSetup.FooterDistance : section.PageSetup.FooterDistance).Point;
                        section.Footers.Primary.Add(table);
                    }
                    else
                    {
                        paragraph = section.AddParagraph();
                        Font RepFont = new Font("Tahoma", 12);
                        paragraph.AddFormattedText("DemoDownload", RepFont);
                        section.Add(table);
                    }
                }
            }

            mReporter.RenderRTF(path);
        }
    }
}
