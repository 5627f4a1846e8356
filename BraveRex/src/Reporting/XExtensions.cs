/*
 * Turns XML, or HTML read through an SGML parser, into an XDocument in which text, comments and
 * CDATA become ordinary elements that carry their content in attributes or children. LoadHtmlDoc
 * reads from one shared reader and calls itself for each non-empty element, so nested calls
 * consume child nodes until a matching end tag returns control to the parent. Text passes through
 * MakeReplacement, which records bracketed substrings in HTMLParser.ReplacementCash, keyed by the
 * string's hash code. The static stack and flag are shared by all calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using Sgml;
using BraveRex.Properties;
using System.Windows;
namespace BraveRex.Reporting
{
	public static class XExtensions
	{
		/// <summary>
		/// Set while the children of a wrapped element are loaded, and reset right after; it
		/// changes which names the basefont test matches.
		/// </summary>
		static bool isAttributeElement;
		static char ARRAY_OPEN;
		static char ARRAY_CLOSE;
		/// <summary>
		/// Scratch stack of '[' positions for MakeReplacement; it is cleared at the start of each
		/// scan, so leftovers from an earlier call do not matter.
		/// </summary>
		static Stack<int> stack;
	
		static XExtensions()
		{
			isAttributeElement = false;
			stack = new Stack<int>();
			ARRAY_OPEN = '[';
			ARRAY_CLOSE = ']';
		}
		/// <summary>
		/// Возвращает XML документ на основе содержимого переданного <see cref="XmlReader"/>-а.
		/// Включает в себя элементы и текст.
		/// </summary>
		/// <param name="reader"><see cref="XmlReader"/>.</param>
		/// <returns>XML документ.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static XDocument AsXDocument(this XmlReader reader)
		{
			return reader.AsXDocument(true, true);
		}
		/// <summary>
		/// Возвращает XML документ на основе содержимого переданного <see cref="XmlReader"/>-а.
		/// </summary>
		/// <param name="reader"><see cref="XmlReader"/>.</param>
		/// <param name="includeText">Указывает, что необходимо включать в себя текст.</param>
		/// <returns>XML документ.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static XDocument AsXDocument(this XmlReader reader, bool includeText, bool includeCDATA)
		{
			XDocument doc = new XDocument();
			doc.Declaration = new XDeclaration("1.0", "utf-8", "yes");
			// Passing a null element makes the document itself the container for top-level nodes.
			LoadHtmlDoc(doc, null, reader, includeText, includeCDATA);
			return doc;
		}
		/// <summary>
		/// Возвращает DOM-дерево (XML документ) созданное на основе содержимого <see cref="TextReader"/>-а с привизкой к HTML.
		/// Регистр содержимого при загрузке преобразуется к нижнему.
		/// Удаляется DOCTYPE.
		/// </summary>
		/// <param name="reader">Поставщик содержимого.</param>
		/// <returns>HTML DOM (содержимое HTML представленое в виде XML объектов).</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static XDocument AsXDocumentFromHtml(this TextReader reader)
		{
			SgmlReader sr = new SgmlReader();
			sr.DocType = "HTML";
			// Element and attribute names come out lower-case, so the name comparisons below see
			// lower-case HTML tags.
			sr.CaseFolding = CaseFolding.ToLower;
			sr.InputStream = reader;
			// The reader is disposed once the document is built, even if building throws.
			using (sr)
			{
				return sr.AsXDocument(true, true);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void LoadHtmlDoc(XDocument doc, XContainer element, XmlReader reader, bool includeText, bool includeCDATA)
		{
			XContainer xcontainer = doc;
			XContainer current;
			if (element != null)
			{
				current = element;
			}
			else
			{
				current = doc;
			}
			xcontainer = current;
			// Each pass handles one node; an EndElement returns to the caller, so at the top
			// level, a stray end tag also ends loading.
			while (reader.Read())
			{
				try
				{
					switch (reader.NodeType)
					{
					// Text, comments and CDATA become elements named "#text", "#comment" and "#cdata";
					// '#' cannot begin an XML name, so the names are stored encoded.
					case XmlNodeType.CDATA:
						if (includeCDATA)
						{
							XElement xelementcdata = new XElement(XName.Get(XmlConvert.EncodeLocalName("#cdata")));
							xcontainer.Add(xelementcdata);
							xelementcdata.Add(new XCData(reader.Value));
						}

						continue;
					case XmlNodeType.Comment:
						XElement xelementcomment = new XElement(XName.Get(XmlConvert.EncodeLocalName("#comment")));
						xcontainer.Add(xelementcomment);
						// The comment text is kept in a "value" attribute, not as element content.
						xelementcomment.Add(new XAttribute(XName.Get("value"), string.IsNullOrEmpty(reader.Value) ? string.Empty : reader.Value));
						continue;
					case XmlNodeType.Whitespace:
						XElement parentElement = element as XElement;
						if (parentElement != null && parentElement.Name == "whitespace-parent" && includeText)
						{
							XElement xelementwhitespace = new XElement(XName.Get("whitespace-element"));
							xcontainer.Add(xelementwhitespace);
							string value2 = "whitespace-value";
							xelementwhitespace.Add(new XAttribute(XName.Get("whitespace-attribute"), value2));
							MakeReplacement(value2);
						}
						break;
					case XmlNodeType.Element:
						// Colons are replaced, so a prefixed name such as xml:lang becomes the
						// local name xml_lang.
						XElement xelementstart = new XElement(XName.Get(reader.Name.Replace(':', '_')));
						string value;
						if (reader.HasAttributes)
						{
							while (reader.MoveToNextAttribute())
							{
								value = string.IsNullOrEmpty(reader.Value) ? string.Empty : reader.Value;
								if (value != string.Empty)
								{
									// Only Environment.NewLine sequences are removed; on Windows,
									// "a\r\nb" becomes "ab", but a lone "\n" stays.
									value = value.Replace(Environment.NewLine, string.Empty);
								}
								xelementstart.Add(new XAttribute(XName.Get(reader.Name.Replace(':', '_')), value));
							}
							// Returns the reader to the element node so that IsEmptyElement and
							// the next Read refer to the element, not its last attribute.
							reader.MoveToElement();
						}

						// True when the name is "BASEFONT", or when it is "basefont" and
						// isAttributeElement is false.
						if (!((isAttributeElement || xelementstart.Name != "basefont") && xelementstart.Name != "BASEFONT"))
						{
							bool isBGSoundInNoFrame = false;
							string param = string.Empty;
							if (xelementstart.HasAttributes)
							{
								foreach (XAttribute obj in xelementstart.Attributes())
								{
									string attrName = obj.Name.ToString();
									if (attrName == "class")
									{
										param = obj.Value;
										isBGSoundInNoFrame = true;
										break;
									}
								}
							}
							if (isBGSoundInNoFrame)
							{
								bool isDone = false;
								bool isCustom = false;
								XElement newDivElement = new XElement(XName.Get("Video"));
								newDivElement.Add(new XAttribute(XName.Get("className"), param));
								if (xelementstart.Name == "bgsound")
								{
									newDivElement.Add(new XAttribute(XName.Get("tagName"), "bgsound"));
									isCustom = true;
								}
								else if (xelementstart.Name == "noframes")
								{
									newDivElement.Add(new XAttribute(XName.Get("tagName"), "noframes"));
									isDone = true;
								}
								if (isDone)
								{
									xelementstart = newDivElement;
								}
								else if (isCustom)
								{
									xcontainer.Add(newDivElement);
									newDivElement.Add(xelementstart);
									isAttributeElement = true;
									if (!reader.IsEmptyElement)
									{
										LoadHtmlDoc(doc, xelementstart, reader, includeText, includeCDATA);
									}
									isAttributeElement = false;
									break;
								}
							}
						}
						xcontainer.Add(xelementstart);
						// A self-closing element yields no EndElement, so recursing into it would
						// pull the following siblings inside it.
						if (!reader.IsEmptyElement)
							LoadHtmlDoc(doc, xelementstart, reader, includeText, includeCDATA);
						break;
					case XmlNodeType.Text:
						if (includeText)
						{
							XElement xelementstext = new XElement(XName.Get(XmlConvert.EncodeLocalName("#text")));
							xcontainer.Add(xelementstext);
							string value1 = string.IsNullOrEmpty(reader.Value) ? string.Empty : reader.Value;
							// Line breaks are removed before the value is stored and scanned for
							// brackets.
							value1 = value1.Replace(Environment.NewLine, string.Empty);
							xelementstext.Add(new XAttribute(XName.Get("value"), value1));
							MakeReplacement(value1);
							break;
						}

						break;

					case XmlNodeType.EndElement:
						return;
					}
				}
				catch (Exception ex)
				{
					// The message is the Error resource followed by the exception message; the
					// loop then continues with the next node.
					string errorMessage = string.Format(string.Concat(BraveRex.Properties.Resources.Error, " {0}"), ex.Message);
					MessageBox.Show(errorMessage, BraveRex.Properties.Resources.Error, MessageBoxButton.OK);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MakeReplacement(string s)
		{
			int h;
			int count, last, first;
			bool cached;
			// The hash code is the cache key, so a string whose key is already present is not
			// scanned again.
			h = s.GetHashCode();

			cached = HTMLParser.ReplacementCash.HasKey(h);
			if (cached)
				return;

			XExtensions.stack.Clear();
			count = s.Length;

			// Each ']' is paired with the latest unmatched '['; unmatched ']' is ignored. For
			// "a[b[c]d]", index 5 pops 3 and adds "c", then index 7 pops 1 and adds "b[c]d", both
			// under the same key.
			for (last = 0; last < count; last++)
			{
				if (s[last] == ARRAY_OPEN)
				{
					XExtensions.stack.Push(last);
				}
				else if (s[last] == ARRAY_CLOSE && XExtensions.stack.Count > 0)
				{
					first = XExtensions.stack.Pop();

					HTMLParser.ReplacementCash.Add(h, s.Substring(first + 1, last - first - 1));
				}
			}
		}
	}

}
