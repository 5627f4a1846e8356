/*
 * Adapters that let callers holding plain object references read or set properties on the
 * calculator's data model and run its curve, section, rod and vertical-force routines. Each method
 * casts its object arguments to one concrete type, then does a single member access or forwards to
 * another Calculator method, and hands back that result unchanged. Results declared as object must
 * be cast back by the caller to the member's real type. Every helper is marked NoInlining, so the
 * JIT keeps each one as a separate call. No state is held here, and an argument of the wrong
 * runtime type throws InvalidCastException at its cast.
 */
using System;
using System.Collections.Generic;
using EC2.Data;
using System.Windows;
using System.Resources;
using System.Collections.ObjectModel;
using BraveRex.Data;
using EC2.Data.Core;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Sets X on the MinMaxPoint object itself; the assignment compiles only because
        /// MinMaxPoint is a class, so a null point gets past the cast and throws
        /// NullReferenceException at the assignment. GetPointX below reads the same property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPointX(object point, double value)
        {
            ((MinMaxPoint)point).X = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConstantSpacing(object data)
        {
            // The property value comes back typed as object, so the caller must cast it back to
            // the property's own type before using it.
            return ((VerticalForceData)data).ConstantSpacing;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Floor(double value)
        {
            // Rounds toward negative infinity, so 1.5 gives 1 but -1.5 gives -2; NaN and
            // infinities come back unchanged.
            return System.Math.Floor(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLengthI(object bundle)
        {
            // LengthI is returned as object; EnvelopeType in the next helper keeps its enum type,
            // so it needs no cast by the caller.
            return ((ReinforcementBundle)bundle).LengthI;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BeamEnvelopeType GetEnvelopeType(object bundle)
        {
            return ((ReinforcementBundle)bundle).EnvelopeType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMomentFactorA(object data)
        {
            // MomentFactorA and MomentFactorC below are read from the same BendingMomentData, and
            // each comes back typed as object.
            return ((BendingMomentData)data).MomentFactorA;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMomentFactorC(object data)
        {
            return ((BendingMomentData)data).MomentFactorC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMinMaxPointsInRange(object curve, object range)
        {
            // The range must be an Interval1d; the overload with an extra double argument is
            // wrapped by GetMinMaxPointsInRangeExtended further down.
            return ((MinMaxCurve)curve).MinMaxPointsInRange((Interval1d)range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBeamCases(object bundle)
        {
            // BeamCases is handed back as object, so the caller must cast it to the collection's
            // real type.
            return ((ReinforcementBundle)bundle).BeamCases;
        }

        /// <summary>
        /// This helper and GetCurveExtremums share a signature but differ in the curve they accept:
        /// here the curve must be a BeamCurve, there a MinMaxCurve, so picking the wrong one for a
        /// curve's runtime type fails at the cast. In both, result must be a MinMaxCurve and the
        /// bool is passed through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateCurveExtremums(object curve, object range, object result)
        {
            return ((BeamCurve)curve).CalculateAllExtremums((Interval1d)range, (MinMaxCurve)result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetCurveExtremums(object curve, object range, object result)
        {
            return ((MinMaxCurve)curve).GetAllExtremums((Interval1d)range, (MinMaxCurve)result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RemoveSectionReasons(object sections, ReinforcementSection.Reason filter)
        {
            // The int comes straight from ReinforcementSectionList.RemoveReasons; beam lists take
            // ReinforcementSection.Reason, while column lists use RemoveColumnSectionReasons with
            // their own enum.
            return ((ReinforcementSectionList)sections).RemoveReasons(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSection(object sections, ReinforcementSection.Reason reason, int index, double position)
        {
            // The new section returned by the list is handed back as object; reason, index and
            // position keep their order.
            return ((ReinforcementSectionList)sections).AddSection(reason, index, position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseCharacterSections(object data)
        {
            // Beam data is read here; GetColumnUseCharacterSections reads the same flag from
            // ColumnBendingMomentData.
            return ((BendingMomentData)data).UseCharacterSections;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateBundleExtremums(object bundle, object range, object result)
        {
            // Nothing is returned, so whatever the calculation produces is left in the MinMaxCurve
            // passed as result or in the bundle; the column version casts the bundle to
            // ColumnBundle instead.
            CalculateBendingMomentExtremums((ReinforcementBundle)bundle, (Interval1d)range, (MinMaxCurve)result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurvePoint(object curve, int index)
        {
            // The valid index range and the behaviour for an out-of-range index are those of the
            // MinMaxCurve indexer.
            return ((MinMaxCurve)curve)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPointX(object point)
        {
            return ((MinMaxPoint)point).X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNaN(double value)
        {
            // Needed because NaN compares unequal to everything, itself included, so value ==
            // double.NaN is always false.
            return double.IsNaN(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SectionHasReason(object section, ReinforcementSection.Reason reason)
        {
            return ((ReinforcementSection)section).HasReason(reason);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareSectionPosition(object section, double pos)
        {
            // The int is ReinforcementSection.ComparePosition's result unchanged, so its sign
            // meaning is the one defined there.
            return ((ReinforcementSection)section).ComparePosition(pos);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSectionPosition(object section)
        {
            // Position comes back as object, while Index in the next helper is a plain int.
            return ((ReinforcementSection)section).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSectionIndex(object section)
        {
            return ((ReinforcementSection)section).Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RemoveUnreasonedSections(object sections)
        {
            // The int comes from the list's RemoveUnreasonedSections unchanged;
            // RemoveUnreasonedColumnSections does the same for column lists.
            return ((ReinforcementSectionList)sections).RemoveUnreasonedSections();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RemoveColumnSectionReasons(object sections, ColumnReinforcementSection.Reason filter)
        {
            // Works on a whole column section list and returns an int, while
            // RemoveColumnSectionReason below works on one section and returns a bool, although
            // both call a method named RemoveReasons.
            return ((ColumnReinforcementSectionList)sections).RemoveReasons(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ColumnSectionHasReason(object section, ColumnReinforcementSection.Reason reason)
        {
            return ((ColumnReinforcementSection)section).HasReason(reason);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RemoveColumnSectionReason(object section, ColumnReinforcementSection.Reason reason)
        {
            // Takes a single ColumnReinforcementSection; a list passed here fails the cast.
            return ((ColumnReinforcementSection)section).RemoveReasons(reason);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddColumnSection(object sections, ColumnReinforcementSection.Reason reason, int index, double position)
        {
            // Column counterpart of AddSection: reason, index and position go to the list in the
            // same order, and the added section comes back as object.
            return ((ColumnReinforcementSectionList)sections).AddSection(reason, index, position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetColumnUseCharacterSections(object data)
        {
            return ((ColumnBendingMomentData)data).UseCharacterSections;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateColumnExtremums(object bundle, object range, object result)
        {
            // Column counterpart of CalculateBundleExtremums, forwarding to
            // CalculateBendingMomentExtremumsForColumn with the bundle cast to ColumnBundle.
            CalculateBendingMomentExtremumsForColumn((ColumnBundle)bundle, (Interval1d)range, (MinMaxCurve)result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddColumnSections(object sections, int divisions, double length)
        {
            // Unlike AddColumnSection, no reason or position is given; divisions and length go to
            // the list, and its int result is returned as is.
            return ((ColumnReinforcementSectionList)sections).AddSections(divisions, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RemoveUnreasonedColumnSections(object sections)
        {
            return ((ColumnReinforcementSectionList)sections).RemoveUnreasonedSections();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DifferentiateCurve(object curve)
        {
            // Returns the bool from BeamCurve.Differentiate unchanged.
            return ((BeamCurve)curve).Differentiate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateCurveMinMax(object curve, object range)
        {
            // Three min/max wrappers: a BeamCurve over an Interval1d here, a MinMaxCurve over an
            // Interval1d next, then a BeamCurve at one x; each returns the curve's result as
            // object.
            return ((BeamCurve)curve).CalculateMinMax((Interval1d)range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateMinMaxCurveMinMax(object curve, object range)
        {
            return ((MinMaxCurve)curve).CalculateMinMax((Interval1d)range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateCurveMinMaxAt(object curve, double x)
        {
            return ((BeamCurve)curve).CalculateMinMax(x);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMinMaxPointsInRangeExtended(object curve, object range, double ext)
        {
            // Same as GetMinMaxPointsInRange but passes ext as the extra double to the
            // MinMaxPointsInRange overload.
            return ((MinMaxCurve)curve).MinMaxPointsInRange((Interval1d)range, ext);
        }

        /// <summary>
        /// Sets only the IssueData flag; the ProjectData flag has its own setter in the next
        /// helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIssueIsClone(object issue, bool value)
        {
            ((IssueData)issue).IsClone = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProjectIsClone(object project, bool value)
        {
            ((ProjectData)project).IsClone = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool BundleHasInputDataFor(object bundle, ReinforcementDesignType designType)
        {
            // Combined with GetDesignType below, a caller can test whether a bundle has input for
            // its own design type.
            return ((ReinforcementBundle)bundle).HasInputDataFor(designType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ReinforcementDesignType GetDesignType(object bundle)
        {
            return ((ReinforcementBundle)bundle).DesignType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetHasSLSLoads(object bundle)
        {
            // A false result here is the case in which the NoSLSLoad text from the next helper can
            // be shown.
            return ((ReinforcementBundle)bundle).HasSLSLoads;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoSLSLoadText()
        {
            // The generated resource class looks this string up through its ResourceManager for
            // its Culture setting, which falls back to the current UI culture when unset, so the
            // text depends on the running culture.
            return EC2.Properties.Resources.NoSLSLoad;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcVerticalForce(object project, object original)
        {
            // Both arguments must be ProjectData and keep their order: project first, original
            // second. CalcMainBars below follows the same pattern.
            CalcReinforcementVerticalForce((ProjectData)project, (ProjectData)original);
        }

        /// <summary>
        /// The setters and getters for IsBMCalculated, IsVFCalculated and IsRDCalculated only read
        /// or write the flag; nothing here checks or clears them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBMCalculated(object bundle, bool value)
        {
            ((ReinforcementBundle)bundle).IsBMCalculated = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcMainBars(object project, object original)
        {
            CalcReinforcementMainBars((ProjectData)project, (ProjectData)original);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDrawStep(object drawData)
        {
            // Step is a double, so it comes back without a cast, unlike the object-typed helpers.
            return ((ReinforcementDrawData)drawData).Step;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMaterialName(object material)
        {
            return ((Material)material).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillAreaSet(object areaSet, object rods, object steelGrade, double start, double end)
        {
            // A null steelGrade passes the string cast as null, while a non-string throws; the
            // other arguments go to BuildMainRods in the same order.
            BuildMainRods((Calculator.AreaSet)areaSet, (MainRodDataCollection)rods, (string)steelGrade, start, end);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRodListCount(object rods)
        {
            // This count casts to List<MainRodData>, while ClearRods and GetRodCollectionCount
            // cast to Collection<MainRodData>, so each needs an object of its own matching type.
            return ((List<MainRodData>)rods).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearRods(object rods)
        {
            ((Collection<MainRodData>)rods).Clear();
        }

        /// <summary>
        /// Writes Index on the rod object in place; reading its Number uses GetRodNumber, a
        /// different property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodIndex(object rod, int value)
        {
            ((MainRodData)rod).Index = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsVFCalculated(object bundle)
        {
            return ((ReinforcementBundle)bundle).IsVFCalculated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetZoneNumber(object zone)
        {
            // Reads the zone's Number; SetZoneNumber near the end writes it.
            return ((ReinforcementZone)zone).Number;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStirrupsMaterial(object element)
        {
            // Material and thickness of the stirrups are both handed back as object.
            return ((ElementData)element).StirrupsMaterial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStirrupsThickness(object element)
        {
            return ((ElementData)element).StirrupsThickness;
        }

        /// <summary>
        /// Replaces the draw data's MainRodDataCollection with the given collection, cast from
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainRodDataCollection(object drawData, object rods)
        {
            ((ReinforcementDrawData)drawData).MainRodDataCollection = (MainRodDataCollection)rods;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRDCalculated(object bundle, bool value)
        {
            ((ReinforcementBundle)bundle).IsRDCalculated = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PlaceRod(object rods, object steelGrade, double c, double d, double e, double f, double h, double i, MainRodType type, object areaSet)
        {
            // c to i go to SplitLongRod by position, so the order at the call site sets their
            // meaning; the rod type and area set come last, and the double result is returned as
            // is.
            return SplitLongRod((MainRodDataCollection)rods, (string)steelGrade, c, d, e, f, h, i, type, (Calculator.AreaSet)areaSet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxLbdInt(object areaSet, double Xcoord)
        {
            // Returns the double from FindMaxLbdIntXcoord for the given area set and x coordinate.
            return FindMaxLbdIntXcoord((Calculator.AreaSet)areaSet, Xcoord);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRodNumber(object rod)
        {
            // The rod getters from here on each read one MainRodData property; Number is an int,
            // and Length, the two Lbd values and Diameter are doubles.
            return ((MainRodData)rod).Number;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRodLength(object rod)
        {
            return ((MainRodData)rod).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRodLeftLbd(object rod)
        {
            return ((MainRodData)rod).Left_Lbd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRodRightLbd(object rod)
        {
            return ((MainRodData)rod).Right_Lbd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRodDiameter(object rod)
        {
            return ((MainRodData)rod).Diameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt32(double value)
        {
            // Rounds to the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4; NaN
            // or a value outside the Int32 range throws OverflowException.
            return Convert.ToInt32(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CalculateRodEnd(double a, double b, double c, double d, object areaSet, bool f)
        {
            // The arguments are passed to CalculateReductionInDiameter in the same order. Only the area set is cast.
            return CalculateReductionInDiameter(a, b, c, d, (Calculator.AreaSet)areaSet, f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MainRodType GetRodType(object rod)
        {
            // Type keeps its MainRodType, and EndXPosition in the next helper is a double, so
            // neither needs a cast.
            return ((MainRodData)rod).Type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRodEndXPosition(object rod)
        {
            return ((MainRodData)rod).EndXPosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRodSteelGrade(object rod)
        {
            // SteelGrade comes back as object; FillAreaSet and PlaceRod cast their steelGrade
            // argument to string.
            return ((MainRodData)rod).SteelGrade;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRodCollectionCount(object rods)
        {
            return ((Collection<MainRodData>)rods).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Round(double value, int digits)
        {
            // Midpoints go to the even digit, so Round(0.125, 2) gives 0.12; digits outside 0 to
            // 15 throw ArgumentOutOfRangeException.
            return System.Math.Round(value, digits);
        }

        /// <summary>
        /// Writes the Reinforcement property of CalculationData, the property backing the
        /// ReinforcementType setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetReinforcementType(object calculation, CalculationData.ReinforcementType value)
        {
            ((CalculationData)calculation).Reinforcement = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCalcType(object issue, CalculationType value)
        {
            ((IssueData)issue).CalcType = value;
        }

        /// <summary>
        /// The target must be an AllCalcTypeBase, which holds LoadType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLoadType(object calcType, LoadsType value)
        {
            ((AllCalcTypeBase)calcType).LoadType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSimpleBending(object bundle)
        {
            // SimpleBending is read from an AllCalcTypeBundle and returned as object.
            return ((AllCalcTypeBundle)bundle).SimpleBending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIncludeMinimumReinforcement(object data)
        {
            // IncludeMinimumReinforcement and LongTermParticipation below come from the same
            // BendingMomentData.
            return ((BendingMomentData)data).IncludeMinimumReinforcement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLongTermParticipation(object data)
        {
            return ((BendingMomentData)data).LongTermParticipation;
        }

        /// <summary>
        /// The getter casts to BendingMomentData but the setter below casts to AllCalcTypeData, so
        /// each needs an object of its own matching type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseCrackRestriction(object data)
        {
            return ((BendingMomentData)data).UseCrackRestriction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseCrackRestriction(object data, bool value)
        {
            ((AllCalcTypeData)data).UseCrackRestriction = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsBMCalculated(object bundle)
        {
            return ((ReinforcementBundle)bundle).IsBMCalculated;
        }

        /// <summary>
        /// Reads the ShiftMomentCurve flag from BendingMomentData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetShiftMomentCurve(object data)
        {
            return ((BendingMomentData)data).ShiftMomentCurve;
        }

        /// <summary>
        /// Mmax, Mmin and M each take a DataCell; the cell object is stored on the load in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMmax(object load, object cell)
        {
            ((LoadData)load).Mmax = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMmin(object load, object cell)
        {
            ((LoadData)load).Mmin = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetM(object load, object cell)
        {
            ((LoadData)load).M = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadCases(object data)
        {
            // LoadCases is read from AllCalcTypeData, not from BendingMomentData.
            return ((AllCalcTypeData)data).LoadCases;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLbdComp(object result)
        {
            // Lbd_comp and Lbd_tens are read from the same ResultData, each returned as object.
            return ((ResultData)result).Lbd_comp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLbdTens(object result)
        {
            return ((ResultData)result).Lbd_tens;
        }

        /// <summary>
        /// Calls Add_As_t_min on the area set; GetAsTMin further down reads As_t_min back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddAsTMin(object areaSet, double As_t)
        {
            ((Calculator.AreaSet)areaSet).Add_As_t_min(As_t);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRodsProvided1(object rods)
        {
            // RodsProvided1 and RodsProvided2 are separate int properties of the same RodsData.
            return ((RodsData)rods).RodsProvided1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRodsProvided2(object rods)
        {
            return ((RodsData)rods).RodsProvided2;
        }

        /// <summary>
        /// MaxSpacing is handed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMaxSpacing(object shear)
        {
            return ((ShearData)shear).MaxSpacing;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcVerticalForceSolution(object bundle, double V, MinMaxPoint.CurveType curveType)
        {
            // V and curveType go to CalculateVerticalForceSolution unchanged, after the bundle is
            // cast to ReinforcementBundle.
            return CalculateVerticalForceSolution((ReinforcementBundle)bundle, V, curveType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetZoneLength(object zone)
        {
            // The zone length comes back as object, not as a double.
            return ((ReinforcementZone)zone).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcMinMaxVerticalForce(object bundle, object range)
        {
            // Range overload; CalcMinMaxVerticalForceAt at the end calls the overload that takes
            // one position.
            return CalculateMinMaxVerticalForce((ReinforcementBundle)bundle, (Interval1d)range);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentCoefficients(object general)
        {
            // These three getters form a chain: GeneralData gives the current coefficients, those
            // give ShearCoefficients, and those give CRdc, each as object for the next cast.
            return ((GeneralData)general).CurrentCoefficients;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetShearCoefficients(object coefficients)
        {
            return ((Coefficients)coefficients).ShearCoefficients;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCRdc(object coefficients)
        {
            return ((ShearCoefficients)coefficients).CRdc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsAuto(object cell)
        {
            // Reads the IsAuto flag of a DataCell; SetCrd and SetZoneAsI below also store DataCell
            // values.
            return ((DataCell)cell).IsAuto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCrd(object shear, object cell)
        {
            ((ShearData)shear).Crd = (DataCell)cell;
        }

        /// <summary>
        /// Reads the flag from VerticalForceData, not from BendingMomentData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetOverrideMinimumReinforcement(object data)
        {
            return ((VerticalForceData)data).OverrideMinimumReinforcement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBendingMomentNotDoneText()
        {
            // Same resource lookup as GetNoSLSLoadText, for the bending-moment-not-done message.
            return EC2.Properties.Resources.BendingMomentCalculationIsNotDone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAsTMin(object areaSet)
        {
            return ((Calculator.AreaSet)areaSet).As_t_min;
        }

        /// <summary>
        /// Calculation is read from ElementData and returned as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCalculation(object element)
        {
            return ((ElementData)element).Calculation;
        }

        /// <summary>
        /// Replaces the ShearData held by the AllCalcTypeData with the given one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCalcTypeShear(object data, object shear)
        {
            ((AllCalcTypeData)data).Shear = (ShearData)shear;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ArrangementType GetArrangement(object data)
        {
            return ((VerticalForceData)data).Arrangement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetZoneCount(object zones)
        {
            // The zones object must be a Collection<ReinforcementZone>.
            return ((Collection<ReinforcementZone>)zones).Count;
        }

        /// <summary>
        /// Stores the DataCell as the zone's AsI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetZoneAsI(object zone, object cell)
        {
            ((ReinforcementZone)zone).AsI = (DataCell)cell;
        }

        /// <summary>
        /// The bool comes from IsZoneSusceptibleToShear and is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcZoneReinforcement(object project, object bundle, double value, object zone)
        {
            // The four arguments keep their order; value is the only one passed without a cast.
            return IsZoneSusceptibleToShear((ProjectData)project, (ReinforcementBundle)bundle, value, (ReinforcementZone)zone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetZoneNumber(object zone, int value)
        {
            ((ReinforcementZone)zone).Number = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcMinMaxVerticalForceAt(object bundle, double position)
        {
            // Same as CalcMinMaxVerticalForce, but calls the overload that takes one double
            // position instead of an Interval1d.
            return CalculateMinMaxVerticalForce((ReinforcementBundle)bundle, position);
        }

    }
}
