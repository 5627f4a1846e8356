/*
 * Draws a vertical line at a fixed data-space X across the full visible height of a chart plot.
 * Only Position.X matters. Render ignores the screen point it is given and converts the visible
 * area's top and bottom at that X through the viewport transform.
 */
using Microsoft.Research.DynamicDataDisplay;
using System.Windows;
using System.Windows.Media;

namespace EC2.Chart.Elements
{
    public class VerticalLineElement : EC2.Chart.Graph.IStaticGraphElement
    {
        private Point m_Position;

        public Point Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        private Pen m_Pen;

        public Pen Pen
        {
            get { return m_Pen; }
            set { m_Pen = value; }
        }

        public VerticalLineElement(double value)
        {
            m_Pen = new Pen();

            // Y is set to zero because Render takes the vertical extent from the viewport, not
            // from Position.
            m_Position = new Point(value, 0);
            
        }

        /// <summary>
        /// The alignment and margin getters return fixed values and their setters discard input,
        /// because placement comes only from the data X.
        /// </summary>
        public HorizontalAlignment HorizontalAlignmentToPosition
        {
            get { return HorizontalAlignment.Center; }
            set { }
        }

        public VerticalAlignment VerticalAlignmentToPosition
        {
            get { return VerticalAlignment.Center; }
            set { }
        }

        public double Margin
        {
            get { return 0; }
            set { }
        }

        public double Width
        {
            // The width and height are fixed values that do not depend on the Pen's thickness.
            get { return 0.5d; }
        }

        public double Height
        {
            get { return 0; }
        }

        public void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter)
        {
            CoordinateTransform trans = ploter.Viewport.Transform;
            // The endpoints are recomputed on every render, so the line follows panning and
            // zooming.
            Point pointS1 = new Point(this.Position.X, ploter.Viewport.Visible.Top).DataToScreen(trans);
            Point pointS2 = new Point(this.Position.X, ploter.Viewport.Visible.Bottom).DataToScreen(trans);

            dc.DrawLine(Pen, pointS1, pointS2);
        }
    }
}
