using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BraveRex.Reporting;
using BraveRex.Reporting.rMigraDoc;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using Font = MigraDocCore.DocumentObjectModel.Font;

namespace EC2.Tests.BraveRexReporting
{
    // HTMLParser, ReportFactory and the preview pages need PresentationFramework, which Mono lacks:
    // the tests hand CallbackParser the elements HTMLParser reports for a template and go on
    // from there through Reporter to the PDF and RTF files.
    public class ReportingTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ec2-reporting-" + Guid.NewGuid().ToString("N"));

        public ReportingTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Feeds elements as HTMLParser reports them: "tag attr=value|attr=value" starts an
        // element, "/tag" ends it, "#text value=…" is a text node.
        private static void Feed(CallbackParser parser, params string[] elements)
        {
            foreach (string item in elements)
            {
                if (item.StartsWith("/"))
                {
                    parser.ComeElement2(new HTMLElement(item.Substring(1), false));
                    continue;
                }
                string[] parts = item.Split(new[] { ' ' }, 2);
                HTMLElement element = new HTMLElement(parts[0]);
                if (parts.Length > 1)
                    foreach (string attribute in parts[1].Split('|'))
                        element[attribute.Substring(0, attribute.IndexOf('='))] = attribute.Substring(attribute.IndexOf('=') + 1);
                parser.ComeElement2(element);
                if (parts[0] == "#text")
                    parser.ComeElement2(new HTMLElement("#text", false));
            }
        }

