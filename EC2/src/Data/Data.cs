/*
 * Defines serializable material lists for concrete and steel, selection collections for data cells
 * and bar thicknesses, and a static table that maps an issue's calculation setup to a report
 * heading and to the calculation routine to run. TemplateName and Calculation branch the same way
 * on CalcGroup and then CalcType, and both throw NotSupportedException for the same unhandled
 * cases. Calculation also branches on load type. Before it returns the routine, it writes concrete
 * self weight, section area and main bar thickness into the issue, so it must be called before the
 * returned delegate runs.
 */
using System;
using System.Windows;
using EC2.Data.Core;
using EC2.Properties;
using BraveRex.Data;

namespace EC2.Data
{
    [Serializable]
    public class ConcreteData : MaterialList
    {
        public ConcreteData()
        {
        }

        /// <summary>
        /// The useClone flag goes to MaterialList unchanged, and its effect is decided there.
        /// </summary>
        public ConcreteData(bool useClone)
            : base(useClone)
        {
        }
    }

    [Serializable]
    public class SteelData : MaterialList
    {
        public SteelData()
        {
        }
        public SteelData(bool useClone)
            : base(useClone)
        {
        }
    }

    [Serializable]
    public class DataCellSelector : Selector<DataCell>
    {
        public DataCellSelector()
        {
        }
    }
    [Serializable]
    public class DataCellList : MultiSelectableCollection<DataCell>
    {
        public DataCellList()
        {
        }
        /// <summary>
        /// These overloads forward useClone and maxInsertions to MultiSelectableCollection as
        /// given, with no checks here.
        /// </summary>
        public DataCellList(bool useClone)
            : base(useClone)
        {
        }
        public DataCellList(int maxInsertions)
            : base(maxInsertions)
        {
        }
        public DataCellList(bool useClone, int maxInsertions)
            : base(useClone, maxInsertions)
        {
        }
    }
    [Serializable]
    public class BarThicknessSelector : Selector<BarThickness>
    {
        public BarThicknessSelector()
        {
        }
    }
    [Serializable]
    public class BarThicknessList : MultiSelectableCollection<BarThickness>
    {
        public BarThicknessList()
        {
        }
        public BarThicknessList(bool useClone)
            : base(useClone)
        {
        }
        public BarThicknessList(int maxInsertions)
            : base(maxInsertions)
        {
        }
        public BarThicknessList(bool useClone, int maxInsertions)
            : base(useClone, maxInsertions)
        {
        }
    }

    /// <summary>
    /// Holds the report headings and chooses the calculation delegate for an IssueData. It keeps no
    /// state between calls apart from the heading strings.
    /// </summary>
    public static class PCDTable
    {
        /// <summary>
        /// Static readonly fields are built once, when the type is first initialized. A heading
        /// therefore keeps the resource text from that moment, even if the resource culture changes
        /// later.
        /// </summary>
        private static readonly string DesignReport = "Бетонный элемент подвергнут воздействию " + Resources.DesignCaseName + " \r\nРасчетные данные представлены в таблице ниже:";
        private static readonly string AnalysisReport = "Бетонный элемент подвергнут воздействию " + Resources.AnalysisCaseName + " \r\nРасчетные данные представлены в таблице ниже:";
        private static readonly string DeflectionReport = "Бетонный элемент подвергнут воздействию " + Resources.DeflectionCase + " \r\nРасчетные данные представлены в таблице ниже:";
        private static readonly string BeamReport = "Балка подвергнута воздействию " + Resources.CalcSelectedTab_BeamReinforcement + " \r\nРасчетные данные представлены в таблице ниже:";
        private static readonly string ColumnReport = "Колонна подвергнута воздействию " + Resources.CalcSelectedTab_ColumnReinforcement + " \r\nРасчетные данные представлены в таблице ниже:";
        /// <summary>
        /// Unlike the headings above, this one inserts no resource name.
        /// </summary>
        private static readonly string MultispanBeamReport = "Многопролетная балка подвергнута воздействию \r\nРасчетные данные представлены в таблице ниже:";
        /// <summary>
        /// The expertise heading stands alone and has no trailing line about the table.
        /// </summary>
        private static readonly string ExpertiseReport = "Результаты экспертного отчета. Определение ширины раскрытия трещин, нормальных к продольной оси элемента";

