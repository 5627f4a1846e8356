/*
 * Holds the results of a phase II stress-and-crack calculation for a section and writes them into
 * load-case data. WarningCollector shows collected calculation warnings one by one in message
 * boxes. StressAndCrack holds stresses, strains, crack width and compression-zone values. Its
 * isLessThen method checks these values against a limiting StressAndCrack. UpdateArea and
 * UpdateResult then copy the reinforcement areas and the results into a LoadCase. UpdateResult
 * keeps the larger of the new and stored values, so calling it over several calculations builds an
 * envelope of the worst values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraveRex.Data;
using EC2.Data;
using System.Windows;

namespace EC2.Math
{
    public static partial class Calculator
    {
        private partial class WarningCollector
        {
            public WarningCollector()
            {
                warnings = new List<Calculator.CalculationWarning>();
            }

            public int Count
            {
                get { return warnings.Count; }
            }

            public List<Calculator.CalculationWarning> Warnings
            {
                get { return warnings; }
            }

            /// <summary>
            /// Shows one modal message box per warning, in list order. The caption includes the
            /// warning's case name when one is set. The count is read before ClearWarnings is
            /// called, so the returned number is the number of warnings that were displayed.
            /// </summary>
            public int ShowWarnings()
            {
                int count = warnings.Count;
                foreach (Calculator.CalculationWarning warning in warnings)
                {
                    string caption = EC2.Properties.Resources.Warning;
                    if (warning.CaseName != null)
                        caption = string.Format(EC2.Properties.Resources.WarningForCase, warning.CaseName);
                    MessageBox.Show(warning.Text, caption,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                }
                ClearWarnings(true);
                return count;
            }
        }

        /// <summary>
        /// Класс, содержащий статические коэффициенты II фазы напряженно-деформированного состояния сечения,
        /// на основании которых производится расчет деформаций арматуры и бетона
        /// </summary>
        public class PhaseIICoeffs
        {
            public double x;
            public double x0;
            public double x0i_phaseOne;
            public double Iii;
            public double Aii;
            public double A_ceff;
            public double Ii;
            public double Ai;

            public PhaseIICoeffs()
            {
            }
        }

        /// <summary>
        /// Класс, содержащий статические коэффициенты II фазы напряженно-деформированного состояния сечения,
        /// а также результирующие напряжения, деформации и коэффициенты в сечении
        /// </summary>
        public partial class StressAndCrack
        {    
            /// <summary>
            /// Tolerance of 1e-6 that isLessThen uses in all of its comparisons against the
            /// limiting values.
            /// </summary>
            private double accuracy;

            /// <summary>
            /// Флаг, показывающий) необходимо ли увеличивать сечение арматуры
            /// </summary>
            public bool isAreaIncreased { get { return AsSLS > AsULS + zeroAccuracy; } }

#region Результирующие параметры
            public double w_k;

            public double σ_s;  
            public double σ_s1;
            public double σ_s2;

            public double σ_cu;
            public double σ_c;

            public double ε_cu;
            public double ε_s1;
            public double ε_s2;

            public double ρ_p_eff;
#endregion

            /// <summary>
            /// coeffs.x is the compression-zone height. isLessThen checks it against x_min, and
            /// UpdateResult writes it to both compression-zone height results.
            /// </summary>
            public PhaseIICoeffs coeffs;
            /// <summary>
            /// Chooses which face, As1 or As2, UpdateArea gives the SLS area for bending loads. It
            /// defaults to true in the constructor.
            /// </summary>
            public bool isMomentPositive; 

            public double AsULS;
            public double AsSLS;

            public double x_min;

            public StressAndCrack()
            {
                accuracy = 0.000001;
                coeffs = new PhaseIICoeffs();
                isMomentPositive = true;
            }

            /// <summary>
            /// Returns true only if every criterion set in the flags is met with a margin larger
            /// than accuracy. It stops at the first failed check, and it returns true when no flag
            /// is set. σ_c, σ_s and w_k must each stay below the limit minus 1e-6. For example, σ_c
            /// = 9.9999995 against a limit of 10 fails, because 9.9999995 &gt; 9.999999. The zone
            /// height x must instead exceed maxSNC.x_min + 1e-6. That check is skipped for axial
            /// force or when verifyCompressionZone is false.
            /// </summary>
            public bool isLessThen(LoadsType loadType, StressAndCrack maxSNC,
            CalculationData.StrengthCriterionType strengthCriterion, bool verifyCompressionZone)
            {
                if (strengthCriterion.HasFlag(CalculationData.StrengthCriterionType.σ_c) &&
                    σ_c > maxSNC.σ_c - accuracy)
                    return false;
                else if (strengthCriterion.HasFlag(CalculationData.StrengthCriterionType.σ_s) &&
                    σ_s > maxSNC.σ_s - accuracy)
                    return false;
                else if (strengthCriterion.HasFlag(CalculationData.StrengthCriterionType.w_k) &&
                    w_k > maxSNC.w_k - accuracy)
                    return false;
                else if (strengthCriterion.HasFlag(CalculationData.StrengthCriterionType.x_min) &&
                    loadType != LoadsType.AxialForce && verifyCompressionZone &&
                    coeffs.x < maxSNC.x_min + accuracy)
                    return false;
                else
                    return true;
            }

            /// <summary>
            /// Поменять местами результаты расчета для указанных напряжений в арматуре
            /// </summary>
            public void SwapSigmaS()
            {
                // Only the two steel stresses are swapped; the strains ε_s1 and ε_s2 stay as they
                // are.
                var temp = σ_s1;
                σ_s1 = σ_s2;
                σ_s2 = temp;
            }

            /// <summary>
            /// Сохранение площади арматуры в окне площадей армирования
            /// </summary>
            /// <param name="SLSCase">Предельное состояние по ширине раскрытия трещин</param>
            /// <param name="ULSCase">Предельное состояние по прочности</param>
            /// <param name="UseSymetricalReinforcement">Флаг симметричного армирования</param>
            public void UpdateArea(LoadCase SLSCase, LoadCase ULSCase = null, bool UseSymetricalReinforcement = false)
            {
                // Writes into the SLS case's own Area and Result objects. For bending, the face
                // chosen by isMomentPositive gets AsSLS and its over-reinforced flag. The opposite
                // face gets AsSLS under symmetric reinforcement, otherwise the ULS case's area.
                // With no ULS case, a positive moment sets As2 to 0, while a negative moment
                // leaves As1 unchanged.
                AreaData area = SLSCase.Area;
                ResultData result = SLSCase.Result;
                LoadsType loadType = SLSCase.Load.Type;

                switch (loadType)
                {
                    case LoadsType.AxialForceWithBending:
                    case LoadsType.SimpleBending:
                        if (isMomentPositive)
                        {
                            area.As1 = AsSLS;
                            if (ULSCase != null)
                                area.As2 = UseSymetricalReinforcement ? AsSLS : ULSCase.Area.As2.Value;
                            else
                                area.As2 = 0;
                            result.IsOverReinforced1 = isAreaIncreased;
                        }
                        else
                        {
                            area.As2 = AsSLS;
                            result.IsOverReinforced2 = isAreaIncreased;
                            if (ULSCase != null)
                                area.As1 = UseSymetricalReinforcement ? AsSLS : ULSCase.Area.As1.Value;
                        }
                        break;
                    // Axial force uses the single area As instead of the two faces.
                    case LoadsType.AxialForce:
                        area.As = AsSLS;
                        result.IsOverReinforced = isAreaIncreased;
                        break;
                    // Any other load type leaves both area and result untouched.
                    default:
                        break;
                }
            }

            /// <summary>
            /// Сохранение параметров загружения в результат
            /// </summary>
            /// <param name="loadCase">Загружение</param>
            public void UpdateResult(LoadCase loadCase)
            {
                // Each result field becomes the larger of this object's value and the stored
                // value. For example, a stored crack width of 0.2 and w_k = 0.15 keeps 0.2. The
                // phase II steel stress uses Calculator.MaxAbs instead of Math.Max.
                ResultData result = loadCase.Result;
                result.MaxCracksWidth = (DataCell)System.Math.Max(w_k, (double)result.MaxCracksWidth);
                result.StrainsInConcrete = (DataCell)System.Math.Max(ε_cu, (double)(DataCell)result.StrainsInConcrete);
                result.StrainsInSteel1 = (DataCell)System.Math.Max(ε_s1, (double)result.StrainsInSteel1);
                result.StrainsInSteel2 = (DataCell)System.Math.Max(ε_s2, (double)(DataCell)result.StrainsInSteel2);
                result.StressInSteelPhase2 = (DataCell)Calculator.MaxAbs(σ_s, (double)(DataCell)result.StressInSteelPhase2);
                result.StressInSteel1Phase2 = (DataCell)System.Math.Max(σ_s1, (double)(DataCell)result.StressInSteel1Phase2);
                result.StressInSteel2Phase2 = (DataCell)System.Math.Max(σ_s2, (double)(DataCell)result.StressInSteel2Phase2);
                result.StressInConcretePhase2 = (DataCell)System.Math.Max(σ_cu, (double)(DataCell)result.StressInConcretePhase2);
                result.StressInConcrete = (DataCell)System.Math.Max(σ_c, (double)(DataCell)result.StressInConcrete);
                result.CompressionZoneHeightMax = (DataCell)System.Math.Max(coeffs.x, (double)(DataCell)result.CompressionZoneHeightMax);
                result.CompressionZoneHeightPhaseTwo = (DataCell)System.Math.Max(coeffs.x, (double)(DataCell)result.CompressionZoneHeightPhaseTwo);
                result.MomentOfInertia = (DataCell)System.Math.Max(coeffs.Iii, (double)(DataCell)result.MomentOfInertia);
                // Unlike the fields above, this one is overwritten rather than merged, so the last
                // call's x_min remains.
                result.CompressionZoneHeightMin = (DataCell)x_min;
            }
        }
    }
}