        private static string PageContent(PdfPage page)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < page.Contents.Elements.Count; i++)
                text.Append(Encoding.Default.GetString(page.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue));
            return text.ToString();
        }

        private Reporter ParseNote(StringReplacer values)
        {
            using (Image<Rgba32> logo = new Image<Rgba32>(8, 4))
                logo.SaveAsPng(Path.Combine(dir, "logo.png"));

            Reporter reporter = new Reporter();
            reporter.CreateDocument();
            CallbackParser parser = new CallbackParser(null, reporter, values, CallbackParser.eGenerate.egPDF);
            parser.BasePath = dir;
            Feed(parser, "html", "head", "title", "#text value=Note", "/title", "/head", "body",
                "h1", "#text value=Beam [Name]", "/h1",
                "p align=center", "#text value=Span \t  ", "b", "#text value=L = [L] m", "i", "#text value= max", "/i", "/b", "img src=logo.png|width=40", "/img", "/p",
                "#text value=  ",
                "table border=1", "tr", "td", "#text value=M", "sub", "#text value=Ed", "/sub", "/td", "td", "#text value=[M] kNm", "/td", "/tr",
                "tr", "td colspan=2", "#text value={check} [Unknown]", "/td", "/tr", "/table",
                "/body", "/html");
            return reporter;
        }

        [Fact]
        public void NoteBecomesPdfAndRtf()
        {
            StringReplacer values = new StringReplacer();
            values.AddReplacementString("Name", "B1");
            values.AddReplacementString("L", "6.5");
            values.AddReplacementString("M", "120");
            Reporter reporter = ParseNote(values);
            reporter.Unicode = false;
            Feed(new CallbackParser(null, reporter, values, CallbackParser.eGenerate.egRTF),
                "p", "span style=mso-bidi-font-weight:bold", "#text value=Plain", "/span", "/p");

            string rtfPath = Path.Combine(dir, "note.rtf");
            Assert.True(reporter.RenderRTF(rtfPath));
            string rtf = File.ReadAllText(rtfPath);
            Assert.StartsWith(@"{\rtf1", rtf);
            string groups = rtf.Replace(@"\{", "").Replace(@"\}", "");
            Assert.Equal(groups.Count(c => c == '{'), groups.Count(c => c == '}'));
            Assert.Contains("Beam B1}", rtf);
            // Spaces run together as in HTML; nested styles add up.
            Assert.Contains(" Span }", rtf);
            Assert.Matches(@"\\b[^ ]* L = 6\.5 m\}", rtf);
            Assert.Matches(@"\\b\\i[^ ]*  max\}", rtf);
            Assert.Matches(@"\\sub[^ ]* Ed\}", rtf);
            Assert.Contains(@"\qc", rtf);
            Assert.Contains(@"\pict\jpegblip", rtf);
            Assert.Contains(@"120 kNm}\cell", rtf);
            // The second row is one cell across both columns; an unknown mark stays as it is.
            string[] rows = rtf.Split(new[] { @"\trowd" }, StringSplitOptions.None);
            Assert.Equal(3, rows.Length);
            Assert.Equal(2, rows[1].Split(new[] { @"\cellx" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(1, rows[2].Split(new[] { @"\cellx" }, StringSplitOptions.None).Length - 1);
            Assert.Contains(@"\{check\} [Unknown]", rtf);
            Assert.DoesNotContain("Note", rtf);
            // A property is found by its own name, not as the end of a longer one before it.
            Assert.Contains(" Plain}", rtf);
            Assert.DoesNotMatch(@"\\b[^ ]* Plain\}", rtf);

            // RenderPDF(path) asks Workspace whether the program is a demo, and Workspace needs the
            // program's entry assembly; the stream form renders the same document without asking.
            MemoryStream stream = new MemoryStream();
            Assert.True(reporter.RenderPDF(stream));
            // RenderPDF leaves the stream open for the caller to read.
            stream.Position = 0;
            PdfDocument pdf = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
            Assert.Equal(1, pdf.PageCount);
            string content = PageContent(pdf.Pages[0]);
            Assert.Contains("(Beam)", content);
            Assert.Contains("(B1)", content);
            Assert.Contains("(120)", content);
            Assert.Contains(" Do", content);
        }

        [Fact]
        public void NestedTableAndSizedPictureReachTheRtf()
        {
            Reporter reporter = ParseNote(new StringReplacer());
            CallbackParser parser = new CallbackParser(null, reporter, new StringReplacer(), CallbackParser.eGenerate.egRTF);
            Feed(parser, "body", "table border=1", "tr", "td", "#text value=outer", "/td",
                "td", "table border=1", "tr", "td", "#text value=inner", "/td", "/tr", "/table", "/td", "/tr", "/table", "/body");

            string rtfPath = Path.Combine(dir, "nested.rtf");
            Assert.True(reporter.RenderRTF(rtfPath));
            string rtf = File.ReadAllText(rtfPath);
            string groups = rtf.Replace(@"\{", "").Replace(@"\}", "");
            Assert.Equal(groups.Count(c => c == '{'), groups.Count(c => c == '}'));
            // The inner table is a second-level table in the outer table's second cell.
            int inner = rtf.IndexOf("inner");
            Assert.True(inner > rtf.IndexOf("outer"));
            Assert.Matches(@"\\intbl\\itap2[^ ]* \{[^ ]* inner\}\\nestcell", rtf);
            Assert.Contains(@"\nesttableprops \trowd", rtf.Substring(inner));
            Assert.Contains(@"\nestrow", rtf.Substring(inner));
            Assert.Contains(@"\cell", rtf.Substring(rtf.IndexOf(@"\nestrow")));
            // The 8 by 4 pixel logo given 40 pixels of width keeps its proportions: 600 by 300 twips.
            Assert.Contains(@"\picwgoal600\pichgoal300", rtf);
        }

        [Fact]
        public void DynamicBlockPassesTakeTheirEntrysValues()
        {
            StringReplacer values = new StringReplacer();
            values.AddReplacementString("Title", "Loads");
            foreach (string load in new[] { "10", "20" })
            {
                StringReplacer entry = new StringReplacer();
                entry.AddReplacementString("Q", load);
                values.AddDynamicBlock("loads", entry);
            }
            Reporter reporter = new Reporter();
            reporter.CreateDocument();
            CallbackParser parser = new CallbackParser(null, reporter, values, CallbackParser.eGenerate.egRTF);
            // A HEADER block: HTMLParser numbers the heading pass -1, then one pass per entry.
            Feed(parser, "body", "div blockname=loads|blocktype=HEADER|QDSQUERY=-1", "#text value=[Title]: [Q]", "/div");
            for (int i = 0; i < 2; i++)
                Feed(parser, "div blockname=loads|blocktype=HEADER|QDSQUERY=" + i, "#text value=[Title]: [Q]", "/div");
            Feed(parser, "p", "#text value=[Q] after", "/p", "/body");

            string rtfPath = Path.Combine(dir, "blocks.rtf");
            reporter.RenderRTF(rtfPath);
            string rtf = File.ReadAllText(rtfPath);
            // The entry's own value first, then the values around the block.
            int heading = rtf.IndexOf("Loads: [Q]"), first = rtf.IndexOf("Loads: 10"), second = rtf.IndexOf("Loads: 20");
            Assert.True(heading > 0 && first > heading && second > first);
            Assert.Contains("[Q] after", rtf);
        }

        [Fact]
        public void HeaderBlockPassesNestEachEntrysOwnBlocks()
        {
            StringReplacer values = new StringReplacer();
            foreach (string load in new[] { "10", "20" })
            {
                StringReplacer entry = new StringReplacer();
                entry.AddReplacementString("Q", load);
                for (int i = 0; i < (load == "10" ? 1 : 2); i++)
                {
                    StringReplacer part = new StringReplacer();
                    part.AddReplacementString("P", "p" + load + i);
                    entry.AddDynamicBlock("parts", part);
                }
                values.AddDynamicBlock("loads", entry);
            }
            Reporter reporter = new Reporter();
            reporter.CreateDocument();
            CallbackParser callback = new CallbackParser(null, reporter, values, CallbackParser.eGenerate.egRTF);
            HTMLParser parser = new HTMLParser(null, callback.ComeElement2, values);
            // The template as XExtensions reads it: names in lower case, text as #text elements.
            string text = System.Xml.XmlConvert.EncodeLocalName("#text");
            System.Xml.Linq.XElement template = System.Xml.Linq.XElement.Parse(string.Format("<body><div blockname='loads' blocktype='HEADER'>"
                + "<p><{0} value='Q [Q]'/></p><div blockname='parts'><p><{0} value='P [P]'/></p></div></div></body>", text));
            // Parse and ParseXDocument show errors in a MessageBox, which Mono cannot load; the
            // walk they run is this one.
            typeof(HTMLParser).GetMethod("ParseXElement", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(parser, new object[] { template });

            string rtfPath = Path.Combine(dir, "nested-blocks.rtf");
            reporter.RenderRTF(rtfPath);
            string rtf = File.ReadAllText(rtfPath);
            // The heading pass, then each load with its own parts: one for 10, two for 20.
            string[] marks = { "Q [Q]", "Q 10", "P p100", "Q 20", "P p200", "P p201" };
            int at = 0;
            foreach (string mark in marks)
            {
                Assert.True(rtf.IndexOf(mark, at) > at, mark);
                at = rtf.IndexOf(mark, at);
            }
            Assert.DoesNotContain("[P]", rtf);
        }

        [Fact]
        public void HeaderBandMergesASingleEntryColumnDown()
        {
            Reporter reporter = new Reporter();
            reporter.CreateDocument();
            reporter.CreateHeader();
            FooterOrHeader header = reporter.Header;
            header.CreateColumn();
            header.CreateColumn();
            header[0].AddText("Project", "Bridge");
            header[1].AddText("Author", "A. B.");
            header[1].AddText("Date", "1.1.2026");
            reporter.mDocument.AddSection().Headers.Primary.Add(header.GetAsTable(450));

            string rtfPath = Path.Combine(dir, "header.rtf");
            reporter.RenderRTF(rtfPath);
            string rtf = File.ReadAllText(rtfPath);
            int band = rtf.IndexOf(@"{\header");
            Assert.True(band > 0);
            // Column 0 holds one entry, so its cell spans both rows; the band is 450 pt wide in
            // thirds of 150 pt.
            Assert.Contains(@"\clvmgf", rtf);
            Assert.Contains(@"\clvmrg", rtf);
            Assert.Contains(@"\cellx3000", rtf);
            Assert.Contains("Bridge", rtf.Substring(band));
            Assert.Contains("1.1.2026", rtf.Substring(band));
        }

        [Fact]
        public void DemoWatermarkCoversEveryPage()
        {
            Reporter reporter = ParseNote(new StringReplacer());
            reporter.mDocument.LastSection.AddPageBreak();
            reporter.mDocument.LastSection.AddParagraph("second page");
            reporter.DemoVersionString = "DEMO";

            using (MemoryStream stream = new MemoryStream())
            {
                reporter.RenderPDF(stream);
                PdfDocument pdf = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Modify);
                Font font = reporter.Font.Clone();
                font.Size = 60;
                // RenderPDF draws it when the program runs as a demo; the tests cannot start as one.
                typeof(Reporter).GetMethod("SetWatermark", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(reporter, new object[] { pdf, reporter.DemoVersionString, font });

                Assert.Equal(2, pdf.PageCount);
                using (MemoryStream marked = new MemoryStream())
                {
                    pdf.Save(marked, false);
                    PdfDocument reread = PdfReader.Open(marked, PdfDocumentOpenMode.Import);
                    foreach (PdfPage page in reread.Pages)
                    {
                        string content = PageContent(page);
                        // The tiles come first, beneath the page, in light grey and rotated along
                        // the page's diagonal.
                        int tiles = content.IndexOf("0.902 0.902 0.902 rg");
                        Assert.InRange(tiles, 0, content.IndexOf("/F1"));
                        string watermark = content.Substring(tiles, content.IndexOf("ET", tiles) - tiles);
                        Assert.True(watermark.Split(new[] { " Tj" }, StringSplitOptions.None).Length > 10);
                        Assert.Contains(" cm", content.Substring(0, tiles));
                    }
                }
            }
        }
    }
}
