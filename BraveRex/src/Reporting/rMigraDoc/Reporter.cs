#region Using directives.
using System;
using System.Windows;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using MigraDocCore.RtfRendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
#endregion

namespace BraveRex.Reporting.rMigraDoc
{
    /// <summary>
    /// Creates a MigraDoc document and renders it as PDF or RTF.
    /// </summary>
    public class Reporter : IDisposable
    {
        #region Private fields

        const float Pixel = 0.6912F;
        public static float AdditionLeadingPDF;
        private bool disposed = false;
        private Font font;
        private string demoVersionString;
        private static bool RuntimeCheck;
        private bool isInitalised;
        private float topMargin, bottomMargin, leftMargin, rightMargin;
        private PageFormat pageFormat;
        private PageSetup ps;
        private Document document;
        private PdfFontEmbedding embedding;
        private FooterOrHeader Footer_;
        private FooterOrHeader Header_;
        private bool HeaderOnEachPage;
        private bool FooterOnEachPage;
        private string TempDir_;
        private string OwnerPassword_;
        private string UserPassword_;
        private bool Unicode_;

        #endregion

        /// <summary>
        /// Gets whether the reporter has been initialised.
        /// </summary>
        public bool IsInitialised
        {
            get { return isInitalised; }
            private set { isInitalised = value; }
        }


        ///<summary>
        ///Sets or gets the top margin.
        ///</summary>
        public float TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }


        ///<summary>
        ///Sets or gets the bottom margin.
        ///</summary>
        public float BottomMargin
        {
            get { return bottomMargin; }
            set { bottomMargin = value; }
        }


        ///<summary>
        ///Sets or gets the left margin.
        ///</summary>
        public float LeftMargin
        {
            get { return leftMargin; }
            set
            {
                leftMargin = value;
            }
        }


