namespace BraveRex.Data.Personalization
{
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
