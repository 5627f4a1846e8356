/*
 * Draws several polygons as one geometry, filled with a brush and outlined with a pen. Each call
 * to Render rebuilds the geometry from ShapeList. Every point is mapped through the parent Layer,
 * so changes in the Layer's mapping appear on the next Render.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Utils;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class MultiShapeDV : LayerItem
    {
        protected Pen pen;
        protected Brush brush;
        protected IEnumerable<IEnumerable<Point>> shapeList;
        protected StreamGeometry multiShapeGeometry;

        public Pen Pen { get => pen; set { pen = value; FreezableExtensions.TryFreeze(pen); } }
        public Brush Brush { get => brush; set { brush = value; FreezableExtensions.TryFreeze(brush); } }

        public IEnumerable<IEnumerable<Point>> ShapeList { get => shapeList; set => shapeList = value; }

        public override void Render()
        {
            // Rebuilt on every call, so the geometry always reflects the parent Layer's current
            // mapping.
            multiShapeGeometry = CreateGeometry(shapeList);

            using (DrawingContext dc = RenderOpen())
            {
                dc.DrawGeometry(Brush, Pen, multiShapeGeometry);
            }
        }
        
        protected StreamGeometry CreateGeometry(IEnumerable<IEnumerable<Point>> multiShape)
        {
            StreamGeometry geometry = new StreamGeometry();

            // A null ShapeList produces an empty geometry, so Render draws nothing instead of
            // throwing.
            if (multiShape != null)
            {
                using (StreamGeometryContext sgc = geometry.Open())
                {
                    foreach (IEnumerable<Point> shape in multiShape)
                    {
                        // The first point of each inner sequence opens a new figure; an empty
                        // inner sequence adds nothing.
                        bool first = true;

                        foreach (var p in shape)
                        {
                            if (first)
                            {
                                // Figures are filled and closed, so the last point joins back to
                                // the first; three points draw a triangle.
                                sgc.BeginFigure(ConvertCoord(p), true, true);
                                first = false;
                            }
                            else
                            {
                                // Segments are stroked and have no smooth join, so corners stay
                                // sharp.
                                sgc.LineTo(ConvertCoord(p), true, false);
                            }
                        }
                    }
                }
            }

            // Freezing makes the geometry read-only; the next Render replaces it instead of
            // editing it.
            if (geometry.CanFreeze)
                geometry.Freeze();

            return geometry;
        }
    }
}
