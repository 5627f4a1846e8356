/*
 * A WPF shape that draws a rectangular beam cross-section from a ShapeSettings width and height.
 * Whenever the Section or the scale changes, the dimensions pass through ScaleValue into the Data
 * struct, then get copied into the shared RectangularGeometry that the shape renders. Layout sizes
 * the element to that geometry's bounds plus the stroke.
 */
using System.Windows;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;
using BraveRex.Controls.Primitives;
using EC2.Data;
namespace EC2.Viewers.SectionDrawViewer.Shapes
{
    public class RectangularBeamShape : ScalableShapePartProvider, ISection
    {
        #region Constants

        protected const double defaultb = 0.5;
        protected const double defaulth = 0.9;
        protected const double defaultd1 = 0.2;
        protected const double defaultd2 = 0.2;

        #endregion Constants

        #region Fields

        private readonly RectangularGeometry geometry;

        /// <summary>
        /// Data is a struct whose properties are set in place, so this field must stay
        /// non-readonly.
        /// </summary>
        private Data data;

        private ShapeSettings section;

        #endregion Fields

        #region Properties

        public ShapeSettings Section
        {
            get => section;
            set
            {
                // UpdateData must run before UpdateGeometry, because the geometry reads its values
                // from data.
                section = value;
                UpdateData();
                UpdateGeometry();
            }
        }

        #endregion Properties

        #region Constructors

        public RectangularBeamShape()
        {
            geometry = new RectangularGeometry
            {
                b1 = defaultb,
                h1 = defaulth,
                b2 = defaultb,
                h2 = defaulth,
            };
            section = new ShapeSettings();
            // This is reset here, and UpdateData then fills both members.
            data = default(Data);
            UpdateData();
            UpdateGeometry();
        }

        #endregion Constructors

        #region Methods

        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double thick = StrokeThickness;
            Rect bounds = geometry.Bounds;
            var size = bounds.Size;
            // Bounds leave out the stroke, which puts half its thickness outside each edge. For
            // example, 50×90 bounds with a thickness of 2 measure 52×92.
            size.Width += thick;
            size.Height += thick;
            return size;
        }

        protected override Geometry DefiningGeometry => geometry;

        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            // The base runs first, so ScaleValue uses the new scale when the dimensions are
            // recomputed.
            base.OnScaleChanged(oldValue, newValue);
            UpdateData();
            UpdateGeometry();
        }

        private void UpdateData()
        {
            data.b = ScaleValue(section.Width);
            data.h = ScaleValue(section.Height);
        }

        private void UpdateGeometry()
        {
            geometry.b1 = data.b;
            geometry.b2 = data.b;
            // The height is split in half, so h = 0.9 gives h1 = h2 = 0.45. The width is copied
            // whole to both b1 and b2.
            geometry.h1 = data.h / 2;
            geometry.h2 = data.h / 2;
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Holds the section width and height after scaling.
        /// </summary>
        internal struct Data
        {
            #region Properties

            public double b { get; set; }
            public double h { get; set; }

            #endregion Properties
        }

        #endregion Nested Types
    }
}
