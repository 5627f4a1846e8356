namespace BraveRex.Controls.Primitives
{
    using System.Windows;
    using System.Windows.Media;
    using BraveRex.Controls.Viewers;

    /// <summary>
    /// Represents a <see cref="Visual"/>-based shape part provided by the containing
    /// <see cref="ShapeData"/>. Typically such parts don't support size changes and/or
    /// transformations.
    /// <seealso cref="IGeometryFromSectionVisual"/>
    /// </summary>
    /// <remarks>The class is immutable and thread-safe.</remarks>
    public class VisualShapePart : IShapePart, IGeometryFromSectionVisual
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualShapePart"/>.
        /// </summary>
        /// <param name="name">The name of this instance or a null reference.</param>
        /// <param name="visual">The <see cref="Visual"/> instance to wrap.</param>
        public VisualShapePart(string name, Visual visual)
        {
            // Neither argument is checked. A null name is allowed, and a null visual only makes
            // the three section properties below return null.
            Name   = name;
            Visual = visual;
        }

        /// <summary>
        /// The name of this instance.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the visual representation for this part.
        /// </summary>
        public Visual Visual { get; private set; }

        /// <summary>
        /// Gets the actual bounds of this shape part or <see cref="Rect.Empty"/>
        /// when none.
        /// </summary>
        public Rect Bounds { get { return Rect.Empty; } }

        /// <summary>
        /// Gets the <see cref="DrawingVisual"/> instance that provides the geometry
        /// for this part (typically a line) or <c>null</c> when unavailable or not
        /// applicable.
        /// </summary>
        public DrawingVisual LineVisual
        {
            // The cast yields null when the wrapped visual does not implement the interface, and
            // the null-conditional then returns null instead of throwing. Nothing is cached: each
            // read asks the wrapped visual again.
            get { return (Visual as IGeometryFromSectionVisual)?.LineVisual; }
        }

        /// <summary>
        /// Gets the first <see cref="LabelShapePart"/> part (typically the left one)
        /// that provides the geometry for the entire shape or <c>null</c> when
        /// unavailable or not applicable.
        /// </summary>
        public LabelShapePart Label1
        {
            // Read separately from Label2, so each label reflects the wrapped visual's answer at
            // the time of that read.
            get { return (Visual as IGeometryFromSectionVisual)?.Label1; }
        }

        /// <summary>
        /// Gets the second <see cref="LabelShapePart"/> part (typically the right
        /// one) that provides the geometry for the entire shape or <c>null</c> when
        /// unavailable or not applicable.
        /// </summary>
        public LabelShapePart Label2
        {
            get { return (Visual as IGeometryFromSectionVisual)?.Label2; }
        }
    }
}
