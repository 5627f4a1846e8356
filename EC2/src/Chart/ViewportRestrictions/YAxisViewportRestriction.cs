/*
 * Restricts a DynamicDataDisplay viewport so that the visible data rectangle keeps the proposed
 * width and centre. Its height is the width times ProportionRatio, but never less than the
 * previous height. Changing the ratio raises the base class's change notification.
 */
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace EC2.Chart.ViewportRestrictions
{
    public class YAxisViewportRestriction : ViewportRestrictionBase
    {
        private double proportionRatio;
        /// <summary>
        /// Stosunek długości do wysokości wykresu.
        /// </summary>
        public double ProportionRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.proportionRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.proportionRatio == value)
                    return;

                this.proportionRatio = value;
                // Only a real change notifies listeners, so setting the same value again does
                // nothing.
                this.RaiseChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Rect Apply(Rect oldDataRect, Rect newDataRect, Viewport2D viewport)
        {
            var viewportPhys = viewport.Output;

            // Until the viewport has a physical output size, the proposed rectangle passes through
            // unchanged.
            if (viewportPhys.Width == 0 || viewportPhys.Height == 0)
                return newDataRect;

            double width = newDataRect.Width;
            double height = newDataRect.Width * this.proportionRatio;
            // Example: a width of 10 with a ratio of 0.5 gives a height of 5. If the old rectangle
            // was 8 high, 8 is kept, so the visible height never shrinks.
            height = System.Math.Max(height, oldDataRect.Height);

            var center = newDataRect.GetCenter();
            var newRect = Microsoft.Research.DynamicDataDisplay.RectExtensions.FromCenterSize(center, width, height);

            return newRect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public YAxisViewportRestriction() : base()
        {
            this.proportionRatio = 1;
        }
    }
}
