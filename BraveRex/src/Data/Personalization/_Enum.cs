namespace BraveRex.Data.Personalization
{
    /// <summary>
    /// The band an item is printed in. The values lie above the 16 bits of the local position, so
    /// PersonalizationItem.OverallPosition is unique for every band, column and position.
    /// </summary>
    public enum Location
    {
        None = 0,
        Header = 0x10000,
        Footer = 0x20000
    }

    /// <summary>
    /// The column of the band an item is printed in.
    /// </summary>
    public enum Alignment
    {
        Left = 0,
        Middle = 0x40000,
        Right = 0x80000
    }

    /// <summary>
    /// Binds the Location enum to its value map; all members are inherited.
    /// </summary>
    public class LocationTypes : EnumToValueMap<BraveRex.Data.Personalization.Location>
    {
    }

    public class AlignmentTypes : EnumToValueMap<Alignment>
    {
    }
}
