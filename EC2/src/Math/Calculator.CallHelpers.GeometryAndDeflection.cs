/*
 * Gives the rest of the Calculator code one-line entry points, mostly taking object arguments.
 * Each casts its arguments to the concrete geometry, collection, data or annex type, then reads or
 * writes one property, calls one instance method, or forwards to a static Calculator helper.
 * Results come back either as object, which callers must cast again, or as a double, bool, int,
 * enum, Type or Point. The wrappers keep no state of their own; anything changed lives in the
 * passed objects or in what the forwarded helpers touch. Every method is marked NoInlining, so the
 * JIT keeps each as a separate call. Wherever an object argument is cast, a wrong runtime type
 * throws InvalidCastException inside the wrapper.
 */
namespace EC2.Math
{
    using BraveRex.Data;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public static partial class Calculator
    {
        /// <summary>
        /// Reads RoMin and returns it typed as object. GetRoMax, GetUserRoMin and GetUserRoMax
        /// follow the same pattern on the same type, so callers cast each result back to the
        /// property's own type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRoMin(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).RoMin;
        }

        /// <summary>
        /// Returns the LoadsType enum directly, so it can feed GetK2ForLoad's loadType without a
        /// cast. GetLoadStyle yields the same enum from ShapeSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EC2.Data.LoadsType GetLoadType(object loadData)
        {
            return ((EC2.Data.LoadData)loadData).Type;
        }

