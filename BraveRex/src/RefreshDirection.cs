namespace BraveRex
{
    /// <summary>
    /// The direction in which FocusedControl.Refresh resizes an element to force a new layout.
    /// </summary>
    public enum RefreshDirection
    {
        Vertical,
        Horizontal,
        Both,
        None
    }
}
