/*
 * Builds section properties for reinforced concrete sections and a time-dependent creep
 * coefficient, reading the dimensions B, H, FlangeThickness, FlangeWidth, Radius and NumBars from
 * the enclosing Calculator class rather than from the section argument. CalcCreepCoefficient is
 * the public entry point: it yields a coefficient that a caller can pass to GetSecondMomentOfArea.
 * GetSecondMomentOfArea folds that coefficient into an effective modular ratio and dispatches on
 * section type to closed-form or transformed-section formulas. The rectangular and flanged helpers
 * work in terms of effective depth d, with depths scaled by d and steel ratios taken relative to
 * width times d.
 */
using System;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Returns sqrt(I/A) about the axis across the width. Rectangular, L, T and H shapes each
        /// get a formula; any other section type keeps 0.0. For a rectangle with B = 300, the
        /// result is 300/sqrt(12) ≈ 86.6.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetRadiusOfGyration(ShapeSettings section)
        {
            var overhang = GetOverallWidth(section) - GetWebWidth(section);
            var radius = 0.0;

            switch (section.SectionType)
            {
                case SectionType.Rectangular:
                    radius = B / Sqrt(12.0);
                    break;

                case SectionType.LShape:
                {
                    // First moment of the two rectangles about the outer edge; dividing by the
                    // section area gives the centroid offset g used in the parallel-axis terms
                    // below.
                    var moment = B * (H - FlangeThickness) * (B / 2.0) +
                                 FlangeWidth * FlangeThickness * FlangeWidth / 2.0;
                    var g = moment / AreaOfConcreteSection(section);

                    var Iweb = FlangeThickness * PowOperator(FlangeWidth, 3.0) / 12.0 +
                               FlangeThickness * FlangeWidth * System.Math.Pow(FlangeWidth / 2.0 - g, 2.0);
                    var Iflange = (H - FlangeThickness) * PowOperator(B, 3.0) / 12.0 +
                                  (H - FlangeThickness) * B * PowOperator(g - B / 2.0, 2.0);

                    radius = System.Math.Sqrt((Iweb + Iflange) / AreaOfConcreteSection(section));
                    break;
                }

                case SectionType.TShape:
                {
                    // Each part's own inertia is summed with no offset terms, so both parts are
                    // taken as centred on the same axis.
                    var I = PowOperator(B, 3.0) * (H - FlangeThickness) / 12.0 +
                            PowOperator(FlangeWidth, 3.0) * FlangeThickness / 12.0;

                    radius = Sqrt(I / AreaOfConcreteSection(section));
                    break;
                }

                case SectionType.HShape:
                {
                    var Iweb = FlangeThickness * PowOperator(FlangeWidth, 3.0) / 12.0;
                    var Itop = (H - FlangeThickness - BottomFlangeThickness) * PowOperator(B, 3.0) / 12.0;
                    var Ibottom = BottomFlangeThickness * PowOperator(BottomFlangeWidth, 3.0) / 12.0;

                    radius = Sqrt((Iweb + Itop + Ibottom) / AreaOfConcreteSection(section));
                    break;
                }
            }

            return radius;
        }

        /// <summary>
        /// Uncracked transformed section: all concrete acts and the steel areas are scaled by
        /// alpha. xi is the neutral-axis depth over d. With H = 500, cover1 = 50 and no steel, d =
        /// 450, hd ≈ 1.111 and xi = 0.5·hd ≈ 0.556, which is mid-height.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RectangularUncracked(double alpha, double width, double cover1, double cover2, double As1, double As2, out double inertia, out double staticMoment, out double xi)
        {
            var d = H - cover1;
            var rho1 = alpha * As1 / (width * d);
            var rho2 = alpha * As2 / (width * d);
            var hd = H / d;
            var d2 = cover2 / d;

            // Ratio of the first moment of the transformed area to that area, both in units of
            // width·d. Concrete contributes 0.5·hd² and hd, and each bar contributes its ratio
            // times its depth.
            xi = (0.5 * Sqr(hd) + rho1 + d2 * rho2) / (hd + rho1 + rho2);

            var z1 = (1.0 - xi) * d;
            var z2 = (d2 - xi) * d;
            // Uses the unscaled steel areas. z2 is negative when the second layer lies above the
            // neutral axis.
            staticMoment = As1 * z1 + As2 * z2;

            // Concrete own inertia plus its parallel-axis shift, plus each steel layer's shift,
            // all scaled back by width·d³.
            inertia = width * PowOperator(d, 3.0) * (PowOperator(hd, 3.0) / 12.0 + hd * Sqr(0.5 * hd - xi) + rho1 * Sqr(1.0 - xi) + rho2 * Sqr(xi - d2));
        }

        /// <summary>
        /// Cracked section: concrete below the neutral axis is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RectangularCracked(double alpha, double width, double cover1, double cover2, double As1, double As2, out double inertia, out double staticMoment)
        {
            var d = H - cover1;
            var rho1 = alpha * As1 / (width * d);
            var rho2 = alpha * As2 / (width * d);
            var rho = rho1 + rho2;
            var d2 = cover2 / d;
            var moment = rho1 + d2 * rho2;

            // Positive root of 0.5·xi² + rho·xi − moment = 0, from balancing the first moments of
            // the compression zone and the steel. With rho1 = 0.1 and rho2 = 0, xi = sqrt(0.01 +
            // 0.2) − 0.1 ≈ 0.358.
            var xi = Sqrt(Sqr(rho) + 2.0 * moment) - rho;

            var z1 = (1.0 - xi) * d;
            var z2 = (d2 - xi) * d;
            staticMoment = As1 * z1 + As2 * z2;

            // xi³/3 is the inertia of the compression block about its own lower edge, which is the
            // neutral axis.
            inertia = width * PowOperator(d, 3.0) * (PowOperator(xi, 3.0) / 3.0 + rho1 * Sqr(1.0 - xi) + rho2 * Sqr(xi - d2));
        }

        /// <summary>
        /// Same as the uncracked rectangle, with the flange overhang added as extra area at the top
        /// face. ratio is the overhang width relative to the web width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FlangedUncracked(double alpha, double width, double flangeDepth, double flangeWidth, double cover1, double cover2, double As1, double As2,
                                             out double inertia, out double staticMoment, out double xi)
        {
            var d = H - cover1;
            var rho1 = alpha * As1 / (width * d);
            var rho2 = alpha * As2 / (width * d);
            var hd = H / d;
            var d2 = cover2 / d;
            var hf = flangeDepth / d;
            var ratio = (flangeWidth - width) / width;
            var flangeMoment = 0.5 * ratio * Sqr(hf);
            var flangeArea = ratio * hf;

            // flangeMoment and flangeArea add the overhang's first moment about the top face and
            // its area, both in units of width·d.
            xi = (0.5 * Sqr(hd) + rho1 + d2 * rho2 + flangeMoment) / (hd + rho1 + rho2 + flangeArea);

            var z1 = (1.0 - xi) * d;
            var z2 = (d2 - xi) * d;
            staticMoment = As1 * z1 + As2 * z2;

            var flangeInertia = ratio * PowOperator(hf, 3.0) / 12.0 + ratio * hf * Sqr(xi - 0.5 * hf);
            inertia = width * PowOperator(d, 3.0) * (PowOperator(hd, 3.0) / 12.0 + hd * Sqr(0.5 * hd - xi) + rho1 * Sqr(1.0 - xi) + rho2 * Sqr(xi - d2) + flangeInertia);
        }

        /// <summary>
        /// The neutral axis is found exactly as for a rectangle of web width. The flange enters
        /// only the inertia, over its full depth hf.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FlangedCracked(double alpha, double width, double flangeDepth, double flangeWidth, double cover1, double cover2, double As1, double As2,
                                           out double inertia, out double staticMoment)
        {
            var d = H - cover1;
            var rho1 = alpha * As1 / (width * d);
            var rho2 = alpha * As2 / (width * d);
            var rho = rho1 + rho2;
            var d2 = cover2 / d;
            var moment = rho1 + d2 * rho2;
            var hf = flangeDepth / d;
            var ratio = (flangeWidth - width) / width;

            var xi = Sqrt(Sqr(rho) + 2.0 * moment) - rho;

            var z1 = (1.0 - xi) * d;
            var z2 = (d2 - xi) * d;
            staticMoment = As1 * z1 + As2 * z2;

            var flangeInertia = ratio * PowOperator(hf, 3.0) / 12.0 + ratio * hf * Sqr(xi - 0.5 * hf);
            inertia = width * PowOperator(d, 3.0) * (System.Math.Pow(xi, 3.0) / 3.0 + rho1 * Sqr(1.0 - xi) + rho2 * Sqr(xi - d2) + flangeInertia);
        }

        /// <summary>
        /// fcm at or below 35 sets all three alpha factors to 1. RH enters as a fraction, for
        /// example 0.7, not a percentage. t must be at least t0: t = t0 gives 0, and a large t
        /// drives btc toward 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcCreepCoefficient(ShapeSettings section, Material material, double A_c, double RH, double t, double t0)
        {
            var fcm = GetMeanStrength((double)CellToBoxedDouble(GetConcreteMat(material)));
            var u = GetDryingPerimeter(section);
            var lowStrength = fcm <= 35.0;

            var alfa1 = lowStrength ? 1.0 : PowOperator(35.0 / fcm, 0.7);
            var alfa2 = lowStrength ? 1.0 : PowOperator(35.0 / fcm, 0.2);
            var alfa3 = lowStrength ? 1.0 : PowOperator(35.0 / fcm, 0.5);

            // When the drying perimeter is not positive, the notional size falls back to 150.
            var h0 = u > 0 ? Normalize(2 * A_c / u) : 150;

            var beta1 = 1.5 * (1.0 + PowOperator(1.2 * RH, 18)) * h0;
            var rhFactor = (1.0 - RH) / (0.1 * PowOperator(h0, 1.0 / 3.0));
            // Growth is capped at 1500·alfa3. With RH = 0.7 and h0 = 150: beta1 ≈ 234.8, so betaH
            // ≈ 484.8.
            var betaH = Min(beta1 + 250 * alfa3, 1500.0 * alfa3);
            var PhiRH = (1.0 + rhFactor * alfa1) * alfa2;
            var betaT0 = 1.0 / (0.1 + System.Math.Pow(t0, 0.2));
            var betaFcm = 16.8 / Sqrt(fcm);
            var btc = PowOperator((t - t0) / (betaH + t - t0), 0.3);

            // Worked example with fcm = 33, RH = 0.7, h0 = 150 and t0 = 28: PhiRH ≈ 1.565, betaFcm
            // ≈ 2.924 and betaT0 ≈ 0.489, so phi0 ≈ 2.24.
            var phi0 = PhiRH * betaFcm * betaT0;
            return phi0 * btc;
        }

        /// <summary>
        /// Only the inertia is returned. The static moment and xi from the helpers are dropped, and
        /// a type with no case returns NaN.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double GetSecondMomentOfArea(double creepCoefficient, SectionType type, Material material, double cover1, double cover2, double As1, double As2)
        {
            double inertia, staticMoment, xi;
            // Steel modulus over the creep-reduced modulus read from the material, so a larger
            // creep coefficient weights the steel more.
            var alpha = Es * (1.0 + creepCoefficient) / (double)CellToBoxedDouble(GetElasticMaterial(material));

            switch (type)
            {
                case SectionType.Rectangular:
                    RectangularUncracked(alpha, B, cover1, cover2, As1, As2, out inertia, out staticMoment, out xi);
                    break;

                case SectionType.LShape:
                case SectionType.TShape:
                case SectionType.HShape:
                    FlangedUncracked(alpha, B, FlangeThickness, FlangeWidth,
                                     cover1, cover2, As1, As2, out inertia, out staticMoment, out xi);
                    break;

                case SectionType.Circular:
                    // Solid circle, pi·R⁴/4; reinforcement and creep do not enter.
                    inertia = System.Math.PI * Radius * Radius *
                              Radius * Radius / 4.0;
                    break;

                case SectionType.Polygonal:
                {
                    // NumBars serves as the polygon's side count, with Radius as its circumradius.
                    // For 4 sides, the expression reduces to R⁴/3, the inertia of a square of side
                    // R·sqrt(2).
                    var angle = System.Math.PI / NumBars;
                    inertia = Radius * Radius * Radius * Radius *
                              NumBars * Cos(angle) * PowOperator(Sin(angle), 3.0) * (1.0 + 3.0 * PowOperator(Tan(angle), -2.0)) / 12.0;
                    break;
                }

                default:
                    inertia = double.NaN;
                    break;
            }

            return inertia;
        }
    }
}