        ///<summary>
        ///Sets or gets the right margin.
        ///</summary>
        public float RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; }
        }


        /// <summary>
        /// Sets or gets the page format.
        /// </summary>
        public PageFormat mPageFormat
        {
            get { return pageFormat; }
            set { pageFormat = value; }
        }


        /// <summary>
        /// Gets the Pagesetup of the current document.
        /// </summary>
        public PageSetup mPageSetup
        {
            get { return ps; }
            set { ps = value; }
        }


        ///<summary>
        ///Gets the Migrados Document.
        ///</summary>
        public Document mDocument
        {
            get { return document; }
            private set { document = value; }
        }


        /// <summary>
        /// Gets a FooterOrHeader object that represents the footer.
        /// </summary>
        public FooterOrHeader Footer
        {
            get { return Footer_; }
            private set { Footer_ = value; }
        }


        /// <summary>
        /// Gets a FooterOrHeader object that represents the header.
        /// </summary>
        public FooterOrHeader Header
        {
            get { return Header_; }
            private set { Header_ = value; }
        }


        /// <summary>
        /// Sets or gets whether the header should be placed on each page.
        /// </summary>
        public bool IsHeaderOnEachPage
        {
            get { return HeaderOnEachPage; }
            set { HeaderOnEachPage = value; }
        }


        /// <summary>
        /// Sets or gets whether the footer should be placed on each page.
        /// </summary>
        public bool IsFooterOnEachPage
        {
            get { return FooterOnEachPage; }
            set { FooterOnEachPage = value; }
        }


        /// <summary>
        /// Sets or gets the temporary directory.
        /// </summary>
        public string TempDir
        {
            get { return TempDir_; }
            set { TempDir_ = value; }
        }


        /// <summary>
        /// Gets the owner-password to lock the PDF file.
        /// </summary>
        public string OwnerPassword
        {
            get { return OwnerPassword_; }
            set { OwnerPassword_ = value; }
        }


        /// <summary>
        /// Gets the user-password to lock the PDF file.
        /// </summary>
        public string UserPassword
        {
            get { return UserPassword_; }
            set { UserPassword_ = value; }
        }


        /// <summary>
        /// Gets or Sets the whether the value of Unicode should be true or false.
        /// </summary>
        public bool Unicode
        {
            get { return Unicode_; }
            set { Unicode_ = value; }
        }


        /// <summary>
        /// Sets or gets the encoding that should be used when a font is embedded in the document.
        /// </summary>
        public PdfFontEmbedding Embedding
        {
            get { return embedding; }
            set { embedding = value; }
        }


        /// <summary>
        /// Sets or gets to display the string as demo version
        /// </summary>
        public string DemoVersionString
        {
            set { demoVersionString = value; }
            // An empty or null value falls back to the TrialVersion resource text.
            get { return string.IsNullOrEmpty(demoVersionString) ? BraveRex.Properties.Resources.TrialVersion : demoVersionString; }
        }


        ///<summary>
        ///Gets the font definitions.
        ///</summary>
        ///<value>Formatierung des Textes.</value>
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }


        static Reporter()
        {
            // MigraDocCore reads pictures through this source; without it no image can be placed.
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
            // A font family the machine lacks is drawn with an installed one of the same kind.
            if (!(GlobalFontSettings.FontResolver is SubstituteFontResolver))
                GlobalFontSettings.FontResolver = new SubstituteFontResolver();
        }

        ///<summary>
        ///Default constructor of Report class.
        ///</summary>
        public Reporter()
        {
            // The page setup is stored here and copied into the document by CreateDocument;
            // changes to mPageSetup made after that call do not reach the current document.
            mPageSetup = new PageSetup();
            mPageFormat = MigraDocCore.DocumentObjectModel.PageFormat.A4;
            mPageSetup.PageFormat = mPageFormat;
            mPageSetup.TopMargin = Unit.FromInch(0.5);
            mPageSetup.BottomMargin = Unit.FromInch(0.5);
            mPageSetup.LeftMargin = Unit.FromInch(1);
            mPageSetup.RightMargin = Unit.FromInch(0.5);
            IsInitialised = false;
            TempDir = Path.GetTempPath();
            this.Font = new Font("Arial", Unit.FromPoint(7));

            Unicode = true;
            this.Embedding = PdfFontEmbedding.Default;
        }

        #region Methods

        /// <summary>
        /// Initialises the reporter allowing other methods to work.
        /// This method can called again to reset the reporter.
        /// </summary>
        /// 
        /// <returns>
        /// True if this method succeeded; otherwise false.
        /// </returns>
        public bool CreateDocument()
        {
            bool bResult = false;

            // Each call replaces the document with a new, empty one, so content added before is
            // dropped. The margins come from mPageSetup and not from the TopMargin...RightMargin
            // properties.
            mDocument = new Document();
            mDocument.DefaultPageSetup.PageFormat = mPageSetup.PageFormat;
            mDocument.DefaultPageSetup.TopMargin = mPageSetup.TopMargin;
            mDocument.DefaultPageSetup.BottomMargin = mPageSetup.BottomMargin;
            mDocument.DefaultPageSetup.LeftMargin = mPageSetup.LeftMargin;
            mDocument.DefaultPageSetup.RightMargin = mPageSetup.RightMargin;
            this.IsInitialised = true;
            bResult = true;
            return bResult;
        }


        /// <summary>
        /// Writes the document to the specified file.
        /// </summary>
        /// <param name="path">Path to PDF file. </param>
        /// <returns>
        /// True if this method succeeded; otherwise false.
        /// </returns>
        public bool RenderPDF(string path)
        {
            bool bResult = false;
            PdfDocumentRenderer pdf = null;
            AppType AppType_;
            Font font = null;
            PdfDocument document = null;
            bool isFullVersion;

            // The Unicode setting must be fixed before rendering, because it is passed to the
            // renderer's constructor. PdfSharpCore always embeds the fonts, whatever Embedding says.
            pdf = new PdfDocumentRenderer(this.Unicode);
            pdf.Document = mDocument;
            // The PDF document only exists after RenderDocument, so watermark and security
            // settings can only be applied after this call.
            pdf.RenderDocument();

            // Only EC2RC and EC3SC have a demo mode; every other application type is treated as
            // full version.
            AppType_ = Workspace.GetApplicationType();
            if (AppType_ == AppType.EC2RC)
            {
                isFullVersion = !Workspace.IsEC2DemoMode;
            }
            else if (AppType_ == AppType.EC3SC)
            {
                isFullVersion = !Workspace.IsEC3DemoMode;
            }
            else
            {
                isFullVersion = true;
            }

            if (!isFullVersion)
            {
                // Copied so that setting the 60 pt watermark size does not change the reporter's
                // own Font.
                font = this.Font.Clone();
                font.Size = Unit.FromPoint(60);
                document = pdf.PdfDocument;
                SetWatermark(document, DemoVersionString, font);

                // Passwords are only applied in demo mode, and only when not null.
                if (OwnerPassword != null)
                {
                    document.SecuritySettings.OwnerPassword = OwnerPassword;
                }
                if (UserPassword != null)
                {
                    document.SecuritySettings.UserPassword = UserPassword;
                }
                if (document.SecuritySettings != null)
                {
                    document.SecuritySettings.PermitAnnotations = false;
                    document.SecuritySettings.PermitAssembleDocument = false;
                    document.SecuritySettings.PermitExtractContent = false;
                    document.SecuritySettings.PermitFormsFill = false;
                    // Printing stays allowed while editing, extraction and form filling are
                    // blocked.
                    document.SecuritySettings.PermitFullQualityPrint = true;
                    document.SecuritySettings.PermitModifyDocument = false;
                    document.SecuritySettings.PermitPrint = true;
                }
            }
            // A full version is saved without a watermark, passwords or permission restrictions.
            pdf.PdfDocument.Save(path);
            bResult = true;
            return bResult;
        }


        /// <summary>
        /// Renders the document as PDF into a stream.
        /// </summary>
        /// <param name="stream">
        /// A stream object representing the document.
        /// </param>
        /// <returns>
        /// True if this method succeeded; otherwise false.
        /// </returns>
        public bool RenderPDF(Stream stream)
        {
            bool bResult = false;

            // Writes without a watermark or security settings, whatever the application type; the
            // second argument to Save leaves the stream open for the caller.
            PdfDocumentRenderer pdf = new PdfDocumentRenderer(Unicode);
            pdf.Document = mDocument;
            pdf.RenderDocument();
            pdf.PdfDocument.Save(stream, false);
            bResult = true;
            return bResult;
        }


        /// <summary>
        /// Tiles watermarkText diagonally across every page of an already rendered document, in the
        /// given font's name, size and style.
        /// </summary>
        private void SetWatermark(PdfDocument pdfDocument, string watermarkText, Font iFont)
        {
            var fontStyle = XFontStyle.Regular;
            // XFontStyle is a flag set, so Bold, Italic and Underline are OR-ed together; Regular
            // is the zero value and adds nothing.
            fontStyle |= (iFont.Bold == true) ? XFontStyle.Bold : XFontStyle.Regular;
            fontStyle |= iFont.Italic ? XFontStyle.Italic : XFontStyle.Regular;
            fontStyle |= (iFont.Underline == Underline.Single) ? XFontStyle.Underline : XFontStyle.Regular;
            var xFont = new XFont(iFont.Name, iFont.Size.Point, fontStyle);

            var xFontComment = new XFont(iFont.Name, 10, fontStyle);

            var stringFormat = new XStringFormat();
            stringFormat.Alignment = XStringAlignment.Near;

            // Opaque light grey, so it stays readable behind the report content.
            var watermarkBrush = new XSolidBrush(XColor.FromArgb(255, 230, 230, 230));
            var watermarkBrushComment = new XSolidBrush(XColor.FromArgb(255, 0, 128, 255));

            var watermarkPen = new XPen(XColor.FromArgb(255, 128, 0, 0));
            stringFormat.LineAlignment = XLineAlignment.Near;

            var pages = pdfDocument.Pages;

            foreach (PdfPage page in pages)
            {
                // Prepend puts the watermark beneath the existing page content, so the light grey
                // text does not cover the report.
                var graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Prepend);

                var pageWidth = page.Width.Point;
                var pageHeight = page.Height.Point;

                var textSize = graphics.MeasureString(watermarkText, xFont);
                var textWidth = textSize.Width;

                // The watermark runs along the page diagonal: alpha is the diagonal's angle, e.g.
                // about 54.7 degrees for A4 (841.89 x 595.28 pt).
                var alpha = Math.Atan2(pageHeight, pageWidth);
                var angle = alpha * (180.0 / Math.PI);
                // Angle between the two diagonals (pi - 2*alpha); rows are spaced along this
                // slant, so their pitch is divided by its sine.
                var halfAngle = Math.PI - (alpha * 2);

                // Half the page diagonal; the rotated grid must reach this far from the centre in
                // every direction so that no corner stays uncovered.
                var radiusRec = Math.Sqrt(pageHeight * pageHeight + pageWidth * pageWidth) / 2;

                var fontSize = iFont.Size.Point;
                // Font size and text width are scaled by the Pixel factor before they set the tile
                // pitch.
                var lineHeight = fontSize * Pixel;
                var scaledWidth = textWidth * Pixel;
                var spacing = 1.7;
                // With spacing 1.7, the term before "+ 1" is 0.85 * tan(60 deg), about 1.47, so
                // rows are 2.47 line heights apart and neighbouring rows sit in a staggered
                // pattern.
                var rowFactor = scaledWidth * spacing / 2 * Math.Tan(Math.PI / 3) / scaledWidth + 1;

                // Number of text repeats across the full diagonal, rounded down and then padded by
                // one so the grid overlaps the page edges.
                var columns = (int)(radiusRec * 2 / (scaledWidth * spacing) + 1);
                // Rounds up to an even count and halves it, because the loop below runs from
                // -columns to +columns around the centre.
                columns = (columns % 2 == 0 ? columns : columns + 1) / 2;

                // Same as for the columns, but with the slanted row pitch, so rows also reach the
                // full diagonal after rotation.
                var rows = (int)(radiusRec * 2 / (lineHeight * rowFactor / Math.Sin(halfAngle)) + 1);
                rows = (rows % 2 == 0 ? rows : rows + 1) / 2;

                // Rotation about the page centre: move the origin to the centre, rotate, then move
                // it back. Without the outer translations the text would turn about the top-left
                // corner and leave parts of the page bare.
                graphics.TranslateTransform(pageWidth / 2, pageHeight / 2);
                // Negative so that the text rises from the lower left to the upper right.
                graphics.RotateTransform(-angle);
                graphics.TranslateTransform(-pageWidth / 2, -pageHeight / 2);

                for (int row = -rows; row < rows + 1; row++)
                {
                    for (int column = -columns; column < columns + 1; column++)
                    {
                        // Every odd row is shifted half a column to the left, which gives the
                        // brick-like staggered tiling.
                        var x = (row % 2 == 0 ? 0 : -(scaledWidth * spacing / 2)) + scaledWidth * spacing * column;
                        // Row 0 is centred vertically on the page centre, so the tiling is
                        // symmetric about it.
                        var y = -lineHeight / 2 + lineHeight * rowFactor * row;
                        x += pageWidth / 2;
                        y += pageHeight / 2;

                        graphics.DrawString(watermarkText, xFont, watermarkBrush, new XPoint(x, y), stringFormat);

                        // Draws an anchor circle, a baseline and the row/column label for each
                        // tile, to check the tiling visually.
                        if (RuntimeCheck)
                        {
                            graphics.DrawArc(watermarkPen, x - 5, y - 5, 10, 10, 0, 360);
                            graphics.DrawLine(watermarkPen, new System.Windows.Point(x, y), new System.Windows.Point(x + textWidth, y));

                            var label = string.Format("{0} / {1}", row, column);
                            graphics.DrawString(label, xFontComment, watermarkBrushComment, new XPoint(x + 10, y - 10), stringFormat);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes the document to the specified file.
        /// </summary>
        /// <param name="path">Path to RTF file. </param>
        /// <returns>
        /// True if this method succeeded; otherwise false.
        /// </returns>
        public bool RenderRTF(string path)
        {
            bool bResult = false;
            RtfDocumentRenderer rtf = new RtfDocumentRenderer();

            rtf.Render(mDocument, path, null);
            bResult = true;
            return bResult;
        }


        /// <summary>
        /// Writes the document to the specified stream.
        /// </summary>
        /// <param name="stream">Stream to be used. </param>
        /// <returns>
        /// True if this method succeeded; otherwise false.
        /// </returns>
        public bool RenderRTF(Stream stream)
        {
            bool bResult = false;
            RtfDocumentRenderer rtf = new RtfDocumentRenderer();
            rtf.Render(mDocument, stream, null);
            bResult = true;
            return bResult;
        }


        ///<summary>
        ///Gets the last section of the document (may be null)
        ///</summary>
        public Section LastSection
        {
            get
            {
                // Before CreateDocument there is no document, so this returns null rather than
                // throwing.
                if (document == null)
                {
                    return null;
                }
                else
                {
                    return mDocument.LastSection;
                }
            }
        }


        /// <summary>
        /// Sets the hearder that will be created by a FooterOrHeader takes
        /// a set of options for the hearder.
        /// </summary>
        public void CreateHeader()
        {
            // Each call replaces any earlier header, along with its settings.
            this.Header = new FooterOrHeader(this);
        }

        /// <summary>
        /// Sets the hearder that will be created by a FooterOrHeader takes
        /// a set of options for the footer.
        /// </summary>
        public void CreateFooter()
        {
            this.Footer = new FooterOrHeader(this);
        }


        /// <summary>
        /// Clears out the footer and header.
        /// </summary>
        public void Clear()
        {
            if (this.Footer != null)
            {
                this.Footer.Clear();
            }

            // The footer is cleared even when there is no header.
            if (this.Header == null)
            {
                return;
            }

            this.Header.Clear();
        }

        #endregion


        #region IDisposable

        /// <summary>
        /// Finalises an instance of the Reporter class.
        /// </summary>
        ~Reporter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes of internal resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes of internal resources.
        /// </summary>
        /// <param name="isDisposing">
        /// True if this method is called from user code; otherwise false.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Guards against repeated calls; no resources are released here.
            if (disposed)
            {
                return;
            }

            this.disposed = true;
        }
        #endregion
    }
}
