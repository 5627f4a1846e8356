/*
 * Exposes beam design settings kept in a BeamParametersData object as properties that raise change
 * notifications. Each getter reads the wrapped object; each setter writes to it and then raises a
 * notification under the view model's property name. Several setters screen input first: they
 * clamp it, ignore it, or drop it outside fixed ranges. Writes go to the instance the caller
 * passed in, so a null data object makes every property access throw. The constructor sends this
 * object's own change notifications to the partial ListenerForPropertyChanged hook.
 */
using BraveRex.Data;

namespace EC2.Data.MultispanBeam.ViewModel
{
    #region Beam Parameters ViewModel

    public partial class BeamParametersViewModel : BaseData
    {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void ListenerForPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e);

        /// <summary>
        /// Set by the constructor and read by every property below.
        /// </summary>
        private BeamParametersData InputData;

        public BeamParametersViewModel(BeamParametersData data)
        {
            InputData = data;
            // Because the hook is subscribed here, it sees every notification the setters raise,
            // including those raised after a value was rejected.
            this.PropertyChanged += (sender, e) => ListenerForPropertyChanged(sender, e);
        }

        public bool ConsiderSelfWeight
        {
            get
            {
                return InputData.ConsiderSelfWeight;
            }
            set
            {
                InputData.ConsiderSelfWeight = value;
                OnPropertyChanged("ConsiderSelfWeight");
            }
        }
        public double SelfWeightGamma
        {
            get
            {
                return InputData.SelfWeightGamma;
            }
            set
            {
                // Zero and negative factors are discarded, but the notification below still fires,
                // so listeners re-read the unchanged value; setting -1.35 leaves the previous
                // factor in place.
                if (value > 0)
                {
                    InputData.SelfWeightGamma = value;
                }
                OnPropertyChanged("SelfWeightGamma");
            }
        }
        public double LongTermParticipation
        {
            get
            {
                return InputData.LongTermParticipation;
            }
            set
            {
                InputData.LongTermParticipation = value;
                OnPropertyChanged("LongTermParticipation");
            }
        }
        public bool ShiftMomentCurve
        {
            get
            {
                return InputData.ShiftMomentCurve;
            }
            set
            {
                InputData.ShiftMomentCurve = value;
                OnPropertyChanged("ShiftMomentCurve");
            }
        }
        public bool DesignOnEdgeMoments
        {
            get
            {
                return InputData.DesignOnEdgeMoments;
            }
            set
            {
                InputData.DesignOnEdgeMoments = value;
                OnPropertyChanged("DesignOnEdgeMoments");
            }
        }
        public bool OverrideMinimumReinforcement
        {
            get
            {
                return InputData.OverrideMinimumReinforcement;
            }
            set
            {
                InputData.OverrideMinimumReinforcement = value;
                OnPropertyChanged("OverrideMinimumReinforcement");
            }
        }
        public double MinimumReinforcement
        {
            get
            {
                return InputData.MinimumReinforcement;
            }
            set
            {
                // Negative input is clamped rather than rejected: setting -2 stores 0 and
                // notifies.
                if (value < 0)
                {
                    value = 0;
                }
                InputData.MinimumReinforcement = value;
                OnPropertyChanged("MinimumReinforcement");
            }
        }
        public uint NumberOfArms
        {
            get
            {
                return InputData.NumberOfStirrupArms;
            }
            set
            {
                InputData.NumberOfStirrupArms = value;
                // The notification uses the name NumberOfArms while the data field is
                // NumberOfStirrupArms, so listeners must watch the view model name.
                OnPropertyChanged("NumberOfArms");
            }
        }

        public int StirrupsInclinationIndex
        {
            get
            {
                return InputData.StirrupsInclinationIndex;
            }
            set
            {
                InputData.StirrupsInclinationIndex = value;
                OnPropertyChanged("StirrupsInclinationIndex");
            }
        }
        public double CtgTheta
        {
            get
            {
                return InputData.CtgTheta;
            }
            set
            {
                // Unlike the neighbouring numeric setters, any value is stored without a range
                // check.
                InputData.CtgTheta = value;
                OnPropertyChanged("CtgTheta");
            }
        }

        public double SpacingIncrement
        {
            get
            {
                return InputData.SpacingIncrement;
            }
            set
            {
                // The accepted range is 0.001 to 0.1 inclusive. Outside it the setter returns
                // before notifying, so 0.0005 or 0.2 changes nothing and raises no event, while
                // 0.05 is stored and announced.
                if (value < 0.001)
                {
                    return;
                }
                else if (value > 0.1)
                {
                    return;
                }
                else
                {
                    InputData.SpacingIncrement = value;
                }
                OnPropertyChanged("SpacingIncrement");
            }
        }

        public ArrangementType Arrangement
        {
            get
            {
                return InputData.ExtremeStirrupsArrangement;
            }
            set
            {
                InputData.ExtremeStirrupsArrangement = value;
                // The notification is raised as Arrangement, not under the data field name
                // ExtremeStirrupsArrangement.
                OnPropertyChanged("Arrangement");
            }
        }
        public double ConstantSpacing
        {
            get
            {
                // The value lives in the data object's ZoneWidth field, and the notification is
                // raised as ConstantSpacing.
                return InputData.ZoneWidth;
            }
            set
            {
                // The bounds are 0.001 to 1 inclusive; 1.5 or 0.0001 is dropped with no
                // notification.
                if (value < 0.001)
                {
                    return;
                }
                else if (value > 1)
                {
                    return;
                }
                else
                {
                    InputData.ZoneWidth = value;
                }
                OnPropertyChanged("ConstantSpacing");
            }
        }

        public double Step
        {
            get
            {
                return InputData.Step;
            }
            set
            {
                // Both ends are inclusive, so 0.01 and 1 are stored and 0.005 is not. Unlike the
                // spacing setters, the notification still fires after a rejected value.
                if (value >= 0.01 && value <= 1)
                {
                    InputData.Step = value;
                }
                OnPropertyChanged("Step");
            }
        }
        public bool IncludeMinimumReinforcement
        {
            get
            {
                return InputData.IncludeMinimumReinforcement;
            }
            set
            {
                InputData.IncludeMinimumReinforcement = value;
                OnPropertyChanged("IncludeMinimumReinforcement");
            }
        }

        public bool UseCrackRestriction
        {
            get
            {
                return InputData.UseCrackRestriction;
            }
            set
            {
                InputData.UseCrackRestriction = value;
                OnPropertyChanged("UseCrackRestriction");
            }
        }
    }

    #endregion Beam Parameters ViewModel
}
