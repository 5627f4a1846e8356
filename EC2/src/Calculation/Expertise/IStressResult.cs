using System.Windows;

namespace EC2.Calculation.Expertise
{
    /// <summary>
    /// A stress found at one point of the section (a rod or a vertex of the outline) and whether
    /// it exceeds the allowed value.
    /// </summary>
    public interface IStressResult
    {
        Point Coord { get; set; }

        double Stress { get; set; }

        bool IsExceededMaximumAllowableStress { get; set; }
    }
}
