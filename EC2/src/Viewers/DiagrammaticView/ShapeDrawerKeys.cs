namespace EC2.Viewers.DiagrammaticView {
/// <summary>
/// The names of the section drawing's elements that ShapeDrawer reads (EC2_ShapeDrawer exists nowhere
/// else): the reinforcement labels (As, Asw, As1-As4), which the drawing shows, and the keys of the
/// reinforcement geometries. Each value is its own name.
/// </summary>
internal static class EC2_ShapeDrawer {
    internal const string As = "As";
    internal const string As1 = "As1";
    internal const string As2 = "As2";
    internal const string As3 = "As3";
    internal const string As4 = "As4";
    internal const string Asw = "Asw";
    internal const string bottomFlangeBottomName = "bottomFlangeBottomName";
    internal const string bottomFlangeLeftName = "bottomFlangeLeftName";
    internal const string bottomFlangeRightName = "bottomFlangeRightName";
    internal const string bottomFlangeTopLeftName = "bottomFlangeTopLeftName";
    internal const string bottomFlangeTopRightName = "bottomFlangeTopRightName";
    internal const string bottomLineName = "bottomLineName";
    internal const string flangeBottomLeftName = "flangeBottomLeftName";
    internal const string flangeBottomName = "flangeBottomName";
    internal const string flangeLeftName = "flangeLeftName";
    internal const string flangeRightName = "flangeRightName";
    internal const string flangeTopName = "flangeTopName";
    internal const string leftLineName = "leftLineName";
    internal const string rightLineName = "rightLineName";
    internal const string roundedRectangleName = "roundedRectangleName";
    internal const string shearAngleLines = "shearAngleLines";
    internal const string shearLine1 = "shearLine1";
    internal const string shearLine2 = "shearLine2";
    internal const string strokeAreaName = "strokeAreaName";
    internal const string topFlangeBottomLeftName = "topFlangeBottomLeftName";
    internal const string topFlangeBottomRightName = "topFlangeBottomRightName";
    internal const string topFlangeLeftName = "topFlangeLeftName";
    internal const string topFlangeRightName = "topFlangeRightName";
    internal const string topFlangeTopName = "topFlangeTopName";
    internal const string topLineName = "topLineName";
    internal const string webBottomName = "webBottomName";
    internal const string webLeftName = "webLeftName";
    internal const string webRightName = "webRightName";
}

/// <summary>
/// The keys of the drawer's geometry and label groups that the view shows in its layers (ShapeSkins
/// exists nowhere else; the drawers named it DrawerKeys.Groups, ReinforcementKind, DrawingKinds,
/// DrawerResources.Keys, Roles.GeometriesRole, DefaultShape, ReinforcementsGeometriesNames). Each
/// value is its own name.
/// </summary>
public static class ShapeSkins {
    public static class SkinName {
        public const string Contour = "Contour";
        public const string Hatch = "Hatch";
        public const string Rod = "Rod";
        public const string Dimensions = "Dimensions";
    }
}

/// <summary>
/// The names of the section dimensions the drawers draw (the drawers named this class five ways:
/// DimensionKind, DrawingKinds.DimensionKind, DrawerKeys.DimensionNames, Roles.DimensionRole,
/// Resources.Global); a dimension's label shows its name. Each value is its own name.
/// </summary>
public static class DimensionKind {
    public const string BottomCover = "BottomCover";
    public const string BottomDistanceToEdge = "BottomDistanceToEdge";
    public const string BottomFlangeHeight = "BottomFlangeHeight";
    public const string BottomFlangeWidth = "BottomFlangeWidth";
    public const string Cover = "Cover";
    public const string Diameter = "Diameter";
    public const string DistanceToEdge = "DistanceToEdge";
    public const string FlangeHeight = "FlangeHeight";
    public const string FlangeWidth = "FlangeWidth";
    public const string Height = "Height";
    public const string TopCover = "TopCover";
    public const string TopDistanceToEdge = "TopDistanceToEdge";
    public const string TopFlangeHeight = "TopFlangeHeight";
    public const string TopFlangeWidth = "TopFlangeWidth";
    public const string TotalHeight = "TotalHeight";
    public const string WebWidth = "WebWidth";
    public const string Width = "Width";
}
}
