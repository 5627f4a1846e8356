using System;
using BraveRex.Data;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    // Short call helpers that the Calculator.CallHelpers pieces hold no readable twin for, each written from what its callers pass and expect.
    public static partial class Calculator
    {
        /// <summary>
        /// Throws when cell is not a DataCell; the result is a boxed double.
        /// </summary>
        private static object CellToBoxedDouble(object cell) => (double)(DataCell)cell;
        private static object GetAnalysis(object issue) => ((IssueData)issue).Analysis;
        private static double Abs(double value) => System.Math.Abs(value);
        /// <summary>
        /// Math.Sign returns -1, 0 or 1 as an int, widened here; it throws ArithmeticException for
        /// NaN.
        /// </summary>
        private static double Sign(double value) => System.Math.Sign(value);
        /// <summary>
        /// The static object.Equals is true when both are null, false when only one is, and
        /// compares boxed values by value.
        /// </summary>
        private static bool AreEqual(object a, object b) => object.Equals(a, b);
        private static DataCell ToDataCell(double value) => (DataCell)value;

        // Issue, bundle and case members.
        private static object GetIssueCurrent(object issue) => ((IssueData)issue).Current;
        private static object GetBundleCurrent(object bundle) => ((AllCalcTypeBase)bundle).Current;
        private static LoadsType GetBundleLoadType(object bundle) => ((AllCalcTypeBase)bundle).LoadType;
        private static object GetAFWithBending(object bundle) => ((AllCalcTypeBundle)bundle).AFWithBending;
        private static CalculationGroup GetCalcGroup(object issue) => ((IssueData)issue).CalcGroup;
        private static bool GetUseBuckling(object data) => ((AllCalcTypeData)data).UseBuckling;
        internal static object GetBucklingY(object data) => ((AllCalcTypeData)data).BucklingY;
        private static object GetResultBucklingY(object result) => ((ResultData)result).BucklingY;
        private static object GetResultBucklingZ(object result) => ((ResultData)result).BucklingZ;
        private static void SetResultBucklingY(object result, object buckling) => ((ResultData)result).BucklingY = (BucklingResult)buckling;
        private static double GetShapeWidth(object shape) => ((ShapeSettings)shape).Width;
        private static double GetShapeDistanceToEdge(object shape) => ((ShapeSettings)shape).DistanceToEdge;
        private static bool GetUseD1D2(object shape) => ((ShapeSettings)shape).UseD1D2;
        private static object GetConstructionStandard(object calculation) => ((CalculationData)calculation).ConstructionStandard;
        private static string GetCultureName(object culture) => ((System.Globalization.CultureInfo)culture).Name;
        private static CalculationData.CrackCalculationStandardType GetCrackCalculationStandard(object calculation) => ((CalculationData)calculation).CrackCalculationStandard;
        private static CalculationData.WaterProofType GetWaterProof(object calculation) => ((CalculationData)calculation).WaterProof;
        private static double GetPoint2dY(object point) => ((Point2d)point).Y;
        private static double GetShapeDiameter(object shape) => ((ShapeSettings)shape).Diameter;
        private static double GetCaseAs1(LoadCase loadCase) => (double)loadCase.Area.As1;
        private static double GetCaseAs2(LoadCase loadCase) => (double)loadCase.Area.As2;
        private static object GetAreaEccentricity(object area) => ((AreaData)area).Eccentricity;
        internal static CalculationType GetIssueCalcType(object issue) => ((IssueData)issue).CalcType;
        /// <summary>
        /// IList.Clear throws NotSupportedException for a fixed-size or read-only list, such as an
        /// array.
        /// </summary>
        private static void ClearList(object collection) => ((System.Collections.IList)collection).Clear();
        private static double FromPromilValue(double promil) => promil.PromilToValue();
        // Column design (CalcColumnReinforcement).
        private static object GetColumnBendingMoment(object column) => ((ColumnBundle)column).ColumnBendingMoment;
        /// <summary>
        /// An exact enum match; a combined flag value matches only itself.
        /// </summary>
        private static bool IsColumnDesignType(ColumnBundle bundle, ColumnDesignType designType) => bundle.ColumnDesignType == designType;
        /// <summary>
        /// The cast throws if the message object is not a string.
        /// </summary>
        private static string GetUnsupportedDesignTypeMessage() => (string)GetCalculationIsNotImplementedMessage();

        // Beam bars (Calculator.MainRodLayout): cached selectors of the largest bar count of a layer (GetRodCount1/2).
        private static Func<AreaNums, int> rodCount1Selector, rodCount2Selector;

        // Geometry helpers of the section routines (Calculator.FigureGeometry).
        private static double GetAreaOfTriangle(Triangle triangle) => triangle.GetArea();
        private static Point2d GetCentroidOfTriangle(Triangle triangle) => triangle.GetGravityCenter();
        private static double GetAngle(Vector2d from, Vector2d to) => from.AngleTo(to);

        // Section and material values of the creep and cracked-section routines (Calculator.CreepAndSecondMoment).
        private static double GetOverallWidth(ShapeSettings section) => section.TopFlangeWidth;
        private static double GetWebWidth(ShapeSettings section) => section.Width;
        private static double AreaOfConcreteSection(ShapeSettings section) => section.Area;
        private static double GetDryingPerimeter(ShapeSettings section) => section.Perimeter;
        /// <summary>
        /// Both material getters return the stored object, not a number.
        /// </summary>
        private static object GetConcreteMat(Material material) => material.f_cm;
        private static object GetElasticMaterial(Material material) => material.E_cm;
        private static double GetMeanStrength(double value) => value.ValueToMega();
        /// <summary>
        /// Lengths are passed on in millimetres.
        /// </summary>
        private static double Normalize(double length) => length.ValueToMilli();
        private static double Min(double a, double b) => System.Math.Min(a, b);

        // Start-up hook left by the obfuscator in the static constructor; it does nothing.
        private static void azh() { }
        private static double Sqrt(double value) => System.Math.Sqrt(value);
        // Strains are compared with the yield strain after rounding off the last digits of floating-point noise.
        private static double Rounded(double value) => System.Math.Round(value, 9);

        // Table 6.2 and 6.3 values (EC2.Data.TableDataInterpolation).
        internal static double GetCapacityCoeffFromTable62(double x, bool use62a) => TableDataInterpolation.CapacityCoeffFromTable62(x, use62a);
        internal static double GetEs1FromTable6(double x, double d1d, bool use62a) => TableDataInterpolation.Es1FromTable6(x, d1d, use62a);
        private static double GetEs2FromTable6(double x, double d1d, double d2d, bool use62a) => TableDataInterpolation.Es2FromTable6(x, d1d, d2d, use62a);

    }
}
