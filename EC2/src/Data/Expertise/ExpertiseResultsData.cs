/*
 * Holds a list of ExpertiseResult entries and derives from BaseData.
 */
namespace EC2.Data.Expertise
{
    using EC2.Calculation.Expertise;
    using EC2.Data;
    using BraveRex.Data;
    using System.Collections.Generic;

    public class ExpertiseResultsData : BaseData
    {
        private List<ExpertiseResult> expertiseResults;

        public ExpertiseResultsData()
        {
            // Starting with an empty list gives readers zero results instead of null, though the
            // setter can still assign null.
            this.expertiseResults = new List<ExpertiseResult>();
        }

        public List<ExpertiseResult> ExpertiseResults { get => this.expertiseResults; set => this.expertiseResults = value; }
    }
}
