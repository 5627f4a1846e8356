/*
 * Highlights a drawn shape and its label when a touch lands on it, and restores their original
 * look when the mouse or stylus leaves. A touch-enter hit test finds the topmost DrawingVisual and
 * maps it to a string tag through the geometry or label lookup. The shape's original pen and fill
 * and the label's text brush are saved into the hovered fields before the hover appearance is
 * applied. Those hovered fields are the shared state: clearing writes them back onto the same
 * drawings and then nulls them. Measurement sizes the element to the bounds of all its geometries.
 */
namespace BraveRex.OldControls.Primitives
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Input;

    public partial class VisualLayer : FrameworkElement
    {
        private void HandleHitTestResult(HitTestResult result)
        {
            if (result == null)
            {
                return;
            }

            var visual = result.VisualHit as DrawingVisual;
            if (visual == null)
            {
                return;
            }

            string tag;
            // A visual may be either a shape or a label; either lookup yields the tag that keys
            // the drawing, pen and brush dictionaries used below.
            if (!this._childrenGeometries.TryGetValue(visual, out tag) && !this._childrenLabels.TryGetValue(visual, out tag))
            {
                return;
            }

            // On a miss, TryGetValue leaves hoveredGeometryDrawing null, so ClearBrushes later
            // skips the geometry part.
            if (this._geometryDrawings.TryGetValue(tag, out this.hoveredGeometryDrawing))
            {
                if (null != this.HoveredStroke && 0 < this.HoveredStrokeThikness)
                {
                    // Saves the shape's original pen so that ClearGeometryBrushes can restore it;
                    // a thickness of zero or less leaves the stroke alone.
                    this._pens.TryGetValue(tag, out this.hoveredPen);
                }
                if (null != this.HoveredFill)
                {
                    this._brushes.TryGetValue(tag, out this.hoveredBrush);
                }
                this.UpdateBrushes();
            }

            // A tag with no label drawing stops here, and the failed lookup leaves
            // hoveredLabelDrawing null.
            if (!this._labelDrawings.TryGetValue(tag, out this.hoveredLabelDrawing))
            {
                return;
            }

            if (null != this.HoveredForeground)
            {
                this._foregroundBrushes.TryGetValue(tag, out this.hoveredForegroundBrush);
            }
            this.UpdateTextBrushes();
        }

        protected override void OnTouchEnter(TouchEventArgs e)
        {
            base.OnTouchEnter(e);
            var touch = e.GetTouchPoint(this);

            // Hit-tests the touch contact's bounding rectangle rather than a single point, so a
            // finger-sized area can hit a shape.
            VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(this.EnterHitTestCallback),
            new GeometryHitTestParameters(new RectangleGeometry(touch.Bounds)));
        }

        public HitTestResultBehavior EnterHitTestCallback(HitTestResult result)
        {
            this.HandleHitTestResult(result);
            // Stop keeps only the first result, the topmost visual under the touch, so one shape
            // is highlighted per touch.
            return HitTestResultBehavior.Stop;
        }

        private void UpdateBrushes()
        {
            this.BeginInit();

            // The saved original pen only gates this step; the pen written onto each drawing is
            // the hoverPen field.
            if (this.hoveredPen != null)
            {
                foreach (var drawing in this.hoveredGeometryDrawing.Children.OfType<GeometryDrawing>())
                {
                    drawing.Pen = this.hoverPen;
                }
            }

            if (this.hoveredBrush != null)
            {
                foreach (var drawing in this.hoveredGeometryDrawing.Children.OfType<GeometryDrawing>())
                {
                    drawing.Brush = this.HoveredFill;
                }
            }

            this.EndInit();
        }

        private void UpdateTextBrushes()
        {
            this.BeginInit();

            if (this.hoveredForegroundBrush != null)
            {
                foreach (var drawing in this.hoveredLabelDrawing.Children.OfType<GlyphRunDrawing>())
                {
                    drawing.ForegroundBrush = this.HoveredForeground;
                }
            }

            this.EndInit();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ClearBrushes();
        }

        protected override void OnStylusLeave(StylusEventArgs e)
        {
            base.OnStylusLeave(e);
            ClearBrushes();
        }

        /// <summary>
        /// Each part is cleared only if a hover set it, so leaving without an earlier hit changes
        /// nothing.
        /// </summary>
        private void ClearBrushes()
        {
            if (this.hoveredGeometryDrawing != null)
            {
                ClearGeometryBrushes();
            }

            if (this.hoveredLabelDrawing != null)
            {
                ClearTextBrushes();
            }
        }

        private void ClearGeometryBrushes()
        {
            this.BeginInit();

            if (this.hoveredPen != null)
            {
                foreach (var drawing in this.hoveredGeometryDrawing.Children.OfType<GeometryDrawing>())
                {
                    // Writes the saved original pen back, then nulls it so that a second clear has
                    // nothing left to restore.
                    drawing.Pen = this.hoveredPen;
                }
                this.hoveredPen = null;
            }

            if (this.hoveredBrush != null)
            {
                foreach (var drawing in this.hoveredGeometryDrawing.Children.OfType<GeometryDrawing>())
                {
                    drawing.Brush = this.hoveredBrush;
                }
                this.hoveredBrush = null;
            }

            this.EndInit();
            this.hoveredGeometryDrawing = null;
        }

        private void ClearTextBrushes()
        {
            this.BeginInit();

            if (this.hoveredForegroundBrush != null)
            {
                foreach (var drawing in this.hoveredLabelDrawing.Children.OfType<GlyphRunDrawing>())
                {
                    drawing.ForegroundBrush = this.hoveredForegroundBrush;
                }
                this.hoveredForegroundBrush = null;
            }

            this.EndInit();
            this.hoveredLabelDrawing = null;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            ILookup<string, Geometry> geometries = Geometries;
            // availableSize is not consulted; with no geometries the element requests Size.Empty.
            bool isEmpty = geometries == null || geometries.Count <= 0;
            if (isEmpty)
            {
                return Size.Empty;
            }

            // The union starts from a zero-size rectangle at the origin, so the result always
            // spans from (0,0): one geometry with bounds at (10,10) and size 20x20 gives a size of
            // 30x30.
            Rect bounds = new Rect();
            foreach (IGrouping<string, Geometry> keyGeometryGroup in geometries)
            {
                foreach (Geometry geometry in keyGeometryGroup)
                {
                    bounds.Union(geometry.Bounds);
                }
            }

            return bounds.Size;
        }
    }
}
