/*
 * Sets the starting values of static fields shared by every CallbackParser instance, once, before
 * the class is first used.
 */
namespace BraveRex.Reporting.rMigraDoc {
	using System.Windows;
	
	using MigraDocCore.DocumentObjectModel.Tables;
	using MigraDocCore.DocumentObjectModel.Shapes;
	using MigraDocCore.DocumentObjectModel;
	using MigraDocCore.DocumentObjectModel.Shapes.Charts;
	using MigraDocCore.Rendering;
	using MigraDocCore.RtfRendering;
	using PdfSharpCore;
	using PdfSharpCore.Pdf;
	using Colores = PdfSharpCore.Drawing.XColors;
	
	using BraveRex.Reporting;
	using BraveRex.Properties;
	
	public partial class CallbackParser {
		/// <summary>
		/// The runtime calls this once, before the first use of CallbackParser, so both index
		/// counters start at zero.
		/// </summary>
		static CallbackParser() {
			scaleImage = 1.3513513513513513;
			CharPoint = '_';
			sharedIndex = 0;
			baseSize = 10f;
			imageIndex = 0;
		}
	}
}
