using System;
using System.Collections.Generic;
using System.Windows;
using BraveRex.Converters;
using BraveRex.Data.Personalization;
using HtmlParser;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.Rendering;
using PdfSharp.Pdf;
using PdfSharp.Fonts;
using PdfSharp.Drawing;
namespace BraveRex.Reporting.rMigraDoc
{
	public partial class ReportFactory: BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
	{
		
		/// <summary>
		/// Builds one new section whose header or footer has three columns (left, centre, right)
		/// and fills them from the personalization items placed there. Does nothing when there is
		/// no personalization or no document; any failure is shown in a message box rather than
		/// thrown.
		/// </summary>
		protected override void GenerateHeaderAndFooter(bool isHeader) {
			if (Personalization == null || CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD == null)
				return;
			isArialInitialized = InitializeArial("Arial");
			try {
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.BeginSection();
				if (isHeader) {
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.AddHeader();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.Font = new MigraDoc.DocumentObjectModel.Font("Arial", 12.0);
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.BorderColor = new MigraDoc.DocumentObjectModel.Color(128, 128, 128);
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.BorderWidth = 1.0f;
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
				}
				else {
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.AddFooter();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.Font = new MigraDoc.DocumentObjectModel.Font("Arial", 12.0);
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.BorderColor = new MigraDoc.DocumentObjectModel.Color(128, 128, 128);
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.BorderWidth = 1.0f;
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();
					CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();
				}
				// The cast throws when Personalization is not a PersonalizationList; the catch
				// below then reports it.
				PersonalizationList pl = (PersonalizationList)(Personalization);
				foreach (KeyValuePair<string, PersonalizationItem> kvp in pl.Values) {
					FooterOrHeader fh = null;
					PersonalizationItem pI = kvp.Value;
					BraveRex.Data.Personalization.Location loc = pI.Location;
					if (loc == BraveRex.Data.Personalization.Location.None)
						continue;
					if (loc == BraveRex.Data.Personalization.Location.Header) {
						if (!isHeader)
							continue;
						fh = (FooterOrHeader)(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header);
					}
					else if (loc == BraveRex.Data.Personalization.Location.Footer) {
						if (isHeader)
							continue;
						fh = (FooterOrHeader)(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer);
					}
					if (fh == null)
						continue;
					// Left or any unrecognised alignment goes to column 0, Middle to 1, Right to
					// 2, matching the three columns added above.
					int column = 0;
					if (pI.Alignment == BraveRex.Data.Personalization.Alignment.Middle)
						column = 1;
					else if (pI.Alignment == BraveRex.Data.Personalization.Alignment.Right)
						column = 2;
					if (pI.ValueType == typeof(string)) {
						string text = (string)pI.Value;
						// An automatic element ID overrides the stored text only when one has been
						// set for this report.
						if (kvp.Key == "ElementIDAutomatic" && kvp.Value.IsAutomatic && ElementIDAutomatic != null)
							text = ElementIDAutomatic;
						fh.GetColumn(column).AddTextFrag(kvp.Key, text);
					}
					else if (pI.ValueType == typeof(DateTime)) {
						DateTimeToStringConverter dtConv = new BraveRex.Converters.DateTimeToStringConverter();
						// "d" is the short date pattern, so only the date part of the value is
						// printed.
						dtConv.Format = "d";
						string text = (string)dtConv.Convert(pI.Value, typeof(string), null, null);
						fh.GetColumn(column).AddTextFrag(kvp.Key, text);
					}
					else if (pI.ValueType == typeof(byte[]) && ((Array)pI.Value).Length > 0) {
						// Every logo is stored under the same LogoName, so a later logo item
						// replaces an earlier one in the store.
						if (ImageStore.PutImage(LogoName, pI.Bitmap))
							((ColumnElement)fh.GetColumn(column)).AddImage(kvp.Key, LogoName);
					}
				}
				FooterOrHeader part = isHeader
					? (FooterOrHeader)(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header)
					: (FooterOrHeader)(CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer);
				int count = part.ColumnCount;
				// Alignment is applied after all items are added, so every element takes the
				// alignment of the column it sits in; columns beyond the third keep their own.
				for (int w = 0; w < count; w++) {
					foreach (StemElement element in ((ColumnElement)part.GetColumn(w))) {
						switch (w) {
						case 0:
							element.HAlign = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
							break;
						case 1:
							element.HAlign = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
							break;
						case 2:
							element.HAlign = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;
							break;
						}
					}
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, overrideHwnd, MessageBoxButton.OK);
			}
		}
		
		protected override void ParseHTML(string path) {
			List<string> imageNames;
			ParseHTML(path, out imageNames);
		}
		
		protected void ParseHTML(string path, string iniPath) {
			List<string> imageNames;
			ParseHTML(path, iniPath, out imageNames);
		}
		
		/// <summary>
		/// imageNames stays null when path is null or parsing fails.
		/// </summary>
		protected override void ParseHTML(string path, out List<string> imageNames) {
			imageNames = null;
			if (path == null)
				return;
			string file = path;
			CallbackParser cp = new CallbackParser(this, CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD, curReplacer, HDKFBOMOEBLHFPAMHGMGDDGLGICCLOJBOKEB);
			// The base path is cut at the last backslash, so relative image references resolve
			// against the template's folder; a path without a backslash, or with one only at
			// position 0, leaves BasePath unset.
			int curs = file.LastIndexOf('\\');
			if (curs > 0)
				cp.BasePath = file.Substring(0, curs);
			if (HDKFBOMOEBLHFPAMHGMGDDGLGICCLOJBOKEB == CallbackParser.eGenerate.egRTFPreview)
				cp.HeaderAndFooter = HIMIINCLGMOJHADHGNAOHDDCOFJKGFMKKJJG;
			ReportLocalizator rp = new ReportLocalizator(file);
			HTMLParser parser;
			// A loaded translation is parsed instead of the template file itself.
			if (rp.IsLoaded)
				parser = new HTMLParser(new Action<HTMLElement>(cp.ComeElement2), curReplacer, rp);
			else
				parser = new HTMLParser(file, new Action<HTMLElement>(cp.ComeElement2), curReplacer);
			isArialInitialized = InitializeArial("Arial");
			try {
				parser.Parse();
				imageNames = cp.Images;
				// The replacer is cleared only after a successful parse, so values stay in it
				// after a failure.
				curReplacer.Clear();
			} catch (Exception ex) {
				string str = string.Format(Generator.overrideHwnd + ": {0}", ex.Message);
				MessageBox.Show(str, Generator.overrideHwnd, MessageBoxButton.OK);
			}
		}
	}
}
