/*
 * Thin call-through helpers for the static Calculator class, all marked NoInlining so the JIT
 * keeps each as its own call. Most take loosely typed object arguments and cast them to the
 * concrete data, material, geometry or resource type before reading a member, writing a member or
 * forwarding to another Calculator routine, such as the shear, torsion, biaxial bending and convex
 * hull code. No helper keeps state of its own; any state touched lives in the passed objects or in
 * static sources such as Resources, Culture and NationalAnnexContext. An argument of the wrong
 * runtime type makes the cast throw InvalidCastException before any work is done.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using EC2.Data;
using EC2.Math.Algorithms;
using EC2.NationalAnnex;
using EC2.BiaxialBendingVisualization;
using BraveRex;
using BraveRex.Converters;
using BraveRex.Data;
using EC2.Properties;

namespace EC2.Math
{
  /// <summary>
  /// Класс, содержащий функции расчета колонны железобетонного сечения по EN-1992
  /// </summary>
  public static partial class Calculator
  {
    /// <summary>
    /// Stores the cell as the direction capacity of the calculation settings; the cast runs before
    /// the assignment, so a non-DataCell argument throws and the property keeps its old value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCapacityInDirection(object data, object cell)
    {
      ((AllCalcTypeData)data).CapacityInDirection = (DataCell)cell;
    }

    /// <summary>
    /// Returns the load's M member as object, so callers must cast it back to its real type before
    /// using it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLoadM(object load)
    {
      return ((LoadData)load).M;
    }

    /// <summary>
    /// Same pattern as SetCapacityInDirection, but for the effort in that direction; a failed cast
    /// leaves the property untouched.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCapacityEffortInDirection(object data, object cell)
    {
      ((AllCalcTypeData)data).CapacityEffortInDirection = (DataCell)cell;
    }

    /// <summary>
    /// Message text comes from the generated resource class, so the string returned follows that
    /// class's culture setting, not a fixed language.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCrossSectionDoesNotSatisfyUlsMessage()
    {
      return Resources.CrossSectionDoesNotSatisfyULS;
    }

    /// <summary>
    /// Pure pass-through to the table interpolation code: omega, the d1/d ratio and the use62a flag
    /// are forwarded unchanged, and whatever that routine returns or throws reaches the caller as
    /// is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double Es1FromTable6(double omega, double d1d, bool use62a)
    {
      return TableDataInterpolation.Es1FromTable6FromOmega(omega, d1d, use62a);
    }

    /// <summary>
    /// Like Es1FromTable6 but also forwards the d2/d ratio; argument order is the same as in the
    /// interpolation routine, so swapping d1d and d2d here would silently swap them there.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double Es2FromTable6(double omega, double d1d, double d2d, bool use62a)
    {
      return TableDataInterpolation.Es2FromTable6FromOmega(omega, d1d, d2d, use62a);
    }

    /// <summary>
    /// Third reader of the same table, taking the same arguments as Es1FromTable6 so the three
    /// lookups can be driven from one omega and ratio.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double KsiFromTable6(double omega, double d1d, bool use62a)
    {
      return TableDataInterpolation.KsiFromTable6FromOmega(omega, d1d, use62a);
    }

    /// <summary>
    /// Resource text lookup only; any formatting of the message is left to the caller, for example
    /// through Format below.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetValueOfCtgThetaMessage()
    {
      return Resources.ValueOfCtgTheta;
    }

    /// <summary>
    /// Returns the resource text for the 45 to 90 range check on alpha; the check itself is done by
    /// the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAlphaMustBe45To90Message()
    {
      return Resources.AlphaMustBe45_90;
    }

    /// <summary>
    /// Returned as uint, so a caller doing signed arithmetic with it must convert explicitly; zero
    /// passes through unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint GetNumberOfArms(object shear)
    {
      return ((ShearData)shear).NumberOfArms;
    }

    /// <summary>
    /// System.Math.Tan works in radians, so Tan(Math.PI / 4) gives about 1.0, while Tan(45) gives
    /// about 1.62; near pi/2 it returns a very large finite value rather than infinity.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double Tan(double angle)
    {
      return System.Math.Tan(angle);
    }

    /// <summary>
    /// The enum is returned by value, so changing the result does not change the calculation data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CalculationData.ReinforcementType GetReinforcement(object data)
    {
      return ((CalculationData)data).Reinforcement;
    }

    /// <summary>
    /// Reads the static culture setting at call time, so the name reflects whichever annex is
    /// current when called, not when the calculation started.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentNationalAnnexName()
    {
      return Culture.CurrentNationalAnnexName;
    }

    /// <summary>
    /// Another resource text getter; the caller decides when spacing is over the limit.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetStirrupsSpacingExceedsMaximumMessage()
    {
      return Resources.StirrupsSpacingExceedsMaximum;
    }

    /// <summary>
    /// Returns the steel partial safety factor object from the calculation data without unwrapping
    /// it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSafetyS(object data)
    {
      return ((CalculationData)data).SafetyS;
    }

    /// <summary>
    /// Returns the material's resistance as object; the caller must cast it to its real type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetResistance(object material)
    {
      return ((Material)material).Resistance;
    }

    /// <summary>
    /// Concrete counterpart of GetSafetyS, reading from the same calculation data object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSafetyC(object data)
    {
      return ((CalculationData)data).SafetyC;
    }

    /// <summary>
    /// The returned object is the one the ShearCoefficientCRdc, ShearCoefficientK and
    /// ShearCoefficientNiMin helpers expect as their annex argument; anything else makes their cast
    /// throw.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNationalAnnex()
    {
      return NationalAnnexContext.GetAnnex();
    }

    /// <summary>
    /// Casts the annex from GetNationalAnnex back and lets it compute C_Rd,c from gammaC, so the
    /// annex in use decides the formula.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double ShearCoefficientCRdc(object annex, double gammaC)
    {
      return ((EC2.NationalAnnex.NationalAnnex)annex).ShearCoefficientCRdc(gammaC);
    }

    /// <summary>
    /// Forwards the effective depth d to the annex; units and limits are whatever the annex
    /// implementation applies.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double ShearCoefficientK(object annex, double d)
    {
      return ((EC2.NationalAnnex.NationalAnnex)annex).ShearCoefficientK(d);
    }

    /// <summary>
    /// Returns the 5 percent characteristic tensile strength object of the material, unconverted.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFctk005(object material)
    {
      return ((Material)material).f_ctk005;
    }

    /// <summary>
    /// Forwards all four arguments in order to the annex; k is usually taken from ShearCoefficientK
    /// for the same d_eff so both use one depth.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double ShearCoefficientNiMin(object annex, double k, double fck, double gammaC, double d_eff)
    {
      return ((EC2.NationalAnnex.NationalAnnex)annex).ShearCoefficientNiMin(k, fck, gammaC, d_eff);
    }

    /// <summary>
    /// Stores the computed concrete shear resistance on the shear data; a failed cast leaves Vrdc
    /// unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetVrdc(object shear, object cell)
    {
      ((ShearData)shear).Vrdc = (DataCell)cell;
    }

    /// <summary>
    /// Radians again, as with Tan: Sin(Math.PI / 6) gives 0.5.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double Sin(double angle)
    {
      return System.Math.Sin(angle);
    }

    /// <summary>
    /// Casts only the element argument; the torsion parameters are already typed, and the result of
    /// CalcTorsionCapacity comes back unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeCalculateTorsion(Calculator.TorsionParameters parameters, object element)
    {
      return CalcTorsionCapacity(parameters, (ElementData)element);
    }

    /// <summary>
    /// Writes the torsion cell back into the load; pairs with GetLoadT below.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLoadT(object load, object cell)
    {
      ((LoadData)load).T = (DataCell)cell;
    }

    /// <summary>
    /// Stores the maximum stirrup spacing cell on the shear data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetMaxSpacing(object shear, object cell)
    {
      ((ShearData)shear).MaxSpacing = (DataCell)cell;
    }

    /// <summary>
    /// Stores the reinforcement ratio cell on the result object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetResultRo(object result, object cell)
    {
      ((ResultData)result).Ro = (DataCell)cell;
    }

    /// <summary>
    /// Stores the minimum ratio cell on the shear data, beside Vrdc and MaxSpacing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetRomin(object shear, object cell)
    {
      ((ShearData)shear).Romin = (DataCell)cell;
    }

    /// <summary>
    /// Read side of SetLoadT; returns whatever cell was last stored, including null if none was
    /// set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLoadT(object load)
    {
      return ((LoadData)load).T;
    }

    /// <summary>
    /// Forwards to ClearShearResults, so despite the helper's name what runs is the clearing of
    /// shear results on the project.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokePrepareProject(object project)
    {
      ClearShearResults((ProjectData)project);
    }

    /// <summary>
    /// Forwards the whole project to ProcessProject; any exception it throws passes straight
    /// through.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeProcessProject(object project)
    {
      ProcessProject((ProjectData)project);
    }

    /// <summary>
    /// Casts to ShapeSettings and forwards to GetSectionData; nothing is returned, so results land
    /// wherever that routine writes them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeGetSectionData(object shape)
    {
      GetSectionData((ShapeSettings)shape);
    }

    /// <summary>
    /// Forwards the project to GetMaterialsData; like InvokeGetSectionData it returns nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeGetMaterialsData(object project)
    {
      GetMaterialsData((ProjectData)project);
    }

    /// <summary>
    /// Attaches a result object to a load case; the load case takes the reference itself, so later
    /// changes to the result are seen through the case.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetResult(object loadCase, object result)
    {
      ((LoadCase)loadCase).Result = (ResultData)result;
    }

    /// <summary>
    /// Attaches load data to a load case in the same way as SetResult.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLoad(object loadCase, object load)
    {
      ((LoadCase)loadCase).Load = (LoadData)load;
    }

    /// <summary>
    /// Sets the load type enum directly; no cast is needed for the value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLoadDataType(object load, LoadsType value)
    {
      ((LoadData)load).Type = value;
    }

    /// <summary>
    /// Stores the Acc cell on the area data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAcc(object area, object cell)
    {
      ((AreaData)area).Acc = (DataCell)cell;
    }

    /// <summary>
    /// Reads the optimisation switch from the calculation settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetOptimizeReinforcement(object data)
    {
      return ((AllCalcTypeData)data).OptimizeReinforcement;
    }

    /// <summary>
    /// Companion to GetLoadM for the z direction; same return convention.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLoadMz(object load)
    {
      return ((LoadData)load).Mz;
    }

    /// <summary>
    /// Stores the y eccentricity cell; SetEccentricityZ below does the same for z.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetEccentricityY(object area, object cell)
    {
      ((AreaData)area).EccentricityY = (DataCell)cell;
    }

    /// <summary>
    /// Z counterpart of SetEccentricityY on the same area data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetEccentricityZ(object area, object cell)
    {
      ((AreaData)area).EccentricityZ = (DataCell)cell;
    }

    /// <summary>
    /// Path.Combine joins with the platform separator, so ("dir", "f.xml") gives "dir\f.xml" on
    /// Windows; if second is rooted, second alone is returned, and a null argument throws
    /// ArgumentNullException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CombinePath(object first, object second)
    {
      return System.IO.Path.Combine((string)first, (string)second);
    }

    /// <summary>
    /// File.Exists returns false rather than throwing for null, empty or invalid paths and when
    /// access is denied, so false does not prove the file is missing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool FileExists(object path)
    {
      return System.IO.File.Exists((string)path);
    }

    /// <summary>
    /// Works on any BaseCase, so load cases and other case types share it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCaseName(object baseCase)
    {
      return ((BaseCase)baseCase).Name;
    }

    /// <summary>
    /// string.Concat treats a null argument as empty, so Concat(null, "b") gives "b"; a non-string
    /// argument fails the cast first.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Concat(object first, object second)
    {
      return string.Concat((string)first, (string)second);
    }

    /// <summary>
    /// ChangeExtension("c.txt", ".xml") gives "c.xml"; a null extension removes the extension, and
    /// a null path returns null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ChangeExtension(object path, object extension)
    {
      return System.IO.Path.ChangeExtension((string)path, (string)extension);
    }

    /// <summary>
    /// Reads the minimum reinforcement switch from the calculation settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool GetCalcTypeIncludeMinimumReinforcement(object data)
    {
      return ((AllCalcTypeData)data).IncludeMinimumReinforcement;
    }

    /// <summary>
    /// Turns buckling on or off in the calculation settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetUseBuckling(object data, bool value)
    {
      ((AllCalcTypeData)data).UseBuckling = value;
    }

    /// <summary>
    /// Stores the buckling length cell; SetBucklingCoefficient below fills the coefficient of the
    /// same object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBucklingLength(object buckling, object cell)
    {
      ((BucklingData)buckling).Length = (DataCell)cell;
    }

    /// <summary>
    /// Returns the As3 area cell; GetAs4 is the same for As4.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAs3(object area)
    {
      return ((AreaData)area).As3;
    }

    /// <summary>
    /// Returns the As4 area cell.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAs4(object area)
    {
      return ((AreaData)area).As4;
    }

    /// <summary>
    /// Resource text getter; the resource name keeps its own spelling.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSomeEccentricitiesShouldBeNonZeroMessage()
    {
      return Resources.SomeEccentricitieShouldBeNonZero;
    }

    /// <summary>
    /// Uses Vector2d's multiplication operator; the result comes back as object, so the caller must
    /// cast it again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object MultiplyVector(object vector, double factor)
    {
      return (Vector2d)vector * factor;
    }

    /// <summary>
    /// Calls Rotate on the cast point; angle units are those of Point2d.Rotate.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RotatePoint(object point, double angle)
    {
      ((Point2d)point).Rotate(angle);
    }

    /// <summary>
    /// Returns the z buckling settings from the calculation data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetBucklingZ(object data)
    {
      return ((AllCalcTypeData)data).BucklingZ;
    }

    /// <summary>
    /// Argument order N, Mmax, e_tot, d1 must match Circular_Biaxial_bending; all are doubles, so a
    /// wrong order compiles without complaint.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeCircularBiaxialBending(double N, double Mmax, double e_tot, double d1)
    {
      return Circular_Biaxial_bending(N, Mmax, e_tot, d1);
    }

    /// <summary>
    /// Resource text used when the needed ratio is over the allowed value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetRequiredReinforcementRatioTooBigMessage()
    {
      return Resources.RequiredReinforcementRatioTooBig;
    }

    /// <summary>
    /// Resource text used when both moments are zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetMyOrMzShouldBeNonZeroMessage()
    {
      return Resources.MyOrMzShouldBeNonZero;
    }

    /// <summary>
    /// Array.Clone makes a shallow copy: the new array is separate, but reference elements are
    /// shared with the source.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CloneArray(object array)
    {
      return ((Array)array).Clone();
    }

    /// <summary>
    /// The argument must be a Point2d array; another array type throws InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateConvexHull(object points)
    {
      return ConvexHull.CreateConvexHull((Point2d[])points);
    }

    /// <summary>
    /// Reads the X coordinate of a point.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetPoint2dX(object point)
    {
      return ((Point2d)point).X;
    }

    /// <summary>
    /// Returns the segment length as computed by LineSeg2d.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetSegmentLength(object segment)
    {
      return ((LineSeg2d)segment).Length;
    }

    /// <summary>
    /// Forwards the parameter unchanged; its range and meaning are set by LineSeg2d.PointAtParam.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PointAtParam(object segment, double parameter)
    {
      return ((LineSeg2d)segment).PointAtParam(parameter);
    }

    /// <summary>
    /// Distance from first to second using Point2d.DistanceTo.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double DistanceBetween(object first, object second)
    {
      return ((Point2d)first).DistanceTo((Point2d)second);
    }

    /// <summary>
    /// Overload without tolerance; the next overload passes an explicit tolerance instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object NearestPointTo(object line, object point)
    {
      return ((Line2d)line).NearestPointTo((Point2d)point);
    }

    /// <summary>
    /// Same query with a caller-given tolerance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object NearestPointTo(object line, object point, double tolerance)
    {
      return ((Line2d)line).NearestPointTo((Point2d)point, tolerance);
    }

    /// <summary>
    /// Parallel test with a tolerance; the result decides whether LineIntersect below is worth
    /// calling.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsParallelTo(object line, object other, double tolerance)
    {
      return ((Line2d)line).IsParallelTo((Line2d)other, tolerance);
    }

    /// <summary>
    /// Returns the intersection as object; the caller must handle whatever LineIntersect returns
    /// for parallel lines.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LineIntersect(object line, object other, double tolerance)
    {
      return ((Line2d)line).LineIntersect((Line2d)other, tolerance);
    }

    /// <summary>
    /// Resource text asking for different input values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetTryAnotherValuesMessage()
    {
      return Resources.TryAnotherValues;
    }

    /// <summary>
    /// Forwards to GetBranchBeyondPoint, so the name says projection but what runs is that routine.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeProjectPointOnLine(object point, object line, double tolerance)
    {
      return GetBranchBeyondPoint((Point2d)point, (Line2d)line, tolerance);
    }

    /// <summary>
    /// Casts contour, line and point and forwards them to SectionUnderCutting in that order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeSectionUnderCutting(object contour, object line, object point)
    {
      return SectionUnderCutting((Point2d[])contour, (Line2d)line, (Point2d)point);
    }

    /// <summary>
    /// Area of a closed contour given as a Point2d array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeGetAreaOfContour(object contour)
    {
      return GetAreaOfContour((Point2d[])contour);
    }

    /// <summary>
    /// Centroid of the same kind of contour; used together with InvokeGetAreaOfContour on one
    /// array.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeGetCentroidOfContour(object contour)
    {
      return GetCentroidOfContour((Point2d[])contour);
    }

    /// <summary>
    /// Forwards all eighteen values in order to BiaxialBendingLog.Add; casts run left to right, so
    /// the first failing one throws and nothing is logged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AddLogEntry(object log, int antiHang, LogAction action, object point1, object point2, object point3, object point4, object point5, object line, double A_s, double Asten, double Ascomp, double Acc, double F_c, double Msds, double diff, double sum, double z)
    {
      ((BiaxialBendingLog)log).Add(antiHang, action, (Point2d)point1, (Point2d)point2, (Point2d)point3, (Point2d)point4, (Point2d)point5, (Line2d)line, A_s, Asten, Ascomp, Acc, F_c, Msds, diff, sum, z);
    }

    /// <summary>
    /// Resource text for a section fully in tension.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetWholeSectionUnderTensionMessage()
    {
      return Resources.WholeSectionUnderTension;
    }

    /// <summary>
    /// Calls the converter's Convert directly, outside any binding; the culture argument must be a
    /// CultureInfo.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConvertDoubleData(object converter, object value, Type targetType, object parameter, object culture)
    {
      return ((DoubleDataToStringConverter)converter).Convert(value, targetType, parameter, (System.Globalization.CultureInfo)culture);
    }

    /// <summary>
    /// Because argument is typed object, the Format(string, object) overload is chosen, so an array
    /// fills only {0}; Format("{0} cm", 5.0) gives "5 cm".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Format(object format, object argument)
    {
      return string.Format((string)format, argument);
    }

    /// <summary>
    /// Resource text shown before switching methods when balance is not reached.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNotBalancedGoingToLapkoMessage()
    {
      return Resources.NotBalancedGoingToLapko;
    }

    /// <summary>
    /// Resource text for an empty tension zone.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAreaInTensionZoneIsZeroMessage()
    {
      return Resources.AreaInTensionZoneIsZero;
    }

    /// <summary>
    /// Resource text for an empty compression zone.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAreaInCompressionZoneIsZeroMessage()
    {
      return Resources.AreaInCompressionZoneIsZero;
    }

    /// <summary>
    /// Points and weights are forwarded to WeightedGC as parallel arrays, so the weights array is
    /// read by the same index as the points.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeBuildWeightedPoints(object points, object weights)
    {
      return WeightedGC((Point2d[])points, (double[])weights);
    }

    /// <summary>
    /// Distance from the line to the point using Line2d.DistanceToPoint.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double DistanceToPoint(object line, object point)
    {
      return ((Line2d)line).DistanceToPoint((Point2d)point);
    }

    /// <summary>
    /// Relies on a conversion operator from Point2d to the WPF Point, so drawing code can use
    /// calculation points.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Point ToWindowsPoint(object point)
    {
      return (Point)(Point2d)point;
    }

    /// <summary>
    /// Angle from one vector to the other as given by Vector2d.AngleTo.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double AngleTo(object vector, object other)
    {
      return ((Vector2d)vector).AngleTo((Vector2d)other);
    }

    /// <summary>
    /// Rotates the line about the given center by the angle.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RotateLine(object line, object center, double angle)
    {
      ((Line2d)line).Rotate((Point2d)center, angle);
    }

    /// <summary>
    /// Moves the line so it passes through the point, as Line2d.MoveTo defines it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void MoveLine(object line, object point)
    {
      ((Line2d)line).MoveTo((Point2d)point);
    }

    /// <summary>
    /// Private, unlike its neighbours, so only code inside the partial Calculator class can reach
    /// it; all seven doubles are forwarded in order with the direction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static object InvokeCalculatePoint(double a, double b, double c, double d, double e, double f, double h, object shape, Calculator.CalculationDirection direction, object project)
    {
      return CalculatePoint(a, b, c, d, e, f, h, (ShapeSettings)shape, direction, (ProjectData)project);
    }

    /// <summary>
    /// Stores the z buckling result on the result data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetResultBucklingZ(object result, object buckling)
    {
      ((ResultData)result).BucklingZ = (BucklingResult)buckling;
    }

    /// <summary>
    /// Reads the manual z buckling setting of the column bundle.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetManualBucklingOnZ(object column)
    {
      return ((ColumnBundle)column).ManualBucklingOnZ;
    }

    /// <summary>
    /// Stores the buckling coefficient cell next to the length set by SetBucklingLength.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBucklingCoefficient(object buckling, object cell)
    {
      ((BucklingData)buckling).Coefficient = (DataCell)cell;
    }

    /// <summary>
    /// Passes mi, ni and the index i unchanged to ro_polenomian.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InvokeRoPolenomian(double mi, double ni, int i)
    {
      return ro_polenomian(mi, ni, i);
    }

    /// <summary>
    /// Resource text for the d1/d ratio check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFactorD1DMoreThan2Message()
    {
      return Resources.FactorD1DMoreThan2;
    }

    /// <summary>
    /// Pushes the focused control's pending value to its source and returns that call's count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int UpdateFocusedBindingSource()
    {
      return FocusedControl.UpdateBindingSource();
    }

    /// <summary>
    /// Returns the value produced by the counter's Increment.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int IncrementCounter(object counter)
    {
      return ((Calculator.ProgressCounter)counter).Increment();
    }

    /// <summary>
    /// Resource text for a calculation type with no implementation; the resource name keeps its own
    /// spelling.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCalculationIsNotImplementedMessage()
    {
      return Resources.CalculationIsNotImplmplemented;
    }

    /// <summary>
    /// MessageBox.Show blocks until the user closes the box and returns the button pressed; text
    /// and caption must be strings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static MessageBoxResult ShowMessageBox(object text, object caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
    {
      return MessageBox.Show((string)text, (string)caption, button, image, defaultResult);
    }

    /// <summary>
    /// Reads only Message, so inner exceptions are not included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExceptionMessage(object exception)
    {
      return ((Exception)exception).Message;
    }

    /// <summary>
    /// Returns the main bar material of the element as object, for use with the material getters
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetMainBarsMaterial(object element)
    {
      return ((ElementData)element).MainBarsMaterial;
    }

    /// <summary>
    /// Mean compressive strength object of the material.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFcm(object material)
    {
      return ((Material)material).f_cm;
    }

    /// <summary>
    /// Mean tensile strength object of the material.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFctm(object material)
    {
      return ((Material)material).f_ctm;
    }

    /// <summary>
    /// First strain limit object of the material; GetMaxAllowableStrain2 returns the second.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetMaxAllowableStrain1(object material)
    {
      return ((Material)material).MaxAllowableStrain1;
    }

    /// <summary>
    /// Second strain limit object of the same material.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetMaxAllowableStrain2(object material)
    {
      return ((Material)material).MaxAllowableStrain2;
    }

    /// <summary>
    /// Flange dimensions come back as plain doubles, unlike the material getters.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetTopFlangeWidth(object shape)
    {
      return ((ShapeSettings)shape).TopFlangeWidth;
    }

    /// <summary>
    /// Height of the top flange from the shape settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetTopFlangeHeight(object shape)
    {
      return ((ShapeSettings)shape).TopFlangeHeight;
    }

    /// <summary>
    /// Width of the bottom flange from the shape settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetBottomFlangeWidth(object shape)
    {
      return ((ShapeSettings)shape).BottomFlangeWidth;
    }

    /// <summary>
    /// Height of the bottom flange from the shape settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetBottomFlangeHeight(object shape)
    {
      return ((ShapeSettings)shape).BottomFlangeHeight;
    }

    /// <summary>
    /// Vertex count of the shape as an int.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetVertexCount(object shape)
    {
      return ((ShapeSettings)shape).VertexCount;
    }

    /// <summary>
    /// Stores the maximum area cell on the area data; a failed cast leaves Asmax unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAsmax(object area, object cell)
    {
      ((AreaData)area).Asmax = (DataCell)cell;
    }
  }
}
