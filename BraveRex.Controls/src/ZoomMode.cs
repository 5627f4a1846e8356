using System.Windows.Input;

namespace BraveRex.Controls
{
    /// <summary>
    /// How the zoom is reset: to the content's own size, or to the size that fills the view.
    /// </summary>
    public enum ZoomMode
    {
        ActualSize,
        FillSize,
    }

    /// <summary>
    /// The modifier key held to zoom with the mouse wheel. Each value equals the matching
    /// <see cref="ModifierKeys"/> value, because the controls compare the two as numbers.
    /// </summary>
    public enum WheelZoomModifierKeys
    {
        None = ModifierKeys.None,
        Alt = ModifierKeys.Alt,
        Control = ModifierKeys.Control,
        Shift = ModifierKeys.Shift,
        Windows = ModifierKeys.Windows,
    }
}
