/*
 * Draws one rod as a filled circle centred on the rod's position, with a radius of half its
 * diameter after ConvertS scaling. The rod can be hovered and moved through the wrapped
 * ISelectableValidatableRod. The position, selection and validity properties read and write
 * straight through to that rod, so Rod must be set before rendering or touching any of them.
 */
using System.Windows.Media;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Base.Item;
using System.Windows;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class RodDV : LayerItemHoverable, IMovable
    {
        protected ISelectableValidatableRod rod;

        public RodDV()
        {
            BrushNormal = new SolidColorBrush(Colors.Black);
            BrushHovered = new SolidColorBrush(Colors.Blue);
        }

        /// <summary>
        /// Each brush setter freezes the brush it is given, so the brush cannot be modified
        /// afterwards; assigning null throws when Freeze is called on it.
        /// </summary>
        protected Brush brushNormal;
        public Brush BrushNormal
        {
            get { return brushNormal; }
            set
            {
                brushNormal = value;
                brushNormal.Freeze();
            }
        }

        protected Brush brushHovered;
        public Brush BrushHovered
        {
            get { return brushHovered; }
            set
            {
                brushHovered = value;
                brushHovered.Freeze();
            }
        }

        public ISelectableValidatableRod Rod
        {
            get { return rod; }
            set { rod = value; }
        }

        public override void Render()
        {
            using (var drawingContext = RenderOpen())
            {
                var brush = brushNormal;

                // Hover and selection only switch to the highlight brush while the item is
                // interactive; otherwise the normal brush is kept.
                if ((IsSelected || IsHovered) && IsInteractive)
                {
                    brush = brushHovered;
                }

                // For example, a diameter that ConvertS maps to 20 gives both radii 10.
                drawingContext.DrawEllipse(brush, null, ConvertCoord(Rod), ConvertS(Rod.Diameter) / 2, ConvertS(Rod.Diameter) / 2);
            }
        }

        public bool IsSelected
        {
            get { return Rod.IsSelected; } set { Rod.IsSelected = value; }
        }

        public double X
        {
            get { return Rod.X; }
            set { Rod.X = value; }
        }

        public double Y
        {
            get { return Rod.Y; }
            set { Rod.Y = value; }
        }

        private Vector startTranslate;
        public Vector StartTranslate
        {
            get { return startTranslate; }
            set { startTranslate = value; }
        }

        public bool IsValid
        {
            get { return Rod.IsValid; } set { Rod.IsValid = value; }
        }
    }
}
