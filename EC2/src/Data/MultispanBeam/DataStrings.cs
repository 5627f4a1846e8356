namespace EC2.Data.MultispanBeam
{
    /// <summary>
    /// The symbols shown beside the values of a load row.
    /// </summary>
    internal static class DataStrings
    {
        public const string QSymbol = "q";
        public const string MomentSymbol1 = "M";
        public const string MomentSymbol2 = "M";
    }
}
