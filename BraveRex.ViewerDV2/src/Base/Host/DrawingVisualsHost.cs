/*
 * Provides a FrameworkElement that shows a collection of child Visuals by reporting them to WPF
 * through VisualChildrenCount and GetVisualChild. Subclasses add their DrawingVisuals to Children.
 */
namespace BraveRex.ViewerDV2.Base.Host
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public partial class DrawingVisualsHost : FrameworkElement
    {
        /// <summary>
        /// Computed once, when the type is first used, and shared by every instance.
        /// </summary>
        protected static readonly double DpiFactor;

        // Public properties
        public VisualCollection Children { get; set; }
        
        static DrawingVisualsHost()
        {
            DpiFactor = GetFactor();
        }

        public DrawingVisualsHost()
        {
            InitializeElement(this);
            
            // Passing this as the parent makes each added visual a visual child of this element.
            Children = new VisualCollection(this);
        }

        protected override int VisualChildrenCount
        {
            get { return Children.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if ((index < 0) || (index >= Children.Count))
            {
                throw new ArgumentOutOfRangeException();
            }

            return Children[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            double width = constraint.Width;
            double height = constraint.Height;

            // ValidMeasure is true for an infinite constraint, so an unbounded width or height
            // measures as 27, while a finite one is returned unchanged.
            double maxWidth = ValidMeasure(width) ? 27 : width;
            double maxHeight = ValidMeasure(height) ? 27 : height;
            return new Size(maxWidth, maxHeight);
        }

        internal static double GetFactor()
        {
            return Extensions.DpiHelper.GetDeviceScale();
        }

        partial void InitializeElement(DrawingVisualsHost element);

        internal static bool ValidMeasure(double value)
        {
            return double.IsInfinity(value);
        }
    }
}
