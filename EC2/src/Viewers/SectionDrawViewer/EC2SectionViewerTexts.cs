namespace EC2SectionViewer
{
    /// <summary>
    /// The text keys of the section drawing's dimensions (LDimensions names its dimensions through
    /// Localize.T).
    /// </summary>
    public enum EC2SectionViewerTexts
    {
        Width,
        Height,
        Dim_Bf,
        Dim_Hf,
        Distancetoedge_dim,
        Distancetoedge_dim2
    }
}
