using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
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

		/// <summary>An open table with its current row and column and the container it sits in.</summary>
		private class TableFrame
		{
			public Table Table;
			public Row Row;
			public int Column;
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
				case "p":
				case "div":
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
					Paragraph().AddLineBreak();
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
						frame.Row = frame.Table.AddRow();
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
				case "p":
				case "div":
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

		private Paragraph Paragraph()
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
			currentText = text;
			Paragraph().AddFormattedText(text, GetActiveFont().Clone());
		}

		/// <summary>
		/// Puts the value of every [name] the replacer on top of the stack holds in place of the mark;
		/// a mark with no value stays as it is.
		/// </summary>
		private string Replace(string text)
		{
			StringReplacer replacer = rReplacers.Peek();
			if (text == null || replacer == null)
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
				ColoredString value = replacer[text.Substring(open + 1, close - open - 1)];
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
			TableFrame frame = new TableFrame { Outer = container };
			frame.Table = container.AddTable();
			string border = element["border"];
			if (border != null && border != "0")
				frame.Table.Borders.Width = 0.5;
			tableStack.Push(frame);
			currentTable = frame.Table;
			currentParagraph = null;
		}

		private void StartCell(HTMLElement element)
		{
			if (tableStack.Count == 0)
				return;
			TableFrame frame = tableStack.Peek();
			if (frame.Row == null)
				frame.Row = frame.Table.AddRow();

			int span = 1;
			if (element["colspan"] != null)
				int.TryParse(element["colspan"], out span);
			span = Math.Max(span, 1);
			while (frame.Table.Columns.Count < frame.Column + span)
				frame.Table.AddColumn();

			currentCell = frame.Row.Cells[frame.Column];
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
		/// Shares the usable page width out over the columns once the table is complete.
		/// </summary>
		private void EndTable()
		{
			if (tableStack.Count == 0)
				return;
			TableFrame frame = tableStack.Pop();
			PageSetup page = useReporter.mDocument.DefaultPageSetup;
			tableWidth = (float)(page.PageWidth.Point - page.LeftMargin.Point - page.RightMargin.Point);
			if (tableStack.Count > 0)
				tableWidth = (float)tableStack.Peek().Table.Columns[0].Width.Point;
			int count = frame.Table.Columns.Count;
			for (int i = 0; i < count; i++)
				frame.Table.Columns[i].Width = Unit.FromPoint(tableWidth / count);
			container = frame.Outer;
			currentTable = tableStack.Count > 0 ? tableStack.Peek().Table : null;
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
			Image image = Paragraph().AddImage(ImageSource.FromBinary(name + imageIndex++, () => data));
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
				target.Elements.Add(added[i].Clone());
			firstElement = added.Count;
		}
	}
}
