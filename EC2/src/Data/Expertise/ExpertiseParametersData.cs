/*
 * Plain settings object holding switches and limits for the expertise check; each of the three
 * stress limits has a matching Check boolean beside it.
 */
namespace EC2.Data.Expertise
{
    using EC2.Data;

    public class ExpertiseParametersData
    {
        public bool IncludeMinimumReinforcement { get; set; }

        public bool SymmetricalReinforcement { get; set; }

        public bool UseCrackRestriction { get; set; }

        /// <summary>
        /// Stored as an unvalidated double, so zero, negative or out-of-range values are accepted
        /// here.
        /// </summary>
        public double MaxPositiveStressInConcreteRatio { get; set; }

        public double MaxNegativeStressInConcreteRatio { get; set; }

        public double MaxAbsoluteStressInSteel { get; set; }

        public bool CheckMaxPositiveStressInConcrete { get; set; }

        public bool CheckMaxNegativeStressInConcrete { get; set; }

        public bool CheckMaxAbsoluteStressInSteel { get; set; }
    }
}
