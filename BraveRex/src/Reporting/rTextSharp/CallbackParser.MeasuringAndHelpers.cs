/*
 * Part of CallbackParser that measures the space left on the PDF page being generated and parses
 * style and format strings. GetPositionOnPDFPage reads the iTextSharp writer's vertical position
 * only when CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD is set and the output kind is egPDF. FitToPDFPage
 * compares that position with the document's bottom margin. GetActualFontProps and
 * GetActualFontSize walk the FontInfo entries in OHCEMEGIEIPPAFANGCMJABHDMPJJBCGGFEMF and fall
 * back to the defaults set in the static constructor.
 */
using System;

using System.Windows.Controls;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using iTextSharp.text.rtf;
using iTextSharp.text.html;

using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;

using MigraDoc.Rendering;

using System;
using System.Windows;
using BraveRex.Controls.Charting;
using BraveRex.Controls.Global;
using BraveRex.Controls.Reporting;
using BraveRex.Controls.Reporting.Html;

namespace BraveRex.Reporting.rTextSharp
{
	public partial class CallbackParser
	{
		/// <summary>
		/// Sets the fallbacks used by the font methods: OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE is the
		/// size (10) and LNCANHNFPHFOHFDOFJDEIELIBBJKLEKHKELP is the style (0) whenever no FontInfo
		/// entry supplies them.
		/// </summary>
		static CallbackParser()
		{
			StaticImage = "*STATICIMAGE_";
			ODOLAIJMKBLECGNIKOILBOJEPAEKOFEAMPAA = '_';
			LNCANHNFPHFOHFDOFJDEIELIBBJKLEKHKELP = 0;
			OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE = 10f;
		}

		#region Measuring

		/// <summary>
		/// Returns 0 when CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD is null or the output is not egPDF,
		/// so callers cannot tell that case from a real position of 0.
		/// </summary>
		public float GetPositionOnPDFPage(bool ensureNewLine)
		{
            if (CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD != null)
            {
                if (HDKFBOMOEBLHFPAMHGMGDDGLGICCLOJBOKEB == eGenerate.egPDF)
                {
                    iTextSharp.text.pdf.PdfWriter writer = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.PDFDocument.Writer;
                    return writer.GetVerticalPosition(ensureNewLine);
                }
            }
            return 0;
        }

        /// <summary>
        /// True only when the room between the current position and Document.Bottom is strictly
        /// greater than height; for example top 700 and bottom 36 leave 664, so height 663 fits and
        /// 664 does not.
        /// </summary>
        public bool FitToPDFPage(float height)
        {
            float top, bottom;
            bool result;

            result = false;
            top = GetPositionOnPDFPage(true);
            if (CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD != null)
            {
                bottom = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.PDFDocument.Document.Bottom;
                result = ((top - bottom) > height);
            }

            return result;
        }

		#endregion

		#region Helpers

		/// <summary>
		/// Returns the text after the first match of what that starts a property, skipping one
		/// separator character, up to the next ';' or the end of the string. For example, "font-size:12pt;color:red" with
		/// "font-size" gives "12pt". Returns null when what is absent. The value is not trimmed.
		/// </summary>
		public static string FindStyle(string source, string what)
		{
			string result = null;
            int pos , 
                posStart = 0,
                posEnd;

			pos = source.IndexOf(what);
			// A match counts only at index 0 or right after ';' or whitespace, so for
			// "background-color:blue;color:red" and "color" the hit at 11 follows '-', and the
			// search moves on to 23 and yields "red".
			while (pos > 0 && source[pos - 1] != ';' && !char.IsWhiteSpace(source[pos - 1]))
			{
				pos = source.IndexOf(what, pos + 1);
			}
			if (pos != -1)
			{
				posEnd = source.IndexOf(';', pos);
				// The +1 skips exactly one character after the name, whatever that character is.
				posStart = pos + what.Length + 1;
				if (posEnd == -1)
				{
					result = source.Substring(posStart, source.Length - posStart);
				}
				else
				{
					result = source.Substring(posStart, posEnd - posStart);
				}
			}

			return result;
		}

