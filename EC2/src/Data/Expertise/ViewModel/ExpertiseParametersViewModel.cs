/*
 * Exposes an ExpertiseParametersData object as bindable properties, where every getter reads the
 * wrapped object and every setter writes straight back to it. Most setters then call the inherited
 * OnPropertyChanged with the property's own name. The three numeric stress limits are clamped to a
 * floor of 0.001 before they are stored. The constructor must supply the wrapped data before any
 * property is used.
 */
using BraveRex.Data;

namespace EC2.Data.Expertise.ViewModel
{
    public class ExpertiseParametersViewModel : BaseData
    {
        #region Data

        /// <summary>
        /// Sole state of this class; each property reads and writes this object and keeps no value
        /// of its own.
        /// </summary>
        private ExpertiseParametersData _data;

        #endregion Data

        #region Properties

        public bool IncludeMinimumReinforcement
        {
            get { return _data.IncludeMinimumReinforcement; }
            set
            {
                _data.IncludeMinimumReinforcement = value;
                OnPropertyChanged("IncludeMinimumReinforcement");
            }
        }

        public bool SymmetricalReinforcement
        {
            get { return _data.SymmetricalReinforcement; }
            set
            {
                _data.SymmetricalReinforcement = value;
                OnPropertyChanged("SymmetricalReinforcement");
            }
        }

        public bool UseCrackRestriction
        {
            get { return _data.UseCrackRestriction; }
            set
            {
                _data.UseCrackRestriction = value;
                OnPropertyChanged("UseCrackRestriction");
            }
        }

        #region Check parameters

        public double MaxPositiveStressInConcreteRatio
        {
            get { return _data.MaxPositiveStressInConcreteRatio; }
            set
            {
                // Values below 0.001 are raised to 0.001 before storing: 0 or -2 become 0.001,
                // while 0.25 passes unchanged. The notification comes after the store, so
                // listeners read the clamped value.
                if (value < 0.001)
                {
                    value = 0.001;
                }
                _data.MaxPositiveStressInConcreteRatio = value;
                OnPropertyChanged("MaxPositiveStressInConcreteRatio");
            }
        }

        public double MaxNegativeStressInConcreteRatio
        {
            get { return _data.MaxNegativeStressInConcreteRatio; }
            set
            {
                // Same 0.001 floor as the positive concrete ratio.
                if (value < 0.001)
                {
                    value = 0.001;
                }
                _data.MaxNegativeStressInConcreteRatio = value;
                OnPropertyChanged("MaxNegativeStressInConcreteRatio");
            }
        }

        public double MaxAbsoluteStressInSteel
        {
            get { return _data.MaxAbsoluteStressInSteel; }
            set
            {
                // Same 0.001 floor, applied to the steel limit.
                if (value < 0.001)
                {
                    value = 0.001;
                }
                _data.MaxAbsoluteStressInSteel = value;
                OnPropertyChanged("MaxAbsoluteStressInSteel");
            }
        }

        /// <summary>
        /// Unlike the properties above, these three flag setters store the value without calling
        /// OnPropertyChanged.
        /// </summary>
        public bool CheckMaxPositiveStressInConcrete
        {
            get { return _data.CheckMaxPositiveStressInConcrete; }
            set { _data.CheckMaxPositiveStressInConcrete = value; }
        }

        public bool CheckMaxNegativeStressInConcrete
        {
            get { return _data.CheckMaxNegativeStressInConcrete; }
            set { _data.CheckMaxNegativeStressInConcrete = value; }
        }

        public bool CheckMaxAbsoluteStressInSteel
        {
            get { return _data.CheckMaxAbsoluteStressInSteel; }
            set { _data.CheckMaxAbsoluteStressInSteel = value; }
        }

        #endregion Check parameters

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Data is stored without a null check, so a null argument only fails on the first property
        /// access.
        /// </summary>
        public ExpertiseParametersViewModel(ExpertiseParametersData data)
        {
            _data = data;
        }

        #endregion
    }
}
