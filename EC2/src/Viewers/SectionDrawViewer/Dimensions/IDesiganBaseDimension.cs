using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Dimensions
{
    /// <summary>
    /// The dimension lines of a section outline. SectionDrawShape copies the section's sizes,
    /// covers and load style into the dimensions of the current section type; each type reads the
    /// sizes it draws.
    /// </summary>
    public interface IDesiganBaseDimension
    {
        LoadsType LoadStyle { get; set; }

        double SectionWidth { get; set; }
        double SectionHeight { get; set; }
        double SectionBottomFlangeWidth { get; set; }
        double SectionBottomFlangeHeight { get; set; }
        double SectionTopFlangeWidth { get; set; }
        double SectionTopFlangeHeight { get; set; }
        double Diameter { get; set; }

        double SectionBottomDistanceToEdge { get; set; }
        double SectionTopDistanceToEdge { get; set; }
        double SectionDistanceToEdge { get; set; }
    }
}
