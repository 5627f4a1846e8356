/*
 * Wraps a Visual as a shape part, passing through its line visual and two labels when it also
 * implements IGeometryFromSectionVisual, and yielding null otherwise.
 */
namespace BraveRex.Controls.Primitives
{
    using BraveRex.Controls.Viewers;
    using System.Windows;
    using System.Windows.Media;

    public class VisualShapePart : IShapePart, IGeometryFromSectionVisual
    {
        public string Name { get; private set; }

        public Visual Visual { get; private set; }

        public Rect Bounds
        {
            get
            {
                // Reports no area whatever the wrapped Visual is, so Rect.Empty comes back even
                // when Visual is set.
                return Rect.Empty;
            }
        }

        public DrawingVisual LineVisual
        {
            get
            {
                // Label1 and Label2 use the same test; a null Visual fails the is check, so they
                // return null rather than throwing.
                if (Visual is IGeometryFromSectionVisual)
                    return ((IGeometryFromSectionVisual)Visual).LineVisual;

                return null;
            }
        }

        public LabelShapePart Label1
        {
            get
            {
                if (Visual is IGeometryFromSectionVisual)
                    return ((IGeometryFromSectionVisual)Visual).Label1;

                return null;
            }
        }

        public LabelShapePart Label2
        {
            get
            {
                if (Visual is IGeometryFromSectionVisual)
                    return ((IGeometryFromSectionVisual)Visual).Label2;

                return null;
            }
        }
    }
}
