/*
 * Describes the five expertise steps (Geometry, Rods, Loads, Parameters, Results) with a localized
 * name, one shared issue name, a Style and the Page that App holds for each step. The class is
 * internal, so only code in this assembly can use it. Name, Icon and Page switch over all five
 * values and throw NotImplementedException for anything else. IssueName accepts any value.
 * Construction runs the base class's Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EC2.Data.Core;

namespace EC2.Data.Core {
    internal class CalculationGroupExpertise : CalculationGroupBase<ExpertiseDesignType> {
        public CalculationGroupExpertise() {
            this.Initialize();
        }

        #region Methods

        /// <summary>
        /// Loads and Parameters reuse the same resource strings as the beam and column groups.
        /// </summary>
        public override string Name(ExpertiseDesignType type) {
            switch (type) {
                case ExpertiseDesignType.Geometry:
                    return Properties.Resources.Geometry;
                case ExpertiseDesignType.Rods:
                    return Properties.Resources.Rods;
                case ExpertiseDesignType.Loads:
                    return Properties.Resources.Loads;
                case ExpertiseDesignType.Parameters:
                    return Properties.Resources.Parameters;
                case ExpertiseDesignType.Results:
                    return Properties.Resources.Results;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the Expertise string for every step, so the whole group shares one issue name
        /// and unknown values do not throw.
        /// </summary>
        public override string IssueName(ExpertiseDesignType type) {
            return Properties.Resources.Expertise;
        }

        /// <summary>
        /// Geometry, Rods, Parameters and Results all resolve to the geometryRodsStyle entry; only
        /// Loads uses its own key. A non-Style entry yields null through the as cast.
        /// </summary>
        public override Style Icon(ExpertiseDesignType type) {
            switch (type) {
                case ExpertiseDesignType.Geometry:
                    return Application.Current.Resources["geometryRodsStyle"] as Style;
                case ExpertiseDesignType.Rods:
                    return Application.Current.Resources["geometryRodsStyle"] as Style;
                case ExpertiseDesignType.Loads:
                    return Application.Current.Resources["Loads"] as Style;
                case ExpertiseDesignType.Parameters:
                    return Application.Current.Resources["geometryRodsStyle"] as Style;
                case ExpertiseDesignType.Results:
                    return Application.Current.Resources["geometryRodsStyle"] as Style;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the page instance stored in App for the step, shared across calls.
        /// </summary>
        public override Page Page(ExpertiseDesignType type) {
            switch (type) {
                case ExpertiseDesignType.Geometry:
                    return App.expertiseGeometryPage;
                case ExpertiseDesignType.Rods:
                    return App.expertiseRodsPage;
                case ExpertiseDesignType.Loads:
                    return App.expertiseLoadsPage;
                case ExpertiseDesignType.Parameters:
                    return App.expertiseParametersPage;
                case ExpertiseDesignType.Results:
                    return App.expertiseResultsPage;
            }
            throw new NotImplementedException();
        }

        #endregion
    }
}
