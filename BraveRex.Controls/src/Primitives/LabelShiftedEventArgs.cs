using System;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
    /// <summary>
    /// Provides data for an event raised when a label has been shifted.
    /// </summary>
    public class LabelShiftedEventArgs : EventArgs
    {
        public LabelShiftedEventArgs(Vector shift, bool swap)
        {
            Shift = shift;
            Swap = swap;
        }

        /// <summary>
        /// Gets the dimensions of the shift that has been performed, in pixels.
        /// </summary>
        public Vector Shift { get; private set; }

        /// <summary>
        /// Gets a value indicating the whether the "swap" modifier key was held
        /// while the label was shifted.
        /// </summary>
        public bool Swap { get; private set; }
    }
}
