// Replacement for the Sgml library's SgmlReader (not served): it reads HTML from InputStream
// with HtmlAgilityPack and hands the result on as an XmlReader, element and attribute names
// folded as CaseFolding says. Only the members the project calls are here.
using System.IO;
using System.Xml;
using HtmlAgilityPack;

namespace Sgml
{
	public enum CaseFolding
	{
		None,
		ToUpper,
		ToLower
	}

	public class SgmlReader : XmlReader
	{
		XmlReader inner;

		/// <summary>
		/// DocType is never read, and input is always parsed as HTML; the Sgml library's SgmlReader
		/// uses it to choose the DTD.
		/// </summary>
		public string DocType { get; set; }

		public CaseFolding CaseFolding { get; set; }

		public TextReader InputStream { get; set; }

		/// <summary>
		/// The whole input is read and converted on first use, where the Sgml library parses as it
		/// reads.
		/// </summary>
		XmlReader Inner
		{
			get
			{
				if (inner == null)
				{
					HtmlDocument html = new HtmlDocument();
					html.Load(InputStream);
					// The DOCTYPE is dropped, as SGML parsing does, so the document keeps one root;
					// entities in text and attributes are read as the characters they stand for.
					foreach (HtmlNode node in new System.Collections.Generic.List<HtmlNode>(html.DocumentNode.Descendants()))
					{
						if (node.NodeType == HtmlNodeType.Comment && node.OuterHtml.StartsWith("<!DOCTYPE", System.StringComparison.OrdinalIgnoreCase))
							node.Remove();
						else if (node.NodeType == HtmlNodeType.Text)
							((HtmlTextNode)node).Text = HtmlEntity.DeEntitize(((HtmlTextNode)node).Text);
						foreach (HtmlAttribute attribute in node.Attributes)
							attribute.Value = HtmlEntity.DeEntitize(attribute.Value);
					}
					StringWriter xml = new StringWriter();
					using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, OmitXmlDeclaration = true }))
						html.Save(writer);
					inner = XmlReader.Create(new StringReader(xml.ToString()), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
				}
				return inner;
			}
		}

		string Fold(string name)
		{
			if (CaseFolding == CaseFolding.ToLower)
				return name.ToLowerInvariant();
			if (CaseFolding == CaseFolding.ToUpper)
				return name.ToUpperInvariant();
			return name;
		}

		bool IsNamed { get { return NodeType == XmlNodeType.Element || NodeType == XmlNodeType.EndElement || NodeType == XmlNodeType.Attribute; } }

		public override bool Read() { return Inner.Read(); }
		public override XmlNodeType NodeType { get { return Inner.NodeType; } }
		public override string LocalName { get { return IsNamed ? Fold(Inner.LocalName) : Inner.LocalName; } }
		public override string Name { get { return IsNamed ? Fold(Inner.Name) : Inner.Name; } }
		public override string NamespaceURI { get { return Inner.NamespaceURI; } }
		public override string Prefix { get { return Inner.Prefix; } }
		public override string Value { get { return Inner.Value; } }
		public override int Depth { get { return Inner.Depth; } }
		public override string BaseURI { get { return Inner.BaseURI; } }
		public override bool IsEmptyElement { get { return Inner.IsEmptyElement; } }
		public override int AttributeCount { get { return Inner.AttributeCount; } }
		public override bool EOF { get { return Inner.EOF; } }
		public override ReadState ReadState { get { return Inner.ReadState; } }
		public override XmlNameTable NameTable { get { return Inner.NameTable; } }
		public override string GetAttribute(string name) { return Inner.GetAttribute(name); }
		public override string GetAttribute(string name, string namespaceURI) { return Inner.GetAttribute(name, namespaceURI); }
		public override string GetAttribute(int i) { return Inner.GetAttribute(i); }
		public override bool MoveToAttribute(string name) { return Inner.MoveToAttribute(name); }
		public override bool MoveToAttribute(string name, string ns) { return Inner.MoveToAttribute(name, ns); }
		public override bool MoveToFirstAttribute() { return Inner.MoveToFirstAttribute(); }
		public override bool MoveToNextAttribute() { return Inner.MoveToNextAttribute(); }
		public override bool MoveToElement() { return Inner.MoveToElement(); }
		public override bool ReadAttributeValue() { return Inner.ReadAttributeValue(); }
		public override string LookupNamespace(string prefix) { return Inner.LookupNamespace(prefix); }
		public override void ResolveEntity() { Inner.ResolveEntity(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (inner != null)
					inner.Dispose();
				if (InputStream != null)
					InputStream.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
