namespace BraveRex.Controls.Input
{
    /// <summary>
    /// The wheel turn a <see cref="MouseWheelGesture"/> matches; None matches either.
    /// </summary>
    public enum MouseWheelDirection
    {
        None,
        WheelUp,
        WheelDown,
    }
}
