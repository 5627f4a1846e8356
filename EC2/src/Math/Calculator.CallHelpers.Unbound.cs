// Readable call helpers of the Calculator.CallHelpers pieces that can't compile, moved here unchanged from their pieces: each forwards to a
// method, type or member that exists nowhere (ComputeVrdcReq, DictionaryAccessMethod, ReinforcementZoneList's
// DeleteReinfZoneWithCorrectLink, BuildShearData, CotManual, SectionFactor, calculateAsmin, ShearCalc ...), and nothing calls
// them. CalcShearSolution and MergeSegments are the twins of EvaluateShearRange and CalcVerticalForceZoneAreas, which stand
// in Calculator.VerticalForceZones.cs, also out of the build. This file stays out of the build (EC2.csproj, group Calculator).
using System;
using System.Runtime.CompilerServices;
using BraveRex.Data;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    public static partial class Calculator
    {
        // From Calculator.CallHelpers.ForcesAndRods.cs
	///<summary>Init dictionary</summary>
	///<param name="session">Dictionary access method</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitDictionary(object session) => ((DictionaryAccessMethod)session).Init();

	///<summary>Set dictionary</summary>
	///<param name="session">Local dictionary</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDictionary(object session) => ((DictionaryAccessMethod)session).Set();

	///<summary>Calculate VRDc requirement data</summary>
	///<param name="data">Project data</param>
	///<param name="vrdc_req">VRDc value</param>
	///<returns>Calculated data</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CalculateVrdcReq(object data, double vrdc_req) => ComputeVrdcReq((ProjectData)data, vrdc_req);

	///<summary>Get spacing and shear forces</summary>
	///<param name="project">Current project</param>
	///<param name="column">Current column</param>
	///<param name="curveType">Type of curve</param>
	///<param name="step">Step</param>
	///<param name="startPosition">Start position of curve</param>
	///<returns>Spacing intervals list</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSpacingForces(object project, object column, MinMaxPoint.CurveType curveType,
        double step, double startPosition) => CalculateSpacingForces((ProjectData)project, (ColumnBundle)column, curveType, step, startPosition);

	///<summary>Copy min max store to shear reinforcement min max list</summary>
	///<param name="storedForceIntervals">Stored zones</param>
	///<param name="calculatedBarSpacingMins">Calculated minimum zones</param>
	///<param name="calculatedBarSpacingMaxs">Calculated maximum zones</param>
	///<param name="min">Minimum</param>
	///<param name="max">Maximum</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyMinMaxTo(object storedForceIntervals, object calculatedBarSpacingMins,
        object calculatedBarSpacingMaxs, double min, double max)
            => CopyMinMaxIntervals((ReinforcementZoneList)storedForceIntervals, (ReinforcementZoneList)calculatedBarSpacingMins, (ReinforcementZoneList)calculatedBarSpacingMaxs, min, max);

	///<summary>Delete required reinforcement zones</summary>
	///<param name="spacingReinforcement">Spacing reinforcement</param>
	///<param name="i">Index of deleting zone</param>
	///<returns>Deleted zone</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DeleteRequiredReinforcementZones(object spacingReinforcement, int i) => ((ReinforcementZoneList)spacingReinforcement).DeleteReinfZoneWithCorrectLink(i);

        // From Calculator.CallHelpers.CurvesAndSections.cs
        /// <summary>
        /// The returned object is whatever BuildShearData creates. It is not stored on the project
        /// here; SetShear does that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateShearData(object project, double value)
        {
            return BuildShearData((ProjectData)project, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcZones(object project, object bundle)
        {
            CalculateZones((ProjectData)project, (ReinforcementBundle)bundle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcShearSolution(object project, object bundle, MinMaxPoint.CurveType curveType, double d, double e)
        {
            return FindShearSolution((ProjectData)project, (ReinforcementBundle)bundle, curveType, d, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MergeSegments(object first, object second, object target, double d, double e)
        {
            // The first two segments are combined into the third. All three must be
            // Calculator.Segment.
            CombineSegments((Calculator.Segment)first, (Calculator.Segment)second, (Calculator.Segment)target, d, e);
        }

        // From Calculator.CallHelpers.ShearAndMessages.cs
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeCotManual(double first, double second)
    {
      return CotManual(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeSectionFactor(SectionType section)
    {
      return SectionFactor(section);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeEvaluatePair(double first, double second)
    {
      return EvaluatePair(first, second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeGetShapePoints(object shape, double value)
    {
      return GetShapePoints((ShapeSettings)shape, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeProcessContour(object points, object shape)
    {
      return ProcessContour((Point2d[])points, (ShapeSettings)shape);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeTransformValue(double value)
    {
      return TransformValue(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeCalculateLoadCase(object project, object loadCase)
    {
      return CalculateLoadCase((ProjectData)project, (LoadCase)loadCase);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeSectionCoefficient(SectionType section, double value)
    {
      return SectionCoefficient(section, value);
    }

        // From Calculator.CallHelpers.GeometryAndDeflection.cs
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckValue(object checker, double value)
        {
            // The checker must be the exact nested type named in the cast, or it throws
            // InvalidCastException.
            return ((FAGIPJKDFHJCGKPLAPCKEIFGGOMACOBLCAIH.FHPBENDJHNADGNFJEDBKLGOCAPIOGCBHMFFP)checker).EJPMIOFHBIJBMEFMKDLABPGIANPPPNKHPILI(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ComputeBucklingValue(Calculator.MLGFGBFOIDCGNEOLJMLNHGJLLIHNFDNBDNAO data)
        {
            return GJPCHOBNPILMDHFJAIMAHKHIDIMJGGEFMOPI(data);
        }

        // From Calculator.CallHelpers.BendingDesign.cs
        internal static void CalcBendingMomentForNecessarySteelArea(object project, object loadCase) { calculateBendingMomentForNecessarySteelArea((ProjectData)project, (LoadCase)loadCase); }

        internal static double ComputeMuCsFor(object element, object loadCase, object stressAndCrack) { return computeMu_cs((ElementData)element, (LoadCase)loadCase, (Calculator.StressAndCrack)stressAndCrack); }

        internal static void CalculateAreasOfTensionOf(object loadCase, CalculationData.ReinforcementType reinforcementType, double value) { calculateAreasOfTension((LoadCase)loadCase, reinforcementType, value); }

        internal static void CalculateAreaOf(object area) { calculateArea((AreaData)area); }
        internal static void CalculateAsminOf(object data, double value) { calculateAsmin((AllCalcTypeBase)data, value); }

        internal static void CalculateAreasOfCompressionOf(object loadCase, CalculationData.ReinforcementType reinforcementType, double value) { calculateAreasOfCompression((LoadCase)loadCase, reinforcementType, value); }

        internal static double ShearCapacityCalcOf(object project, object loadCase) { return ShearCapacityCalc((ProjectData)project, (LoadCase)loadCase); }
        internal static double ShearCalcOf(object project, object loadCase) { return ShearCalc((ProjectData)project, (LoadCase)loadCase); }
        internal static double MMinVMinModMaxOf(object project, object loadCase) { return MMinVMinModMax((ProjectData)project, (LoadCase)loadCase); }

        internal static double GetSectionTypeCoefficient(SectionType sectionType) { return sectionTypeCoefficient(sectionType); }

        internal static double GetRightPartValue(object shape) { return rightPartValue((ShapeSettings)shape); }

        internal static void CalcPassiveTensionReinforcement(object project) { passiveTensionReinforcement((ProjectData)project); }
    }
}
