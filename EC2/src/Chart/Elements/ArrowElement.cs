using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using EC2.Chart.Graph;
using EC2.Utils;

namespace EC2.Chart.Elements
{
    /// <summary>
    /// Arrow element
    /// </summary>
    public class ArrowElement : IStaticGraphElement
    {
        #region IGraphElement Members

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <value>The angle.</value>
        public double Angle { get; set; }
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        public double Size { get; set; }
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public Point Position { get; set; }
        /// <summary>
        /// Gets or sets the horizontal alignment to position.
        /// </summary>
        /// <value>The horizontal alignment to position.</value>
        public HorizontalAlignment HorizontalAlignmentToPosition { get; set; }
        /// <summary>
        /// Gets or sets the vertical alignment to position.
        /// </summary>
        /// <value>The vertical alignment to position.</value>
        public VerticalAlignment VerticalAlignmentToPosition { get; set; }
        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        /// <value>The margin.</value>
        public double Margin { get; set; }
        /// <summary>
        /// Width and Height both come from Size, so the arrow always occupies a square box of side
        /// Size.
        /// </summary>
        public double Width
        {
            get { return Size; }
        }

        public double Height
        {
            get { return Size; }
        }

        #endregion
                
        /// <summary>
        /// The arrow is centred half a Size right and down from screenPoint; with Size 20 that is
        /// 10 px each way, putting it in the middle of the Size-by-Size box.
        /// </summary>
        public void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter)
        {                        
            dc.DrawGeometry(Brushes.Blue, new Pen(Brushes.Blue, 1.0), GeometryFactory.CreateArrow(screenPoint + new Vector(Size / 2, Size / 2), Angle, Size));            
        }
    }
}
