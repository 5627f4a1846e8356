namespace EC2.Properties.MultispanBeam
{
    /// <summary>
    /// Resources of the multispan beam: the unit converter (a BraveRex Units method) of the bar
    /// diameters, which are kept in metres and shown in millimetres.
    /// </summary>
    public static class Resources
    {
        public const string Bar = "ValueToMilli";
    }
}
