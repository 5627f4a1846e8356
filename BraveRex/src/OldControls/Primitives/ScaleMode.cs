using System;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// Which parts of a ScalableLayer follow its geometries' scale; the flags combine.
    /// </summary>
    [Flags]
    public enum ScaleMode
    {
        None = 0,
        Stroke = 1,
        Fill = 2,
        Foreground = 4,
        StrokeThikness = 8
    }

    /// <summary>
    /// How a VisualLayer reads its stroke thickness: as given, or in device pixels.
    /// </summary>
    public enum ThiknessType
    {
        Auto,
        DevicePixel
    }
}
