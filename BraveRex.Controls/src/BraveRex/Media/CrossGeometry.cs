/*
 * Draws a cross of two unfilled line segments centred on Center, one horizontal spanning Width and
 * one vertical spanning Height. Each of the three dependency properties has a change callback that
 * rebuilds the whole shape through SetGeometry, using the other two properties' current values.
 */
namespace BraveRex.Media
{
    using BraveRex.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Media;

    public class CrossGeometry : GeometryBaseImpl
    {
        public static readonly DependencyProperty CenterProperty;
        public static readonly DependencyProperty WidthProperty;
        public static readonly DependencyProperty HeightProperty;

        static CrossGeometry()
        {
            // Width and Height default to 0, so the cross stays empty until both are set to
            // nonzero values.
            WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(CrossGeometry), new UIPropertyMetadata(0.0, (sender, args) => ((CrossGeometry) sender).OnWidthChanged((double) args.OldValue, (double) args.NewValue)));
            HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(CrossGeometry), new UIPropertyMetadata(0.0, (sender, args) => ((CrossGeometry) sender).OnHeightChanged((double) args.OldValue, (double) args.NewValue)));
            // Center reuses EllipseGeometry's Center property through AddOwner, and this metadata
            // adds a callback that rebuilds the cross on each change.
            CenterProperty = EllipseGeometry.CenterProperty.AddOwner(typeof(CrossGeometry), new UIPropertyMetadata((sender, args) => ((CrossGeometry) sender).OnCenterChanged((Point) args.OldValue, (Point) args.NewValue)));
        }

        public Point Center
        {
            get => (Point) this.GetValue(CenterProperty);
            set => this.SetValue(CenterProperty, value);
        }

        protected virtual void OnCenterChanged(Point oldValue, Point newValue) => this.SetGeometry(newValue, this.Width, this.Height);

        public double Width
        {
            get => (double) this.GetValue(WidthProperty);
            set => this.SetValue(WidthProperty, value);
        }

        protected virtual void OnWidthChanged(double oldValue, double newValue) => this.SetGeometry(this.Center, newValue, this.Height);

        public double Height
        {
            get => (double) this.GetValue(HeightProperty);
            set => this.SetValue(HeightProperty, value);
        }

        protected virtual void OnHeightChanged(double oldValue, double newValue) => this.SetGeometry(this.Center, this.Width, newValue);

        /// <summary>
        /// Freezable requires this override to create the new instance used when the geometry is
        /// cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore() => new CrossGeometry();

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void SetGeometry(Point center, double width, double height)
        {
            // A zero size on either axis clears the figures. A negative size is not rejected; the
            // half-vectors just flip, which gives the same two lines.
            if (width == 0 || height == 0)
            {
                geometry.Clear();
                return;
            }

            // For example, centre (10,10), width 8 and height 4 give a horizontal line from (6,10)
            // to (14,10) and a vertical one from (10,8) to (10,12).
            Vector horizontal = new Vector( width / 2, 0);
            Vector vertical = new Vector(0, height / 2);

            // Opening the context replaces the previous figures, and disposing it at the end of
            // the using block commits the new ones.
            using (StreamGeometryContext context = geometry.Open())
            {
                // Each figure is open and unfilled, and each LineTo is stroked, so only the two
                // strokes render.
                context.BeginFigure(center - horizontal, false, false);
                context.LineTo(center + horizontal, true, false);
                context.BeginFigure(center - vertical, false, false);
                context.LineTo(center + vertical, true, false);
            }
        }
    }
}
