// Left out of the build (BraveRex.csproj): the first commit's VisualLayer.cs bodies of these
// members, moved here unchanged. VisualLayer.BrushProperties.cs holds the brush coerce and change handlers with
// another policy (a frozen brush is cloned, an unfrozen one kept) and VisualLayer.FontsAndDrawings.cs the font
// change handlers; those copies build.
using System;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    public partial class VisualLayer : FrameworkElement
    {
        protected virtual Brush OnCoerceHoveredStroke(Brush value)
        {
            if (value == null || value.IsFrozen)
            {
                // Coercion rebuilds hoverPen as a side effect, before any change callback runs. It
                // keeps the old pen's thickness, so hoverPen must already be assigned before any
                // HoveredStroke value is set. A null brush still produces a pen, one that has no
                // brush.
                hoverPen = new Pen(value, hoverPen.Thickness);
                return value;
            }
            else
            {
                // The pen and the stored value share the same cloned brush. A later change to the
                // caller's own brush therefore reaches neither of them.
                Brush copy = value.Clone();
                hoverPen = new Pen(copy, hoverPen.Thickness);
                return copy;
            }
        }

        protected virtual void OnHoveredStrokeChanged(Brush oldValue, Brush newValue)
        {
        }

        /// <summary>
        /// Same copy rule as Stroke: unfrozen brushes are cloned, while frozen and null values are
        /// kept as they are.
        /// </summary>
        protected virtual Brush OnCoerceFill(Brush value)
        {
            if (value == null || value.IsFrozen)
                return value;
            return value.Clone();
        }

        protected virtual void OnFillChanged(Brush oldValue, Brush newValue)
        {
        }

        /// <summary>
        /// Same copy rule as Stroke. Unlike HoveredStroke, no pen or other cached object is rebuilt
        /// here.
        /// </summary>
        protected virtual Brush OnCoerceHoveredFill(Brush value)
        {
            if (value == null || value.IsFrozen)
            {
                return value;
            }
            else
            {
                Brush copy = value.Clone();
                return copy;
            }
        }

        protected virtual void OnHoveredFillChanged(Brush oldValue, Brush newValue)
        {
        }

        /// <summary>
        /// Same copy rule as Stroke, applied to the text brush.
        /// </summary>
        protected virtual Brush OnCoerceForeground(Brush value)
        {
            if (value == null || value.IsFrozen)
                return value;
            return value.Clone();
        }

        protected virtual void OnForegroundChanged(Brush oldValue, Brush newValue)
        {
        }

        /// <summary>
        /// Same copy rule as Stroke, applied to the hovered text brush.
        /// </summary>
        protected virtual Brush OnCoerceHoveredForeground(Brush value)
        {
            if (value == null || value.IsFrozen)
                return value;
            return value.Clone();
        }

        protected virtual void OnHoveredForegroundChanged(Brush oldValue, Brush newValue)
        {
        }

        protected virtual void OnFontFamilyChanged(FontFamily oldValue, FontFamily newValue)
        {
        }

        private static void FontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFontSizeChanged(
                (double)e.OldValue, (double)e.NewValue
            );
        }

        protected virtual void OnFontSizeChanged(double oldValue, double newValue)
        {
        }

        private static void FontStretchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFontStretchChanged(
                (FontStretch)e.OldValue, (FontStretch)e.NewValue
            );
        }

        protected virtual void OnFontStretchChanged(FontStretch oldValue, FontStretch newValue)
        {
        }

        private static void FontStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFontStyleChanged(
                (FontStyle)e.OldValue, (FontStyle)e.NewValue
            );
        }

        protected virtual void OnFontStyleChanged(FontStyle oldValue, FontStyle newValue)
        {
        }

        private static void FontWeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VisualLayer vl;
            if ((vl = d as VisualLayer) == null) return;

            vl.OnFontWeightChanged(
                (FontWeight)e.OldValue, (FontWeight)e.NewValue
            );
        }

        protected virtual void OnFontWeightChanged(FontWeight oldValue, FontWeight newValue)
        {
        }
    }
}
