/*
 * Carries a shift vector and a swap flag, settable only inside the class.
 */
using System;
using System.Windows;

namespace BraveRex.Controls.Primitives
{
    public class LabelShiftedEventArgs : EventArgs
    {
        public Vector Shift { get; private set; }

        public bool Swap { get; private set; }
    }
}