        /// <summary>
        /// Style and size are each taken from the first entry that defines them, in enumeration
        /// order, and the first entry holding a whole Font ends the walk.
        /// </summary>
        private iTextSharp.text.Font GetActualFontProps()
        {
            iTextSharp.text.Font result = null;
            bool styleFound;
            bool sizeFound;
            int actualStyle;
            float fltSize;
            System.Nullable<int> style;
            System.Nullable<float> size;

            if (OHCEMEGIEIPPAFANGCMJABHDMPJJBCGGFEMF.Count > 0)
            {
                styleFound = false;
                sizeFound = false;
                actualStyle = 0;
                fltSize = OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE;

                foreach (FontInfo eltFont in OHCEMEGIEIPPAFANGCMJABHDMPJJBCGGFEMF)
                {
                    if (eltFont.Font != null)
                    {
                        // If nothing has been collected yet, that Font is returned unchanged;
                        // otherwise it only fills in whatever is still missing. For example, an
                        // entry with only a style followed by a 12pt Font gives GetFont(12, that
                        // style).
                        if ((!styleFound) && (!sizeFound))
                        {
                            result = eltFont.Font;
                        }
                        else
                        {
                            if (!styleFound)
                            {
                                styleFound = true;
                                actualStyle = eltFont.GetFont().Style;
                            }
                            if (!sizeFound)
                            {
                                sizeFound = true;
                                fltSize = eltFont.Font.Size;
                            }
                        }
                        break;
                    }

                    if (!styleFound)
                    {
                        style = eltFont.GetStyle();
                        if (style.HasValue)
                        {
                            actualStyle = style.Value;
                            styleFound = true;
                        }
                    }

                    if (!sizeFound)
                    {
                        size = eltFont.GetSize();
                        if (size.HasValue)
                        {
                            fltSize = size.Value;
                            sizeFound = true;
                        }
                    }

                    if ((styleFound) && (sizeFound))
                    {
                        break;
                    }
                }

                if (result == null)
                {
                    result = OOMEDHMHAPNGPGLDNPGCEHLEGOIBPIPPLNDI.GetFont(fltSize, actualStyle);
                }
            }
            else
            {
                // An empty collection gives the default size and style.
                result = OOMEDHMHAPNGPGLDNPGCEHLEGOIBPIPPLNDI.GetFont(OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE, LNCANHNFPHFOHFDOFJDEIELIBBJKLEKHKELP);
            }

            return result;
        }

        /// <summary>
        /// Runs the same walk as GetActualFontProps but for size alone: the first entry with either
        /// a Font or a size decides.
        /// </summary>
        private float GetActualFontSize()
        {
            float result = OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE;
            System.Nullable<float> size;

            if (OHCEMEGIEIPPAFANGCMJABHDMPJJBCGGFEMF.Count > 0)
            {
                foreach (FontInfo eltFont in OHCEMEGIEIPPAFANGCMJABHDMPJJBCGGFEMF)
                {
                    if (eltFont.Font != null)
                    {
                        result = eltFont.Font.Size;
                        break;
                    }

                    size = eltFont.GetSize();
                    if (size.HasValue)
                    {
                        result = size.Value;
                        break;
                    }
                }
            }
            return result;
        }

		public string ReductionDecimalFormat(string input)
		{
			string result;
			int pos, count;

			result = input.Trim();
			result = result.ToUpper();
			if (result.IndexOf(KNNLOLLILBCPIMCOFHEDIANPHDGPFDHKGMAM) == -1)
			{
				pos = 0;
				count = 0;
				// Counts the leading run of characters found in
				// DGJGEDBFMKPLBBCOMHNOIDCEMDMBGMEEDLFK, and pos equals count only while matches
				// sit at consecutive indexes from 0. If the first three characters match and the
				// fourth does not, the loop stops with count 4 and pos either 0 or above 4.
				while (pos < result.Length)
				{
					pos = result.IndexOfAny(DGJGEDBFMKPLBBCOMHNOIDCEMDMBGMEEDLFK, pos);
					pos++;
					count++;
					if (pos != count)
					{
						break;
					}
				}

				// An empty string, or one made entirely of set characters, is left as it is.
				// Otherwise every occurrence of the first non-set character, not just the first
				// one, becomes the first character of KNNLOLLILBCPIMCOFHEDIANPHDGPFDHKGMAM.
				if (pos != count)
				{
					result = result.Replace(result[count - 1], KNNLOLLILBCPIMCOFHEDIANPHDGPFDHKGMAM[0]);
				}
			}
			return result;
		}

		public static float StrToFloat(string input)
		{
			float result = 0f;
			try
			{
				// float.Parse uses the current culture. On any failure, null included, the message
				// is shown and 0 is returned, so a genuine 0 and a failed parse look the same to
				// the caller.
				result = float.Parse(input);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Helper.ApplicationTitle, MessageBoxButton.OK);
			}
			return result;
		}

		#endregion

        #region Caller methods

		#endregion
	}
}
