/*
 * Holds the settings of a reinforced-concrete section calculation and derives dependent values
 * from them: partial safety factors, αcc, reinforcement ratio limits, concrete cover (Cmin and
 * Cnom from structural class, environment class and national annex) and the crack-width limit Wmax
 * with its bar spacing list. Setters store a value, recompute what depends on it and raise
 * property-change notifications for the derived properties a view binds to. Many getters branch on
 * the active national annex culture, the crack calculation standard and the water proof case. The
 * environment name list is a static map shared by all instances, and the crack standard setter
 * edits it. The handlers at the end copy bar thickness, material, section height and annex changes
 * from selectors into this state and recompute Cnom.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using BraveRex;
using BraveRex.Data;
using BraveRex.Kombinator;
using Text = EC2.Properties.Resources;
using System.Xml.Serialization;

namespace EC2.Data
{
    /// <summary>
    /// Bindable data object. Most derived getters build a new DataCell on each read, so code
    /// holding a returned cell does not see later changes.
    /// </summary>
    public class CalculationData : BaseData
    {
        /// <summary>
        /// γC. Only replaced through the setter when the new value is at least s_SafetyMin.
        /// </summary>
        private DataCell m_SafetyC = new DataCell(1d);
        private DataCell m_SafetyS = new DataCell(1d);
        private DataCell m_AlphaCC = new DataCell(1d);
        private ReinforcementType m_Reinforcement;
        private double m_HeightCopy;
        /// <summary>
        /// Numerator of the hD / HeightCopy ratio that drives Wmax for the water-proof cases of
        /// EN1992_3.
        /// </summary>
        private DataCell m_hD = new DataCell(1d);
        /// <summary>
        /// Stored user ratio limits, returned by RoMin and RoMax only for ReinforcementType.User.
        /// </summary>
        private DataCell m_UserRoMin = new DataCell(0.0012);
        private DataCell m_UserRoMax = new DataCell(0.04);
        private EnviromentClass m_Enviroment;
        private EnviromentClass1 m_Enviroment1;
        /// <summary>
        /// Keeps the eighth entry of the shared environment name list, so the crack standard setter
        /// can add it back after removing it for EN1992_3.
        /// </summary>
        private EnumToValueMap<EnviromentClass1>.EnumValuePair<EnviromentClass1> m_UserEnviromentPair;
        /// <summary>
        /// User crack width in metres, returned by Wmax when no table or formula case applies.
        /// </summary>
        private DataCell m_UserWmax = new DataCell(0.0004);
        private SteelType m_Steel;
        private CrackCalculationStandardType m_CrackCalculationStandard;
        private WaterProofType m_WaterProof;
        private WmaxFrenchType m_WmaxFrenchWatherProof_1 = WmaxFrenchType.Wmax_0_15mm;
        private WmaxFrenchType m_WmaxFrenchWatherProof_2;
        /// <summary>
        /// Δc,dev added to Cmin to give Cnom; 0.01 here is the 10 mm default named in the property
        /// summary.
        /// </summary>
        private DataCell m_DeltaCdev = new DataCell(0.01);
        private DataCell m_DeltaCdury = new DataCell();
        private DataCell m_DeltaCdurst = new DataCell();
        private DataCell m_DeltaCduradd = new DataCell();
        private static double[] s_NationalCminDur;
        private static double[,] s_CminDurTable;
        private static int s_InitialConstructionClass;
        private static double s_SafetyMin;
        /// <summary>
        /// Lets the first change of the crack standard pass without raising CrackStandardChanging.
        /// </summary>
        private bool m_IsFirstCrackStandardChange = true;
        private bool m_ConstructionClassCriteria1;
        private bool m_ConstructionClassCriteria11;
        private bool m_ConstructionClassCriteria2;
        private bool m_ConstructionClassCriteria3;
        private bool m_ConstructionClassCriteria4;
        public bool m_IsConstructionClassCriteria2Manual = true;
        /// <summary>
        /// Lower bound for Cmin, replaced by the selected bar thickness in OnThicknessChanged.
        /// </summary>
        private double m_BarDiameter = 0.012;
        private bool m_UseCnom;
        /// <summary>
        /// Starts negative, but the constructor overwrites it with a computed value before any
        /// handler checks m_Cnom &gt; 0.
        /// </summary>
        private DataCell m_Cnom = new DataCell(-0.01);
        private CultureInfo m_ConstructionStandard;
        /// <summary>
        /// Reference cultures; annex checks compare their Name, or their two-letter code as a
        /// prefix in GetCmin.
        /// </summary>
        private static readonly CultureInfo EN_ConstructionStandard = CultureInfo.GetCultureInfo(EC2.NationalAnnex.Strings.Standard);
        private static readonly CultureInfo FR_ConstructionStandard = CultureInfo.GetCultureInfo(EC2.NationalAnnex.Strings.French);
        private static readonly CultureInfo SP_ConstructionStandard = CultureInfo.GetCultureInfo(EC2.NationalAnnex.Strings.Spanish);
        private static readonly CultureInfo PL_ConstructionStandard = CultureInfo.GetCultureInfo("pl-PL");
        /// <summary>
        /// Wmax value that m_SpacingCollecton was last built for; part of the cache check in
        /// SpacingCollecton.
        /// </summary>
        private double m_SpacingWmax;
        private SpacingCollectonType m_SpacingCollecton;
        /// <summary>
        /// Last value passed through GetWmaxCell; a change here makes SpacingCollecton rebuild its
        /// list.
        /// </summary>
        [XmlIgnore]
        private double m_LastWmax;

        /// <summary>
        /// Writes m_Cnom directly instead of through the Cnom setter, so no notification is raised
        /// while the object is being constructed.
        /// </summary>
        public CalculationData()
        {
            // The class and annex come from the getters, so with no annex set ConstructionStandard
            // falls back to Culture.CurrentNationalAnnex.
            m_Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
            // Captures the User entry (index 7) while the shared list still has all eight names,
            // before any switch to EN1992_3 removes it.
            if (EnviromentClassMap1.Names.Strings.Count == 8)
                m_UserEnviromentPair = EnviromentClassMap1.Names.Strings[7];
        }

        /// <summary>
        /// Reinforcement (
        /// <para><list type="bullet">
        /// <item><description><see cref="ReinforcementType.Beam"/> = Beam, Slab or Deck</description></item>
        /// <item><description><see cref="ReinforcementType.Column"/> = Column or Wall</description></item>
        /// <item><description><see cref="ReinforcementType.User"/> = User defined</description></item>
        /// </list></para>
        /// </summary>
        public enum ReinforcementType { Column, Beam, User }

        /// <summary>
        /// Calculation standard ([EN1992_1_1], [EN1992_3])
        /// </summary>
        public enum CrackCalculationStandardType { EN1992_1_1, EN1992_3 }

        /// <summary>
        /// Crack restriction parameter choices; this class does not read them in its own code.
        /// </summary>
        public enum CrackRestrictionParameterType { p_7_3_4, Table_7_2, Table_7_3, Diagram_7_103N, Diagram_7_104N }

        /// <summary>
        /// Steel type ([Ribbed], [Smooth])
        /// </summary>
        public enum SteelType { Ribbed, Smooth }

        /// <summary>
        /// Water proof case ([zero], [one], [two], [User])
        /// </summary>
        public enum WaterProofType { zero, one, two, User }

        /// <summary>
        /// French crack-width options of 0.10, 0.15 and 0.20 mm, selected through
        /// WmaxFrenchWatherProof_1 and _2.
        /// </summary>
        public enum WmaxFrenchType { Wmax_0_10mm, Wmax_0_15mm, Wmax_0_20mm }

        #region Safety coefficients γ
        /// <summary>
        /// Safety coefficient (γС), defects of construction
        /// </summary>
        public DataCell SafetyC
        {
            get { return m_SafetyC; }
            set
            {
                // Equal values return early and raise no notification.
                if (m_SafetyC == value)
                    return;
                // A value below s_SafetyMin is rejected, but the notifications below still fire,
                // so a bound view rereads and shows the unchanged value.
                if (value >= s_SafetyMin)
                    m_SafetyC = value;
                OnPropertyChanged(nameof(SafetyC));
                // InverseSafetyC depends on γC, so it is notified with it.
                OnPropertyChanged(nameof(InverseSafetyC));
            }
        }

        /// <summary>
        /// Reciprocal of γC, e.g. 1.5 gives 0.667; a zero γC gives 0 instead of dividing by zero.
        /// </summary>
        public double InverseSafetyC { get { return SafetyC != 0 ? 1 / SafetyC : 0; } }

        /// <summary>
        /// Safety coefficient (γS), steel
        /// </summary>
        public DataCell SafetyS
        {
            get { return m_SafetyS; }
            set
            {
                if (m_SafetyS == value)
                    return;
                // Same rule as SafetyC: values under s_SafetyMin are ignored while the
                // notification is still raised.
                if (value >= s_SafetyMin)
                    m_SafetyS = value;
                OnPropertyChanged(nameof(SafetyS));
            }
        }
        #endregion

        #region AlphaCC
        /// <summary>
        /// Coefficient [α<sub>cc</sub>]
        /// </summary>
        public DataCell AlphaCC
        {
            get { return m_AlphaCC; }
            set
            {
                // Clamps αcc into [0.8, 1]: 0.5 becomes 0.8 and 1.2 becomes 1.0. There is no
                // equality check, so assigning the current value re-clamps it and notifies, which
                // the ConstructionStandard setter relies on.
                m_AlphaCC = (DataCell)System.Math.Max(0.8, System.Math.Min((double)value, 1d));
                OnPropertyChanged(nameof(AlphaCC));
            }
        }
        #endregion

        /// <summary>
        /// Raises the change notifications for every crack-related visibility flag, Wmax and
        /// IsWmaxEnable; called after the crack standard or water proof case changes, because all
        /// of them read those two values.
        /// </summary>
        private void NotifyCrackVisibilityChanged()
        {
            OnPropertyChanged(nameof(Is_wk_σs_σcu_StrengthCriterionVisible));
            OnPropertyChanged(nameof(IsAnalysisUseCrackRestrictionVisible));
            OnPropertyChanged(nameof(IsWmaxVisible));
            OnPropertyChanged(nameof(IsHDVisible));
            OnPropertyChanged(nameof(IsWmaxFrenchWatherProof_1_Visible));
            OnPropertyChanged(nameof(IsWmaxFrenchWatherProof_2_Visible));
            OnPropertyChanged(nameof(IsCrackRestrictionDiagramVisible));
            OnPropertyChanged(nameof(Wmax));
            OnPropertyChanged(nameof(IsWmaxEnable));
        }

        #region Reinforcement
        /// <summary>
        /// Reinforcement type ([Column], [Beam], [User])
        /// </summary>
        public ReinforcementType Reinforcement
        {
            get { return m_Reinforcement; }
            set
            {
                if (m_Reinforcement == value)
                    return;
                m_Reinforcement = value;
                OnPropertyChanged(nameof(Reinforcement));
                // RoMin and RoMax switch on m_Reinforcement, so both are refreshed when it
                // changes.
                OnPropertyChanged(nameof(RoMin));
                OnPropertyChanged(nameof(RoMax));
            }
        }
        #endregion

        #region HeightCopy
        /// <summary>
        /// Section height copied in by OnShapeChanged; the denominator of the hD ratio in Wmax. Not
        /// serialized.
        /// </summary>
        [XmlIgnore]
        public double HeightCopy
        {
            get { return m_HeightCopy; }
            set { if(m_HeightCopy != value) { m_HeightCopy = value; OnPropertyChanged(nameof(HeightCopy)); } }
        }
        #endregion

        [XmlIgnore]
        public Visibility IsHDVisible
        {
            get
            {
                // hD is an input only where Wmax reads it: water proof case one, or case two under
                // the Spanish annex.
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    (WaterProof == WaterProofType.one || (ConstructionStandard.Name == SP_ConstructionStandard.Name && WaterProof == WaterProofType.two)))
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }

        [XmlIgnore]
        public Visibility IsCrackResVisible
        {
            get
            {
                // Hidden only for EN1992_3 with water proof case two under any annex except the
                // Spanish one; IsWmaxVisible uses the same rule.
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    ConstructionStandard.Name != SP_ConstructionStandard.Name &&
                    WaterProof == WaterProofType.two)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        #region HD
        public DataCell hD
        {
            get { return m_hD; }
            // Wmax is notified too, because its water-proof branches divide hD by HeightCopy.
            set { if(m_hD != value) { m_hD = value; OnPropertyChanged(nameof(hD)); OnPropertyChanged(nameof(Wmax)); } }
        }
        #endregion

        #region RoMin & RoMax
        /// <summary>
        /// ρ* minimal value
        /// </summary>
        [XmlIgnore]
        public DataCell RoMin
        {
            get
            {
                // Under the Spanish annex with EN1992_3, the fixed limit 0.00125 replaces the
                // column and beam values; user values still win.
                if (ConstructionStandard.Name == SP_ConstructionStandard.Name &&
                    CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    m_Reinforcement != ReinforcementType.User)
                    return new DataCell(0.00125);
                // Column gives 0.002, Beam 0.0012; User and any other value give the stored user
                // limit.
                switch (m_Reinforcement)
                {
                    case ReinforcementType.Column:
                        return new DataCell(0.002);
                    case ReinforcementType.Beam:
                        return new DataCell(0.0012);
                    case ReinforcementType.User:
                    default:
                        return m_UserRoMin;
                }
            }
            set
            {
                // Writes are accepted only in User mode, so setting RoMin for a column or beam has
                // no effect.
                if (m_Reinforcement == ReinforcementType.User && m_UserRoMin != value)
                {
                    m_UserRoMin = value;
                    OnPropertyChanged(nameof(RoMin));
                }
            }
        }

        /// <summary>
        /// ρ* maximal value
        /// </summary>
        [XmlIgnore]
        public DataCell RoMax
        {
            get
            {
                // Spanish annex with EN1992_3 caps ρ at 0.02 instead of the 0.04 used for column
                // and beam.
                if (ConstructionStandard.Name == SP_ConstructionStandard.Name &&
                    CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    m_Reinforcement != ReinforcementType.User)
                    return new DataCell(0.02);
                switch (m_Reinforcement)
                {
                    case ReinforcementType.Column:
                    case ReinforcementType.Beam:
                        return new DataCell(0.04);

                    case ReinforcementType.User:
                    default:
                        return m_UserRoMax;
                }
            }
            set
            {
                // Same User-only rule as the RoMin setter.
                if (m_Reinforcement == ReinforcementType.User && m_UserRoMax != value)
                {
                    m_UserRoMax = value;
                    OnPropertyChanged(nameof(RoMax));
                }
            }
        }

        /// <summary>
        /// User defined ρ* minimal value
        /// </summary>
        public DataCell UserRoMin
        {
            // Plain persisted storage for the user limit, with no notification; RoMin is the
            // notifying path and is not serialized.
            get { return m_UserRoMin; }
            set { m_UserRoMin = value; }
        }

        /// <summary>
        /// User defined ρ* maximal value
        /// </summary>
        public DataCell UserRoMax
        {
            get { return m_UserRoMax; }
            set { m_UserRoMax = value; }
        }
        #endregion

        #region CrackCalculationStandard
        /// <summary>
        /// Calculation standard ([EN1992_1_1], [EN1992_3])
        /// </summary>
        public CrackCalculationStandardType CrackCalculationStandard
        { 
            get { return m_CrackCalculationStandard; }
            set
            {
                if (m_CrackCalculationStandard == value)
                    return;
                // The first assignment does not raise CrackStandardChanging; every later change
                // raises it before any state is altered.
                if (!m_IsFirstCrackStandardChange)
                    OnCrackStandardChanging();
                m_IsFirstCrackStandardChange = false;
                // The field is written before the resets below, so their notifications and
                // visibility getters already see the new standard.
                m_CrackCalculationStandard = value;
                // A standard change always resets the water proof case and both environment
                // classes, discarding earlier choices.
                WaterProof = WaterProofType.zero;
                Enviroment = EnviromentClass.XO_XC1;
                // Enviroment1 is reset to X0 before the list is edited, so the selected value is
                // never the User entry being removed.
                Enviroment1 = EnviromentClass1.X0;
                if (m_CrackCalculationStandard == CrackCalculationStandardType.EN1992_1_1)
                {
                    // EN1992_1_1 offers the User environment class: the captured entry is re-added
                    // only if it was removed (list of 7) and one was captured.
                    if (EnviromentClassMap1.Names.Strings.Count == 7 && m_UserEnviromentPair != null)
                        EnviromentClassMap1.Names.Strings.Add(m_UserEnviromentPair);
                }
                else if (EnviromentClassMap1.Names.Strings.Count == 8)
                    EnviromentClassMap1.Names.Strings.RemoveAt(7);
                // Ratio limits depend on the standard under the Spanish annex, hence the RoMin and
                // RoMax notifications.
                OnPropertyChanged(nameof(CrackCalculationStandard));
                OnPropertyChanged(nameof(RoMin));
                OnPropertyChanged(nameof(RoMax));
                NotifyCrackVisibilityChanged();
            }
        }
        #endregion

        #region WaterProofType
        /// <summary>
        /// Water proof case ([0], [1], [2])
        /// </summary>
        public WaterProofType WaterProof
        {
            get { return m_WaterProof; }
            set
            {
                // Equal values return early; otherwise Wmax and every crack visibility flag are
                // refreshed because they branch on this case.
                if (m_WaterProof == value) return;
                m_WaterProof = value;
                OnPropertyChanged(nameof(WaterProof));
                OnPropertyChanged(nameof(Wmax));
                NotifyCrackVisibilityChanged();
            }
        }
        #endregion

        /// <summary>
        /// Wmax Coef in Crack Restriction Table 4
        /// </summary>
        public WmaxFrenchType WmaxFrenchWatherProof_1
        {
            get { return m_WmaxFrenchWatherProof_1; }
            set
            {
                if (m_WmaxFrenchWatherProof_1 == value) return;
                m_WmaxFrenchWatherProof_1 = value;
                OnPropertyChanged(nameof(WmaxFrenchWatherProof_1));
                // Wmax is notified after a change of this option.
                OnPropertyChanged(nameof(Wmax));
            }
        }
        [XmlIgnore]
        private bool IsFrenchCrackStandard => !(ConstructionStandard.Name == FR_ConstructionStandard.Name && CrackCalculationStandard == CrackCalculationStandardType.EN1992_3) && false;

        /// <summary>
        /// Visible only when IsFrenchCrackStandard holds and the water proof case is one.
        /// </summary>
        [XmlIgnore]
        public Visibility IsWmaxFrenchWatherProof_1_Visible => (!IsFrenchCrackStandard || WaterProof != WaterProofType.one) ? Visibility.Hidden : Visibility.Visible;

        /// <summary>
        /// Wmax Coef in Crack Restriction Table 5
        /// </summary>
        public WmaxFrenchType WmaxFrenchWatherProof_2
        {
            get { return m_WmaxFrenchWatherProof_2; }
            set
            {
                if (m_WmaxFrenchWatherProof_2 == value) return;
                m_WmaxFrenchWatherProof_2 = value;
                OnPropertyChanged(nameof(WmaxFrenchWatherProof_2));
                OnPropertyChanged(nameof(Wmax));
            }
        }

        #region StrengthCriterionType
        /// <summary>
        /// Strength criterion checkboxes types for [None], [x_min], [w_k], [σ_s], [σ_c], [σ_cu] used in formulas
        /// </summary>
        [Flags]
        public enum StrengthCriterionType
        {
            None = 0x0,
            x_min = 0x1,
            w_k = 0x2,
            σ_s = 0x4,
            σ_c = 0x8,
            σ_cu = 0x10
        }
        #endregion
        
        public StrengthCriterionType StrengthCriterion
        {
            get
            {
                // Starts from w_k, σ_s and σ_cu, the set used for EN1992_1_1 and for EN1992_3
                // cases zero and User outside the Spanish annex.
                var result = StrengthCriterionType.w_k | StrengthCriterionType.σ_s | StrengthCriterionType.σ_cu;
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3)
                {
                    // Spanish annex: water proof cases one and two add x_min and keep w_k.
                    if (ConstructionStandard.Name == SP_ConstructionStandard.Name)
                    {
                        if (WaterProof == WaterProofType.one || WaterProof == WaterProofType.two)
                            result |= StrengthCriterionType.x_min;
                    }
                    else if (WaterProof == WaterProofType.two)
                    {
                        // XOR clears w_k because it is always set at this point; other annexes in
                        // case two end with σ_s, σ_cu and x_min.
                        result ^= StrengthCriterionType.w_k;
                        result |= StrengthCriterionType.x_min;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Collapsed rather than hidden, so the view frees the space when x_min is not checked.
        /// </summary>
        public Visibility IsXminInStrengthCriterion => StrengthCriterion.HasFlag(StrengthCriterionType.x_min) ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visible only when IsFrenchCrackStandard holds and the water proof case is two.
        /// </summary>
        [XmlIgnore]
        public Visibility IsWmaxFrenchWatherProof_2_Visible => (!IsFrenchCrackStandard || WaterProof != WaterProofType.two) ? Visibility.Hidden : Visibility.Visible;
    
        /// <summary>
        /// Hidden for EN1992_3 case two under any annex other than the EN standard culture; visible
        /// otherwise.
        /// </summary>
        [XmlIgnore]
        public Visibility IsAnalysisUseCrackRestrictionVisible => ConstructionStandard.Name != EN_ConstructionStandard.Name && CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 && WaterProof == WaterProofType.two ? Visibility.Hidden : Visibility.Visible;

        #region EnviromentClass
        /// <summary>
        /// Enviroment classes ([XO_XC1], [XC2_XC3_XC4], [XD1_XD2_XS1_XS2_XS3], [User])
        /// </summary>
        public enum EnviromentClass { XO_XC1, XC2_XC3_XC4, XD1_XD2_XS1_XS2_XS3, User }
        #endregion
        public EnviromentClass Enviroment
        {
            get { return m_Enviroment; }
            // Notifies only Enviroment; nothing in this class reads it apart from the crack
            // standard reset.
            set { if (m_Enviroment != value) { m_Enviroment = value; OnPropertyChanged(nameof(Enviroment)); } }
        }

        #region EnviromentClass1
        /// <summary>
        /// Enviroment classes ([X0], [XC1], [XC2], [XC4], [XD1], [XS2], [XD3], [User])
        /// </summary>
        public enum EnviromentClass1 { X0, XC1, XC2, XC4, XD1, XS2, XD3, User }
        #endregion
        public EnviromentClass1 Enviroment1
        {
            get { return m_Enviroment1; }
            // No equality check: every assignment recomputes Cnom and raises the notifications,
            // including the resets from the crack standard and annex setters.
            set 
            { 
                // The field is written first so Wmax, Cmin and the map lookups below see the new
                // class.
                m_Enviroment1 = value; 
                Cnom = (DataCell)GetCnom(ConstructionClass, value, ConstructionStandard);
                OnPropertyChanged(nameof(Enviroment1));
                OnPropertyChanged(nameof(IsWmaxEnable));
                OnPropertyChanged(nameof(Wmax));
                // Notified because a new class can change Wmax, and the spacing list depends on
                // Wmax.
                OnPropertyChanged(nameof(SpacingCollecton));
                OnPropertyChanged(nameof(Cmin));
            }
        }
        /// <summary>
        /// Exposes the static shared name list, so edits to it by any instance are seen by all.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<EnumToValueMap<EnviromentClass1>.EnumValuePair<EnviromentClass1>> EnviromentClassStrings => EnviromentClassMap1.Names.Strings;
        public string CurrentEnviromentClass => EnviromentClassMap1.Names[m_Enviroment1];
        /// <summary>
        /// Reference material name for the current environment class, compared with the selected
        /// material in OnMaterialChanged.
        /// </summary>
        public string CurrentEnviromentClassMaterial => EnviromentClassMaterial.Names[m_Enviroment1];
        public bool ConstructionClassCriteria1
        {
            get { return m_ConstructionClassCriteria1; }
            set
            {
                m_ConstructionClassCriteria1 = value;
                // Criteria 1 and 11 exclude each other: setting one true clears the other field,
                // and both are notified.
                if (value)
                    m_ConstructionClassCriteria11 = false;
                // ConstructionClass has changed, so Cnom is rebuilt from the new class before
                // notifying.
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(ConstructionClassCriteria1));
                OnPropertyChanged(nameof(ConstructionClassCriteria11));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        public bool ConstructionClassCriteria11
        {
            get { return m_ConstructionClassCriteria11; }
            set
            {
                m_ConstructionClassCriteria11 = value;
                if (value)
                    m_ConstructionClassCriteria1 = false;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(ConstructionClassCriteria11));
                OnPropertyChanged(nameof(ConstructionClassCriteria1));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        /// <summary>
        /// Set by hand or, for Eurocode materials, by OnMaterialChanged; each change lowers or
        /// restores the structural class by one.
        /// </summary>
        public bool ConstructionClassCriteria2
        {
            get { return m_ConstructionClassCriteria2; }
            set
            {
                m_ConstructionClassCriteria2 = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(ConstructionClassCriteria2));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        public bool ConstructionClassCriteria3
        {
            get { return m_ConstructionClassCriteria3; }
            set
            {
                m_ConstructionClassCriteria3 = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(ConstructionClassCriteria3));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        public bool ConstructionClassCriteria4
        {
            get { return m_ConstructionClassCriteria4; }
            set
            {
                m_ConstructionClassCriteria4 = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(ConstructionClassCriteria4));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        /// <summary>
        /// False when the selected material is a Eurocode concrete, in which case OnMaterialChanged
        /// sets ConstructionClassCriteria2 itself.
        /// </summary>
        public bool IsConstructionClassCriteria2Manual
        {
            get { return m_IsConstructionClassCriteria2Manual; }
            set {
                m_IsConstructionClassCriteria2Manual = value;
                OnPropertyChanged(nameof(IsConstructionClassCriteria2Manual));
            }
        }

        /// <summary>
        /// Structural class [1,2,3,...6]
        /// </summary>
        public int ConstructionClass
        {
            // Derived on each read, never stored. Criterion 1 adds two classes, criteria 11, 2, 3
            // and 4 subtract one each, and the result is clamped to 1..6. For example, a starting
            // class of 4 with criteria 1 and 3 set gives 4 + 2 - 1 = 5.
            get
            {
                const int MaxStructuralClass = 6;
                const int MinStructuralClass = 1;
                int result = s_InitialConstructionClass;
                if (ConstructionClassCriteria1)
                    result += 2;
                if (ConstructionClassCriteria11)
                    result--;
                if (ConstructionClassCriteria2)
                    result--;
                if (ConstructionClassCriteria3)
                    result--;
                if (ConstructionClassCriteria4)
                    result--;
                if (result < MinStructuralClass)
                    result = MinStructuralClass;
                else if (result > MaxStructuralClass)
                    result = MaxStructuralClass;
                return result;
            }
        }

        /// <summary>
        /// Minimum value of nominal cover Cmin
        /// </summary>
        public double Cmin
        {
            // Recomputed on each read from the current class, environment and annex, so it needs
            // no backing field.
            get { return GetCmin(ConstructionClass, m_Enviroment1, ConstructionStandard); }
        }

        private double GetCmin(int constructionClass, EnviromentClass1 enviromentClass, CultureInfo national)
        {
            // Starts from Δc,dur,γ minus Δc,dur,st and Δc,dur,add, all zero by default, before the
            // table value is added.
            double valMin = (double)m_DeltaCdury - (double)m_DeltaCdurst - (double)m_DeltaCduradd;
            // A null culture becomes an empty name, which matches neither prefix test below.
            string nationalName = national != null ? national.Name : string.Empty;
            // IndexOf(...) == 0 means the annex name begins with the French two-letter code; that
            // branch reads a one-dimensional table by environment only and returns without the bar
            // diameter floor.
            if (nationalName.IndexOf(FR_ConstructionStandard.TwoLetterISOLanguageName) == 0)
            {
                valMin += s_NationalCminDur[(int)enviromentClass];
                return valMin;
            }
            // The table row is the structural class minus one (class 1 is row 0), and the column
            // is the EnviromentClass1 value, from X0 = 0 to User = 7.
            valMin += s_CminDurTable[constructionClass - 1, (int)enviromentClass];
            // Spanish annex only: class 6 in XS2 adds 5 mm.
            if (constructionClass == 6 && enviromentClass == EnviromentClass1.XS2 &&
                nationalName.IndexOf(SP_ConstructionStandard.TwoLetterISOLanguageName) == 0)
                valMin += 0.005;
            // Cover is never less than the bar diameter: with a table value of 0.010 and a 12 mm
            // bar, Cmin is 0.012.
            return System.Math.Max(valMin, m_BarDiameter);
        }

        /// <summary>
        /// Cnom = Cmin + Δc,dev; e.g. Cmin 0.015 with the default Δc,dev 0.01 gives 0.025.
        /// </summary>
        private double GetCnom(int constructionClass, EnviromentClass1 enviromentClass, CultureInfo national)
        {
            // The check reads the current Enviroment1 property; for User it returns 0, which the
            // Cnom setter accepts because only negatives are rejected.
            if (Enviroment1 == EnviromentClass1.User)
                return 0d;
            return GetCmin(constructionClass, enviromentClass, national) + (double)m_DeltaCdev;
        }

        /// <summary>
        /// The nominal value has been calculated from formulae. If you prefer to use manually defined value please check that box
        /// </summary>
        public bool UseCnom
        {
            get 
            { 
                return m_UseCnom; 
            }
            // Stores the flag and refreshes ConstructionClass and Cmin; Cnom itself is not
            // recomputed here.
            set
            {
                m_UseCnom = value;
                OnPropertyChanged(nameof(UseCnom));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }
        /// <summary>
        /// Nominal value for cover Cnom
        /// </summary>
        public DataCell Cnom
        {
            get { return m_Cnom; }
            set
            {
                // Negative values are ignored but the notifications still fire, so bound views
                // reread the kept value.
                if ((double)value >= 0)
                    m_Cnom = value;
                OnPropertyChanged(nameof(Cnom));
                OnPropertyChanged(nameof(ConstructionClass));
                OnPropertyChanged(nameof(Cmin));
            }
        }
        /// <summary>
        /// Additive safety element for nominal value (by default 10 mm)
        /// </summary>
        public DataCell DeltaCdev
        {
            get { return m_DeltaCdev; }
            // Each Δ setter stores its value and then recomputes Cnom, because every Δ enters
            // either Cmin or the Cnom sum.
            set
            {
                m_DeltaCdev = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(DeltaCdev));
                OnPropertyChanged(nameof(Cmin));
            }
        }
        /// <summary>
        /// Additive safety element for nominal value
        /// </summary>
        public DataCell DeltaCdury
        {
            get { return m_DeltaCdury; }
            set
            {
                m_DeltaCdury = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(DeltaCdury));
                OnPropertyChanged(nameof(Cmin));
            }
        }
        /// <summary>
        /// Additive safety element for nominal value for surface geometry (by default 0 mm)
        /// </summary>
        public DataCell DeltaCdurst
        {
            get { return m_DeltaCdurst; }
            set
            {
                m_DeltaCdurst = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(DeltaCdurst));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        /// <summary>
        /// Additive safety element for nominal value for big building life cycle (by default 0 mm)
        /// </summary>
        public DataCell DeltaCduradd
        {
            get { return m_DeltaCduradd; }
            set
            {
                m_DeltaCduradd = value;
                Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
                OnPropertyChanged(nameof(DeltaCduradd));
                OnPropertyChanged(nameof(Cmin));
            }
        }

        #region ConstructionStandard
        /// <summary>
        /// Windows culture where it is plant application
        /// </summary>
        [XmlIgnore]
        public CultureInfo ConstructionStandard
        {
            // Falls back to the application's current national annex until a culture is assigned;
            // not serialized, so a loaded object starts with the fallback.
            get { return m_ConstructionStandard ?? (Culture.CurrentNationalAnnex); }
            set
            {
                // The field is set first so the Enviroment1 assignment below computes Cnom and
                // Cmin with the new annex.
                m_ConstructionStandard = value;
                var currentPair = new EnumToValueMap<EnviromentClass1>.EnumValuePair<EnviromentClass1>();
                currentPair.Key = m_Enviroment1;
                // Replaces the static name map for all instances with one for this culture.
                EnviromentClassMap1.Names = new EnviromentClassMap1(value);
                // Keeps the current environment class if the new annex's map accepts it, otherwise
                // falls back to X0.
                Enviroment1 = ((EnviromentClassMap1)EnviromentClassMap1.Names).CultureFilter(currentPair) ? currentPair.Key : EnviromentClass1.X0;
                EnviromentClassMaterial.Names = new EnviromentClassMaterial(value);
                // Reassigning αcc to itself re-runs the clamp and raises its notification for the
                // new annex.
                AlphaCC = m_AlphaCC;
                OnPropertyChanged(nameof(ConstructionStandard));
            }
        }
        /// <summary>
        /// Sets default values from standard
        /// </summary>
        public void SetDefaultCrackStandard()
        {
            // Nothing is done when EN1992_1_1 is already active.
            if (m_CrackCalculationStandard == CrackCalculationStandardType.EN1992_1_1)
                return;

            WaterProof = WaterProofType.one;
            // The crack standard setter resets WaterProof to zero and both environment classes,
            // and raises CrackStandardChanging unless this is the first change.
            CrackCalculationStandard = CrackCalculationStandardType.EN1992_1_1;
            Enviroment1 = EnviromentClass1.X0;
            Enviroment = EnviromentClass.XO_XC1;
        }
        #endregion

        public SpacingCollectonType SpacingCollecton
        {
            get
            {
                // Created lazily on first read.
                if (m_SpacingCollecton == null)
                    m_SpacingCollecton = new SpacingCollectonType();
                // A list longer than six entries is cleared before the cache check.
                if (m_SpacingCollecton.Count > 6)
                    m_SpacingCollecton.Clear();
                // The cached list is reused only when it is non-empty and Wmax equals both the
                // value last passed through GetWmaxCell and the value the list was built for.
                // Reading Wmax here can itself raise a SpacingCollecton notification.
                if (m_SpacingCollecton.Count != 0 && Wmax != null && Wmax.Value == m_LastWmax && m_SpacingWmax == Wmax.Value)
                    return m_SpacingCollecton;

                m_SpacingCollecton.Clear();
                m_SpacingWmax = Wmax.Value;
                // Exact comparison works for the table values, which come from GetWmaxCell
                // constants; interpolated or user values go to the last branch.
                if (Wmax.Value == 0.0002)
                {
                    // Wmax 0.0002 (0.2 mm) gives spacings of 200 down to 50.
                    m_SpacingCollecton.Add("200");
                    m_SpacingCollecton.Add("150");
                    m_SpacingCollecton.Add("100");
                    m_SpacingCollecton.Add("50");
                }
                else if (Wmax.Value == 0.0003)
                {
                    // Wmax 0.0003 gives six spacings from 300 down to 50.
                    m_SpacingCollecton.Add("300");
                    m_SpacingCollecton.Add("250");
                    m_SpacingCollecton.Add("200");
                    m_SpacingCollecton.Add("150");
                    m_SpacingCollecton.Add("100");
                    m_SpacingCollecton.Add("50");
                }
                else
                {
                    m_SpacingCollecton.Add("300");
                    m_SpacingCollecton.Add("300");
                    m_SpacingCollecton.Add("250");
                    m_SpacingCollecton.Add("200");
                    m_SpacingCollecton.Add("150");
                    m_SpacingCollecton.Add("100");
                }
                return m_SpacingCollecton;
            }
        }

        #region IsStandardCase_...

        [XmlIgnore]
        public Visibility Is_wk_σs_σcu_StrengthCriterionVisible
        {
            get
            {
                // Visible only when all three flags are present, which StrengthCriterion drops
                // only for non-Spanish EN1992_3 case two.
                if (StrengthCriterion.HasFlag(StrengthCriterionType.w_k)
            && StrengthCriterion.HasFlag(StrengthCriterionType.σ_s)
            && StrengthCriterion.HasFlag(StrengthCriterionType.σ_cu))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        [XmlIgnore]
        public Visibility IsCrackRestrictionDiagramVisible
        {
            get
            {
                // The diagram is shown for EN1992_3 outside the Spanish annex, except in water
                // proof case two.
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    ConstructionStandard.Name != SP_ConstructionStandard.Name &&
                    WaterProof != WaterProofType.two)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }

        [XmlIgnore]
        public Visibility IsWmaxVisible
        {
            get
            {
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    ConstructionStandard.Name != SP_ConstructionStandard.Name &&
                    WaterProof == WaterProofType.two)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        [XmlIgnore]
        public Visibility IsStandardCase_01
        {
            get
            {
                // Visible for EN1992_3 case two under any annex, or case one under the Spanish
                // annex.
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                   (WaterProof == WaterProofType.two ||
                   (ConstructionStandard.Name == SP_ConstructionStandard.Name && WaterProof == WaterProofType.one)))
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        [XmlIgnore]
        public Visibility IsStandardCaseVisible_02
        {
            get
            {
                // Collapsed for EN1992_3 case two under any annex except the French one.
                if (ConstructionStandard.Name != FR_ConstructionStandard.Name &&
                    CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 &&
                    WaterProof == WaterProofType.two)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        #endregion
        #region IsWmaxEnable

        [XmlIgnore]
        public bool IsWmaxEnable
        {
            get
            {
                // Wmax is editable only where its getter returns m_UserWmax from a User choice: a
                // User environment under EN1992_1_1 or a User water proof case under EN1992_3.
                if ((CrackCalculationStandard == CrackCalculationStandardType.EN1992_1_1 && Enviroment1 == EnviromentClass1.User) ||
                    (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 && WaterProof == WaterProofType.User))
                    return true;
                return false;
            }
        }

        [XmlIgnore]
        public string GetNationalAnnexName
        {
            get
            {
                // Defaults to the CEN text and switches to the Polish or French text by the
                // current annex name.
                string result = string.Format(CultureInfo.CurrentCulture, Text.NationalAnnexCEN);
                if (Culture.CurrentNationalAnnexName == PL_ConstructionStandard.Name)
                    result = string.Format(CultureInfo.CurrentCulture, Text.NationalAnnexPL);
                else if (Culture.CurrentNationalAnnexName == FR_ConstructionStandard.Name)
                    result = string.Format(CultureInfo.CurrentCulture, Text.NationalAnnexFR);
                return result;
            }
        }
        #endregion

        #region Wmax
        /// <summary>
        /// Wmax [m] value for crack restriction
        /// </summary>
        [XmlIgnore]
        public DataCell Wmax
        {
            get
            {
                // EN1992_3 with any water proof case except zero takes the branches below; case
                // zero and EN1992_1_1 use the environment table.
                if (CrackCalculationStandard == CrackCalculationStandardType.EN1992_3 && WaterProof != WaterProofType.zero)
                {
                    if (WaterProof == WaterProofType.one)
                    {
                        if (Culture.CurrentNationalAnnexName == FR_ConstructionStandard.Name)
                        {
                            // French case one: w = (250 - 5·r)·1e-6 m between ratios 20 and 40,
                            // e.g. r = 30 gives 0.0001. Limits 0.00015 and 0.00005 hold outside
                            // that range.
                            double ratio = (double)hD / HeightCopy;
                            if (ratio <= 20d)
                                return GetWmaxCell(0.00015);
                            if (ratio >= 40d)
                                return GetWmaxCell(0.00005);
                            return GetWmaxCell((-5d * ratio + 250d) * 0.000001);
                        }
                        // Other annexes in case one: w = (225 - 5·r)·1e-6 between ratios 5 and 35,
                        // e.g. r = 15 gives 0.00015. A HeightCopy of 0 with positive hD makes r
                        // infinite, which returns 0.00005.
                        double ratioEN = (double)hD / HeightCopy;
                        if (ratioEN <= 5d)
                            return GetWmaxCell(0.0002);
                        if (ratioEN >= 35d)
                            return GetWmaxCell(0.00005);
                        return GetWmaxCell((-5d * ratioEN + 225d) * 0.000001);
                    }
                    if (WaterProof == WaterProofType.two)
                    {
                        // Case two allows no crack width (0) outside the French annex; the French
                        // annex reuses the case one ratio formula.
                        if (Culture.CurrentNationalAnnexName != FR_ConstructionStandard.Name)
                            return GetWmaxCell(0d);
                        double ratio = (double)hD / HeightCopy;
                        if (ratio <= 20d)
                            return GetWmaxCell(0.00015);
                        if (ratio >= 40d)
                            return GetWmaxCell(0.00005);
                        return GetWmaxCell((-5d * ratio + 250d) * 0.000001);
                    }
                    // Only the User water proof case reaches here.
                    return m_UserWmax;
                }

                // EN1992_1_1, or EN1992_3 case zero: X0 and XC1 give 0.4 mm, XC2 and XC4 0.3 mm,
                // and XD1, XS2 and XD3 0.3 mm, or 0.2 mm under the French annex.
                switch (m_Enviroment1)
                {
                    case EnviromentClass1.X0:
                    case EnviromentClass1.XC1:
                        return GetWmaxCell(0.0004);
                    case EnviromentClass1.XC2:
                    case EnviromentClass1.XC4:
                        return GetWmaxCell(0.0003);
                    case EnviromentClass1.XD1:
                    case EnviromentClass1.XS2:
                    case EnviromentClass1.XD3:
                        if (Culture.CurrentNationalAnnexName == FR_ConstructionStandard.Name)
                            return GetWmaxCell(0.0002);
                        return GetWmaxCell(0.0003);
                }
                // EnviromentClass1.User has no case above and returns the user value.
                return m_UserWmax;
            }
            set
            {
                // Accepted in User environment mode when different, or whenever the water proof
                // case is User; a negative value is then ignored, but Wmax is still notified.
                if ((m_Enviroment1 == EnviromentClass1.User && m_UserWmax != value) || m_WaterProof == WaterProofType.User)
                {
                    if (((double)value) >= 0)
                        m_UserWmax = value;
                    OnPropertyChanged(nameof(Wmax));
                }
            }
        }

        /// <summary>
        /// Every table or formula result passes through here; a change from the last value raises
        /// SpacingCollecton so its cached list is rebuilt.
        /// </summary>
        private DataCell GetWmaxCell(double value)
        {
            if (m_LastWmax != value)
            {
                m_LastWmax = value;
                OnPropertyChanged(nameof(SpacingCollecton));
            }
            return new DataCell(value);
        }
        #endregion

        #region UserWmax
        /// <summary>
        /// User defined Wmax [m] value
        /// </summary>
        public DataCell UserWmax
        {
            get { return m_UserWmax; }
            // Negative values are ignored; no notification is raised, unlike the Wmax setter.
            set { if (((double)value) >= 0) { m_UserWmax = value; } }
        }
        #endregion

        #region SteelType
        /// <summary>
        /// Steel type ([Ribbed], [Smooth])
        /// </summary>
        public SteelType Steel
        {
            get { return m_Steel; }
            set
            {
                if (m_Steel == value)
                    return;
                m_Steel = value;
                OnPropertyChanged(nameof(Steel));
            }
        }
        #endregion

        #region UnitHelper
        /// <summary>
        /// Helps user to change units in column eg. mm to daN or something like this
        /// </summary>
        public UnitsHelper UnitHelper
        {
            // Getter returns the shared singleton; the setter hands the assigned helper to
            // UnitsHelper.SetValues instead of storing it.
            get { return UnitsHelper.Instance; }
            set { UnitsHelper.SetValues = value; }
        }
        #endregion

        #region Events

        /// <summary>
        /// Event is called when CrackStandardChanged has been changed
        /// </summary>
        [field: NonSerialized]
        public static event Action<CalculationData> CrackStandardChanging;

        /// <summary>
        /// Raises <see cref="CrackStandardChanging"/>
        /// </summary>
        public void OnCrackStandardChanging()
        {
            // Raised by the crack standard setter before it resets any state.
            CrackStandardChanging?.Invoke(this);
        }

        public void OnMaterialChanged(object sender, SelectionChangedEventArgs<Material> e)
        {
            // A null event argument means a request to initialise; it is skipped once Cnom already
            // holds a positive value.
            if (e==null && m_Cnom > 0)
                return;
            var material = e==null? null : e.NewItem;
            if (material == null)
            {
                // With no new item, the material is taken from the sending selector's selected
                // clone; any other sender ends the call.
                var selector = sender as MaterialSelector;
                if (selector == null)
                    return;
                material = selector.SelectedClone;
                if (material == null)
                    return;
            }
            // Eurocode concrete makes criterion 2 automatic; any other material leaves it to the
            // user.
            IsConstructionClassCriteria2Manual = !material.IsEuroConcrete;
            if (!m_IsConstructionClassCriteria2Manual)
            {
                string s = CurrentEnviromentClassMaterial;
                // Criterion 2 holds when the material name sorts at or after the environment's
                // reference material name; the comparison is a culture-aware string comparison, so
                // the order is by text.
                ConstructionClassCriteria2 = material.Name.CompareTo(s)>=0;
            }
        }

        public void OnShapeChanged(object sender, SelectionChangedEventArgs<BarThickness> e)
        {
            ShapeSettings shapeSettings = sender as ShapeSettings;
            // The height only reaches this object when the sender is a ShapeSettings; the event
            // argument is not read.
            if (shapeSettings != null)
                HeightCopy = shapeSettings.Height;
        }

        public void OnThicknessChanged(object sender, SelectionChangedEventArgs<BarThickness> e)
        {
            // Same initialisation guard and selector fallback as OnMaterialChanged.
            if (e == null && m_Cnom > 0)
                return;
            var thickness = e==null? null : e.NewItem;
            if (thickness == null)
            {
                var selector = sender as BarThicknessSelector;
                if (selector == null)
                    return;
                thickness = selector.SelectedClone;
                if (thickness == null)
                    return;
            }
            // The bar diameter is the floor in GetCmin, so Cnom is recomputed straight after.
            m_BarDiameter = thickness.Value;
            Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
        }

        public void OnNationalAnnexChanged(object sender, CultureChangingEventArgs e)
        {
            // Initialisation guard as in the other handlers; with a null argument the current
            // national annex is used.
            if (e == null && m_Cnom > 0)
                return;
            var culture = e == null ? Culture.CurrentNationalAnnex : e.NextCulture;
            // Culture changes other than a national annex change are ignored.
            if (e != null && e.CultureType != CultureType.NationalAnnex)
                return;
            // The annex is set before Cnom is recomputed, because Cmin depends on it.
            ConstructionStandard = culture;
            Cnom = (DataCell)GetCnom(ConstructionClass, Enviroment1, ConstructionStandard);
            // Resets the factors for the annex: γC is 1.4 for French and 1.5 otherwise, γS 1.15
            // and αcc 1; values below s_SafetyMin would be rejected by the setters.
            SafetyC = (DataCell)(culture.Name == FR_ConstructionStandard.Name ? 1.4 : 1.5);
            SafetyS = (DataCell)1.15;
            AlphaCC = (DataCell)1d;
            // Ends by returning to EN1992_1_1 if EN1992_3 was active.
            SetDefaultCrackStandard();
        }
        #endregion
    }
}
