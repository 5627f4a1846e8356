using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Column Reinforcement Section Selector
    /// 
    /// \ingroup EC2Data
    /// </summary>
    public class ColumnReinforcementSectionSelector : Selector<ColumnReinforcementSection>
    {
        /// <summary>
        /// Lists every section with no filter applied.
        /// </summary>
        public ColumnReinforcementSectionSelector()
            : base()
        {
        } // constructor
    } // class
} // namespace
