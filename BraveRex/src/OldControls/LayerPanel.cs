/*
 * Panel that stacks all its children on top of one another and insets each VisualLayer so that
 * thinner strokes line up with the thickest one. Measure gives every child unlimited space and
 * unions their desired sizes, each grown by its stroke difference. Arrange gives other children
 * the full final size and each VisualLayer a rectangle inset by half that difference on every
 * side.
 */
using BraveRex.OldControls.Primitives;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BraveRex.OldControls
{
    public class LayerPanel : Panel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Thickest stroke among VisualLayer children, or 0 when there are none.
            var _maxT = Children.OfType<VisualLayer>().Select(b => b.StrokeThickness).DefaultIfEmpty(0.0).Max();
            double _fudge = 0.1;

            IEnumerator _layers = this.Children.GetEnumerator();

            try
            {
                while (_layers.MoveNext())
                {
                    var _layer = _layers.Current as UIElement;

                    if (_layer is VisualLayer)
                    {
                        double _thickness = (_layer as VisualLayer).StrokeThickness;

                        // Example: thickest 4 and this layer 2 give an offset of 2, so the layer
                        // starts at (1,1) and is 2 smaller in each dimension.
                        double _offset = (_maxT - _thickness);
                        // Clamped to 0.1 so a final size smaller than the offset never yields a
                        // zero or negative size.
                        double _width = Math.Max(finalSize.Width - _offset, _fudge);
                        double _height = Math.Max(finalSize.Height - _offset, _fudge);

                        _layer.Arrange(new Rect(
                            new Point(_offset / 2.0, _offset / 2.0),
                            new Size(_width, _height)));
                    }
                    else
                        _layer.Arrange(new Rect(finalSize));
                }
            }
            finally
            {
                var _disposable = _layers as IDisposable;
                if (_disposable != null)
                    _disposable.Dispose();
            }

            return finalSize;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var thickest = this.Children.OfType<VisualLayer>().Select(b => b.StrokeThickness).DefaultIfEmpty(0.0).Max();

            Rect _bounds = new Rect();
            Size _available = new Size(double.PositiveInfinity, double.PositiveInfinity);
            
            IEnumerator _layers = this.Children.GetEnumerator();

            try
            {
                while (_layers.MoveNext())
                {
                    var _layer = _layers.Current as UIElement;

                    // Infinite space lets each child report its natural size, whatever
                    // availableSize is.
                    _layer.Measure(_available);

                    var _rect = new Rect(_layer.DesiredSize);

                    if (_layer is VisualLayer)
                    {
                        var _thickness = (_layer as VisualLayer).StrokeThickness;
                        // Adds back the inset that arrange removes, so the reported size leaves
                        // room for it.
                        var _delta = thickest - _thickness;

                        _rect.Height += _delta;
                        _rect.Width += _delta;
                    }

                    _bounds.Union(_rect);
                }
            }
            finally
            {
                var _disposable = _layers as IDisposable;
                if (_disposable != null)
                    _disposable.Dispose();
            }

            return _bounds.Size;
        }
    }
}
