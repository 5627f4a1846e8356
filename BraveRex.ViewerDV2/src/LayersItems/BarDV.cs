/*
 * Draws a line segment between two selectable vertices, mapping each vertex through the parent
 * Layer. Hover and selection both switch to the highlighted pen, but only on an interactive layer.
 * Setting selection selects or clears both endpoints together.
 */
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Utils;
using BraveRex.ViewerDV2.Interfaces;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class BarDV : LayerItemHoverable, ISelectable
    {
        protected ISelectablePoint vertexLeft;
        protected ISelectablePoint vertexRight;
        protected Pen penNormal;
        protected Pen penHovered;

        public BarDV()
        {
            PenNormal = new Pen(Brushes.Black, 1.5);
            PenHovered = new Pen(Brushes.Blue, 3);
        }

        public ISelectablePoint VertexLeft { get => vertexLeft; set => vertexLeft = value; }
        public ISelectablePoint VertexRight { get => vertexRight; set => vertexRight = value; }
        public Pen PenNormal { get => penNormal; set { penNormal = value; FreezableExtensions.TryFreeze(penNormal); } }
        public Pen PenHovered { get => penHovered; set { penHovered = value; FreezableExtensions.TryFreeze(penHovered); } }

        public override void Render()
        {
            using (DrawingContext dc = RenderOpen())
            {
                Pen pen = PenNormal;

                // A hovered or selected bar on a non-interactive layer still draws with PenNormal.
                if ((IsHovered || IsSelected) && IsInteractive)
                    pen = PenHovered;

                dc.DrawLine(pen, ConvertCoord(ISpatialExtensions.GetCoord(VertexLeft)), ConvertCoord(ISpatialExtensions.GetCoord(VertexRight)));
            }
        }

        /// <summary>
        /// Reading needs both vertices to be set; it reports true only when both endpoints are
        /// selected, so one selected end gives false.
        /// </summary>
        public bool IsSelected { get => VertexLeft.IsSelected && VertexRight.IsSelected; set { VertexLeft.IsSelected = value; VertexRight.IsSelected = value; } }
    }
}
