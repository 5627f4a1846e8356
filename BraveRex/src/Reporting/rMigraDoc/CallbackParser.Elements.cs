using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace BraveRex.Reporting.rMigraDoc
{
	/// <summary>
	/// Turns the elements that HTMLParser reports into MigraDoc paragraphs, tables and images of
	/// the reporter's document, putting the replacer's values in place of the [name] marks.
	/// </summary>
	public partial class CallbackParser
	{
		/// <summary>
		/// One formatting frame: an inline element (b, i, font, span …) sets some of these, and
		/// GetActiveFont walks the frames from the innermost out.
		/// </summary>
		private class ParseContext
		{
			public string Tag;
			public Font Font;
			public int? FontHeight;
			public float? FontSize;
			public string FontFamilyName;
		}

		/// <summary>
		/// An open table: its cells by row, each with the column it starts in, and the container it
		/// sits in. MigraDoc needs every column before the first row, so the table is built at its end.
		/// </summary>
		private class TableFrame
		{
			public List<List<KeyValuePair<int, Cell>>> Rows = new List<List<KeyValuePair<int, Cell>>>();
			public int Column;
			public bool Border;
			public DocumentElements Outer;
		}

		private Stack<TableFrame> tableStack;
		private DocumentElements container;
		private ParagraphAlignment? alignment;
		private int skipDepth;
		private int firstElement;

		/// <summary>Folder of the template; relative image paths resolve against it.</summary>
		public string BasePath { get; set; }

		/// <summary>Set while the preview builds the header or footer section.</summary>
		public bool HeaderAndFooter { get; set; }

		/// <summary>The preview's simple-mode reporter; it receives a copy of what is parsed.</summary>
		public Reporter PreviewReporter
		{
			get { return currentReportSimple; }
			set { currentReportSimple = value; }
		}

		public CallbackParser(ReportFactory factory, Reporter reporter, StringReplacer replacer, eGenerate mode)
		{
			rFactory = factory;
			useReporter = reporter;
			generate = mode;
			rReplacers = new Stack<StringReplacer>();
			rReplacers.Push(replacer);
			images = new List<string>();
			contextStack = new Stack<ParseContext>();
			tableStack = new Stack<TableFrame>();
			boolStackFirst = new Stack<bool>();
			separators = "0123456789+-".ToCharArray();
			trimChars = new char[] { '[', ']' };
		}

		/// <summary>
		/// Called by HTMLParser for the start and the end of every element.
		/// </summary>
		public void ComeElement2(HTMLElement element)
		{
			string tag = element.Name.ToLowerInvariant();

			if (tag == "head" || tag == "script" || tag == "style" || tag == "title")
			{
				skipDepth += element.IsStartElement ? 1 : -1;
				return;
			}
			if (skipDepth > 0)
				return;

			if (container == null)
			{
				Section section = useReporter.LastSection ?? useReporter.mDocument.AddSection();
				container = section.Elements;
				firstElement = container.Count;
			}

			if (element.IsStartElement)
				StartElement(tag, element);
			else
				EndElement(tag);
		}

		private void StartElement(string tag, HTMLElement element)
		{
			switch (tag)
			{
				case "#text":
					AddText(Replace(element["value"]));
					break;
				case "div":
					StartBlock(element);
					goto case "p";
				case "p":
				case "h1":
				case "h2":
				case "h3":
				case "h4":
				case "h5":
				case "h6":
				case "li":
					currentParagraph = null;
					alignment = GetAlignment(element);
					if (tag[0] == 'h')
						contextStack.Push(new ParseContext { Tag = tag, FontSize = baseSize * (1.9f - 0.15f * (tag[1] - '0')), FontHeight = (int)ReportFactory.FontStyle.eFontStyle.fsBold });
					PushBlock(tag, element);
					break;
				case "br":
					CurrentParagraph().AddLineBreak();
					break;
				case "b":
				case "strong":
				case "th":
					PushFont(tag, ReportFactory.FontStyle.eFontStyle.fsBold);
					if (tag == "th")
						StartCell(element);
					break;
				case "i":
				case "em":
					PushFont(tag, ReportFactory.FontStyle.eFontStyle.fsItalic);
					break;
				case "u":
					PushFont(tag, ReportFactory.FontStyle.eFontStyle.fsUnderline);
					break;
				case "sub":
					PushFont(tag, ReportFactory.FontStyle.eFontStyle.fsSubscript);
					break;
				case "sup":
					PushFont(tag, ReportFactory.FontStyle.eFontStyle.fsSuperscript);
					break;
				case "font":
				case "span":
					PushBlock(tag, element);
					break;
				case "table":
					StartTable(element);
					break;
				case "tr":
					if (tableStack.Count > 0)
					{
						TableFrame frame = tableStack.Peek();
						frame.Rows.Add(new List<KeyValuePair<int, Cell>>());
						frame.Column = 0;
					}
					break;
				case "td":
					StartCell(element);
					break;
				case "img":
					AddImage(element);
					break;
			}
		}

		private void EndElement(string tag)
		{
			switch (tag)
			{
				case "div":
					if (boolStackFirst.Count > 0 && boolStackFirst.Pop())
						rReplacers.Pop();
					goto case "p";
				case "p":
				case "h1":
				case "h2":
				case "h3":
				case "h4":
				case "h5":
				case "h6":
				case "li":
					PopFont(tag);
					PopFont(tag);
					currentParagraph = null;
					alignment = null;
					break;
				case "b":
				case "strong":
				case "i":
				case "em":
				case "u":
				case "sub":
				case "sup":
				case "font":
				case "span":
					PopFont(tag);
					break;
				case "th":
				case "td":
					PopFont(tag);
					if (tableStack.Count > 0)
					{
						TableFrame frame = tableStack.Peek();
						container = frame.Outer;
						currentParagraph = null;
					}
					break;
				case "table":
					EndTable();
					break;
				case "body":
				case "html":
					CopyToPreview();
					break;
			}
		}

		/// <summary>
		/// HTMLParser repeats a dynamic block once for every entry of its replacer and numbers each
		/// pass in QDSQUERY (a HEADER block starts at -1). Inside a pass the [name] marks are that
		/// entry's values; a STATIC block and a pass without an entry keep the enclosing values.
		/// </summary>
		private void StartBlock(HTMLElement element)
		{
			StringReplacer entry = null;
			int index;
			string blockName = Attribute(element, "BLOCKNAME") ?? string.Empty;
			if (rReplacers.Peek() != null && Attribute(element, "BLOCKTYPE") != "STATIC" && int.TryParse(Attribute(element, "QDSQUERY"), out index))
			{
				StringReplacer block = rReplacers.Peek().GetDynamicBlockByName(blockName);
				if (block != null)
					entry = block.GetDynamicBlockByNum(index);
			}
			if (entry != null)
				rReplacers.Push(entry);
			boolStackFirst.Push(entry != null);
		}

		private static string Attribute(HTMLElement element, string name)
		{
			foreach (KeyValuePair<string, string> attribute in element.Attributes)
				if (string.Equals(attribute.Key, name, StringComparison.OrdinalIgnoreCase))
					return attribute.Value;
			return null;
		}

		private Paragraph CurrentParagraph()
		{
			if (currentParagraph == null)
			{
				currentParagraph = container.AddParagraph();
				if (alignment != null)
					currentParagraph.Format.Alignment = alignment.Value;
			}
			return currentParagraph;
		}

		private void AddText(string text)
		{
			if (string.IsNullOrEmpty(text) || (currentParagraph == null && text.Trim().Length == 0))
				return;
			// As in HTML, a run of spaces, tabs and line breaks shows as one space; &nbsp; stays.
			text = Regex.Replace(text, "[ \t\r\n]+", " ");
			CurrentParagraph().AddFormattedText(text, GetActiveFont().Clone());
		}

		/// <summary>
		/// Puts the value of every [name] in place of the mark, taken from the innermost replacer
		/// that holds it (a block's entry, then the blocks around it); a mark with no value stays.
		/// </summary>
		private string Replace(string text)
		{
			if (text == null)
				return text;

			StringBuilder result = new StringBuilder();
			int pos = 0;
			while (pos < text.Length)
			{
				int open = text.IndexOf('[', pos);
				int close = open < 0 ? -1 : text.IndexOf(']', open);
				if (close < 0)
				{
					result.Append(text, pos, text.Length - pos);
					break;
				}
				string name = text.Substring(open + 1, close - open - 1);
				ColoredString value = null;
				foreach (StringReplacer replacer in rReplacers)
				{
					if (replacer != null && (value = replacer[name]) != null)
						break;
				}
				result.Append(text, pos, open - pos);
				result.Append(value != null ? value.Text : text.Substring(open, close - open + 1));
				pos = close + 1;
			}
			return result.ToString();
		}

		private static ParagraphAlignment? GetAlignment(HTMLElement element)
		{
			string align = element["align"] ?? (element["style"] != null ? FindStyle(element["style"], "text-align") : null);
			switch (align == null ? null : align.Trim().ToLowerInvariant())
			{
				case "center": return ParagraphAlignment.Center;
				case "right": return ParagraphAlignment.Right;
				case "justify": return ParagraphAlignment.Justify;
				case "left": return ParagraphAlignment.Left;
			}
			return null;
		}

		private void PushFont(string tag, ReportFactory.FontStyle.eFontStyle style)
		{
			int height = 0;
			foreach (ParseContext frame in contextStack)
			{
				if (frame.FontHeight != null)
				{
					height = (int)frame.FontHeight;
					break;
				}
			}
			contextStack.Push(new ParseContext { Tag = tag, FontHeight = height | (int)style });
		}

		/// <summary>
		/// Reads the size, weight and face that a font, span or block element sets through its
		/// attributes or its style.
		/// </summary>
		private void PushBlock(string tag, HTMLElement element)
		{
			string style = element["style"] ?? string.Empty;
			ParseContext frame = new ParseContext { Tag = tag, FontFamilyName = element["face"] };
			string size = FindStyle(style, "font-size");
			if (size != null)
				frame.FontSize = StrToFloat(ReductionDecimalFormat(size.Replace("pt", string.Empty).Replace("px", string.Empty)));
			else if (element["size"] != null)
				frame.FontSize = baseSize + 2 * (StrToFloat(element["size"]) - 3);
			string weight = FindStyle(style, "font-weight");
			if (weight != null && weight.Trim() == "bold")
				frame.FontHeight = (int)ReportFactory.FontStyle.eFontStyle.fsBold;
			if (frame.FontSize != null || frame.FontHeight != null || frame.FontFamilyName != null)
				contextStack.Push(frame);
		}

		private void PopFont(string tag)
		{
			if (contextStack.Count > 0 && contextStack.Peek().Tag == tag)
				contextStack.Pop();
		}

		private void StartTable(HTMLElement element)
		{
			string border = element["border"];
			tableStack.Push(new TableFrame { Outer = container, Border = border != null && border != "0" });
			currentParagraph = null;
		}

		private void StartCell(HTMLElement element)
		{
			if (tableStack.Count == 0)
				return;
			TableFrame frame = tableStack.Peek();
			if (frame.Rows.Count == 0)
				frame.Rows.Add(new List<KeyValuePair<int, Cell>>());

			int span = 1;
			if (element["colspan"] != null)
				int.TryParse(element["colspan"], out span);
			span = Math.Max(span, 1);

			currentCell = new Cell();
			frame.Rows[frame.Rows.Count - 1].Add(new KeyValuePair<int, Cell>(frame.Column, currentCell));
			if (span > 1)
				currentCell.MergeRight = span - 1;
			ParagraphAlignment? cellAlignment = GetAlignment(element);
			if (cellAlignment != null)
				currentCell.Format.Alignment = cellAlignment.Value;
			frame.Column += span;
			container = currentCell.Elements;
			currentParagraph = null;
		}

		/// <summary>
		/// Builds the table once it is complete, sharing the usable page width out over its columns;
		/// a table inside a cell gets the width of one column of the table around it.
		/// </summary>
		private void EndTable()
		{
			if (tableStack.Count == 0)
				return;
			TableFrame frame = tableStack.Pop();
			int count = 1;
			foreach (List<KeyValuePair<int, Cell>> cells in frame.Rows)
				foreach (KeyValuePair<int, Cell> cell in cells)
					count = Math.Max(count, cell.Key + cell.Value.MergeRight + 1);

			PageSetup page = useReporter.mDocument.DefaultPageSetup;
			tableWidth = (float)(page.PageWidth.Point - page.LeftMargin.Point - page.RightMargin.Point) / (float)Math.Pow(2, tableStack.Count);
			currentTable = frame.Outer.AddTable();
			if (frame.Border)
				currentTable.Borders.Width = 0.5;
			for (int i = 0; i < count; i++)
				currentTable.AddColumn(Unit.FromPoint(tableWidth / count));
			foreach (List<KeyValuePair<int, Cell>> cells in frame.Rows)
			{
				currentRow = currentTable.AddRow();
				foreach (KeyValuePair<int, Cell> cell in cells)
				{
					Cell target = currentRow.Cells[cell.Key];
					target.MergeRight = cell.Value.MergeRight;
					target.Format.Alignment = cell.Value.Format.Alignment;
					foreach (DocumentObject obj in cell.Value.Elements)
						target.Elements.Add((DocumentObject)obj.Clone());
				}
			}
			container = frame.Outer;
			currentParagraph = null;
		}

		/// <summary>
		/// Adds the picture that src names: a [name] mark stands for an image of the replacer,
		/// kept in the ImageStore; anything else is a file beside the template.
		/// </summary>
		private void AddImage(HTMLElement element)
		{
			string src = element["src"];
			if (string.IsNullOrEmpty(src))
				return;

			byte[] data = null;
			string name = src.Trim(trimChars);
			StringReplacer replacer = rReplacers.Peek();
			string stored = replacer != null ? replacer.GetReplacementImage(name) : null;
			if (stored != null)
				data = new ImageStore()[stored];
			else
			{
				string path = BasePath != null && !Path.IsPathRooted(src) ? Path.Combine(BasePath, src) : src;
				if (File.Exists(path))
					data = File.ReadAllBytes(path);
			}
			if (data == null)
				return;

			images.Add(stored ?? StaticImage);
			Image image = CurrentParagraph().AddImage(ImageSource.FromBinary(name + imageIndex++, () => data));
			float size;
			if (element["width"] != null && float.TryParse(element["width"], out size))
				image.Width = Unit.FromPoint(size * 0.75);
			if (element["height"] != null && float.TryParse(element["height"], out size))
				image.Height = Unit.FromPoint(size * 0.75);
		}

		/// <summary>
		/// In the preview, the simple-mode reporter gets a copy of everything this parse added.
		/// </summary>
		private void CopyToPreview()
		{
			if (PreviewReporter == null || PreviewReporter == useReporter || container == null)
				return;
			Section target = PreviewReporter.LastSection ?? PreviewReporter.mDocument.AddSection();
			DocumentElements added = useReporter.LastSection.Elements;
			for (int i = firstElement; i < added.Count; i++)
				target.Elements.Add((DocumentObject)added[i].Clone());
			firstElement = added.Count;
		}
	}
}
