using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;

namespace BraveRex.Reporting.rMigraDoc
{
	public partial class ReportFactory
	{

		// for operations with fonts
		public class FontsCash
		{
			private Dictionary<int, Dictionary<int, Font>> fonts;   // font_size, style, font;

			// one cache per font name, shared by every report
			private static readonly Dictionary<string, FontsCash> Caches = new Dictionary<string, FontsCash>();

			public FontsCash()
			{
				fonts = new Dictionary<int, Dictionary<int, Font>>();
			}

			public void PutFont(float size, int style, Font font)
			{
				// Sizes are scaled by 100 and truncated toward zero, so sizes closer than 0.01 can
				// share a key: both 10.5 and 10.504 become 1050.
				int dsize = (int)(size * 100f); // distinct can't be a float;
				Dictionary<int, Font> styledFonts;

				if (!fonts.TryGetValue(dsize, out styledFonts))
				{
					styledFonts = new Dictionary<int, Font>();
					fonts[dsize] = styledFonts;
				}
				// A later font for the same size and style replaces the earlier one.
				styledFonts[style] = font;
			}

			public Font GetFont(float size, int style)
			{
				Font font = null;
				// This must use the same scaling as PutFont, or stored fonts will never be found.
				int dsize = (int)(size * 100f);
				Dictionary<int, Font> styledFonts;
				Font result;

				// A null result means no font is cached for this size and style.
				if (!fonts.TryGetValue(dsize, out styledFonts))
				{
					return null;
				}

				if (!styledFonts.TryGetValue(style, out result))
				{
					return null;
				}
				else
				{
					font = result;
				}

				return font;
			}

			// языконезависимый метод получения шрифта
			public static MigraDocCore.DocumentObjectModel.Font GetFont(float size, int style, string fontName)
			{
				MigraDocCore.DocumentObjectModel.Font font;
				FontsCash fontCash;
				// Fonts are cached per font name, then per size and style, so repeated requests return
				// the same Font instance.
				if (!Caches.TryGetValue(fontName, out fontCash))
				{
					fontCash = new FontsCash();
					Caches[fontName] = fontCash;
				}

				font = fontCash.GetFont(size, style);
				if (font != null)
					return font;

				font = new MigraDocCore.DocumentObjectModel.Font(fontName, size);
				if (FontStyle.IsBold(style))
					font.Bold = true;
				if (FontStyle.IsItalic(style))
					font.Italic = true;
				if (FontStyle.IsUnderline(style))
					font.Underline = MigraDocCore.DocumentObjectModel.Underline.Single;
				if (FontStyle.IsSubscript(style))
					font.Subscript = true;
				if (FontStyle.IsSuperscript(style))
					font.Superscript = true;

				fontCash.PutFont(size, style, font);
				return font;
			}
		}

		/// <summary>
		/// Helper class that defines Font/Style values.
		/// </summary>
		public class FontStyle
		{

			#region Consts

			/// <summary>
			/// Represents the available font style elements.
			/// </summary>
			[FlagsAttribute]
			public enum eFontStyle
			{
				/// <summary>
				/// Each value is a separate bit, so styles can be combined with | and tested with
				/// &amp;.
				/// </summary>
				fsNormal = 0x00,
				fsBold = 0x01,
				fsItalic = 0x02,
				fsUnderline = 0x04,
				fsSubscript = 0x08,
				fsSuperscript = 0x10
			}

			#endregion

			#region Public Methods

			/// <summary>
			/// Returns a boolean indicating if this style contains the provided style element.
			/// </summary>
			/// <param name="style">Style to be tested.</param>
			public static bool IsBold(int style)
			{
				return ((style & (int)eFontStyle.fsBold) != 0);
			}

			/// <summary>
			/// Returns a boolean indicating if this style contains the provided style element.
			/// </summary>
			/// <param name="style">Style to be tested.</param>
			public static bool IsItalic(int style)
			{
				return ((style & (int)eFontStyle.fsItalic) != 0);
			}

			/// <summary>
			/// Returns a boolean indicating if this style contains the provided style element.
			/// </summary>
			/// <param name="style">Style to be tested.</param>
			public static bool IsUnderline(int style)
			{
				return ((style & (int)eFontStyle.fsUnderline) != 0);
			}

			/// <summary>
			/// Returns a boolean indicating if this style contains the provided style element.
			/// </summary>
			/// <param name="style">Style to be tested.</param>
			public static bool IsSubscript(int style)
			{
				return ((style & (int)eFontStyle.fsSubscript) != 0);
			}

			/// <summary>
			/// Returns a boolean indicating if this style contains the provided style element.
			/// </summary>
			/// <param name="style">Style to be tested.</param>
			public static bool IsSuperscript(int style)
			{
				return ((style & (int)eFontStyle.fsSuperscript) != 0);
			}

			/// <summary>
			/// Bold with single underline gives 0x01 | 0x04 = 0x05. A font with no matching
			/// properties gives 0 (fsNormal).
			/// </summary>
			public static int GetStyle(Font font)
			{
				int fontStyle = (int)eFontStyle.fsNormal;     // normal

				if (font.Bold)
				{
					fontStyle |= (int)eFontStyle.fsBold;      // bold
				}
				if (font.Italic)
				{
					fontStyle |= (int)eFontStyle.fsItalic;      // italic
				}
				// Only single underline sets the flag; any other underline kind gives no underline
				// bit.
				if (font.Underline == Underline.Single)
				{
					fontStyle |= (int)eFontStyle.fsUnderline;   // underline
				}
				if (font.Subscript)
				{
					fontStyle |= (int)eFontStyle.fsSubscript;   // subscript
				}
				if (font.Superscript)
				{
					fontStyle |= (int)eFontStyle.fsSuperscript;   // superscript
				}

				return fontStyle;
			}

			#endregion
		}
	}

}
