/*
 * Gives callers that hold only object references typed access to the calculator's bending, shear,
 * buckling and anchorage routines, their data properties, table lookups and resource texts. Each
 * wrapper casts its arguments to one concrete type and forwards them unchanged to a single method
 * or property, so passing any other type throws InvalidCastException. The nested ColumnAreaNums
 * holds two rod counts, two elong values and a position. ColumnAreaSet is a collection that also
 * tracks the smallest non-negative value passed to Add_As_t_min.
 */
using System;
using System.Collections.ObjectModel;
using EC2.Data;
using EC2.Data.Core;
using EC2.Calculation.Expertise;
using EC2.Properties;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// numberOfArms is a uint, so negative values cannot be passed; the other arguments go to
        /// CalcNumRods in the same order.
        /// </summary>
        internal static void CalcNumRodsFor(object element, object loadCase, bool includeMinimumReinforcement, uint numberOfArms) { CalcNumRods((ElementData)element, (LoadCase)loadCase, includeMinimumReinforcement, numberOfArms); }
        /// <summary>
        /// The two load cases go to CalculateReinforcementForSLS in the order given, and its result
        /// comes back typed as object.
        /// </summary>
        internal static object CalculateForLoadCasePairOf(object project, object loadCase1, object loadCase2) { return CalculateReinforcementForSLS((ProjectData)project, (LoadCase)loadCase1, (LoadCase)loadCase2); }
        /// <summary>
        /// The order of arguments matters: target is the instance whose UpdateResults runs, and
        /// source is what it reads from.
        /// </summary>
        internal static void UpdateLoadCaseResults(object target, object source) { ((LoadCase)target).UpdateResults((LoadCase)source); }
        internal static int GetRodsProvided(object rods) { return ((RodsData)rods).RodsProvided; }
        /// <summary>
        /// The text getters here and below return the Resources value typed as object, so callers
        /// must cast it back to use it as a string.
        /// </summary>
        internal static object GetNshouldBeNonZeroText() { return Resources.NshouldBeNonZero; }
        /// <summary>
        /// Use this overload for AllCalcTypeData; GetBundleUseSymmetricalReinforcement reads the
        /// same-named flag from a ColumnBundle, and the two are not interchangeable.
        /// </summary>
        internal static bool GetUseSymmetricalReinforcement(object data) { return ((AllCalcTypeData)data).UseSymmetricalReinforcement; }
        /// <summary>
        /// Returns the result of CalculateCrackStresses; f, h and i are passed through unchanged in
        /// that order, so callers must supply them in that sequence.
        /// </summary>
        internal static object ComputeRodsForCoreOf(object project, CalculationType calculationType, LoadsType loadsType, object loadCase1, object loadCase2, double f, double h, double i) { return CalculateCrackStresses((ProjectData)project, calculationType, loadsType, (LoadCase)loadCase1, (LoadCase)loadCase2, f, h, i); }
        /// <summary>
        /// The comparison is delegated to isLessThen on the first argument with the second as its
        /// operand, so swapping stress and other changes the question asked.
        /// </summary>
        internal static bool IsStressLessThan(object stress, LoadsType loadType, object other, CalculationData.StrengthCriterionType strengthCriterion, bool verifyCompressionZone)
        {
            return ((Calculator.StressAndCrack)stress).isLessThen(loadType, (Calculator.StressAndCrack)other, strengthCriterion, verifyCompressionZone);
        }
        /// <summary>
        /// isBMCalculated is passed straight through, and the double result is returned without
        /// change.
        /// </summary>
        internal static double DesignCalcSimpleBendingOf(object project, bool isBMCalculated) { return DesignCalcSimpleBending((ProjectData)project, isBMCalculated); }
        internal static void ULSDesignCalcSimpleBendingOf(object project, object loadCase) { ULSDesignCalcSimpleBending((ProjectData)project, (LoadCase)loadCase); }
        /// <summary>
        /// Only a Collection&lt;LoadCase&gt; or a subclass is accepted; a List&lt;LoadCase&gt; does
        /// not derive from Collection&lt;T&gt; and fails the cast.
        /// </summary>
        internal static int GetLoadCaseCount(object loadCases) { return ((Collection<LoadCase>)loadCases).Count; }
        internal static object GetAsmin(object area) { return ((AreaData)area).Asmin; }
        /// <summary>
        /// The two tension flags are separate properties, one per side, and are read and written
        /// independently here.
        /// </summary>
        internal static bool GetIsTension1(object area) { return ((AreaData)area).IsTension1; }
        internal static bool GetIsTension2(object area) { return ((AreaData)area).IsTension2; }
        internal static object GetReinforcementNotRequiredText() { return Resources.ForAGivenLoadReinforcementIsNotRequired; }
        internal static void SetIsTension2(object area, bool value) { ((AreaData)area).IsTension2 = value; }
        internal static void SetIsTension1(object area, bool value) { ((AreaData)area).IsTension1 = value; }
        /// <summary>
        /// The value must be an BraveRex.Data.DataCell; the same holds for every setter below that casts
        /// to DataCell.
        /// </summary>
        internal static void SetAsmin(object area, object value) { ((AreaData)area).Asmin = (BraveRex.Data.DataCell)value; }
        internal static object GetMmaxMustBePositiveText() { return Resources.MmaxMustBePositive; }
        internal static object GetMminMustBeNegativeText() { return Resources.MminMustBeNegative; }
        internal static object ULSDesignCalcForRectanglePositiveMoment(double d1, double d2, double M_sd) { return ULSDesignCalcSimpleBendingForRectangleForPositiveMoment(d1, d2, M_sd); }
        internal static object ULSDesignCalcForTPositiveMoment(double b, double Bf, double Hf, object shape, double d1, double d2, double M_sd, double N_sd) { return ULSDesignCalcSimpleBendingForTForPositiveMoment_Obvivel(b, Bf, Hf, (ShapeSettings)shape, d1, d2, M_sd, N_sd); }
        /// <summary>
        /// Swap12 changes the SBData instance in place; nothing is returned, so callers keep using
        /// the same reference.
        /// </summary>
        internal static void SwapSBData12(object data) { ((Calculator.SBData)data).Swap12(); }
        internal static void SetStrainsInConcrete(object result, object value) { ((ResultData)result).StrainsInConcrete = (BraveRex.Data.DataCell)value; }
        internal static void SetStrainsInSteel1(object result, object value) { ((ResultData)result).StrainsInSteel1 = (BraveRex.Data.DataCell)value; }
        internal static void SetStrainsInSteel2(object result, object value) { ((ResultData)result).StrainsInSteel2 = (BraveRex.Data.DataCell)value; }
        internal static object GetCalculationNotPossibleText() { return Resources.CalculationNotPossible; }
        /// <summary>
        /// The six doubles are forwarded in exactly this order with the SBData last, so the
        /// argument order must match CommonCalcSimpleBendingDesignCalcForRect.
        /// </summary>
        internal static void CommonCalcSimpleBendingDesignCalcForRectOf(double ξ, double ξ_lim, double d_eff, double bdaf, double μ_cs, double d1, double d2, object data) { CommonCalcSimpleBendingDesignCalcForRect(ξ, ξ_lim, d_eff, bdaf, μ_cs, d1, d2, (Calculator.SBData)data); }
        /// <summary>
        /// The table lookups here through GetKsiFromTable6FromCapacityCoeff forward to
        /// TableDataInterpolation, passing use62a and d1d through unchanged.
        /// </summary>
        internal static double GetEs1FromTable62(double x, bool use62a) { return TableDataInterpolation.Es1FromTable62(x, use62a); }
        internal static double GetKsiFromTable6FromEs1(double es1, double d1d, bool use62a) { return TableDataInterpolation.KsiFromTable6FromEs1(es1, d1d, use62a); }
        internal static double GetOmegaFromTable6(double x, double d1d, bool use62a) { return TableDataInterpolation.OmegaFromTable6(x, d1d, use62a); }
        internal static double GetCapacityCoeffFromTable6(double x, double d1d, bool use62a) { return TableDataInterpolation.CapacityCoeffFromTable6(x, d1d, use62a); }
        internal static double GetEc2FromTable63(double x, double d1d) { return TableDataInterpolation.Ec2FromTable63(x, d1d); }
        internal static double GetKsiFromTable6FromCapacityCoeff(double m_cs, double d1d, bool use62a) { return TableDataInterpolation.KsiFromTable6FromCapacityCoeff(m_cs, d1d, use62a); }
        /// <summary>
        /// The points must be a Point2d array; a list or other sequence fails the cast.
        /// </summary>
        internal static double GetFigureArea(object points) { return GetAreaOfFigure((Point2d[])points); }
        internal static double GetLineY(object line) { return ((Line2d)line).GetY(); }
        internal static bool GetBundleUseSymmetricalReinforcement(object bundle) { return ((ColumnBundle)bundle).UseSymmetricalReinforcement; }
        internal static void ULSDesignCalcBendingWithAxForceOf(object project, object loadCase) { ULSDesignCalcBendingWithAxForce((ProjectData)project, (LoadCase)loadCase); }
        internal static object GetCompressionZoneHeight(object result) { return ((ResultData)result).CompressionZoneHeight; }
        internal static object GetNMustBeNonZeroText() { return Resources.NMustBeNonZero; }
        internal static object GetMMustBeNonZeroText() { return Resources.MMustBeNonZero; }
        internal static void SetEccentricity(object area, object value) { ((AreaData)area).Eccentricity = (BraveRex.Data.DataCell)value; }
        /// <summary>
        /// The buckling getters read from a ColumnBundle, except GetEtot, which reads from a
        /// BucklingResult.
        /// </summary>
        internal static bool GetBucklingInZDirection(object bundle) { return ((ColumnBundle)bundle).BucklingInZDirection; }
        internal static object GetManualBucklingOnY(object bundle) { return ((ColumnBundle)bundle).ManualBucklingOnY; }
        internal static object GetEtot(object buckling) { return ((BucklingResult)buckling).Etot; }
        internal static double GetCapacityCoeffMaxFromTable63(double d1d) { return TableDataInterpolation.CapacityCoeffMaxFromTable63(d1d); }
        /// <summary>
        /// Math.Round without a mode rounds halves to the even neighbour, so 2.5 gives 2 and 3.5
        /// gives 4.
        /// </summary>
        internal static double RoundValue(double value) { return System.Math.Round(value); }
        /// <summary>
        /// Only positive infinity yields true; NaN and negative infinity both yield false.
        /// </summary>
        internal static bool IsPositiveInfinityValue(double value) { return double.IsPositiveInfinity(value); }
        internal static double GetShapeRodDiameter(object shape) { return ((ShapeSettings)shape).RodDiameter; }
        /// <summary>
        /// K1 and Vmin are returned as stored on the ShearCoefficients, typed as object.
        /// </summary>
        internal static object GetShearK1(object coefficients) { return ((ShearCoefficients)coefficients).K1; }
        internal static object GetVmin(object coefficients) { return ((ShearCoefficients)coefficients).Vmin; }
        internal static void SetTrdc(object shear, object value) { ((ShearData)shear).Trdc = (BraveRex.Data.DataCell)value; }
        internal static void SetIsNotRequired(object shear, bool value) { ((ShearData)shear).IsNotRequired = value; }
        internal static object GetShearIsNotRequiredText() { return Resources.ShearIsNotRequired; }
        internal static object GetTooSmallReinfAreaText() { return Resources.TooSmallReinfArea; }
        internal static void SetSpacing(object shear, object value) { ((ShearData)shear).Spacing = (BraveRex.Data.DataCell)value; }
        internal static void SetIsStressTooBig(object shear, bool value) { ((ShearData)shear).IsStressTooBig = value; }
        internal static object GetStressInConcreteTooBigText() { return Resources.StressInConcreteTooBig; }
        internal static object GetAcc(object area) { return ((AreaData)area).Acc; }
        internal static object GetStrainsInSteel1(object result) { return ((ResultData)result).StrainsInSteel1; }
        internal static object GetStrainsInSteel2(object result) { return ((ResultData)result).StrainsInSteel2; }
        /// <summary>
        /// The material must be a BraveRex.Data.Material, and Young is returned as stored.
        /// </summary>
        internal static object GetYoung(object material) { return ((BraveRex.Data.Material)material).Young; }
        internal static double GetKForAsminCrackRestriction(double flangeWidth, double webHeight) { return TableDataInterpolation.kForAsminCrackRestriction(flangeWidth, webHeight); }
        internal static object GetAnchorageCoefficients(object coefficients) { return ((Coefficients)coefficients).AnchorageCoefficients; }
        /// <summary>
        /// The anchorage getters cast to AnchorageCoefficients, which GetAnchorageCoefficients
        /// obtains from a Coefficients object.
        /// </summary>
        internal static object GetNu1(object coefficients) { return ((AnchorageCoefficients)coefficients).Nu1; }
        internal static object GetNu2(object coefficients) { return ((AnchorageCoefficients)coefficients).Nu2; }
        internal static object GetAlpha2(object coefficients) { return ((AnchorageCoefficients)coefficients).Alpha2; }
        internal static object GetAlpha5(object coefficients) { return ((AnchorageCoefficients)coefficients).Alpha5; }
        internal static object GetNoULSCasesText() { return Resources.NoULSCases; }
        /// <summary>
        /// Any value GetIssueCalcData returns is discarded by this wrapper.
        /// </summary>
        internal static void GetIssueCalcDataOf(object project) { GetIssueCalcData((ProjectData)project); }
        internal static void ClearLoadCaseDesignResults(object loadCase) { ((LoadCase)loadCase).ClearDesignResults(); }
        internal static int GetExpertiseResultId(object result) { return ((ExpertiseResult)result).Id; }

        /// <summary>
        /// Plain holder with public fields; nothing checks the rod counts, so negative values are
        /// stored as given.
        /// </summary>
        public class ColumnAreaNums
        {
            public int numRods1;
            public int numRods2;
            public double elong1;
            public double elong2;
            public double pos;

            /// <summary>
            /// All five fields keep their default of zero.
            /// </summary>
            public ColumnAreaNums()
            {
                // empty
            }

            /// <summary>
            /// Both rod counts start at zero, and elong1 and elong2 keep their default of zero.
            /// </summary>
            public ColumnAreaNums(double pos)
            {
                numRods1 = 0;
                numRods2 = 0;
                this.pos = pos;
            }

            /// <summary>
            /// elong1 and elong2 are not set here and stay zero until assigned directly.
            /// </summary>
            public ColumnAreaNums(double pos, int rods1, int rods2)
            {
                numRods1 = rods1;
                numRods2 = rods2;
                this.pos = pos;
            }

            /// <summary>
            /// elong1 and elong2 are left out of the text, and the doubles follow the current
            /// culture, so pos 1.5 may print as "1,5" under some cultures.
            /// </summary>
            public override string ToString()
            {
                return String.Format("pos: {0}, numRods1:{1}, numRods2:{2}",
                    pos, numRods1, numRods2);
            }

            /// <summary>
            /// True when neither count is positive: counts (0, 0) and (-1, 0) both give true, while
            /// (2, 0) gives false.
            /// </summary>
            public bool isNull { get { return numRods1 <= 0 && numRods2 <= 0; } }
        }

        public partial class ColumnAreaSet : ObservableCollection<AreaNums>
        {
            /// <summary>
            /// Starts at zero, but has_area_t_min being false means this zero is never compared
            /// against, so the first accepted value replaces it.
            /// </summary>
            private double area_t_min = 0.0;
            private bool has_area_t_min = false;

            /// <summary>
            /// Reads zero until a value is accepted, and zero is also a possible accepted value, so
            /// the getter alone cannot tell the two cases apart.
            /// </summary>
            public double As_t_min
            {
                get { return area_t_min; }
            }

            public void Add_As_t_min(double As_t)
            {
                // Negative candidates are dropped before the flag is set, so adding -1 and then 3
                // stores 3.
                if (As_t < 0) return;

                // The first candidate is always stored; after that a candidate replaces the stored
                // value only when it is not greater than or equal to it. A NaN candidate passes the
                // check above, fails every comparison here, and so is stored.
                if (!has_area_t_min || !(As_t >= area_t_min)) area_t_min = As_t;
                // Set after any accepted candidate, so adding 5, 2 and then 4 stores 5, then 2,
                // and then keeps 2.
                has_area_t_min = true;
            }
        }
    }
}