        /// <summary>
        /// Writes the flag straight onto the passed RodsData and returns nothing, so the caller
        /// sees the change only by reading that object again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsDispatched(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsDispatched = value;
        }

        /// <summary>
        /// Sets X on the passed point. SetPointY is the matching Y setter, so a Point2d held as
        /// object can be rewritten without the caller casting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPoint2dX(object point, double x)
        {
            ((Point2d)point).X = x;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPointY(object point, double y)
        {
            ((Point2d)point).Y = y;
        }

        /// <summary>
        /// Hands back the WrongCalculationGravityCenter resource entry as object, so a caller that
        /// needs text must cast it. The other message getters here work the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWrongCalculationGravityCenterMessage()
        {
            return EC2.Properties.Resources.WrongCalculationGravityCenter;
        }

        /// <summary>
        /// Divides using the operator Vector2d defines for a double divisor. A zero divisor goes
        /// straight to that operator, so the outcome for zero is decided by Vector2d's arithmetic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DivideVector(object vector, double divisor)
        {
            return (Vector2d)vector / divisor;
        }

        /// <summary>
        /// Calls the two-point GetCenter overload. ComputeThreePointResult calls the three-point
        /// one; which overload runs is fixed at compile time by the number of arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCenterOf(object first, object second)
        {
            return GetCenter((Point2d)first, (Point2d)second);
        }

        /// <summary>
        /// Casts the contour to a Point2d array and returns whatever TriangulateArea builds, typed
        /// as object. An ArrayList or any other non-Point2d-array contour throws
        /// InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TriangulateContour(object contour)
        {
            return TriangulateArea((Point2d[])contour);
        }

        /// <summary>
        /// Area and gravity-center reads go through the Triangle's own methods.
        /// GetTriangleGravityCenter returns a Point rather than a Point2d; ToPoint2d converts such
        /// a value when a Point2d is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTriangleArea(object triangle)
        {
            return ((Triangle)triangle).GetArea();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetTriangleGravityCenter(object triangle)
        {
            return ((Triangle)triangle).GetGravityCenter();
        }

        /// <summary>
        /// Relies on a conversion between Point and Point2d declared on one of those types, and
        /// returns the converted value typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToPoint2d(Point point)
        {
            return (Point2d)point;
        }

        /// <summary>
        /// Returns the double from GetAreaOfTriangleByHeron. ComputeThreePointResult takes the same
        /// three points but returns GetCenter's result as object; the two wrapper names differ only
        /// in Value versus Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeThreePointValue(object first, object second, object third)
        {
            return GetAreaOfTriangleByHeron((Point2d)first, (Point2d)second, (Point2d)third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeThreePointResult(object first, object second, object third)
        {
            return GetCenter((Point2d)first, (Point2d)second, (Point2d)third);
        }

        /// <summary>
        /// Returns the ArithmeticOverflow resource entry as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArithmeticOverflowMessage()
        {
            return EC2.Properties.Resources.ArithmeticOverflow;
        }

        /// <summary>
        /// Computes first minus second with Vector2d's subtraction operator. Argument order matters
        /// because first is the left operand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubtractVectors(object first, object second)
        {
            return (Vector2d)first - (Vector2d)second;
        }

        /// <summary>
        /// The wrapper does not alter the sign GetSignedAreaOfContour returns, so a caller wanting
        /// the magnitude must take the absolute value itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSignedContourArea(object contour)
        {
            return GetSignedAreaOfContour((Point2d[])contour);
        }

        /// <summary>
        /// Forwards the two cast points to GetDistanceBetweenPoints and returns its double
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPointDistance(object first, object second)
        {
            return GetDistanceBetweenPoints((Point2d)first, (Point2d)second);
        }

        /// <summary>
        /// ArrayList's indexer throws ArgumentOutOfRangeException for an index below zero or not
        /// below Count. For example, a list of 3 items accepts only 0 to 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItem(object list, int index)
        {
            return ((ArrayList)list)[index];
        }

        /// <summary>
        /// Together with GetListItem this drives index loops; for a Count of 0 no index is valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetListCount(object list)
        {
            return ((ArrayList)list).Count;
        }

        /// <summary>
        /// Returns the index where the item was stored, which for ArrayList.Add equals the Count
        /// before the call. For example, a list holding 3 items returns 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddToList(object list, object item)
        {
            return ((ArrayList)list).Add(item);
        }

        /// <summary>
        /// Takes a Point, the type GetTriangleGravityCenter returns, so such a center can be tested
        /// against a triangle without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPointInTriangle(object triangle, Point point)
        {
            return ((Triangle)triangle).IsPointIn(point);
        }

        /// <summary>
        /// Casting the second argument to LineSeg2d selects the segment-segment overload of
        /// IsInternalIntersect. SegmentIntersectsLineInternally casts to Line2d instead and gets
        /// the segment-line overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SegmentsIntersectInternally(object segment, object other)
        {
            return ((LineSeg2d)segment).IsInternalIntersect((LineSeg2d)other);
        }

        /// <summary>
        /// Returns the IterationOverflow resource entry as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIterationOverflowMessage()
        {
            return EC2.Properties.Resources.IterationOverflow;
        }

        /// <summary>
        /// Removing shifts every later item down one index. A loop that removes while counting up
        /// must not advance its index after a removal, or it skips the next item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveListItemAt(object list, int index)
        {
            ((ArrayList)list).RemoveAt(index);
        }

        /// <summary>
        /// Returns nothing, so whatever OrientContour does is seen only through the array passed in
        /// or other state OrientContour itself changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessContour(object contour)
        {
            OrientContour((Point2d[])contour);
        }

        /// <summary>
        /// Hands both ArrayLists to TriangulateFigure in the given order and returns nothing, so
        /// any outcome shows up only in those lists or state the callee changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessLists(object first, object second)
        {
            TriangulateFigure((ArrayList)first, (ArrayList)second);
        }

        /// <summary>
        /// Maps a RuntimeTypeHandle, such as typeof(T).TypeHandle, to its Type. A Type obtained
        /// this way can serve as the elementType that ListToArray takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Calls IsPointOn on the cast Line2d with the point cast to Point2d.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPointOnLine(object line, object point)
        {
            return ((Line2d)line).IsPointOn((Point2d)point);
        }

        /// <summary>
        /// Compares through Point2d's == operator, whereas ListContains uses ArrayList.Contains,
        /// which calls Equals. If Point2d defines these differently, a point can test equal here
        /// yet not be found in a list, or the reverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ArePointsEqual(object first, object second)
        {
            return (Point2d)first == (Point2d)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SegmentIntersectsLineInternally(object segment, object line)
        {
            return ((LineSeg2d)segment).IsInternalIntersect((Line2d)line);
        }

        /// <summary>
        /// ArrayList.Contains scans item by item using Equals, so its cost grows with Count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ListContains(object list, object item)
        {
            return ((ArrayList)list).Contains(item);
        }

        /// <summary>
        /// ArrayList.ToArray(Type) builds an array of elementType and copies every item into it. An
        /// item that cannot be stored as that type throws InvalidCastException, and the caller must
        /// cast the returned object to the typed array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListToArray(object list, Type elementType)
        {
            return ((ArrayList)list).ToArray(elementType);
        }

        /// <summary>
        /// Returns LineIntersect's result as object. What it gives for lines that do not meet is
        /// decided by Line2d, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IntersectLines(object line, object other)
        {
            return ((Line2d)line).LineIntersect((Line2d)other);
        }

        /// <summary>
        /// System.Math.Cos takes radians; for example, Cos(Math.PI / 3) is 0.5 within rounding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Cos(double angle)
        {
            return System.Math.Cos(angle);
        }

        /// <summary>
        /// Calls SetLength on the cast vector and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVectorLength(object vector, double length)
        {
            ((Vector2d)vector).SetLength(length);
        }

        /// <summary>
        /// The point being tested is the instance, and first and second go in as arguments in that
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPointInSameQuarter(object point, object first, object second)
        {
            return ((Point2d)point).IsPointInSameQuarter((Point2d)first, (Point2d)second);
        }

        /// <summary>
        /// Builds a matrix with Matrix2d.CreateRotation for the given angle and returns it as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRotation(double angle)
        {
            return Matrix2d.CreateRotation(angle);
        }

        /// <summary>
        /// Passes the point first and the matrix second to Matrix2d.Mul, unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MultiplyPointByMatrix(object point, object matrix)
        {
            return Matrix2d.Mul((Point2d)point, (Matrix2d)matrix);
        }

        /// <summary>
        /// ComputeSectionValue, ComputeSectionValue2 and ComputeSectionValue3 share the signature
        /// (SectionType, bool, bool, double). They forward to GetRemainingDepth, GetClampedDepth
        /// and GetCompressedArea respectively, so calling the wrong one still compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeSectionValue(EC2.Data.SectionType sectionType, bool first, bool second, double value)
        {
            return GetRemainingDepth(sectionType, first, second, value);
        }

        /// <summary>
        /// System.Math.Acos returns radians from 0 to π. An input outside -1 to 1, such as
        /// 1.0000001 left by rounding, yields NaN rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Acos(double value)
        {
            return System.Math.Acos(value);
        }

        /// <summary>
        /// Forwards the two doubles and two flags, in order, to GetClippedPolygon and returns its
        /// result as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeBarValue(double first, double second, bool firstFlag, bool secondFlag)
        {
            return GetClippedPolygon(first, second, firstFlag, secondFlag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeSectionValue2(EC2.Data.SectionType sectionType, bool first, bool second, double value)
        {
            return GetClampedDepth(sectionType, first, second, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeSectionValue3(EC2.Data.SectionType sectionType, bool first, bool second, double value)
        {
            return GetCompressedArea(sectionType, first, second, value);
        }

        /// <summary>
        /// Casts coeffs to Calculator.PhaseIICoeffs for SetEffectiveTensionArea. Nothing is
        /// returned, so results appear only through that object or other state the callee changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyPhaseIICoeffs(EC2.Data.SectionType sectionType, object coeffs)
        {
            SetEffectiveTensionArea(sectionType, (Calculator.PhaseIICoeffs)coeffs);
        }

        /// <summary>
        /// Returns the WrongCalculationType resource entry as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWrongCalculationTypeMessage()
        {
            return EC2.Properties.Resources.WrongCalculationType;
        }

        /// <summary>
        /// Writes SectionType on ShapeSettings; SetShapeDiameter writes Diameter on the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShapeSectionType(object shapeSettings, EC2.Data.SectionType value)
        {
            ((EC2.Data.ShapeSettings)shapeSettings).SectionType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShapeDiameter(object shapeSettings, double value)
        {
            ((EC2.Data.ShapeSettings)shapeSettings).Diameter = value;
        }

        /// <summary>
        /// Passes the index first and the cast settings second to GetPolygonFactor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeShapeValue(int index, object shapeSettings)
        {
            return GetPolygonFactor(index, (EC2.Data.ShapeSettings)shapeSettings);
        }

        /// <summary>
        /// Returns ComputeEffectiveModulusWithCreep's result for the project. GetEffectiveYoung
        /// instead calls EffectiveYoung on an EffectiveYoungIncludedCreep instance with the project
        /// plus Ac and Ecm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeProjectValue(object projectData)
        {
            return ComputeEffectiveModulusWithCreep((EC2.Data.ProjectData)projectData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetUserConcreteEquivalent(object elementData)
        {
            return ((EC2.Data.ElementData)elementData).DefinedByUserConcreteEquivalent;
        }

        /// <summary>
        /// Ac and Ecm are both double and passed positionally, so swapping them compiles without
        /// warning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEffectiveYoung(object creep, object projectData, double Ac, double Ecm)
        {
            return ((EffectiveYoungIncludedCreep)creep).EffectiveYoung((EC2.Data.ProjectData)projectData, Ac, Ecm);
        }

        /// <summary>
        /// The eleven double parameters a through m (there is no g or j) reach CheckStressAtDepth
        /// in exactly this order. Because they share one type, a swap compiles silently and changes
        /// the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckPhaseIIGeometry(double a, double b, double c, double d, double e, double f, double h, double i, double k, double l, double m, object coeffs)
        {
            return CheckStressAtDepth(a, b, c, d, e, f, h, i, k, l, m, (Calculator.PhaseIICoeffs)coeffs);
        }

        /// <summary>
        /// Returns the CrackCoefficients property as object. GetK1, GetK2 and GetK4 each cast their
        /// argument to EC2.Data.CrackCoefficients and read one property from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCrackCoefficients(object coefficients)
        {
            return ((EC2.Data.Coefficients)coefficients).CrackCoefficients;
        }

        /// <summary>
        /// Only reads the stored K2 property, whereas GetK2ForLoad computes a value with Get_k2
        /// from a load type and two strains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetK2(object crackCoefficients)
        {
            return ((EC2.Data.CrackCoefficients)crackCoefficients).K2;
        }

        /// <summary>
        /// UseCnom is a flag read separately from Cnom; the wrappers never combine the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetUseCnom(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).UseCnom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCnom(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).Cnom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMmin(object loadData)
        {
            return ((EC2.Data.LoadData)loadData).Mmin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetK1(object crackCoefficients)
        {
            return ((EC2.Data.CrackCoefficients)crackCoefficients).K1;
        }

        /// <summary>
        /// loadType may come from GetLoadType or GetLoadStyle, which both return LoadsType. epsS1
        /// and epsS2 pass through in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetK2ForLoad(EC2.Data.LoadsType loadType, double epsS1, double epsS2)
        {
            return Get_k2(loadType, epsS1, epsS2);
        }

        /// <summary>
        /// Calls the method on the cast national annex instance with cnom first and fi second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetK3ForCrackCalculation(object nationalAnnex, double cnom, double fi)
        {
            return ((EC2.NationalAnnex.NationalAnnex)nationalAnnex).Get_k3_ForCrackCalculation(cnom, fi);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetK4(object crackCoefficients)
        {
            return ((EC2.Data.CrackCoefficients)crackCoefficients).K4;
        }

        /// <summary>
        /// Arguments reach SetStressesFromAxialForce in the wrapper's order: value, the
        /// StressAndCrack, the ShapeSettings, then first and second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillStressAndCrack(double value, object stressAndCrack, object shapeSettings, double first, double second)
        {
            SetStressesFromAxialForce(value, (Calculator.StressAndCrack)stressAndCrack, (EC2.Data.ShapeSettings)shapeSettings, first, second);
        }

        /// <summary>
        /// Calls PatchSharedCorners on the rods data with the section type and then the load type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateRods(object rodsData, EC2.Data.SectionType sectionType, EC2.Data.LoadsType loadsType)
        {
            ((EC2.Data.RodsData)rodsData).PatchSharedCorners(sectionType, loadsType);
        }

        /// <summary>
        /// IsRodsTooDense, IsRodsTooDense1, IsRodsTooDense2 and IsRodsTooDense3 each have their own
        /// setter here, and each writes only its own flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRodsTooDense1(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsRodsTooDense1 = value;
        }

        /// <summary>
        /// Because arrays are reference types, a null numbers argument passes the cast and is
        /// stored as null. SetRodsNumbers1 through SetRodsNumbers4 behave the same way on their own
        /// properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodsNumbers(object rodsData, object numbers)
        {
            ((EC2.Data.RodsData)rodsData).RodsNumbers = (int[])numbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRoMax(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).RoMax;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBadlyIncreased(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsBadlyIncreased = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRodsTooDense(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsRodsTooDense = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRodsTooDense2(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsRodsTooDense2 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodsNumbers1(object rodsData, object numbers)
        {
            ((EC2.Data.RodsData)rodsData).RodsNumbers1 = (int[])numbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodsNumbers2(object rodsData, object numbers)
        {
            ((EC2.Data.RodsData)rodsData).RodsNumbers2 = (int[])numbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRodsTooDense3(object rodsData, bool value)
        {
            ((EC2.Data.RodsData)rodsData).IsRodsTooDense3 = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodsNumbers3(object rodsData, object numbers)
        {
            ((EC2.Data.RodsData)rodsData).RodsNumbers3 = (int[])numbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRodsNumbers4(object rodsData, object numbers)
        {
            ((EC2.Data.RodsData)rodsData).RodsNumbers4 = (int[])numbers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserRoMax(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).UserRoMax;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUserRoMin(object calculationData)
        {
            return ((EC2.Data.CalculationData)calculationData).UserRoMin;
        }

        /// <summary>
        /// Writes MinimalReinforcementArea on AllCalcTypeData. GetSchemeType reads from
        /// AllCalcTypeBase, a different cast target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimalReinforcementArea(object calcTypeData, double value)
        {
            ((EC2.Data.AllCalcTypeData)calcTypeData).MinimalReinforcementArea = value;
        }

        /// <summary>
        /// Returns the buckling Coefficient as object; GetBucklingLength does the same for Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBucklingCoefficient(object bucklingData)
        {
            return ((EC2.Data.BucklingData)bucklingData).Coefficient;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBucklingLength(object bucklingData)
        {
            return ((EC2.Data.BucklingData)bucklingData).Length;
        }

        /// <summary>
        /// GetE2 and SetE2 read and write the same E2 property. The setter requires a DataCell, as
        /// do SetEi and SetEtot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetE2(object bucklingResult)
        {
            return ((EC2.Data.BucklingResult)bucklingResult).E2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEi(object bucklingResult, object cell)
        {
            ((EC2.Data.BucklingResult)bucklingResult).Ei = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEtot(object bucklingResult, object cell)
        {
            ((EC2.Data.BucklingResult)bucklingResult).Etot = (DataCell)cell;
        }

        /// <summary>
        /// Humidity, concrete age and age at first loading come back as double from ElementData.
        /// DeflectionData's RH, ConcreteAge and FirstLoadAge come back as object instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetHumidityInPercentage(object elementData)
        {
            return ((EC2.Data.ElementData)elementData).HumidityInPercentage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAgeOfConcrete(object elementData)
        {
            return ((EC2.Data.ElementData)elementData).AgeOfConcrete;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAgeConcreteFirstLoading(object elementData)
        {
            return ((EC2.Data.ElementData)elementData).AgeConcreteFirstLoading;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EC2.Data.LoadsType GetLoadStyle(object shapeSettings)
        {
            return ((EC2.Data.ShapeSettings)shapeSettings).LoadStyle;
        }

        /// <summary>
        /// After the settings and material casts, A_c, RH, t and t0 are passed to
        /// CalcCreepCoefficient as four positional doubles. Their order is not checked by the
        /// compiler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCreepCoefficient(object shapeSettings, object material, double A_c, double RH, double t, double t0)
        {
            return CalcCreepCoefficient((EC2.Data.ShapeSettings)shapeSettings, (Material)material, A_c, RH, t, t0);
        }

        /// <summary>
        /// Forwards the cast ShapeSettings to GetKG and returns its double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeShapeSettingsValue(object shapeSettings)
        {
            return GetKG((EC2.Data.ShapeSettings)shapeSettings);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetE2(object bucklingResult, object cell)
        {
            ((EC2.Data.BucklingResult)bucklingResult).E2 = (DataCell)cell;
        }

        /// <summary>
        /// Reads Perimeter from ShapeSettings as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPerimeter(object shapeSettings)
        {
            return ((EC2.Data.ShapeSettings)shapeSettings).Perimeter;
        }

        /// <summary>
        /// Forwards the cast project data to ResetLoadCase and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessProject(object projectData)
        {
            ResetLoadCase((EC2.Data.ProjectData)projectData);
        }

        /// <summary>
        /// GetIssueDeflection and GetCurrentDeflection each read one property, from IssueData and
        /// DeflectionBundle respectively, and return it as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIssueDeflection(object issueData)
        {
            return ((EC2.Data.IssueData)issueData).Deflection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentDeflection(object bundle)
        {
            return ((EC2.Data.DeflectionBundle)bundle).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionCase(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).Case;
        }

        /// <summary>
        /// Reads SkipVerificationCheck, while SetIsVerificationNotRequired writes a separate
        /// property on the same DeflectionData. The wrappers never link the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetSkipVerificationCheck(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).SkipVerificationCheck;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsVerificationNotRequired(object deflectionData, bool value)
        {
            ((EC2.Data.DeflectionData)deflectionData).IsVerificationNotRequired = value;
        }

        /// <summary>
        /// Returns SchemeType as the DeflectionType enum, with no boxing into object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EC2.Data.DeflectionType GetSchemeType(object calcTypeBase)
        {
            return ((EC2.Data.AllCalcTypeBase)calcTypeBase).SchemeType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConcreteAge(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).ConcreteAge;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFirstLoadAge(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).FirstLoadAge;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionRH(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).RH;
        }

        /// <summary>
        /// Reads LongTermParticipation and returns it as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionLongTermParticipation(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).LongTermParticipation;
        }

        /// <summary>
        /// Forwards both doubles to GetScaledRatio in order; swapping them still compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ComputeTwoValues(double first, double second)
        {
            return GetScaledRatio(first, second);
        }

        /// <summary>
        /// Exp(0) is 1. Large inputs overflow to positive infinity: Exp(710) is PositiveInfinity,
        /// since e to the 710 exceeds the double range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Exp(double value)
        {
            return System.Math.Exp(value);
        }

        /// <summary>
        /// Reads xLo and returns it as object; GetSchemeLoad does the same for SchemeLoad.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetXLo(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).xLo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSchemeLoad(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).SchemeLoad;
        }

        /// <summary>
        /// Reads Mx from LoadData, and GetMmin reads Mmin from the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMx(object loadData)
        {
            return ((EC2.Data.LoadData)loadData).Mx;
        }

        /// <summary>
        /// Reads MaxDeflection and returns it as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMaxDeflection(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).MaxDeflection;
        }

        /// <summary>
        /// SetDeflection, SetFi, SetEcs and SetRo each store a DataCell into one DeflectionData
        /// property. Any other argument type throws InvalidCastException before the store happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDeflection(object deflectionData, object cell)
        {
            ((EC2.Data.DeflectionData)deflectionData).Deflection = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFi(object deflectionData, object cell)
        {
            ((EC2.Data.DeflectionData)deflectionData).Fi = (DataCell)cell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEcs(object deflectionData, object cell)
        {
            ((EC2.Data.DeflectionData)deflectionData).Ecs = (DataCell)cell;
        }

        /// <summary>
        /// Returns the DeflectionExceedsAllowable resource entry as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionExceedsAllowableMessage()
        {
            return EC2.Properties.Resources.DeflectionExceedsAllowable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRo(object deflectionData, object cell)
        {
            ((EC2.Data.DeflectionData)deflectionData).Ro = (DataCell)cell;
        }

        /// <summary>
        /// Reads Lo and returns it as object; GetDeflectionK does the same for K.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionLo(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).Lo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeflectionK(object deflectionData)
        {
            return ((EC2.Data.DeflectionData)deflectionData).K;
        }
    }
}
