/*
 * Builds the header or footer of a MigraDoc report from personalization data, and parses HTML
 * templates into the report. GenerateHeaderAndFooter adds a section and creates three columns. It
 * places each personalization item in the column given by its alignment, then sets each element's
 * horizontal alignment from its column. The path-only ParseHTML overload forwards to the version
 * with an image-name list, discarding that list. That version wires a CallbackParser into an
 * HTMLParser, parses, collects image names and restores strings removed by the shared replacer.
 * Exceptions in either routine are shown in a message box instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BraveRex.Converters;
using BraveRex.Data.Personalization;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;
using PdfSharpCore.Fonts;
using PdfSharpCore.Drawing;
namespace BraveRex.Reporting.rMigraDoc
{
	public partial class ReportFactory: BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
	{
		
		/// <summary>
		/// Nothing is added, not even a section, when Personalization or mReporter is null.
		/// </summary>
		protected override void GenerateHeaderAndFooter(bool isHeader) {
			if (Personalization == null || mReporter == null)
				return;
			isArialInitialized = InitializeSystemFont("Arial");
			try {
				mReporter.mDocument.AddSection();
				if (isHeader) {
					mReporter.CreateHeader();
					mReporter.Header.Font = new MigraDocCore.DocumentObjectModel.Font("Arial", 12.0);
					mReporter.Header.BorderColor = new MigraDocCore.DocumentObjectModel.Color(128, 128, 128);
					mReporter.Header.BorderWidth = 1.0f;
					mReporter.Header.CreateColumn();
					mReporter.Header.CreateColumn();
					mReporter.Header.CreateColumn();
				}
				else {
					mReporter.CreateFooter();
					mReporter.Footer.Font = new MigraDocCore.DocumentObjectModel.Font("Arial", 12.0);
					mReporter.Footer.BorderColor = new MigraDocCore.DocumentObjectModel.Color(128, 128, 128);
					mReporter.Footer.BorderWidth = 1.0f;
					mReporter.Footer.CreateColumn();
					mReporter.Footer.CreateColumn();
					mReporter.Footer.CreateColumn();
				}
				PersonalizationList pl = Personalization.GetData();
				// Items placed None are skipped. Header items are skipped while building a footer
				// and footer items while building a header, so each call fills only one part.
				foreach (KeyValuePair<string, PersonalizationItem> kvp in pl.Values) {
					FooterOrHeader fh = null;
					PersonalizationItem pI = kvp.Value;
					BraveRex.Data.Personalization.Location loc = pI.Placement;
					if (loc == BraveRex.Data.Personalization.Location.None)
						continue;
					if (loc == BraveRex.Data.Personalization.Location.Header) {
						if (!isHeader)
							continue;
						fh = mReporter.Header;
					}
					else if (loc == BraveRex.Data.Personalization.Location.Footer) {
						if (isHeader)
							continue;
						fh = mReporter.Footer;
					}
					if (fh == null)
						continue;
					// Middle maps to column 1 and Right to column 2; any other alignment falls to
					// column 0.
					int column = 0;
					if (pI.Align == BraveRex.Data.Personalization.Alignment.Middle)
						column = 1;
					else if (pI.Align == BraveRex.Data.Personalization.Alignment.Right)
						column = 2;
					if (pI.ItemType == typeof(string)) {
						string text = (string)pI.Item;
						// An ElementID item still at its default value shows ElementIDAutomatic
						// instead, when that is set.
						if (kvp.Key == "ElementID" && kvp.Value.IsDefault && ElementIDAutomatic != null)
							text = ElementIDAutomatic;
						fh[column].AddText(kvp.Key, text);
					}
					else if (pI.ItemType == typeof(DateTime)) {
						DateTimeToStringConverter dtConv = new BraveRex.Converters.DateTimeToStringConverter();
						dtConv.FormatString = "d";
						string text = (string)dtConv.Convert(pI.Item, typeof(string), null, null);
						fh[column].AddText(kvp.Key, text);
					}
					else if (pI.ItemType == typeof(byte[]) && ((Array)pI.Item).Length > 0) {
						if (ImageStore.PutImage(LogoName, pI.Bitmap))
							fh[column].AddImage(kvp.Key, LogoName);
					}
				}
				FooterOrHeader part = isHeader
					? mReporter.Header
					: mReporter.Footer;
				int count = part.Count;
				// The column index sets alignment: 0 left, 1 center, 2 right. Elements in any
				// other column keep their alignment, since the switch has no default.
				for (int w = 0; w < count; w++) {
					foreach (StemElement element in part[w]) {
						switch (w) {
						case 0:
							element.HAlign = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
							break;
						case 1:
							element.HAlign = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
							break;
						case 2:
							element.HAlign = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
							break;
						}
					}
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, BraveRex.Properties.Resources.Error, MessageBoxButton.OK);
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
		/// imageNames stays null when path is null or parsing throws.
		/// </summary>
		protected override void ParseHTML(string path, out List<string> imageNames) {
			imageNames = null;
			if (path == null)
				return;
			string file = path;
			CallbackParser cp = new CallbackParser(this, mReporter, curReplacer, mGenerateMode);
			// BasePath is the text before the last backslash, so "C:\r\t.html" gives "C:\r". A
			// path without a backslash, or with one only at index 0, leaves BasePath unset.
			int curs = file.LastIndexOf('\\');
			if (curs > 0)
				cp.BasePath = file.Substring(0, curs);
			// Only RTF preview mode receives the header/footer flag and the simple reporter.
			if (mGenerateMode == CallbackParser.eGenerate.egRTFPreview)
			{
				cp.HeaderAndFooter = isHeaderOrFooter;
				cp.PreviewReporter = mSimpleReporter;
			}
			ReportLocalizator rp = new ReportLocalizator(file);
			HTMLParser parser;
			// When the localizator reports localization files, the parser reads through it rather
			// than from the file path directly.
			if (rp.UseLocalizationFiles)
				parser = new HTMLParser(new Action<HTMLElement>(cp.ComeElement2), curReplacer, rp);
			else
				parser = new HTMLParser(file, new Action<HTMLElement>(cp.ComeElement2), curReplacer);
			isArialInitialized = InitializeSystemFont("Arial");
			try {
				parser.Parse();
				imageNames = cp.Images;
				// Restoring runs only after a successful parse; on an exception the removed
				// strings are not restored.
				curReplacer.RestoreRemovedStrings();
			} catch (Exception ex) {
				string str = string.Format(BraveRex.Properties.Resources.Error + ": {0}", ex.Message);
				MessageBox.Show(str, BraveRex.Properties.Resources.Error, MessageBoxButton.OK);
			}
		}
	}
}
