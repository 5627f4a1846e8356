using System.Windows;
using System.Windows.Media;
using EC2.Chart.Graph;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Utils;
using Microsoft.Research.DynamicDataDisplay;

namespace EC2.Chart.Elements
{
    /// <summary>
    /// Element presenting support at the end of the beam
    /// </summary>    
    public class SupportElement : IStaticGraphElement
    {
        /// <summary>
        /// Pen used when renders the support
        /// </summary>
        static readonly Pen Pen = new Pen(Brushes.DarkGray, 2.0);

        #region Support

        bool isLeft;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is left.
        /// </summary>
        /// <value><c>true</c> if this instance is left; otherwise, <c>false</c>.</value>
        public bool IsLeft
        {
            get { return isLeft; }
            set { isLeft = value; }
        }

        SupportType supportType;
        /// <summary>
        /// Gets or sets the type of the support.
        /// </summary>
        /// <value>The type of the support.</value>
        public SupportType SupportType
        {
            get { return supportType; }
            set { supportType = value; }
        }

        #endregion

        #region IGraphElement Members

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
        /// Gets the element width.
        /// </summary>
        /// <value>The width.</value>        
        public double Width
        {
            get
            {
                return 20.0;
            }
        }

        /// <summary>
        /// Gets the element height.
        /// </summary>
        /// <value>The height.</value>        
        public double Height
        {
            get 
            {
                switch (SupportType)
                {
                    case SupportType.Pinned:                      
                        // A pinned support reports zero height, so it adds no vertical extent even
                        // though its arrow is drawn 20 px tall.
                        return 0;                        
                    case SupportType.Fixed:                                              
                        // Sixty pixels fits six hatch strokes spaced 10 px apart, counted from the
                        // top of the wall.
                        return 60;                        
                }

                // Cantilever and any other value also report zero height.
                return 0;
            }
        }

        #endregion
        
        /// <summary>
        /// Renders the support.
        /// </summary>
        /// <param name="dc">The drawing context.</param>
        /// <param name="screenPoint">The screen point.</param>
        /// <param name="ploter">The plotter.</param>
        public void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter)
        {
            // draw support
            switch (SupportType)
            {
                case SupportType.Pinned:
                    {
                            // The pinned support is an unfilled arrow at -90 degrees, centred in
                            // the 20-px box in the same way as ArrowElement.
                            dc.DrawGeometry(null, Pen, GeometryFactory.CreateArrow(screenPoint + new Vector(Width / 2, Width / 2), -90, Width));                            
                    }
                    break;
                case SupportType.Fixed:
                    {
                        // The wall is a vertical line down the middle of the box, running Height/2
                        // above and below screenPoint.
                        dc.DrawLine(Pen, screenPoint + new Vector(Width / 2, -Height / 2), screenPoint + new Vector(Width / 2, Height / 2));

                        Point p = new Point(), np = new Point();

                        // Each hatch stroke runs from p up to np, 10 px higher, so it slopes from
                        // its lower end to its upper end.
                        p.Y = screenPoint.Y - Height / 2 + 10;
                        np.Y = screenPoint.Y - Height / 2;

                        // The side of the hatching depends on the data X of Position, not on
                        // IsLeft: at X of zero or below it sits left of the wall, otherwise right
                        // of it.
                        if (Position.X <= 0)
                        {
                            p.X = screenPoint.X;
                            np.X = screenPoint.X + Width / 2;
                        }
                        else
                        {
                            p.X = screenPoint.X + Width / 2;
                            np.X = screenPoint.X + Width;
                        }

                        Vector kx = new Vector(0, 0);

                        // Six strokes at offsets 0 to 50 cover the 60-px wall; changing Height
                        // alone does not change how many are drawn.
                        for (int i = 0; i < 6; i++)
                        {
                            kx.Y = i * 10;
                            dc.DrawLine(Pen, p + kx, np + kx);
                        }
                    }
                    break;
                // A cantilever end draws nothing.
                case SupportType.Cantilever:                    
                    break;
            }
        }
    }
}