        /// <summary>
        /// Picks the heading by group. Only the Section group looks further at CalcType.
        /// </summary>
        public static string TemplateName(IssueData issue)
        {
            switch (issue.CalcGroup)
            {
                case CalculationGroup.Reinforcement:
                    return BeamReport;

                // A Section issue whose CalcType is not Design, Analysis or Deflection breaks out
                // of the switch and reaches the throw below.
                case CalculationGroup.Section:
                    switch (issue.CalcType)
                    {
                        case CalculationType.Design:
                            return DesignReport;
                        case CalculationType.Analysis:
                            return AnalysisReport;
                        case CalculationType.Deflection:
                            return DeflectionReport;
                    }
                    break;
                case CalculationGroup.Column:
                    return ColumnReport;

                // The combined flag value Reinforcement | Column matches neither single case. It
                // is sent explicitly to the NotSupportedException.
                case CalculationGroup.Reinforcement | CalculationGroup.Column:
                    break;
                case CalculationGroup.MultispanBeam:
                    return MultispanBeamReport;
                case CalculationGroup.Expertise:
                    return ExpertiseReport;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns a delegate rather than running the calculation. The caller supplies the
        /// ProjectData later, and the issue fields set here must still hold at that time.
        /// </summary>
        public static Action<ProjectData> Calculation(IssueData issue)
        {
            // Both values come from the element's current material and shape and are read once.
            // Every case below gets the same numbers.
            double selfWeight =  issue.Element.ConcreteMaterial.SelectedClone.SelfWeight;
            double cSectionArea = issue.Element.ShapeData.Area;
            // This copying runs for every group before the switch. Beam and column cases therefore
            // match the current element even when the other group is selected.
            issue.Reinforcement.Case.ConcreteSelfWeight = selfWeight;
            issue.ColumnReinforcement.Case.ConcreteSelfWeight = selfWeight;
            issue.Reinforcement.Case.SectionArea = cSectionArea;
            issue.ColumnReinforcement.Case.SectionArea = cSectionArea;
            // Each stored column case and beam case is updated as well as the main Case, so each
            // item used by the calculation carries the same weight and area.
            foreach (ColumnCase columnCase in issue.ColumnReinforcement.ColumnCases.Cases.Items)
            {
                columnCase.ConcreteSelfWeight = selfWeight;
                columnCase.SectionArea = cSectionArea;
            }
            foreach (BeamCase beamCase in issue.Reinforcement.BeamCases.Cases.Items)
            {
                beamCase.ConcreteSelfWeight = selfWeight;
                beamCase.SectionArea = cSectionArea; 
            }
            switch (issue.CalcGroup)
            {
                case CalculationGroup.Reinforcement:
                    // The selected main bar thickness is converted to double and stored on the
                    // beam bending moment. This only happens for the Reinforcement group.
                    issue.Reinforcement.BendingMoment.RodThickness = (double)issue.Element.MainBarsThickness.SelectedClone;
                    return Math.Calculator.CalcReinforcementBeam;

                case CalculationGroup.Section:
                    // Section calculations read the bar thickness from CurrentRods instead of a
                    // bending moment object.
                    issue.CurrentRods.RodThickness = (double)issue.Element.MainBarsThickness.SelectedClone;
                    switch (issue.CalcType)
                    {
                        case CalculationType.Design:
                            switch (issue.Design.LoadType)
                            {
                                case LoadsType.AxialForce:
                                    return Math.Calculator.DesignCalcAxialForce;
                                case LoadsType.SimpleBending:
                                    // The lambda fixes the second argument to false, so the
                                    // two-parameter method fits Action<ProjectData>.
                                    return data => Math.Calculator.DesignCalcSimpleBending(data, false);
                                case LoadsType.AxialForceWithBending:
                                    return Math.Calculator.DesignCalcAxialForceWithBending;
                                case LoadsType.AxialForceWithBiaxialBending:
                                    return Math.Calculator.DesignCalcBiaxialBending;
                                case LoadsType.ShearAndTorsion:
                                    return Math.Calculator.DesignCalcShearAndTorsion;
                            }
                            // A load type not listed here breaks out and ends at the
                            // NotSupportedException.
                            break;

                        case CalculationType.Analysis:
                            switch (issue.Analysis.LoadType)
                            {
                                case LoadsType.AxialForce:
                                    return Math.Calculator.AnalysisCalcAxialForce;
                                case LoadsType.SimpleBending:
                                    return Math.Calculator.AnalysisCalcSimpleBending;
                                case LoadsType.AxialForceWithBending:
                                    return Math.Calculator.AnalysisCalcBendingWithAxForce;
                                case LoadsType.AxialForceWithBiaxialBending:
                                    return Math.Calculator.AnalysisCalcBiaxialBending;
                                case LoadsType.ShearAndTorsion:
                                    return Math.Calculator.AnalysisCalcShear;
                            }
                            break;
                        case CalculationType.Deflection:
                            // Deflection is chosen without looking at the load type.
                            return Math.Calculator.CalcDeflection;
                    }
                    break;
                case CalculationGroup.Column:
                    // The Column group stores the thickness on ColumnBendingMoment before
                    // returning the column routine.
                    issue.ColumnReinforcement.ColumnBendingMoment.RodThickness = (double)issue.Element.MainBarsThickness.SelectedClone;
                    return Math.Calculator.CalcColumnReinforcement;
                // MultispanBeam and Expertise set no bar thickness here. They only receive the
                // weight and area written above.
                case CalculationGroup.MultispanBeam:
                    return Math.Calculator.CalcConcreteBeams;
                case CalculationGroup.Expertise:
                    return Math.Calculator.CalcConcreteBeamsExpertise;
            }
            throw new NotSupportedException();
        }
    }
}
