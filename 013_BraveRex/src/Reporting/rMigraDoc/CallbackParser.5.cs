namespace BraveRex.Reporting.rMigraDoc {
	using System.Windows;
	
	using MigraDoc.DocumentObjectModel.Tables;
	using MigraDoc.DocumentObjectModel.Shapes;
	using MigraDoc.DocumentObjectModel;
	using MigraDoc.DocumentObjectModel.Shapes.Charts;
	using MigraDoc.Rendering;
	using MigraDoc.RtfRendering;
	using PdfSharp;
	using PdfSharp.Pdf;
	using Colores = PdfSharp.Drawing.XColors;
	
	using BraveRex.Controls.Viewers;
	using BraveRex.Shared;
	using BraveRex.Reporting;
	using BraveRex.Properties;
	
	public partial class CallbackParser {
		/// <summary>
		/// Runs once, before CallbackParser is first used, so every parser instance starts from
		/// these shared static values.
		/// </summary>
		static CallbackParser() {
			scaleImage = 1.3513513513513513;
			ODOLAIJMKBLECGNIKOILBOJEPAEKOFEAMPAA = '_';
			LNCANHNFPHFOHFDOFJDEIELIBBJKLEKHKELP = 0;
			OMCPMDOBIONIGBJKOJCAEKHFHNALDKCBMOGE = 10f;
			DDHIIIOKNIBCPOCJCCLHMIHENIHFPOPCJFCI = 0;
		}
	}
}
