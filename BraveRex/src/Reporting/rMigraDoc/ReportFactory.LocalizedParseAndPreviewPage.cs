/*
 * Parses an HTML report template, either directly or through localization files, and passes each
 * element to a callback parser that builds the report and collects image names. Parse errors are
 * shown in a message box and not passed to the caller. Preview-page generation stores the given
 * replacer and sets a mode flag around GeneratePreview.
 */
using System;
using BraveRex.Reporting;
using MigraDocCore.RtfRendering;
using System.Windows.Documents;
using System.Windows;

namespace BraveRex.Reporting.rMigraDoc
{
	/// <summary>
	/// Основа для построения отчетов в системе BraveRex2
	/// </summary>
	public partial class ReportFactory : BraveRex.Reporting.ReportFactory, System.Collections.Generic.IEnumerable<StringReplacer>, System.Collections.IEnumerable
	{
		#region Protected Methods

		protected void ParseHTML(string path, string iniPath, out System.Collections.Generic.List<string> imageNames)
		{
			// imageNames stays null when path is null or when parsing throws.
			imageNames = null;
			if (path == null)
				return;

			string fileHtml = path;
			string fileIni = iniPath;

			CallbackParser parser = new CallbackParser(this, mReporter, curReplacer, mGenerateMode);
			// The base path is the text before the last backslash, so "C:\r\a.htm" gives "C:\r";
			// with no backslash, or one only at index 0, BasePath is not set.
			int pos = fileHtml.LastIndexOf('\\');
			if (pos > 0)
				parser.BasePath = fileHtml.Substring(0, pos);

			if (mGenerateMode == CallbackParser.eGenerate.egRTFPreview)
				parser.PreviewReporter = mSimpleReporter;

			ReportLocalizator localizator = new ReportLocalizator(fileHtml, fileIni);
			HTMLParser HTMLparser;
			// With localization files in use, the parser reads through the localizator rather than
			// the HTML path.
			if (localizator.UseLocalizationFiles)
				HTMLparser = new HTMLParser(parser.ComeElement2, curReplacer, localizator);
			else
				HTMLparser = new HTMLParser(fileHtml, parser.ComeElement2, curReplacer);

			// This class's override always returns true, so isArialInitialized becomes true.
			isArialInitialized = InitializeSystemFont("Arial");
			try
			{
				HTMLparser.Parse();
				imageNames = parser.Images;
				// Removed strings are restored on the replacer only after a successful parse.
				curReplacer.RestoreRemovedStrings();
			}
			catch (Exception ex)
			{
				string message = BraveRex.Properties.Resources.Error + Environment.NewLine + ex.Message;
				MessageBox.Show(message, BraveRex.Properties.Resources.Error, MessageBoxButton.OK);
			}
		}

		#endregion

		protected override bool InitializeSystemFont(string fontFileName)
		{
			return true;
		}

		public override void CalcNotePageOnLoad()
		{
		}

		/// <summary>
		/// Generate preview document.
		/// </summary>
		public override void GeneratePreviewPage(StringReplacer replacer)
		{
			mPreviewReplacer = replacer;
			if (mPreviewReplacer == null)
				return;

			// The flag marks preview-page mode only while GeneratePreview runs.
			mIsPreviewPageMode = true;
			GeneratePreview();
			mIsPreviewPageMode = false;
		}
	}
}
