/*
 * Serves as a WPF Shape that hosts shape-part containers as its own visual and logical children
 * and maps hit visuals back to shape parts. Each container's ContainerVisual is appended to a
 * VisualCollection that backs VisualChildrenCount and GetVisualChild, and is added as a logical
 * child. Hit-testable containers are also recorded in a dictionary keyed by that visual.
 * GetShapePart walks up the visual tree from a hit visual and asks each registered container it
 * meets for the part owning that visual.
 */
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Shapes;
using System.Diagnostics.CodeAnalysis;

namespace BraveRex.Controls.Primitives
{
    [SuppressMessage("Microsoft.Design", "CA1012:AbstractTypesShouldNotHaveConstructors", Justification = "Abstract...")]
    public abstract class ShapePartProvider : Shape, IShapePartProvider
    {
        protected readonly VisualCollection containerVisuals;
        protected readonly HashSet<IShapePartContainer<IShapePart>> shapeParts;
        /// <summary>
        /// Only containers in this map take part in GetShapePart; containers added without hit
        /// testing are still drawn but never resolved to a part.
        /// </summary>
        protected readonly Dictionary<ContainerVisual, IShapePartContainer<IShapePart>> hitTestableShapeParts;

        private readonly Pen pen = new Pen();

        /// <summary>
        /// Returns a clone, so changes to the returned pen do not reach the field.
        /// </summary>
        protected Pen Pen { get { return pen.Clone(); } }

        public ShapePartProvider()
        {
            // Passing this as the parent makes every visual added to the collection a visual child
            // of this shape.
            containerVisuals = new VisualCollection(this);
            shapeParts = new HashSet<IShapePartContainer<IShapePart>>();
            hitTestableShapeParts = new Dictionary<ContainerVisual, IShapePartContainer<IShapePart>>();
        }

        protected internal void AddLogicalChild(object child)
        {
            base.AddLogicalChild(child);
        }

        protected internal void RemoveLogicalChild(object child)
        {
            base.RemoveLogicalChild(child);
        }

        protected override int VisualChildrenCount
        {
            get { return containerVisuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return containerVisuals[index];
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Windows.Size.Height", Justification = "OK")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Windows.Size.Width", Justification = "OK")]
        protected override Size MeasureOverride(Size availableSize)
        {
            // availableSize is ignored: the desired size is the geometry's bounds grown by one
            // stroke thickness per axis, e.g. bounds of 100 by 50 with StrokeThickness 2 give 102
            // by 52.
            var bounds = DefiningGeometry.Bounds;
            var size = bounds.Size;
            var thickness = StrokeThickness;

            size.Width += thickness;
            size.Height += thickness;

            return size;
        }

        protected ShapePartContainer<T> CreateContainer<T>() where T : class, IShapePart
        {
            var container = new ShapePartContainer<T>();
            var visual = container.Container;

            // Visual child first, then logical child; RemoveContainer undoes these steps in
            // reverse order.
            containerVisuals.Add(visual);
            AddLogicalChild(visual);

            return container;
        }

        /// <summary>
        /// Like AddHitTestableContainer, this registers the container in the hit-test
        /// map.
        /// </summary>
        protected ShapePartContainer<T> CreateHitTestableContainer<T>() where T : class, IShapePart
        {
            var container = new ShapePartContainer<T>();

            var visual = container.Container;

            containerVisuals.Add(visual);
            AddLogicalChild(visual);
            // Dictionary.Add throws ArgumentException if this visual is already registered.
            hitTestableShapeParts.Add(visual, container);

            return container;
        }

        /// <summary>
        /// Adding the same container twice fails in VisualCollection.Add, since a visual can have
        /// only one visual parent.
        /// </summary>
        protected void AddContainer(IShapePartContainer<IShapePart> container)
        {
            var visual = container.Container;
            containerVisuals.Add(visual);
            AddLogicalChild(visual);
        }

        protected void AddHitTestableContainer(IShapePartContainer<IShapePart> container)
        {
            var visual = container.Container;
            containerVisuals.Add(visual);
            AddLogicalChild(visual);
            hitTestableShapeParts.Add(visual, container);
        }

        protected void RemoveContainer(IShapePartContainer<IShapePart> container)
        {
            var visual = container.Container;
            // Dictionary.Remove returns false for an unregistered visual instead of throwing, so
            // this also works for containers added without hit testing.
            hitTestableShapeParts.Remove(visual);
            RemoveLogicalChild(visual);
            containerVisuals.Remove(visual);
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Yeah, maybe...")]
        IShapePart IShapePartProvider.GetShapePart(DependencyObject visualPart)
        {
            // Explicit interface member that forwards to the protected internal method, which
            // subclasses and the assembly can call directly.
            return GetShapePart(visualPart);
        }

        protected internal IShapePart GetShapePart(DependencyObject visualPart)
        {
            DependencyObject visual = null;
            // If this shape has no logical parent, logicalParent is null and equals the initial
            // null visual, so the loop never runs and null is returned.
            var logicalParent = LogicalTreeHelper.GetParent(this);

            // Each pass moves one level up, and the loop ends once visualPart's parent is the
            // shape's logical parent.
            while (visual != logicalParent)
            {
                visual = VisualTreeHelper.GetParent(visualPart);

                IShapePartContainer<IShapePart> container;
                var containerVisual = visual as ContainerVisual;
                // Only a parent that is a registered container visual is consulted, and it is
                // asked about the child on the path. For example, a hit on a visual nested two
                // levels inside a container is matched on the second pass, when visualPart has
                // become the container's direct child.
                if (containerVisual != null && hitTestableShapeParts.TryGetValue(containerVisual, out container))
                {
                    var candidate = visualPart as Visual;

                    if (candidate != null)
                    {
                        var shapePart = container.FindByVisual(candidate);

                        if (shapePart != null)
                            return shapePart;
                    }
                }

                // Step up so the next pass examines the next ancestor.
                visualPart = visual;
            }

            return null;
        }
    }
}
