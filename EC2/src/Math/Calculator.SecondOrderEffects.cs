/*
 * Computes reinforcement area limits and the additional eccentricities used when checking a
 * reinforced concrete section. It covers imperfection eccentricity, an axial force updated for
 * checks, and the curvature-based second-order eccentricity E2. The methods read class-level
 * values of the partial class Calculator, such as B, H, Fcd, Fyd, Fck, EpsilonYd and the covers,
 * so results depend on what those hold when called. CalculateSecondOrderEffects also writes E2
 * back into the ForcesData objects passed to it.
 */
using System;
using System.Linq;
using EC2.Data;
using BraveRex.Data;

namespace EC2.Math
{
    /// <summary>
    /// This class contains external methods to mathematical functions
    /// needed to calculation of reinforcement.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// This method set maximal and minimal reinforcement area for longitudinal reinforcement.
        /// </summary>
        /// <param name="Element">Element data.</param>
        /// <param name="m_Analysis">Structure with analysis' forces, areas and reinforcement.</param>
        /// <remarks>
        /// Description of maximal and minimal reinforcement area:
        /// <para>
        /// Maksymalne pole powierzchni zbrojenia podłużnego
        /// • Dla zbrojenia sprężającego As,max = 0,04 Ac .
        /// • Dla zbrojenia innego niż sprężające As,max = 0,04 Ac z uwzględnieniem zakładów
        /// poza miejscami zbrojenia.
        /// Minimum reinforcement
        /// • Dla zbrojenia sprężającego As,min = 0,
        /// • Dla zbrojenia innego niż sprężające As,min = 0,0026 Ac (dla C>35/45 MPa).
        /// </para>
        /// </remarks>
        public static void SetMaxAndMinReinforcementArea(ElementData Element, AllCalcTypeBundle m_Analysis)
        {
            // A null element leaves m_Analysis untouched.
            if (Element == null)
            {
                return;
            }
            // Both limits are the section area times a ratio, for example 0.09 × 0.04 = 0.0036 for
            // the maximum. User mode takes the ratios from UserRoMax/UserRoMin, otherwise from
            // RoMax/RoMin.
            if (Element.Calculation.Reinforcement == CalculationData.ReinforcementType.User)
            {
                m_Analysis.Current.MaximalReinforcementArea = Element.ShapeData.Area * (double)Element.Calculation.UserRoMax;
                m_Analysis.Current.MinimalReinforcementArea = Element.ShapeData.Area * (double)Element.Calculation.UserRoMin;
            }
            else
            {
                m_Analysis.Current.MaximalReinforcementArea = Element.ShapeData.Area * (double)Element.Calculation.RoMax;
                m_Analysis.Current.MinimalReinforcementArea = Element.ShapeData.Area * (double)Element.Calculation.RoMin;
            }
        }

        private static double CalculateNUEcc(ForcesData forces)
        {
            if (!forces.IsImperfectionConsidered)
            {
                // Without imperfections the eccentricity is zero, and the minimum below is not
                // applied either.
                return 0.0;
            }

            // Direction 0 measures the minimum eccentricity against the class-level B, any other
            // direction against H.
            double height = (int)forces.Direction == 0 ? B : H;
            double minimalEccentricity = System.Math.Max(height / 30.0, BraveRex.Converters.Units.MilliToValue(20.0));

            double returnedValue = 0.0;
            BucklingData BucklingData = forces.Buckling;
            // Effective length is the buckling coefficient times the buckling length.
            double effectiveLength = (double)BucklingData.Coefficient * (double)BucklingData.Length;

            double Eta = 0.005, T, eta10 = 2.0 / 3.0, kT, m = 1.0;
            // The factor is clamped to the range [2/3, 1]. For example, a length of 4 gives
            // 2/2 = 1, and a length of 16 gives 2/4 = 0.5, which is raised to 2/3.
            double alphaH = 2.0 / System.Math.Sqrt((double)BucklingData.Length);
            if (alphaH < eta10)
            {
                alphaH = eta10;
            }
            else if (alphaH > 1.0)
            {
                alphaH = 1.0;
            }

            // With m = 1 this is sqrt(0.5 × 2) = 1, so T = 0.005 × alphaH.
            kT = System.Math.Sqrt(0.5 * (1.0 + (1.0 / m)));
            T = Eta * alphaH * kT;
            // Example: length 4, coefficient 1 gives alphaH = 1, T = 0.005 and an eccentricity of
            // 0.005 × 4 / 2 = 0.01, then the larger of that and the minimum is returned.
            returnedValue = T * effectiveLength / 2.0;
            return System.Math.Max(returnedValue, minimalEccentricity);
        }

