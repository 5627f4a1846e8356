using System.Windows;

namespace EC2.Calculation.Expertise
{
    /// <summary>
    /// Per-bar result; Coord, Stress and IsExceededMaximumAllowableStress are the members of
    /// IStressResult.
    /// </summary>
    public class ResultsForRod : IStressResult
    {
        public double Diam { get; set; }

        /// <summary>
        /// Bar position in the plane of the cross-section.
        /// </summary>
        public Point Coord { get; set; }

        public double Strain { get; set; }

        public double Stress { get; set; }

        /// <summary>
        /// Номер стержня.
        /// </summary>
        public int RodNumber { get; set; }

        /// <summary>
        /// Признак того, что напряжение в стержне превысило его допустимое значение.
        /// </summary>
        public bool IsExceededMaximumAllowableStress { get; set; }
    }
}
