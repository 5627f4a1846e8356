/*
 * Draws an L-shaped section outline as a WPF shape, using the sizes in a ShapeSettings object.
 * Whenever Section or the scale changes, four of those settings are passed through ScaleValue into
 * a Data struct and then copied onto the LGeometry that DefiningGeometry returns. MeasureOverride
 * sizes the control from that geometry's bounds, so both update steps must run before layout reads
 * it.
 */
using System.Windows;
using System.Windows.Media;

using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
    public class LBeamShape : BraveRex.Controls.Primitives.ScalableShapePartProvider, EC2.Viewers.SectionDrawViewer.Shapes.ISection
    {
        /// <summary>
        /// Starting dimensions for the geometry; the constructor replaces them at once by assigning
        /// a new ShapeSettings to Section.
        /// </summary>
        protected const double defaultb                = (0.5);
        protected const double defaulth                = (0.9);
        protected const double defaultBf               = (0.7);
        protected const double defaultHf               = (0.3);

        private readonly EC2.Viewers.SectionDrawViewer.Geometries.LGeometry geometry;
        private LBeamShape.Data data;
        private EC2.Data.ShapeSettings section;

        public EC2.Data.ShapeSettings Section
        {
            get { return section; }
            // New settings are scaled into data first and then pushed to geometry; swapping the
            // two calls would draw the previous values.
            set 
            {
                section = value;

                UpdateData();
                UpdateGeometry();
            }
        }

        public LBeamShape()
            : base()
        {
            // Geometry must exist before Section is assigned below, because that setter writes
            // into it.
            this.geometry = new EC2.Viewers.SectionDrawViewer.Geometries.LGeometry(){b=defaultb,h=defaulth,Bf=defaultBf,Hf=defaultHf};

            this.data = new Data();
            Section = new EC2.Data.ShapeSettings();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size sz = new Size();
            Rect bounds = geometry.Bounds;
            // Stroke thickness is added so the stroke fits; bounds of 2 by 3 with thickness 1
            // measure as 3 by 4, whatever space is offered.
            sz.Height += bounds.Size.Height + base.StrokeThickness;
            sz.Width += bounds.Size.Width + base.StrokeThickness;
            return sz;
        }
        protected override System.Windows.Media.Geometry DefiningGeometry
        {
            get { return (System.Windows.Media.Geometry)geometry; }
        }
        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);

            // Rescales from the stored Section settings rather than from data, so the new scale
            // applies to the raw values.
            UpdateData();
            UpdateGeometry();
        }

        private void UpdateData()
        {
            data.b = ScaleValue(Section.Width);
            data.h = ScaleValue(Section.Height);
            data.Bf = ScaleValue(Section.TopFlangeWidth);
            data.Hf = ScaleValue(Section.TopFlangeHeight);
        }

        private void UpdateGeometry()
        {
            geometry.b = data.b;
            geometry.h = data.h;
            geometry.Bf = data.Bf;
            geometry.Hf = data.Hf;
        }

        /// <summary>
        /// Holds the scaled values between UpdateData and UpdateGeometry.
        /// </summary>
        internal struct Data
        {
            public double b { get; set; }
            public double h { get; set; }
            public double Bf { get; set; }
            public double Hf { get; set; }
        }
    }
}
