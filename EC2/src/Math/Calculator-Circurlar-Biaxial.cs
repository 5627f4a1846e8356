/*
 * Computes circular-section factors. Circular_Biaxial_bending_nimi turns ni, mi and d1 into three
 * coefficients and lets compute_ηi_ηi_from produce a compression value. A positive value goes to
 * CircularSegmentFactor on its Lower branch. IsWithinSteelLimits tests half of a and half of b
 * against two bounds built from the steel's Fd and SchemaYoungModulus, and Side picks branches and
 * signs in both helpers.
 */
#pragma warning disable 1591,618
using System;

namespace EC2.Math
{
    public static partial class Calculator
    {
        private enum Side { Lower, Upper }

        /// <summary>
        /// An etaCompression of zero or below returns 0 without calling CircularSegmentFactor. A d1
        /// of zero makes constant2 infinite or NaN.
        /// </summary>
        internal static double Circular_Biaxial_bending_nimi(double ni, double mi, double d1)
        {
            double constant1 = 387 * 1e6.VolumeToValue() * mi;
            double constant2 = 6.28 * 1e6.VolumeToValue() * (mi + ni) + constant1 / d1 - 428 * 1e3.AreaToValue() * ni;
            double constant3 = -1256 * (mi + ni) * 1e6.VolumeToValue();

            double etaCompression;
            double etaTension;
            compute_ηi_ηi_from(constant1, constant2, constant3, out etaCompression, out etaTension);

            if (etaCompression <= 0.0)
            {
                return 0;
            }

            return CircularSegmentFactor(etaCompression, Side.Lower);
        }

        /// <summary>
        /// z_m is asin(a) on Lower and acos(a) on Upper for 0 &lt; a &lt; 1; a = 0.5 gives π/6 and
        /// π/3. For |a| &gt; 1 the square roots give NaN.
        /// </summary>
        private static double CircularSegmentFactor(double a, Side b)
        {
            double z_m = System.Math.Atan(b == Side.Lower
                                ? System.Math.Sqrt(Sqr(a) / (1 - Sqr(a)))
                                : System.Math.Sqrt((1 - Sqr(a)) / Sqr(a)));

            double sin_z_m = System.Math.Sin(z_m);

            // Because ?: binds looser than + and /, the Lower result is
            // AngleFunctionA(a·(AngleFunctionA(z_m) − z_m·cos z_m)). The added quotient and the
            // division by sin_z_m belong to the Upper branch only.
            return
               AngleFunctionA(b == Side.Lower
                                 ? a * (AngleFunctionA(z_m)
                                       - z_m * System.Math.Cos(z_m))
                                 : a * (AngleFunctionA(z_m)
                                       + AngleFunctionB(z_m) * System.Math.Sqrt(1 - Sqr(a)) * z_m)
                                 + (b == Side.Lower
                                    ? 0.5 * AngleFunctionB(z_m) * AngleFunctionB(2 * z_m)
                                    : (0.5 * (1 - Sqr(a)) * AngleFunctionB(z_m) * AngleFunctionB(2 * z_m) - 0.5 * Sqr(a) * z_m)
                                       / (1 - Sqr(a)))
                                 / AngleFunctionA(b == Side.Lower
                                    ? z_m
                                    : z_m - AngleFunctionB(z_m) * AngleFunctionB(2 * z_m) * 0.5)
                                 / sin_z_m);
        }

        private static bool IsWithinSteelLimits(EC2.Data.ElementData element, BraveRex.Data.Material steelMaterial, Side extreme1, Side extreme2, double a, double b, double ni, double mi, double d1)
        {
            var formula_51 = d1 * (ni + System.Math.Sqrt(Sqr(ni) - 1.25 * 
                mi * BraveRex.Converters.Units.ValueToMega(steelMaterial.Fd / steelMaterial.SchemaYoungModulus))).VolumeToValue();

            var formula_53 = (a - 2 * d1).VolumeToValue() * 
                (ni + System.Math.Sqrt(Sqr(ni) + 15 * mi / (steelMaterial.SchemaYoungModulus * (a - 2 * d1)))
                        .MillionMultiplier()).VolumeToValue();

            var arg51 = (extreme1 == Side.Upper ? 0.5 : -0.5) * b;
            var arg53 = (extreme2 == Side.Upper ? 0.5 : -0.5) * a;

            // A negative radicand makes a bound NaN, which fails its comparison and returns false.
            // Upper gives +half of b or a, and Lower gives −half.
            return arg51 < formula_51 && arg53 < formula_53;
        }

        
    }
}
