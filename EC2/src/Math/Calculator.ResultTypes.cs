/*
 * Adds small helper types to the partial static Calculator class. StressAndCrack has static get
 * and set accessors, each reading or writing one DataCell property of a ResultData, plus a
 * MaxAbsOf that forwards to Calculator.MaxAbs. SBData is a mutable holder for two steel areas and
 * their strains together with x and ε_c, and it can exchange the two steel sides in place.
 * TorsionParameters and BucklingContext are structs that group related values.
 * LongAssemblyRodFilter decides whether a main rod counts as a long assembly rod, using a length
 * threshold widened by a tolerance.
 */
using System;
using EC2.Data;
using EC2.Data.Core;
using BraveRex.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region Stress and Crack calculations

        public partial class StressAndCrack
        {
            #region Result accessors

            /// <summary>
            /// Each accessor in this region reads or assigns exactly one property and does no
            /// checks, so passing a null result throws NullReferenceException.
            /// </summary>
            internal static DataCell GetStrainsInConcrete(ResultData result)
            {
                return result.StrainsInConcrete;
            }

            /// <summary>
            /// Both values go unchanged to Calculator.MaxAbs, and its result is returned as is, so
            /// this behaves exactly like that method.
            /// </summary>
            internal static double MaxAbsOf(double d1, double d2)
            {
                return Calculator.MaxAbs(d1, d2);
            }

            internal static void SetStrainsInConcrete(ResultData result, DataCell value)
            {
                result.StrainsInConcrete = value;
            }

            internal static void SetStrainsInSteel1(ResultData result, DataCell value)
            {
                result.StrainsInSteel1 = value;
            }

            internal static DataCell GetStrainsInSteel2(ResultData result)
            {
                return result.StrainsInSteel2;
            }

            internal static void SetStrainsInSteel2(ResultData result, DataCell value)
            {
                result.StrainsInSteel2 = value;
            }

            internal static DataCell GetStressInSteelPhase2(ResultData result)
            {
                return result.StressInSteelPhase2;
            }

            internal static void SetStressInSteelPhase2(ResultData result, DataCell value)
            {
                result.StressInSteelPhase2 = value;
            }

            internal static DataCell GetStressInSteel1Phase2(ResultData result)
            {
                return result.StressInSteel1Phase2;
            }

            internal static DataCell GetStressInSteel2Phase2(ResultData result)
            {
                return result.StressInSteel2Phase2;
            }

            internal static void SetStressInSteel2Phase2(ResultData result, DataCell value)
            {
                result.StressInSteel2Phase2 = value;
            }

            internal static DataCell GetStressInConcretePhase2(ResultData result)
            {
                return result.StressInConcretePhase2;
            }

            internal static void SetStressInConcretePhase2(ResultData result, DataCell value)
            {
                result.StressInConcretePhase2 = value;
            }

            internal static DataCell GetStressInConcrete(ResultData result)
            {
                return result.StressInConcrete;
            }

            internal static void SetStressInConcrete(ResultData result, DataCell value)
            {
                result.StressInConcrete = value;
            }

            internal static DataCell GetCompressionZoneHeightPhaseTwo(ResultData result)
            {
                return result.CompressionZoneHeightPhaseTwo;
            }

            internal static void SetCompressionZoneHeightPhaseTwo(ResultData result, DataCell value)
            {
                result.CompressionZoneHeightPhaseTwo = value;
            }

            internal static DataCell GetCompressionZoneHeight(ResultData result)
            {
                return result.CompressionZoneHeight;
            }

            internal static void SetCompressionZoneHeight(ResultData result, DataCell value)
            {
                result.CompressionZoneHeight = value;
            }

            internal static DataCell GetMomentOfInertia(ResultData result)
            {
                return result.MomentOfInertia;
            }

            internal static void SetMomentOfInertia(ResultData result, DataCell value)
            {
                result.MomentOfInertia = value;
            }

            internal static void SetCompressionZoneHeightMin(ResultData result, DataCell value)
            {
                result.CompressionZoneHeightMin = value;
            }

            #endregion
        }
        #endregion Stress and Crack calculations

        #region Torsion model

        /// <summary>
        /// Because SBData is a class with public fields, every holder of a reference sees changes
        /// made by Swap12 or by direct assignment.
        /// </summary>
        public class SBData
        {
            public double A_s1;
            public double A_s2;

            public double ε_s1;
            public double ε_s2;

            public double x;
            public double ε_c;

            /// <summary>
            /// Swaps A_s1 with A_s2 and ε_s1 with ε_s2, using one temporary variable, while x and
            /// ε_c stay unchanged. Calling it twice restores the original state.
            /// </summary>
            public void Swap12()
            {
                double tmpVar;

                tmpVar = A_s1;
                A_s1 = A_s2;
                A_s2 = tmpVar;

                tmpVar = ε_s1;
                ε_s1 = ε_s2;
                ε_s2 = tmpVar;
            }
        }

        /// <summary>
        /// As a struct, this is copied on assignment, so setting a property on a copy leaves the
        /// original unchanged. A default instance has all three values at zero.
        /// </summary>
        public struct TorsionParameters
        {
            #region Properties

            public double EffectiveWidthOfPipeModel { get; set; }

            public double EffectiveAreaOfTorsionModel { get; set; }

            public double EffectiveCircuitOfTorsionModel { get; set; }

            #endregion
        }

        #endregion Torsion model

        #region Helper: Long assembly rods

        private sealed class LongAssemblyRodFilter
        {
            /// <summary>
            /// Tolerance that lowers the length threshold in IsLongAssemblyRod. Left at its default
            /// of zero, the threshold is exactly 12.0.
            /// </summary>
            public double eps;

            /// <summary>
            /// With eps = 0.001 the threshold becomes 11.999, so an AssemblyTop rod of length
            /// 11.9995 passes, while one of 11.99 fails whatever its type. The non-short-circuit
            /// &amp; and | evaluate every comparison, and a null p throws.
            /// </summary>
            public bool IsLongAssemblyRod(MainRodData p)
            {
                return p.Length >= 12.0 - eps & (p.Type == MainRodType.AssemblyBottom |
                    p.Type == MainRodType.AssemblyTop);
            }
        }

        #endregion

        #region Helper: Buckling

        /// <summary>
        /// Being a struct, each copy carries its own flags. IsEnabled and IsCalculated start false,
        /// and Data, Result and Options start at their defaults until they are assigned.
        /// </summary>
        internal struct BucklingContext
        {
            public BucklingData Data;
            public BucklingResult Result;
            public bool IsEnabled;
            public CalculationType CalculationType;
            public Calculator.BucklingOptions Options;
            public bool IsCalculated;
        }

        #endregion
    }
}
