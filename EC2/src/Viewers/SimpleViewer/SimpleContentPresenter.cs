using System;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Viewers.SimpleViewer
{
    /// <summary>
    /// The part of SimpleViewer's template (PART_Presenter) that shows the content; the viewer
    /// zooms and pans it through its RenderTransform. It measures the content at its own size and
    /// tells when that size changes.
    /// </summary>
    public class SimpleContentPresenter : ContentPresenter
    {
        /// <summary>The size the content asks for, unconstrained.</summary>
        public Size ContentSize { get; private set; }

        public event Action<object, Size> ContentSizeChanged;

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(new Size(double.PositiveInfinity, double.PositiveInfinity));
            if (size != ContentSize)
            {
                ContentSize = size;
                ContentSizeChanged?.Invoke(this, size);
            }
            return new Size(double.IsInfinity(constraint.Width) ? size.Width : constraint.Width,
                double.IsInfinity(constraint.Height) ? size.Height : constraint.Height);
        }
    }
}
