/*
 * Draws a line graph and, when a fill brush is set, closes the polyline down to the screen height
 * of data zero so the area between curve and zero line is filled. UpdateCore caches that zero line
 * after the base rebuilds the filtered points, and OnRenderCore reads it, so rendering relies on
 * an update having run first.
 */
using Microsoft.Research.DynamicDataDisplay;
using System.Windows;
using System.Windows.Media;
using System.Linq;

namespace EC2.Chart.Graph
{
    public class FilledLineGraph : LineGraph
    {

        /// <summary>
        /// Screen Y of data point (0,0), set only in UpdateCore and in the same frame as
        /// filteredPoints.
        /// </summary>
        private double baseLine;
        private Brush fillBrush;
        public Brush FillBrush
        {
            get { return fillBrush; }
            set { fillBrush = value; }
        }

        protected override void UpdateCore()
        {
            CoordinateTransform transform = (CoordinateTransform)this.GetTransform();
            // The zero line is recomputed whenever the base class rebuilds the filtered points, so
            // both stay in the same screen frame; points that are kept and only shifted keep it too.
            var previousPoints = this.filteredPoints;
            base.UpdateCore();
            if (this.filteredPoints != previousPoints)
            {
                this.baseLine = transform.DataToScreen(new Point(0, 0)).Y;
            }
        }

        protected override void OnRenderCore(System.Windows.Media.DrawingContext dc, RenderState state)
        {
            if (DataSource == null)
            {
                return;
            }

            if (!filteredPoints.HasPoints)
            {
                return;
            }

            // Filling area under graph
            StreamGeometry geometry = new StreamGeometry();
            geometry.FillRule = FillRule.Nonzero;
            using (StreamGeometryContext geoContext = geometry.Open())
            {
                geoContext.BeginFigure(filteredPoints.StartPoint, true, false);
                geoContext.PolyLineTo(filteredPoints, true, true);
                // Without a brush the figure stays an open polyline that only the pen strokes.
                if (FillBrush != null)
                {
                    // For points spanning screen X 10 to 90, this goes down to the zero line at
                    // 90, back along it to 10, then up to the first point, closing the fill
                    // region.
                    geoContext.LineTo(new Point(filteredPoints.Last().X, baseLine), true, false);
                    geoContext.LineTo(new Point(filteredPoints.StartPoint.X, baseLine), true, false);
                    geoContext.LineTo(filteredPoints.StartPoint, true, false);
                }
            }
            geometry.Freeze();

            bool isTranslated = this.IsTranslated;
            if (isTranslated)
            {
                // The offset moves the finished geometry instead of rebuilding it, and the
                // matching Pop keeps later drawing unshifted.
                dc.PushTransform(new TranslateTransform(this.Offset.X, this.Offset.Y));
            }

            dc.DrawGeometry(FillBrush, LinePen, geometry);

            if (isTranslated)
            {
                dc.Pop();
            }
        }
    }
}
