namespace BraveRex.Controls
{
    /// <summary>
    /// Line widths shared by the drawings, in device-independent pixels.
    /// </summary>
    public static class DrawingConstants
    {
        public const double DefaultThinLineThickness = 1d;
    }
}
