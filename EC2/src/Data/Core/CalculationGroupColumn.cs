/*
 * Supplies, for each of the four column design steps, a display name, a Style from the application
 * resources and the shared Page held by App, using the same switch-per-method pattern as the beam
 * group. Name, Icon and Page throw NotImplementedException for any value without a case, while
 * IssueName ignores its argument entirely. The constructor runs the base class's Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Data.Core {
    public class CalculationGroupColumn : CalculationGroupBase<ColumnDesignType> {
        public CalculationGroupColumn() {
            this.Initialize();
        }

        #region Methods

        public override string Name(ColumnDesignType designType) {
            switch (designType) {
                case ColumnDesignType.LoadsForColumn:
                    return Properties.Resources.LoadsForColumn;
                case ColumnDesignType.Parameters:
                    return Properties.Resources.Parameters;
                case ColumnDesignType.InternalForces:
                    return Properties.Resources.InternalForces;
                case ColumnDesignType.InteractionDiagram:
                    return Properties.Resources.InteractionDiagram;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every column step, including values that Name would reject, gets the same
        /// LoadsForColumnIssue text. As a result, this method never throws.
        /// </summary>
        public override string IssueName(ColumnDesignType designType) {
            return Properties.Resources.LoadsForColumnIssue;
        }

        /// <summary>
        /// Keys are resolved against the application resources at call time. The as cast gives null
        /// if the entry is not a Style.
        /// </summary>
        public override Style Icon(ColumnDesignType designType) {
            switch (designType) {
                case ColumnDesignType.LoadsForColumn:
                    return Application.Current.Resources["ColumnLoadsItem"] as Style;
                case ColumnDesignType.Parameters:
                    return Application.Current.Resources["ColumnParameters"] as Style;
                case ColumnDesignType.InternalForces:
                    return Application.Current.Resources["ColumnInternalForces"] as Style;
                case ColumnDesignType.InteractionDiagram:
                    return Application.Current.Resources["ColumnInteractionDiagram"] as Style;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns App's existing page for the step, so repeated calls share one instance instead
        /// of creating new pages.
        /// </summary>
        public override Page Page(ColumnDesignType designType) {
            switch (designType) {
                case ColumnDesignType.LoadsForColumn:
                    return App.columnLoadsPage;
                case ColumnDesignType.Parameters:
                    return App.columnParametersPage;
                case ColumnDesignType.InternalForces:
                    return App.columnInternalForcesPage;
                case ColumnDesignType.InteractionDiagram:
                    return App.columnInteractionDiagramPage;
            }
            throw new NotImplementedException();
        }
        #endregion
    }
}
