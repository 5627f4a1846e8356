// Stand-in for DynamicDataDisplay's ViewportRestrictionBase: a rule that corrects the visible data
// rectangle each time the viewport changes it.
using System;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.ViewportRestrictions
{
    public abstract class ViewportRestrictionBase
    {
        internal event EventHandler Changed;

        public abstract Rect Apply(Rect oldDataRect, Rect newDataRect, Viewport2D viewport);

        protected void RaiseChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
