// Stand-in for DynamicDataDisplay's CursorCoordinateGraph: follows the mouse over the plot with a
// vertical line and the text that XTextMapping gives for the data x under the cursor.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    public class CursorCoordinateGraph : ViewportElement2D
    {
        private Point? mouse;
        private string text;

        public CursorCoordinateGraph()
        {
            IsHitTestVisible = false;
        }

        public Func<double, string> XTextMapping { get; set; }

        public override void OnPlotterAttached(Plotter plotter)
        {
            base.OnPlotterAttached(plotter);
            plotter.MouseMove += OnMouseMove;
            plotter.MouseLeave += OnMouseLeave;
        }

        public override void OnPlotterDetaching(Plotter plotter)
        {
            plotter.MouseMove -= OnMouseMove;
            plotter.MouseLeave -= OnMouseLeave;
            base.OnPlotterDetaching(plotter);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            mouse = e.GetPosition(this);
            if (Viewport != null && Viewport.Output.Contains(mouse.Value))
            {
                double x = mouse.Value.ScreenToData(GetTransform()).X;
                text = XTextMapping != null ? XTextMapping(x) : x.ToString(CultureInfo.CurrentCulture);
            }
            InvalidateVisual();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            mouse = null;
            InvalidateVisual();
        }

        protected override void OnRenderCore(DrawingContext dc, RenderState state)
        {
            if (!mouse.HasValue || text == null || !state.Output.Contains(mouse.Value))
                return;
            Point screen = mouse.Value;
            dc.DrawLine(new Pen(Brushes.Gray, 1), new Point(screen.X, state.Output.Top), new Point(screen.X, state.Output.Bottom));
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black);
            dc.DrawText(formatted, new Point(screen.X + 4, state.Output.Top + 4));
        }
    }
}
