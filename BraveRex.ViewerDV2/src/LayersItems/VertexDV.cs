/*
 * Draws one point of a layer as a filled circle and passes selection and coordinates through to
 * the underlying point held in Vertex. Render picks the brush and radius from selection, hover and
 * interactivity. X, Y and IsSelected read and write Vertex directly, so Vertex must be set before
 * Render or any of them is used.
 */
using System.Windows;
using BraveRex.ViewerDV2.Base.Item;
using System.Windows.Media;
using BraveRex.ViewerDV2.Interfaces;
#pragma warning disable 1591
namespace BraveRex.ViewerDV2.LayersItems
{
    /// <summary>
    /// The vertex item for the layer.
    /// </summary>
    public class VertexDV : LayerItemHoverable, ISelectable, IMovable, ISpatial
    {

        /// <summary>
        /// The defaults go through the properties so that both brushes get frozen.
        /// </summary>
        public VertexDV()
        {
            BrushNormal = new SolidColorBrush(Colors.Black);
            BrushHovered = new SolidColorBrush(Colors.Blue);
        }

        protected Brush brushNormal;
        public Brush BrushNormal
        {

            get
            {
                return this.brushNormal;
            }
            set
            {
                // The value must not be null, since Freeze is called on it right away.
                brushNormal = value;
                this.brushNormal.Freeze();
            }
        }

        protected Brush brushHovered;
        public Brush BrushHovered
        {

            get { return this.brushHovered; }
            set
            {
                this.brushHovered = value;
                this.brushHovered.Freeze();

            }
        }



        protected Interfaces.ISelectablePoint vertex;
        public Interfaces.ISelectablePoint Vertex
        {
            get { return this.vertex; }
            set { this.vertex = value; }
        }


        public override void Render()
        {
            // Disposing the context when the using block ends finishes the drawing.
            using (DrawingContext dc = this.RenderOpen())
            {

                // A non-interactive item is always drawn black at radius 3.5, even when selected.
                // An interactive item that is selected or hovered is drawn blue at radius 4.5.
                if ((this.IsSelected == false && this.IsHovered == false) || this.IsInteractive == false)
                {
                    dc.DrawEllipse(this.BrushNormal, null, this.ConvertCoord(this.Vertex), 3.5, 3.5);
                }
                else
                {
                    dc.DrawEllipse(this.BrushHovered, null, this.ConvertCoord(this.Vertex), 4.5, 4.5);
                }
            }

        }//eof method


        #region ISelectable
        public bool IsSelected
        {
            // Selection lives on the point, so every item sharing the same point sees the same
            // state.
            get { return this.Vertex.IsSelected; }
            set { this.Vertex.IsSelected = value; }
        }
        #endregion

        #region ISpatial
        public double X
        {
            get { return this.Vertex.X; }
            set { this.Vertex.X = value; }


        }
        public double Y
        {
            get { return this.Vertex.Y; }
            set { this.Vertex.Y = value; }
        }

        #endregion





        #region IMovable
        private Vector startTranslate;
        public Vector StartTranslate
        {
            get { return startTranslate; }
            set { startTranslate = value; }
        }
        #endregion

    }//eoc
}
