/*
 * Groups shape parts of type T under one named part, whose visual is the Container of its Children
 * collection and whose bounds cover all the children.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace BraveRex.Controls.Primitives
{
    public class ContainerShapePartGeneric<T> : IShapePart
        where T : class, IShapePart
    {
        public ContainerShapePartGeneric(string name)
        {
            Name = name;
            Children = new ShapePartContainer<T>();
            Visual = Children.Container;
        }

        public string Name { get; private set; }

        public Visual Visual { get; private set; }

        public Rect Bounds
        {
            get
            {
                // Starting from Rect.Empty means a part with no children returns Rect.Empty, and
                // the first Union simply takes that child's rect; for example, children at
                // (0,0,10,10) and (20,5,5,5) give (0,0,25,10).
                var bounds = Rect.Empty;
                foreach (var part in Children)
                {
                    bounds.Union(part.Bounds);
                }

                return bounds;
            }
        }

        public ShapePartContainer<T> Children { get; private set; }
    }

    [ContentProperty("Children")]
    public class ContainerShapePart : ContainerShapePartGeneric<IShapePart>
    {
        public ContainerShapePart(string name)
            : base(name)
        {
        }
    }
}
