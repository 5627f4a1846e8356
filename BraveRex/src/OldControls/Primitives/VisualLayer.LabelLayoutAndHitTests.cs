using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BraveRex.Extensions;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// A FrameworkElement that implements basic functionality to render visuals.
    /// </summary>
    public partial class VisualLayer : FrameworkElement
    {
        /// <summary>
        /// Positions a label in the parent's layout in such way
        /// it is readable and stays inside the parent's bounding box.
        /// </summary>
        /// <param name="label">The label to position.</param>
        protected void Position(LabelDescription label)
        {
            DrawingGroup drawingGroup;
            var isGlypheDrawing = _glyphDrawingByLabel.TryGetValue(label, out drawingGroup);
            if (!isGlypheDrawing)
                return;

            var direction = label.EndPoint - label.StartPoint;
            // Angle to the reference vector, rounded to DimensionBase.RoundingDecimals so that a
            // direction lying almost exactly on the flip boundary settles on one side instead of
            // flickering.
            var angle = Math.Round(Vector.AngleBetween(referenceDirection, direction), DimensionBase.RoundingDecimals);

            Point start;
            Point end;
            // Directions at 90 degrees or more, or below -90, would draw the text upside down; the
            // label is turned by 180 degrees and its ends are swapped so it reads left to right.
            // Example: 135 becomes -45.
            if (angle >= 90 || angle < -90)
            {
                angle -= 180;
                start = label.EndPoint;
                end = label.StartPoint;
            }
            else
            {
                start = label.StartPoint;
                end = label.EndPoint;
            }

            // Recomputed after a possible swap, so the placement below always works on the upright
            // start-to-end direction.
            direction = end - start;
            Point p = CalculatePosition(label.AlignmentX, label.AlignmentY, direction, start, end);

            // Assumes the drawing's transform is a TransformGroup holding a RotateTransform and a
            // TranslateTransform; First and Last throw if either one is missing.
            TransformCollection transformCollection = (drawingGroup.Transform as TransformGroup).Children;
            var rotateTransform = transformCollection.First(x => x is RotateTransform) as RotateTransform;
            rotateTransform.Angle = angle;

            TranslateTransform translateTransform =
                transformCollection.Last(x => x is TranslateTransform) as TranslateTransform;
            // The translation is applied after the rotation set above, so the computed point stays
            // in layer coordinates.
            SetTransformOffset(translateTransform, p.X, p.Y, label.Offset);
        }

        /// <summary>
        /// Calculates the position where the label can be drawn. It stays always inside the parent's bounding box.
        /// </summary>
        /// <param name="alignmentX">The horizontal alignment.</param>
        /// <param name="alignmentY">The vertical alignment.</param>
        /// <param name="direction">The direction of the geometry's floor.</param>
        /// <param name="start">The geometry's start point.</param>
        /// <param name="end">The geometry's end point.</param>
        /// <returns>The calculated label position.</returns>
        protected virtual Point CalculatePosition(AlignmentX alignmentX, AlignmentY alignmentY, Vector direction, Point start, Point end)
        {
            Point position;
            switch (alignmentX)
            {
                case AlignmentX.Left:
                    // Left and Right move inward from their end by LabelPadding along the
                    // normalized direction, which keeps the label inside the shape's extent.
                    position = start + LabelPadding * direction.Normalise();
                    break;
                case AlignmentX.Right:
                    position = end - LabelPadding * direction.Normalise();
                    break;
                case AlignmentX.Center:
                default:
                    // Midpoint of the floor, for example (0,0) and (10,0) give (5,0).
                    position = start + (end - start) / 2;
                    break;
            }
            switch (alignmentY)
            {
                case AlignmentY.Top:
                    // rotate90 turns the padded direction a quarter turn, so Top and Bottom shift
                    // the point across the floor rather than along it, in opposite senses.
                    position = position - rotate90.Transform(LabelPadding * direction.Normalise());
                    break;
                case AlignmentY.Bottom:
                    position += rotate90.Transform(LabelPadding * direction.Normalise());
                    break;
                default:
                    break;
            }
            return position;
        }

        /// <summary>
        /// Gets the width of the drawing.
        /// </summary>
        /// <param name="drawingGroup">The drawing</param>
        /// <returns>The width of the drawing.</returns>
        protected virtual double GetLabelWidth(DrawingGroup drawingGroup)
        {
            // Takes the first GlyphRunDrawing only and throws if the group holds none.
            var glyphRunDrawing = drawingGroup.Children.OfType<GlyphRunDrawing>().First();
            // The width is the sum of the glyph advance widths, in the run's units.
            return glyphRunDrawing.GlyphRun.AdvanceWidths.Sum();
        }

        /// <summary>
        /// Updates the labels' widths.
        /// </summary>
        protected void UpdateLabelWidth()
        {
            foreach(var kv in _glyphDrawingByLabel)
            {
                // Writes back onto the label key, so each label's CurrentWidth follows its own
                // glyph drawing.
                kv.Key.CurrentWidth = GetLabelWidth(kv.Value);
            }
        }

        protected override int VisualChildrenCount
        {
            // Geometry visuals come first and label visuals after; GetVisualChild relies on this
            // same order.
            get { return _childrenGeometries.Count + _childrenLabels.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= VisualChildrenCount)
                throw new ArgumentOutOfRangeException();

            DrawingVisual drawingVisual;
            if (index < _childrenGeometries.Count)
                drawingVisual = _childrenGeometries.ElementAt(index).Key;
            else
            {
                // Shifts the index past the geometry visuals into the label range.
                index -= _childrenGeometries.Count();
                drawingVisual = _childrenLabels.ElementAt(index).Key;
            }
            return drawingVisual;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Mouse input promoted from stylus or touch is already handled by those handlers.
            if (e.StylusDevice != null)
                return;
            var position = e.GetPosition(this);
            FindAndReportGeometryClick(position);
        }

        protected override void OnStylusUp(StylusEventArgs e)
        {
            base.OnStylusUp(e);
            // Touch contacts are handled by OnTouchUp.
            if (e.StylusDevice.TabletDevice != null && e.StylusDevice.TabletDevice.Type == TabletDeviceType.Touch)
                return;
            var position = e.GetPosition(this);
            FindAndReportGeometryClick(position);
        }

        private void FindAndReportGeometryClick(Point position)
        {
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(this, position);
            FindAndReportGeometryClick(hitTestResult);
        }

        private void FindAndReportGeometryClick(HitTestResult hitTestResult)
        {
            if (hitTestResult == null)
                return;

            DrawingVisual visual = hitTestResult.VisualHit as DrawingVisual;
            string hitTestTag;
            // A hit that is not a DrawingVisual, or not held by either map, is ignored.
            if (_childrenGeometries.TryGetValue(visual, out hitTestTag) || _childrenLabels.TryGetValue(visual, out hitTestTag))
            {
                OnClick(visual, hitTestTag);
            }
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            var touchPoint = e.GetTouchPoint(this);
            // A touch is tested with its contact rectangle instead of a single point, so a
            // fingertip that only partly covers a shape still counts.
            VisualTreeHelper.HitTest(this, null, ClickHitTestCallback, new GeometryHitTestParameters(new RectangleGeometry(touchPoint.Bounds)));
        }

        public HitTestResultBehavior ClickHitTestCallback(HitTestResult result)
        {
            FindAndReportGeometryClick(result);
            // Stops after the first result, so one touch reports at most one shape or label.
            return HitTestResultBehavior.Stop;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            var position = e.GetPosition(this);
            FindAndReportGeometryEnter(position);
        }

        protected override void OnStylusEnter(StylusEventArgs e)
        {
            base.OnStylusEnter(e);
            var position = e.GetPosition(this);
            FindAndReportGeometryEnter(position);
        }

        private void FindAndReportGeometryEnter(Point position)
        {
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(this, position);
            HandleHitTestResult(hitTestResult);
        }
    }
}
