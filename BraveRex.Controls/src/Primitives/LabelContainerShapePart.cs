/*
 * Keeps one label text for a group of child labels; setting Text stores it and copies it onto each
 * current child.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// Implements a <see cref="ContainerShapePartGeneric{T}"/> that enforces all
    /// child shape parts to be labels.
    /// </summary>
    public partial class LabelContainerShapePart : ContainerShapePartGeneric<ILabelShapePart>,
                                                   ILabelShapePart
    {
        private string _text;

        /// <summary>
        /// The name also serves as the initial text.
        /// </summary>
        public LabelContainerShapePart(string name)
            : this(name, name)
        {
        }

        public LabelContainerShapePart(string name, string text)
            : base(name)
        {
            // The constructor only stores the text; children receive it when Text is set.
            _text = text;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;

                // Only children present when the setter runs are updated here.
                foreach (var child in Children)
                {
                    child.Text = _text;
                }
            }
        }
    }
}
