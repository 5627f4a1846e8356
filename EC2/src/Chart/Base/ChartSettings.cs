namespace EC2.Calculations
{
    /// <summary>
    /// What the multispan-beam charts show: the analysis zones are drawn over the shear-force
    /// chart unless this is switched off.
    /// </summary>
    public static class Settings
    {
        public static bool ShowMultispanBeamAnalysisZoneInChartsMsBe { get; set; } = true;
    }
}
