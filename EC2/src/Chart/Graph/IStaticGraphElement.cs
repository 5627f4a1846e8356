using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;

namespace EC2.Chart.Graph
{
    /// <summary>
    /// An item of a StaticGraph: drawn in screen units at a data position, aligned to it on the
    /// given sides with a margin.
    /// </summary>
    public interface IStaticGraphElement
    {
        Point Position { get; set; }

        HorizontalAlignment HorizontalAlignmentToPosition { get; set; }

        VerticalAlignment VerticalAlignmentToPosition { get; set; }

        double Margin { get; set; }

        double Width { get; }

        double Height { get; }

        void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter);
    }
}
