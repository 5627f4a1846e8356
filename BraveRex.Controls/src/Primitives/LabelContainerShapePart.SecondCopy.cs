/*
 * Copies any text assigned to the label container onto each of its current children, so they all
 * show the same string.
 */
namespace BraveRex.Controls.Primitives
{
    public partial class LabelContainerShapePart : ContainerShapePartGeneric<ILabelShapePart>, ILabelShapePart, IShapePart
    {
        private string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;

                // Only children present at assignment time receive the text.
                foreach (var child in Children)
                {
                    child.Text = _text;
                }
            }
        }

        public LabelContainerShapePart(string name) : this(name, name) { }
    }
}
