// Replacement for MigraDoc's RtfDocumentRenderer, which MigraDocCore does not carry: it writes
// a MigraDocCore Document as RTF (page setup, headers and footers, paragraphs with their fonts,
// tables with widths, borders and merged cells, nested tables, JPEG pictures at their set size, page
// fields). Only Render is called.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Fields;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace MigraDocCore.RtfRendering
{
	public class RtfDocumentRenderer
	{
		readonly List<string> fonts = new List<string>();
		readonly List<Color> colors = new List<Color>();
		Document document;

		public void Render(Document doc, string file, string workingDirectory)
		{
			using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
				Render(doc, stream, workingDirectory);
		}

		/// <summary>
		/// workingDirectory is ignored here; MigraDoc resolves relative image paths against it.
		/// </summary>
		public void Render(Document doc, Stream stream, string workingDirectory)
		{
			document = doc;
			fonts.Clear();
			colors.Clear();
			fonts.Add(FontName(doc.Styles["Normal"].Font.Name));
			colors.Add(Colors.Black);

			StringBuilder body = new StringBuilder();
			PageSetup page = doc.DefaultPageSetup;
			for (int i = 0; i < doc.Sections.Count; i++)
			{
				Section section = doc.Sections[i];
				if (i > 0)
					body.Append(@"\sect");
				body.Append(@"\sectd");
				body.AppendFormat(@"\pgwsxn{0}\pghsxn{1}\marglsxn{2}\margrsxn{3}\margtsxn{4}\margbsxn{5}",
					Twips(section.PageSetup.PageWidth, page.PageWidth), Twips(section.PageSetup.PageHeight, page.PageHeight),
					Twips(section.PageSetup.LeftMargin, page.LeftMargin), Twips(section.PageSetup.RightMargin, page.RightMargin),
					Twips(section.PageSetup.TopMargin, page.TopMargin), Twips(section.PageSetup.BottomMargin, page.BottomMargin));
				// Only the primary header and footer are written; MigraDoc's renderer also writes
				// first-page and even-page ones.
				if (section.Headers.Primary.Elements.Count > 0)
					WriteBand(body, @"\header", section.Headers.Primary.Elements);
				if (section.Footers.Primary.Elements.Count > 0)
					WriteBand(body, @"\footer", section.Footers.Primary.Elements);
				WriteElements(body, section.Elements, 0);
			}

			StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl");
			for (int i = 0; i < fonts.Count; i++)
				rtf.AppendFormat(@"{{\f{0}\fnil {1};}}", i, fonts[i]);
			rtf.Append(@"}{\colortbl;");
			for (int i = 1; i < colors.Count; i++)
				rtf.AppendFormat(@"\red{0}\green{1}\blue{2};", colors[i].R, colors[i].G, colors[i].B);
			rtf.Append("}");
			rtf.Append(body).Append("}");

			byte[] bytes = Encoding.ASCII.GetBytes(rtf.ToString());
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		void WriteBand(StringBuilder sb, string keyword, DocumentElements elements)
		{
			sb.Append("{").Append(keyword);
			WriteElements(sb, elements, 0);
			sb.Append("}");
		}

		// depth is the table nesting level of the elements: 0 outside tables, 1 in a cell of a
		// top-level table, 2 in a cell of a table nested in a cell, and so on.
		void WriteElements(StringBuilder sb, DocumentElements elements, int depth)
		{
			for (int i = 0; i < elements.Count; i++)
			{
				// Page breaks, text frames and other elements besides paragraphs, tables and
				// images are skipped; MigraDoc writes them.
				Paragraph paragraph = elements[i] as Paragraph;
				Table table = elements[i] as Table;
				if (paragraph != null)
				{
					WriteParagraph(sb, paragraph, depth);
					// In a cell the last paragraph is closed by \cell (\nestcell) instead of \par.
					if (depth == 0 || i < elements.Count - 1)
						sb.Append(@"\par").AppendLine();
				}
				else if (table != null)
					WriteTable(sb, table, depth + 1);
				else if (elements[i] is Image)
					WriteImage(sb, (Image)elements[i]);
			}
		}

		static void WriteTableParagraph(StringBuilder sb, int depth)
		{
			if (depth > 0)
				sb.Append(@"\intbl");
			if (depth > 1)
				sb.Append(@"\itap").Append(depth);
		}

		void WriteParagraph(StringBuilder sb, Paragraph paragraph, int depth)
		{
			ParagraphFormat format = paragraph.Format;
			sb.Append(@"\pard\plain");
			WriteTableParagraph(sb, depth);
			switch (format.Alignment)
			{
				case ParagraphAlignment.Center: sb.Append(@"\qc"); break;
				case ParagraphAlignment.Right: sb.Append(@"\qr"); break;
				case ParagraphAlignment.Justify: sb.Append(@"\qj"); break;
				default: sb.Append(@"\ql"); break;
			}
			// Right and first-line indents, line spacing and tab stops are not written, unlike
			// MigraDoc's renderer.
			if (!format.SpaceBefore.IsEmpty)
				sb.Append(@"\sb").Append(Twips(format.SpaceBefore, 0));
			if (!format.SpaceAfter.IsEmpty)
				sb.Append(@"\sa").Append(Twips(format.SpaceAfter, 0));
			if (!format.LeftIndent.IsEmpty)
				sb.Append(@"\li").Append(Twips(format.LeftIndent, 0));
			// The paragraph's named style is ignored, unlike MigraDoc; only its own format over
			// the Normal font counts.
			Font normal = document.Styles["Normal"].Font;
			WriteFont(sb, string.IsNullOrEmpty(format.Font.Name) ? normal.Name : format.Font.Name,
				format.Font.Size.IsEmpty ? normal.Size : format.Font.Size, format.Font);
			sb.Append(" ");
			WriteInlines(sb, paragraph.Elements);
		}

		void WriteFont(StringBuilder sb, string name, Unit size, Font font)
		{
			if (!string.IsNullOrEmpty(name))
				sb.Append(@"\f").Append(FontIndex(name));
			if (!size.IsEmpty)
				sb.Append(@"\fs").Append((int)(size.Point * 2));
			if (font.Bold) sb.Append(@"\b");
			if (font.Italic) sb.Append(@"\i");
			if (font.Underline != Underline.None) sb.Append(@"\ul");
			if (font.Superscript) sb.Append(@"\super");
			if (font.Subscript) sb.Append(@"\sub");
			if (!font.Color.IsEmpty)
				sb.Append(@"\cf").Append(ColorIndex(font.Color));
		}

		void WriteInlines(StringBuilder sb, ParagraphElements elements)
		{
			foreach (DocumentObject element in elements)
			{
				if (element is Text)
					Escape(sb, ((Text)element).Content);
				else if (element is FormattedText)
				{
					FormattedText text = (FormattedText)element;
					sb.Append("{");
					WriteFont(sb, text.Font.Name, text.Font.Size, text.Font);
					sb.Append(" ");
					WriteInlines(sb, text.Elements);
					sb.Append("}");
				}
				else if (element is Hyperlink)
					WriteInlines(sb, ((Hyperlink)element).Elements);
				else if (element is Character)
				{
					Character ch = (Character)element;
					int count = ch.Count > 0 ? ch.Count : 1;
					for (int i = 0; i < count; i++)
					{
						if (ch.SymbolName == SymbolName.Tab)
							sb.Append(@"\tab ");
						else if (ch.SymbolName == SymbolName.LineBreak)
							sb.Append(@"\line ");
						else if (ch.SymbolName == SymbolName.ParaBreak)
							sb.Append(@"\par ");
						else if (ch.Char != '\0')
							Escape(sb, ch.Char.ToString());
						else
							sb.Append(" ");
					}
				}
				else if (element is PageField)
					sb.Append(@"{\field{\*\fldinst PAGE}{\fldrslt 1}}");
				else if (element is NumPagesField)
					sb.Append(@"{\field{\*\fldinst NUMPAGES}{\fldrslt 1}}");
				else if (element is Image)
					WriteImage(sb, (Image)element);
			}
		}

		// A top-level table (depth 1) writes each row's properties before its cells; a nested one
		// writes its cells, ended by \nestcell, then the row's properties in \nesttableprops.
		void WriteTable(StringBuilder body, Table table, int depth)
		{
			// Cells covered by a MergeDown from a row above, by row and column.
			HashSet<long> covered = new HashSet<long>();
			for (int r = 0; r < table.Rows.Count; r++)
			{
				Row row = table.Rows[r];
				StringBuilder sb = new StringBuilder();
				// Row heights, shading and vertical alignment of cells are not written, unlike
				// MigraDoc's renderer.
				sb.Append(@"\trowd\trgaph70");
				double right = 0;
				List<Cell> written = new List<Cell>();
				for (int c = 0; c < table.Columns.Count; c++)
				{
					Cell cell = row.Cells[c];
					int mergeRight = cell.MergeRight;
					for (int m = c; m <= c + mergeRight && m < table.Columns.Count; m++)
						right += table.Columns[m].Width.Point;
					if (covered.Contains(((long)r << 32) | (uint)c))
						sb.Append(@"\clvmrg");
					else if (cell.MergeDown > 0)
					{
						sb.Append(@"\clvmgf");
						for (int d = 1; d <= cell.MergeDown; d++)
							covered.Add(((long)(r + d) << 32) | (uint)c);
					}
					WriteBorder(sb, @"\clbrdrt", cell.Borders, cell.Borders.Top, table.Borders, table.Borders.Top);
					WriteBorder(sb, @"\clbrdrl", cell.Borders, cell.Borders.Left, table.Borders, table.Borders.Left);
					WriteBorder(sb, @"\clbrdrb", cell.Borders, cell.Borders.Bottom, table.Borders, table.Borders.Bottom);
					WriteBorder(sb, @"\clbrdrr", cell.Borders, cell.Borders.Right, table.Borders, table.Borders.Right);
					sb.Append(@"\cellx").Append((int)(right * 20));
					written.Add(covered.Contains(((long)r << 32) | (uint)c) ? null : cell);
					c += mergeRight;
				}
				sb.AppendLine();
				if (depth == 1)
					body.Append(sb);
				foreach (Cell cell in written)
				{
					if (cell != null && cell.Elements.Count > 0)
						WriteElements(body, cell.Elements, depth);
					// A cell that does not end with a paragraph gets an empty one to close.
					if (cell == null || !(cell.Elements.LastObject is Paragraph))
					{
						body.Append(@"\pard");
						WriteTableParagraph(body, depth);
					}
					body.Append(depth == 1 ? @"\cell" : @"\nestcell").AppendLine();
				}
				if (depth == 1)
					body.Append(@"\row").AppendLine();
				else
					body.Append(@"{\*\nesttableprops ").Append(sb).Append(@"\nestrow}{\nonesttables\par}").AppendLine();
			}
			if (depth == 1)
				body.Append(@"\pard");
		}

		void WriteBorder(StringBuilder sb, string keyword, Borders cellBorders, Border cellSide, Borders tableBorders, Border tableSide)
		{
			// A side without a width of its own takes the cell's, then the table's.
			Unit width = cellSide.Width;
			foreach (Unit other in new[] { cellBorders.Width, tableSide.Width, tableBorders.Width })
				if (width.IsEmpty)
					width = other;
			if (width.IsEmpty || width.Point <= 0)
				return;
			sb.Append(keyword).Append(@"\brdrs\brdrw").Append((int)(width.Point * 20));
			Color color = cellSide.Color.IsEmpty ? tableSide.Color : cellSide.Color;
			if (!color.IsEmpty)
				sb.Append(@"\brdrcf").Append(ColorIndex(color));
		}

		void WriteImage(StringBuilder sb, Image image)
		{
			if (image.Source == null)
				return;
			byte[] jpeg;
			using (MemoryStream ms = new MemoryStream())
			{
				image.Source.SaveAsJpeg(ms);
				jpeg = ms.ToArray();
			}
			double scaleX = image.ScaleWidth > 0 ? image.ScaleWidth : 1, scaleY = image.ScaleHeight > 0 ? image.ScaleHeight : 1;
			int w = image.Source.Width, h = image.Source.Height;
			// A pixel is 15 twips (96 dpi). A set width or height gives the picture's size; with only
			// one of them set, the other follows in proportion.
			double goalW = w * 15, goalH = h * 15;
			if (!image.Width.IsEmpty && !image.Height.IsEmpty)
			{
				goalW = image.Width.Point * 20;
				goalH = image.Height.Point * 20;
			}
			else if (!image.Width.IsEmpty)
			{
				goalH *= image.Width.Point * 20 / goalW;
				goalW = image.Width.Point * 20;
			}
			else if (!image.Height.IsEmpty)
			{
				goalW *= image.Height.Point * 20 / goalH;
				goalH = image.Height.Point * 20;
			}
			sb.AppendFormat(@"{{\pict\jpegblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} ", w, h, (int)(goalW * scaleX), (int)(goalH * scaleY));
			foreach (byte b in jpeg)
				sb.Append(b.ToString("x2"));
			sb.Append("}");
		}

		static int Twips(Unit value, Unit fallback)
		{
			return (int)((value.IsEmpty ? fallback : value).Point * 20);
		}

		static string FontName(string name)
		{
			return string.IsNullOrEmpty(name) ? "Arial" : name;
		}

		int FontIndex(string name)
		{
			int i = fonts.IndexOf(name);
			if (i < 0)
			{
				fonts.Add(name);
				i = fonts.Count - 1;
			}
			return i;
		}

		int ColorIndex(Color color)
		{
			for (int i = 1; i < colors.Count; i++)
				if (colors[i].Argb == color.Argb)
					return i;
			colors.Add(color);
			return colors.Count - 1;
		}

		static void Escape(StringBuilder sb, string text)
		{
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
					sb.Append('\\').Append(c);
				else if (c == '\n')
					sb.Append(@"\line ");
				else if (c == '\r')
					continue;
				else if (c > 127)
					sb.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
				else
					sb.Append(c);
			}
		}
	}
}