        private static double UpdateForceForCheck(double force, ForcesData forces)
        {
            if (!forces.IsActive)
            {
                // Inactive forces return the input unchanged and leave forces.DD and
                // forces.Forces.N as they were.
                return force;
            }

            double dd = Calculator.CalculateDD(forces);

            // The stored axial force is added with the sign of the incoming force, so the two
            // magnitudes add. For example, force −5 and N = 2 give −7, then 7 + |dd|.
            int sign = force < -zeroAccuracy ? -1 : 1;
            double axialForce = sign * (double)forces.Forces.N;
            double totalForce = force + axialForce;

            // This mutates the passed ForcesData: DD and N are overwritten, so a second call adds
            // to the already updated N.
            forces.DD = dd;
            double returnedValue = System.Math.Abs(totalForce) + System.Math.Abs(dd);
            forces.Forces.N = ToDataCell(returnedValue);
            return returnedValue;
        }

        /// <summary>
        /// Returns true only when forces1 is active, forces2 is active for biaxial loads, NEdTotal
        /// is negative, and each relevant N is within the 0.1 mm-derived threshold of zero.
        /// </summary>
        private static bool AreForcesLessThanZero(ForcesData forces1, ForcesData forces2, double NEdTotal, bool isLoadTypeAxialForceWithBiaxialBending)
        {
            double zero = BraveRex.Converters.Units.MilliToValue(0.1);

            if (!forces1.IsActive)
            {
                return false;
            }

            if (isLoadTypeAxialForceWithBiaxialBending && !forces2.IsActive)
            {
                return false;
            }

            if (NEdTotal >= 0)
            {
                return false;
            }

            if (System.Math.Abs((double)forces1.Forces.N) > zero)
            {
                return false;
            }

            if (isLoadTypeAxialForceWithBiaxialBending)
            {
                if (System.Math.Abs((double)forces2.Forces.N) > zero)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        private static bool CalculateSecondOrderEffects(ElementData Element, Material material, ForcesData forces1, ForcesData forces2, double As1, double As2, double As3, double As4, double NEdTotal)
        {
            ShapeSettings shapeSettings = Element.ShapeData;
            // This local B shadows the class-level B, which is why the curvature for the first
            // direction uses Calculator.B explicitly.
            double A = 0.7;
            double B = 1.1;
            double C = 0.7;
            double relativeHumidity = Element.HumidityInPercentage / 100.0;
            double loadingAge = Element.AgeConcreteFirstLoading;
            double concreteAge = Element.AgeOfConcrete;
            double zero = BraveRex.Converters.Units.MilliToValue(0.1);
            bool isLoadTypeAxialForceWithBiaxialBending = shapeSettings.LoadStyle == LoadsType.AxialForceWithBiaxialBending;

            if (!forces1.IsActive && !forces2.IsActive)
            {
                return false;
            }

            // Only a negative total axial force goes on to the slenderness check.
            if (NEdTotal >= 0)
            {
                return false;
            }

            double totalArea = As1 + As2 + As3 + As4;
            double area = shapeSettings.Area;
            double firstArea = As1;
            double secondArea = As2;

            bool useD1D2 = shapeSettings.UseD1D2;
            // With UseD1D2 the bottom and top covers are taken separately, otherwise the single
            // Cover serves both.
            double d1 = useD1D2 ? BottomCover : Cover;
            double d2 = useD1D2 ? TopCover : Cover;

            // Relative normal force n = |NEd| / (Ac·fcd). The limit is 20·0.539/√n; for n = 0.25
            // that is 10.78 / 0.5 = 21.56.
            double relativeForce = System.Math.Abs(NEdTotal) / (area * Fcd);
            double lambdaLim = 20.0 * A * B * C / System.Math.Sqrt(relativeForce);

            double creepRatio = CalcCreepCoefficient(shapeSettings, material, area, relativeHumidity, concreteAge, loadingAge);
            double firstLength = (double)forces1.Buckling.Coefficient * (double)forces1.Buckling.Length;
            double momentOfInertia = GetSecondMomentOfArea(creepRatio, shapeSettings.SectionType, material, d1, d2, firstArea, secondArea);
            double firstLambda = firstLength / System.Math.Sqrt(momentOfInertia / area);

            double secondLength = firstLength;
            double secondLambda = firstLambda;
            bool isFirstNotSlender = firstLambda < lambdaLim;
            bool isSecondNotSlender = true;

            if (isLoadTypeAxialForceWithBiaxialBending)
            {
                double radiusOfGyration;
                secondLength = (double)forces2.Buckling.Coefficient * (double)forces2.Buckling.Length;
                // Polygonal and circular sections reuse the radius from the first direction, and
                // other sections get a separate radius for the second direction.
                if (shapeSettings.SectionType == SectionType.Polygonal || shapeSettings.SectionType == SectionType.Circular)
                {
                    radiusOfGyration = System.Math.Sqrt(momentOfInertia / area);
                }
                else
                {
                    radiusOfGyration = GetRadiusOfGyration(shapeSettings);
                }
                secondLambda = secondLength / radiusOfGyration;
                isSecondNotSlender = secondLambda < lambdaLim;
            }

            // When neither direction is slender, no E2 is written and false is returned.
            if (isFirstNotSlender && isSecondNotSlender)
            {
                return false;
            }

            double omega = totalArea * Fyd / (area * Fcd);
            double nu = 1.0 + omega;
            double nBal = 0.4;
            // Example: omega 0.5 gives nu 1.5. For n = 0.9, Kr = 0.6 / 1.1 ≈ 0.545; for n = 0.25
            // it would be 1.14, clamped to 1.
            double Kr = (nu - relativeForce) / (nu - nBal);
            Kr = Kr > 1.0 ? 1.0 : Kr;
            // Slenderness used in beta is capped here, for example 25 × (0.5 + 0.9) = 35 for omega
            // 0.5.
            double lambdaMax = 25.0 * (omega + 0.9);

            if (!isFirstNotSlender)
            {
                firstLambda = firstLambda > lambdaMax ? lambdaMax : firstLambda;
                // Example: fck 30 MPa and slenderness 30 give beta = 0.35 + 0.15 − 0.2 = 0.3. With
                // a creep ratio of 2, Kphi = 1.6, and Kphi is never below 1.
                double beta = 0.35 + BraveRex.Converters.Units.ValueToMega(Fck) / 200.0 - firstLambda / 150.0;
                double Kphi = 1.0 + beta * creepRatio;
                Kphi = Kphi < 1.0 ? 1.0 : Kphi;
                double curvature = Kr * Kphi * EpsilonYd / (0.45 * (Calculator.B - BottomCover));
                // E2 = curvature × l0² / 10, stored on forces1 as a side effect.
                forces1.E2 = curvature * (firstLength * firstLength / 10.0);
            }

            if (!isSecondNotSlender)
            {
                secondLambda = secondLambda > lambdaMax ? lambdaMax : secondLambda;
                double beta = 0.35 + BraveRex.Converters.Units.ValueToMega(Fck) / 200.0 - secondLambda / 150.0;
                double Kphi = 1.0 + beta * creepRatio;
                Kphi = Kphi < 1.0 ? 1.0 : Kphi;
                // The second direction uses the depth H, while the first uses Calculator.B.
                double curvature = Kr * Kphi * EpsilonYd / (0.45 * (H - BottomCover));
                forces2.E2 = curvature * (secondLength * secondLength / 10.0);
            }

            // E2 may already have been written even when false is returned here, because the
            // near-zero N checks come after the curvature step.
            if (System.Math.Abs((double)forces1.Forces.N) < zero)
            {
                if (!isLoadTypeAxialForceWithBiaxialBending)
                {
                    return false;
                }
                if (System.Math.Abs((double)forces2.Forces.N) < zero)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
