/*
 * Maps each of the four beam design steps (Loads, BendingMoment, VerticalForce, Draw) to what the
 * step needs on screen: a localized display name, a localized issue name, a WPF Style from the
 * application resources, and the Page instance held in a static field of App. Each lookup is its
 * own switch over the same enum values. Adding a step therefore means adding a case to all four
 * methods. Any value without a case falls through to NotImplementedException. The constructor runs
 * the base class's Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EC2;

namespace EC2.Data.Core {
    public class CalculationGroupBeam : CalculationGroupBase<ReinforcementDesignType> {
        public CalculationGroupBeam() {
            this.Initialize();
        }

        #region Methods

        public override string Name(ReinforcementDesignType designType) {
            switch (designType) {
                case ReinforcementDesignType.Loads:
                    return Properties.Resources.Loads;
                case ReinforcementDesignType.BendingMoment:
                    return Properties.Resources.BendingMoment;
                case ReinforcementDesignType.VerticalForce:
                    return Properties.Resources.VerticalForce;
                case ReinforcementDesignType.Draw:
                    return Properties.Resources.Draw;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the resource strings ending in Issue, which parallel the ones in Name, so each beam
        /// step has its own issue text.
        /// </summary>
        public override string IssueName(ReinforcementDesignType designType) {
            switch (designType) {
                case ReinforcementDesignType.Loads:
                    return Properties.Resources.LoadsIssue;
                case ReinforcementDesignType.BendingMoment:
                    return Properties.Resources.BendingMomentIssue;
                case ReinforcementDesignType.VerticalForce:
                    return Properties.Resources.VerticalForceIssue;
                case ReinforcementDesignType.Draw:
                    return Properties.Resources.DrawIssue;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// The resource is looked up by key on each call. The as cast yields null instead of
        /// throwing when the entry found is not a Style. Only an enum value outside the four cases
        /// throws.
        /// </summary>
        public override Style Icon(ReinforcementDesignType designType) {
            switch (designType) {
                case ReinforcementDesignType.Loads:
                    return Application.Current.Resources["BeamLoadsItem"] as Style;
                case ReinforcementDesignType.BendingMoment:
                    return Application.Current.Resources["BeamBendingMomentItem"] as Style;
                case ReinforcementDesignType.VerticalForce:
                    return Application.Current.Resources["BeamVerticalForceItem"] as Style;
                case ReinforcementDesignType.Draw:
                    return Application.Current.Resources["BeamDrawItem"] as Style;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the page object App currently holds for the step rather than creating one.
        /// Repeated calls for the same step therefore hand out the same shared page, along with any
        /// state it carries.
        /// </summary>
        public override Page Page(ReinforcementDesignType designType) {
            switch (designType) {
                case ReinforcementDesignType.Loads:
                    return App.beamLoadsPage;
                case ReinforcementDesignType.BendingMoment:
                    return App.beamBendingMomentPage;
                case ReinforcementDesignType.VerticalForce:
                    return App.beamVerticalForcePage;
                case ReinforcementDesignType.Draw:
                    return App.beamDrawPage;
            }
            throw new NotImplementedException();
        }

        #endregion
    }
}
