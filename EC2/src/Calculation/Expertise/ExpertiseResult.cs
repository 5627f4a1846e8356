/*
 * Defines the common base type, carrying an integer Id, for calculation expertise results.
 */
using System.Xml.Serialization;

namespace EC2.Calculation.Expertise
{
    /// <summary>
    /// Registering both subclasses lets XmlSerializer write and read them through a member typed as
    /// ExpertiseResult.
    /// </summary>
    [XmlInclude( typeof ( SLSCalculationExpertiseResults ) )]
    [XmlInclude( typeof ( ULSCalculationExpertiseResults ) )]
    public abstract class ExpertiseResult
    {
        private int _id;

        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        protected ExpertiseResult()
        {
        }
    }
}
