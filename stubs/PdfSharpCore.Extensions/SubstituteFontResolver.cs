// What PdfSharp had through the operating system and PdfSharpCore lacks: a family the machine
// does not have (Arial, Tahoma, Consolas … on Linux) is drawn with an installed family of the same
// kind, instead of PdfSharpCore's first font file whatever the family. The font files are found by
// PdfSharpCore's own FontResolver.
using System;

namespace PdfSharpCore.Fonts
{
	public class SubstituteFontResolver : IFontResolver
	{
		static readonly string[][] kinds =
		{
			new[] { "Liberation Sans", "DejaVu Sans", "Arial", "Helvetica", "Tahoma", "Verdana", "Segoe UI", "Calibri", "Microsoft Sans Serif" },
			new[] { "Liberation Serif", "DejaVu Serif", "Times New Roman", "Times", "Cambria", "Georgia" },
			new[] { "Liberation Mono", "DejaVu Sans Mono", "Consolas", "Courier New", "Courier", "Lucida Console" },
		};

		readonly PdfSharpCore.Utils.FontResolver installed = new PdfSharpCore.Utils.FontResolver { NullIfFontNotFound = true };
		readonly PdfSharpCore.Utils.FontResolver fallback = new PdfSharpCore.Utils.FontResolver();

		public string DefaultFontName { get { return fallback.DefaultFontName; } }

		public byte[] GetFont(string faceName)
		{
			return fallback.GetFont(faceName);
		}

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			FontResolverInfo info = installed.ResolveTypeface(familyName, isBold, isItalic);
			// An unknown family is taken as a sans-serif one, the kind the reports use most.
			string[] kind = Array.Find(kinds, k => Array.Exists(k, name => string.Equals(name, familyName, StringComparison.OrdinalIgnoreCase))) ?? kinds[0];
			for (int i = 0; info == null && i < 2; i++)
				info = installed.ResolveTypeface(kind[i], isBold, isItalic);
			return info ?? fallback.ResolveTypeface(familyName, isBold, isItalic);
		}
	}
}
