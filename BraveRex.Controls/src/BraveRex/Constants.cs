namespace BraveRex
{
    /// <summary>
    /// Values shared by the geometry helpers and the shape parts: the number of decimals that
    /// vectors and angles are rounded to before they are compared, and the binding paths of the
    /// label properties that LabelShapePart binds its text block to.
    /// </summary>
    public static class Constants
    {
        public const int RoundFactor = 6;

        // The force units of UnitsHelper (BraveRex): newton, kilonewton, meganewton.
        public const string N = "N";
        public const string kappa = "kN";
        public const string omega = "MN";

        public const string LabelText = "Text";
        public const string LabelPadding = "Padding";
        public const string LabelBackground = "Background";
        public const string LabelForeground = "Foreground";
        public const string LabelBaseLineOffset = "BaseLineOffset";
        public const string LabelFontFamily = "FontFamily";
        public const string LabelFontSize = "FontSize";
        public const string LabelFontStretch = "FontStretch";
        public const string LabelFontStyle = "FontStyle";
        public const string LabelFontWeight = "FontWeight";
        public const string LabelLineHeight = "LineHeight";
        public const string LabelLineStackingStrategy = "LineStackingStrategy";
        public const string LabelTextAlignment = "TextAlignment";
        public const string LabelTextDecorations = "TextDecorations";
        public const string LabelTextEffects = "TextEffects";
        public const string LabelTextTrimming = "TextTrimming";
        public const string LabelTextWrapping = "TextWrapping";
        public const string LabelHorizontalAlignment = "HorizontalAlignment";
        public const string LabelVerticalAlignment = "VerticalAlignment";
        public const string LabelHeight = "AreaHeight";
    }
}
