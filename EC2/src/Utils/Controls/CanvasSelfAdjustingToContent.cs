using System.Windows;
using System.Windows.Controls;

namespace EC2.Utils.Controls
{
    public class CanvasSelfAdjustingToContent : Canvas
    {

        protected override Size MeasureOverride(Size constraint)
        {
            // Children are measured unbounded, like a plain Canvas, so each reports its full
            // natural size.
            constraint = new Size(double.PositiveInfinity, double.PositiveInfinity);

            //Same behavior as a normal Canvas except the Width and Height are determined by the children
            var w = 0.0;
            var h = 0.0;
            foreach (UIElement element in this.InternalChildren)
            {
                if (element == null)
                {
                    continue;
                }
                element.Measure(constraint);
                var top = Canvas.GetTop(element);
                if (double.IsNaN(top)) top = 0.0;
                var left = Canvas.GetLeft(element);
                if (double.IsNaN(left)) left = 0.0;

                var x = left + element.DesiredSize.Width;
                // An unset Canvas.Left or Canvas.Top is NaN and is taken as 0, where the canvas
                // places such a child.
                w = (w < x) ? x : w;
                var y = top + element.DesiredSize.Height;
                h = (h < y) ? y : h;

            }
            // With no children, the panel reports zero size.
            return new Size { Width = w, Height = h };
        }
    }
}
