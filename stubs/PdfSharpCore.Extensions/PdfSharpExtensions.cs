// Replacement for the PdfSharp members that PdfSharpCore lacks and the reports call:
// the PdfFontEmbedding setting (PdfSharpCore always embeds the fonts it uses) and
// XGraphics.DrawLine with System.Windows.Point, handing on to the XPoint form.
namespace PdfSharpCore.Pdf
{
	public enum PdfFontEmbedding
	{
		Always,
		None,
		Default,
		Automatic
	}
}

namespace PdfSharpCore.Drawing
{
	public static class XGraphicsExtensions
	{
		public static void DrawLine(this XGraphics gfx, XPen pen, System.Windows.Point pt1, System.Windows.Point pt2)
		{
			gfx.DrawLine(pen, new XPoint(pt1.X, pt1.Y), new XPoint(pt2.X, pt2.Y));
		}
	}
}
