/*
 * Filters ColumnReinforcementSection items by their combined reason flags. An item passes when its
 * reasons share at least one bit with the chosen mask. Setting the mask calls the base selector's
 * Refresh before raising the change notification. The mask starts as AnyReason.
 */
using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Column Reinforcement Section Filtered Selector
    /// 
    /// \ingroup EC2Data
    /// </summary>
    public class ColumnReinforcementSectionFilteredSelector : Selector<ColumnReinforcementSection>
    {
        #region variables

        private ColumnReinforcementSection.Reason showCharacteristic;

        #endregion

        #region properties

        public ColumnReinforcementSection.Reason ShowCharacteristic
        {
            get { return this.showCharacteristic; }
            set
            {
                this.showCharacteristic = value;
                Refresh();
                OnPropertyChanged("ShowCharacteristic");
            }
        } // member: ShowCharacteristic

        #endregion

        #region standard methods

        public override bool CheckFilter(object sender, object item)
        {
            ColumnReinforcementSection section = item as ColumnReinforcementSection;
            // Null items and items of any other type are rejected.
            if (section == null)
            {
                return false;
            }

            ColumnReinforcementSection.Reason r = (ColumnReinforcementSection.Reason)section.CombinedReason;

            // Example: a section with reasons 0b0101 passes a mask of 0b0100 but fails a mask of
            // 0b0010. A mask of zero rejects every section.
            return (r & this.showCharacteristic) != 0;
        } // method: Check

        #endregion

        public ColumnReinforcementSectionFilteredSelector()
            : base()
        {
            this.showCharacteristic = ColumnReinforcementSection.AnyReason;
        } // constructor
    } // class
} // namespace
