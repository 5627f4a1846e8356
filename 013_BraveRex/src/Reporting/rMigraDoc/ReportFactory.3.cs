using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using BraveRex.Reporting;

using PdfSharp;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.Rendering;
using MigraDoc.Rtf.Renderer;
using PdfSharp.Pdf;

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
            HDKFBOMOEBLHFPAMHGMGDDGLGICCLOJBOKEB = CallbackParser.eGenerate.egRTF;
            this.SetAllReplacersMode(!CalcNotePage.Hyphenate);

            // A reporter left by an earlier run is disposed before being replaced, so layout from
            // that run does not carry into this document.
            if (CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD != null)
            {
                CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Dispose();
                CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD = null;
            }
            CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD = new Reporter();
            CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Font = new Font("Tahoma", 36);
            CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Initialize();
            PrepareReporter();

            document = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Document;
            if (document != null)
            {
                // Usable width in points is page width minus both margins, e.g. 595 - 56 - 56 =
                // 483; header and footer tables are built to this width.
                nWidth = document.DefaultPageSetup.PageWidth.Point - document.DefaultPageSetup.LeftMargin.Point -
                    document.DefaultPageSetup.RightMargin.Point;
                section = document.LastSection;
            }

            // When no document or section exists, nwidth stays 0 and the header, footer and demo
            // line are all skipped; only the replacers and the save still run.
            if (section != null && CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header != null)
            {
                table = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.BuildTable(nWidth);
                AppType curEdition = Edition;
                demo = (curEdition == AppType.EC2RC && Workspace.IsEC2DemoMode) ||
                    (curEdition == AppType.EC3SC && Workspace.IsEC3DemoMode);

                if (CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.HasHeader)
                {
                    // the header area is placed in the page header, the top margin grows with it
                    PreScreenHeight = 0;
                    paragraph = null;
                    if (demo)
                    {
                        paragraph = new Paragraph();
                        paragraph.AddFormattedText(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.DemoText, CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Font);
                        paragraph.Format.Alignment = ParagraphAlignment.Center;
                        System.Windows.Point valuepoint = GetTableSize(section, paragraph);
                        PreScreenHeight = valuepoint.Y;
                    }

                    if (table != null)
                    {
                        System.Windows.Point pnt = GetTableSize(section, table);
                        // The top margin is set to the header table height plus the demo line
                        // height, so body text starts below the page header.
                        section.PageSetup.TopMargin = pnt.Y + PreScreenHeight;
                        header = section.Headers.Primary;
                        if (paragraph != null)
                            header.Add(paragraph);
                        header.Add(table);
                    }
                    else if (paragraph != null)
                    {
                        // With no header table, the top margin is only the height of the demo
                        // line.
                        section.PageSetup.TopMargin = PreScreenHeight;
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
                        paragraph.AddFormattedText(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.DemoText, CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Font);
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
                // An empty or null replacement text removes the matched text instead of replacing
                // it.
                if (!String.IsNullOrEmpty(replacer.to))
                    ParseHTML(replacer.from, replacer.to);
                else
                    RemoveText(replacer.from);
            }
            curReplacer = null;

            if (section != null && CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer != null)
            {
                table = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.BuildTable(nWidth);
                if (table != null)
                {
                    if (CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.HasFooter)
                    {
                        System.Windows.Point pnt = GetTableSize(section, table);
                        // The bottom margin is set to the footer table height so the footer does
                        // not overlap the body.
                        section.PageSetup.BottomMargin = pnt.Y;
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

            CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.RenderRtf(path);
        }
    }
}
