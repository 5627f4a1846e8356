/*
 * Builds a PDF from the report's string replacers by creating a fresh Reporter, adding one section
 * and filling it in a fixed order: header, then each replacer's template, then footer, then
 * rendering to the given path. The header and footer tables either repeat on every page, in which
 * case the section's margin is widened by the table's measured height, or sit once in the body
 * flow. Each template is parsed while curReplacer points at its replacer.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Collections.Generic;
using System.Linq;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class ReportFactory : Reporting.ReportFactory, IEnumerable<StringReplacer>
    {
        public override void GeneratePDF(string path)
        {
            PathToPDF = path;
            MigraDocCore.DocumentObjectModel.Section currentSection = null;
            Document doc = null;
            double contentWidth=0; 
            Table noTable=null;

            mGenerateMode = CallbackParser.eGenerate.egPDF;
            // Every replacer gets the inverse of CalcNotePage.IsFullMode before any template is
            // parsed.
            SetAllReplacersMode(!CalcNotePage.IsFullMode);

            // Each call builds a fresh mReporter, so any earlier one is disposed first.
            if (mReporter != null)
            {
                mReporter.Dispose();
                mReporter = null;
            }
            mReporter = new Reporter();
            // The owner password and font are set before PrepareReporter and CreateDocument, so
            // the document is built with them.
            mReporter.OwnerPassword = GenerateRandomString(32);
            mReporter.Font = new Font("Consolas", 16);
            PrepareReporter();
            mReporter.CreateDocument();
            doc = mReporter.mDocument;

            if (doc != null)
            {
                // Usable width in points is page width minus both margins, for example 595 - 70 -
                // 70 = 455; header and footer tables are laid out to this width.
                contentWidth = (float)doc.DefaultPageSetup.PageWidth.Point - (float)doc.DefaultPageSetup.LeftMargin.Point - (float)doc.DefaultPageSetup.RightMargin.Point;
                currentSection = doc.AddSection(); //Создаем новую секцию
            }

            // If CreateDocument left no document, currentSection stays null and the header, blank
            // paragraph and footer steps are all skipped, but RenderPDF still runs.
            if (currentSection != null && mReporter.Header != null)
            {
                noTable = mReporter.Header.GetAsTable(contentWidth, false);
                if (noTable != null)
                {
                    if (mReporter.IsHeaderOnEachPage)
                    {
                        System.Windows.Point headerSize = MeasureTable(currentSection, noTable);
                        // A repeated header needs room above the body, so the top margin becomes
                        // header height plus the default margin, for example 40 + 50 = 90 points.
                        currentSection.PageSetup.TopMargin = headerSize.Y + doc.DefaultPageSetup.TopMargin.Point;
                        HeaderFooter header = currentSection.Headers.Primary;
                        header.Add(noTable);
                    }
                    else
                    {
                        currentSection.Add(noTable);
                    }
                }
            }

            foreach (StringReplacer sr in mReplacers)
            {
                // curReplacer holds the replacer being parsed and is reset to null after the loop.
                curReplacer = sr;

                if (!string.IsNullOrEmpty(sr.PathToINI))
                {
                    // When an INI path is set, its full path is passed alongside the template.
                    ParseHTML(sr.PathToTemplateFull, sr.PathToINIFull);
                }
                else
                {
                    ParseHTML(sr.PathToTemplateFull);
                }
            }
            curReplacer = null;

            if (currentSection != null && mReplacers.Count() < 3)
            {
                Paragraph paragraph = currentSection.AddParagraph();
                Font font = new Font("Arial", 12);
                paragraph.AddFormattedText(string.Empty, font);
            }

            if (currentSection != null && mReporter.Footer != null)
            {
                noTable = mReporter.Footer.GetAsTable(contentWidth, false);
                if (noTable != null)
                {
                    if (mReporter.IsFooterOnEachPage)
                    {
                        System.Windows.Point footerSize = MeasureTable(currentSection, noTable);
                        // The bottom margin grows by the footer height in the same way as the top
                        // margin does for the header.
                        currentSection.PageSetup.BottomMargin = footerSize.Y + doc.DefaultPageSetup.BottomMargin.Point;
                        HeaderFooter footer = currentSection.Footers.Primary;
                        footer.Add(noTable);
                    }
                    else
                    {
                        // A non-repeating footer goes at the end of the body flow, after an empty
                        // paragraph.
                        Paragraph paragraph = currentSection.AddParagraph();
                        Font font = new Font("Arial", 12);//Стиль создаваемого текста
                        paragraph.AddFormattedText(string.Empty, font);
                        currentSection.Add(noTable);
                    }
                }
            }

            mReporter.RenderPDF(path);
        }
    }
}
