using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Shapes
{
    /// <summary>
    /// A section outline drawn from the section's shape settings. SectionDrawShape hands the
    /// outline of the current section type the settings on every size change.
    /// </summary>
    public interface ISection
    {
        ShapeSettings Section { get; set; }
    }
}
