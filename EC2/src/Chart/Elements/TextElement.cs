/*
 * Draws a text label, with an optional smaller index after it (like a subscript), onto a chart's
 * drawing context. Setting Text or TextIndex builds a fixed-font FormattedText once. Width, Height
 * and Render then read those cached objects. Render draws at whatever screen point the caller
 * passes in.
 */
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using Microsoft.Research.DynamicDataDisplay;

namespace EC2.Chart.Elements
{
    public class TextElement : EC2.Chart.Graph.IStaticGraphElement
    {
        private FormattedText m_MainText;
        private FormattedText m_IndexText;
        private System.Windows.Media.Brush m_brush = Brushes.Black;

        public System.Windows.Media.Brush Brush
        {
            get { return m_brush; }
            set { m_brush = value; }
        }

        public string Text
        {
            get { return m_MainText.Text; }
            // The brush is captured when the text is built, so set Brush before Text. Changing
            // Brush later does not recolor text that already exists.
            set { m_MainText = new FormattedText(value, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Arial"), 12, this.Brush); }
        }

        public string TextIndex
        {
            get { return m_IndexText.Text; }
            set
            {
                // A null value is ignored and any earlier index text is kept. The index is always
                // 10-point black Arial, whatever Brush is set to.
                if (value != null)
                    m_IndexText = new FormattedText(value, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
            }
        }

        private Point m_Position;

        public Point Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        private HorizontalAlignment m_HorizontalAlignmentToPosition = System.Windows.HorizontalAlignment.Center;

        public HorizontalAlignment HorizontalAlignmentToPosition
        {
            get { return m_HorizontalAlignmentToPosition; }
            set { m_HorizontalAlignmentToPosition = value; }
        }

        private VerticalAlignment m_VerticalAlignmentToPosition = VerticalAlignment.Center;

        public VerticalAlignment VerticalAlignmentToPosition
        {
            get { return m_VerticalAlignmentToPosition; }
            set { m_VerticalAlignmentToPosition = value; }
        }

        private double m_InnerMargin;

        public double Margin
        {
            get { return m_InnerMargin; }
            set { m_InnerMargin = value; }
        }

        public double Width
        {
            get
            {
                // The index width is added because Render places the index right after the main
                // text. With no main text the width is zero, even if an index exists.
                if (m_MainText == null)
                    return 0d;
                else if (m_IndexText == null)
                    return m_MainText.Width;
                else
                    return (m_MainText.Width + m_IndexText.Width);
            }
        }

        public double Height
        {
            get
            {
                // Only the main text's height counts, even though the index is drawn 3 units
                // lower.
                if (m_MainText == null)
                    return 0d;
                else
                    return m_MainText.Height;
            }
        }

        public void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter)
        {
            // The index is drawn only together with main text; an index set on its own is never
            // drawn.
            if (m_MainText != null && m_IndexText != null)
            {
                dc.DrawText(m_MainText, screenPoint);
                // The index starts where the main text ends, 3 units down. For example, main width
                // 20 at (100,50) puts the index at (120,53).
                dc.DrawText(m_IndexText, new Point(screenPoint.X + m_MainText.Width, screenPoint.Y + 3));
            }
            else if (m_MainText != null)
                dc.DrawText(m_MainText, screenPoint);
        }
    }
}
