/*
 * Designs bending reinforcement for a positive moment in rectangular, T and L-type flanged
 * sections, using the EN 1992-1-1 design-table helpers of the partial Calculator class. Each
 * section method normalises the moment by d, a compression width and Fcd, reads the neutral-axis
 * ratio ξ from the tables, and compares it with ξ_lim, the ratio at which the tension steel just
 * yields. Below ξ_lim only tension steel A_s1 is found; above it ξ is capped at ξ_lim and
 * compression steel A_s2 takes the extra moment. Results are written into an SBData object that
 * the caller passes in or receives back.
 */
namespace EC2.Math
{
    /// <summary>
    ///   <para>Calculator class enables common design calculations according to EN 1992-1-1.</para>
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        ///   <para>Performs common design calculations for positive moment.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CommonCalcSimpleBendingDesignCalcForRect(double ξ, double ξ_lim, double d_eff, double bdaf, double μ_cs, double d1, double d2, SBData sbData)
        {
            sbData.ε_s1 = GetEs1FromTable62(ξ, assignCombinationTypes);
            if (sbData.ε_s1 >= EpsilonYd || ξ <= ξ_lim)
            {
                double ζ = 1.0 - 0.41596638655462187 * ξ;
                double ω = μ_cs / ζ;
                sbData.A_s1 = ω * bdaf / Fyd;
                sbData.A_s2 = 0.0;
                if (sbData.ε_s1 >= EpsilonYd && ξ <= ξ_lim)
                {
                    // A neutral axis deeper than the section depth H means the section is fully
                    // compressed, so the concrete strain is read again from Table 6.3.
                    if (sbData.x > H)
                    {
                        sbData.ε_c = GetEc2FromTable63(ξ, d1 / d_eff);
                    }
                    return;
                }
            }

            // Execution only gets here when at least one of the two checks below is true, so μ_lim
            // and ω_lim never stay 0.
            double μ_lim = 0.0;
            double ω_lim = 0.0;
            if (sbData.ε_s1 < EpsilonYd)
            {
                sbData.ε_s1 = EpsilonYd;
                // Clamping ε_s1 to yield and reading ξ back from it gives the largest depth at
                // which the tension steel still yields. The ξ_lim check below may lower it again.
                ξ = GetKsiFromTable6FromEs1(sbData.ε_s1, d1 / d_eff, assignCombinationTypes);
                μ_lim = EC2.Data.TableDataInterpolation.CapacityCoeffFromTable6(ξ, d1 / d_eff, assignCombinationTypes);
                ω_lim = GetOmegaFromTable6(ξ, d1 / d_eff, assignCombinationTypes);
            }
            if (ξ > ξ_lim)
            {
                ξ = ξ_lim;
                μ_lim = GetCapacityCoeffFromTable6(ξ, d1 / d_eff, assignCombinationTypes);
                ω_lim = GetOmegaFromTable6(ξ, d1 / d_eff, assignCombinationTypes);
            }

            double Δμ = μ_cs - μ_lim;
            double δ2 = d2 / d_eff;
            // The moment above the limit is carried by a steel couple with lever arm d − d2. For
            // example, Δμ = 0.05 and δ2 = 0.1 give ω2 ≈ 0.0556, added to the tension ratio and
            // balanced by A_s2.
            double ω2 = Δμ / (1.0 - δ2);
            sbData.A_s1 = (ω_lim + ω2) * bdaf / Fyd;
            // Linear strain profile over depth ratio ξ_lim: −0.0035 at the compressed edge (δ2 =
            // 0) and zero at the neutral axis (δ2 = ξ_lim).
            sbData.ε_s2 = -0.0035 * (ξ_lim - δ2) / ξ_lim;
            // Compression steel is elastic (|ε|·Es) below yield and capped at Fyd above it.
            double σ_s2 = Abs(sbData.ε_s2) < EpsilonYd
                ? Abs(sbData.ε_s2) * Es
                : Fyd;
            sbData.A_s2 = System.Math.Abs(ω2 * bdaf / σ_s2);
            if (sbData.x > H)
            {
                sbData.ε_c = GetEc2FromTable63(ξ, d1 / d_eff);
            }
        }

        /// <summary>
        ///   <para>Performs common design calculations for positive moment for T cross-section.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SBData ULSDesignCalcSimpleBendingForTForPositiveMoment_Obvivel(double b, double Bf, double Hf, EC2.Data.ShapeSettings sectionData, double d1, double d2, double M_sd, double N_sd)
        {
            SBData sBData = new SBData();
            // A moment within zeroAccuracy of zero returns an SBData with default values and no
            // reinforcement.
            if (Abs(M_sd) < zeroAccuracy)
            {
                return sBData;
            }
            sBData.ε_c = StrainInConcrete2;

            // From similar strain triangles: ξ_lim = ε_c/(ε_c + ε_yd). If EpsilonYd equalled
            // |StrainInConcrete2|, ξ_lim would be 0.5.
            double ξ_lim = 1.0 / (1.0 + EpsilonYd / Abs(StrainInConcrete2));
            double d = H - d1;
            double flangeCapacity = Bf * d * Fcd;
            // μ = M/(Bf·d²·Fcd), treating the whole flange width as compressed.
            double μ = Abs(M_sd) / (d * flangeCapacity);
            double ξ = GetKsiFromTable6FromCapacityCoeff(μ, d1 / d, assignCombinationTypes);
            // x is assigned before the NaN check, so it can hold NaN when the exception is thrown.
            sBData.x = ξ * d;
            // A ξ the table cannot give (NaN) aborts the design with an exception.
            if (double.IsNaN(ξ))
            {
                throw new System.Exception((string)GetRequiredReinforcementRatioTooBigMessage());
            }
            // A compression depth within the flange lets the section be designed as a rectangle of
            // width Bf.
            if (sBData.x <= Hf)
            {
                CommonCalcSimpleBendingDesignCalcForRectOf(ξ, ξ_lim, d, flangeCapacity, μ, d1, d2, sBData);
                return sBData;
            }

            // The search starts at the flange underside and steps ξ by 0.02 until the section
            // moment reaches M_sd within 0.001, or until ξ reaches 5.0. The chosen ξ can therefore
            // overshoot the exact value by up to one step.
            ξ = Hf / d;
            double step = 0.02;
            double ω;
            double α;
            double webFactor;
            double webCentroid;
            while (true)
            {
                ω = EC2.Data.TableDataInterpolation.OmegaFromTable62(ξ, assignCombinationTypes);
                α = GetCapacityCoeffFromTable62(ξ, assignCombinationTypes);
                // Scales StrainInConcrete1 by (x − h_f)/x, the share of the compression depth
                // below the flange. For example, ξ = 0.4 and Hf/d = 0.1 give a factor of 0.75.
                double webRatio = StrainInConcrete1 * (ξ - Hf / d) / ξ;
                webFactor = EC2.Data.TableDataInterpolation.OmegaXFromTable64(webRatio);
                webCentroid = EC2.Data.TableDataInterpolation.KcFromTable64(webRatio);
                // The full-width block moment minus the block missing over the overhangs (Bf − b)
                // below the flange, taken about the tension steel.
                double moment = α * Bf * d * d * Fcd
                    - webFactor * (Bf - b) * (ξ * d - Hf) * (d - Hf - webCentroid * (ξ * d - Hf)) * Fcd;
                if (!(moment - M_sd < -0.001 && ξ < 5.0))
                {
                    break;
                }
                ξ += step;
            }

            // ω and webFactor come from the last loop pass, so the area matches the ξ where the
            // search stopped.
            if (ξ <= ξ_lim)
            {
                sBData.A_s1 = (ω * Bf * d - webFactor * (Bf - b) * (ξ * d - Hf)) * Fcd / Fyd;
                return sBData;
            }

            // Above ξ_lim the concrete is designed at ξ_lim and compression steel carries M_sd −
            // limitMoment.
            ξ = ξ_lim;
            α = GetCapacityCoeffFromTable62(ξ, assignCombinationTypes);
            ω = Rectangle_μsFromXUlt(ξ, assignCombinationTypes);
            double limitRatio = StrainInConcrete1 * (ξ - Hf / d) / ξ;
            webFactor = EC2.Data.TableDataInterpolation.OmegaXFromTable64(limitRatio);
            webCentroid = EC2.Data.TableDataInterpolation.KcFromTable64(limitRatio);
            double limitMoment = α * Bf * PowOperator(d, 2.0) * Fcd
                - webFactor * (Bf - b) * (ξ * d - Hf) * Fcd * (d - Hf - webCentroid * (ξ * d - Hf));
            double concreteArea = (ω * Bf * d * Fcd
                - webFactor * (Bf - b) * (ξ * d - Hf) * Fcd) / Fyd;
            sBData.x = ξ * d;

            double depthToTension = H - d1;
            double depthToCompression = H - d2;
            double ε_s2 = GetEs2FromTable6(ξ, d1 / d, d2 / d, true);
            // The stress keeps the sign of ε_s2, so compressionArea is signed. A_s2 stores its
            // magnitude, while the tension share uses the signed value.
            double σ_s2 = Abs(ε_s2) * Es < Fyd ? ε_s2 * Es : Sign(ε_s2) * Fyd;
            double compressionArea = (M_sd - limitMoment) / (d - d2) / σ_s2;
            // The extra tension steel balances the compression-steel force: A·σ_s2 = ΔA_s1·Fyd.
            double additionalTensionArea = compressionArea * σ_s2 / Fyd;
            sBData.A_s1 = additionalTensionArea + concreteArea;
            sBData.A_s2 = System.Math.Abs(compressionArea);
            sBData.ε_s2 = ε_s2;
            if (sBData.x > H)
            {
                sBData.ε_c = GetEc2FromTable63(ξ, d1 / d);
            }
            return sBData;
        }

        /// <summary>
        ///   <para>Performs common design calculations for positive moment for L cross-section.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SBData ULSDesignCalcSimpleBendingForTLHForPositiveMoment(double b, double Hf, EC2.Data.ShapeSettings sectionData, double d1, double d2, double M_sd)
        {
            SBData sBData = new SBData();
            if (Abs(M_sd) < zeroAccuracy)
            {
                return sBData;
            }
            sBData.ε_c = StrainInConcrete2;

            double ξ_lim = 1.0 / (1.0 + EpsilonYd / Abs(StrainInConcrete2));
            double d = H - d1;
            double hfRatio = Hf / d;
            // Moment capacity of a block filling the flange depth, m = h_f/d·(1 − h_f/2d), times
            // b_f·d².
            double flangeMoment = hfRatio * (1.0 - 0.5 * hfRatio) * Sqr(d) * FlangeWidth * Fcd;
            double flangeCapacity = FlangeWidth * d * Fcd;
            double δ1 = d1 / d;
            double μ_max = EC2.Data.TableDataInterpolation.CapacityCoeffMaxFromTable63(δ1);
            double ξ;

            // When M_sd does not exceed the full-flange moment, the compression zone stays in the
            // flange and the section is a rectangle of width FlangeWidth.
            if (M_sd <= flangeMoment)
            {
                double μ = Abs(M_sd) / (d * flangeCapacity);
                // Beyond the table maximum, ξ is set just above ξ_lim so the design goes straight
                // to the compression-steel path.
                if (μ >= μ_max)
                {
                    ξ = ξ_lim * 1.0001;
                }
                else
                {
                    ξ = GetKsiFromTable6FromCapacityCoeff(μ, δ1, assignCombinationTypes);
                }
                // A NaN ξ also fails this test, so it goes to the rectangular routine. That path
                // returns before x is set.
                if (!(ξ <= ξ_lim))
                {
                    CommonCalcSimpleBendingDesignCalcForRectOf(ξ, ξ_lim, d, flangeCapacity, μ, d1, d2, sBData);
                    return sBData;
                }
                double ω = GetOmegaFromTable6(ξ, δ1, assignCombinationTypes);
                sBData.A_s1 = ω * FlangeWidth * d * Fcd / Fyd;
                sBData.A_s2 = 0.0;
            }
            else
            {
                // The overhangs are taken as fully compressed over depth Hf at Fcd. Their force,
                // divided by Fyd, gives the matching tension steel.
                double overhangArea = hfRatio * d * (FlangeWidth - b) * Fcd / Fyd;
                double overhangMoment = hfRatio * (1.0 - 0.5 * hfRatio) * Sqr(d) * (FlangeWidth - b) * Fcd;
                // The web of width b carries the moment left after the overhang moment.
                double μ_web = Abs(M_sd - overhangMoment) / (Sqr(d) * b * Fcd);
                if (μ_web >= μ_max)
                {
                    ξ = ξ_lim * 1.0001;
                }
                else
                {
                    ξ = GetKsiFromTable6FromCapacityCoeff(μ_web, δ1, assignCombinationTypes);
                }
                if (ξ <= ξ_lim)
                {
                    double webArea = GetOmegaFromTable6(ξ, δ1, assignCombinationTypes) * d * b * Fcd / Fyd;
                    sBData.A_s1 = overhangArea + webArea;
                    sBData.A_s2 = 0.0;
                }
                else
                {
                    // The web block is fixed at ξ_lim with constant block coefficients, and
                    // compression steel at Fyd takes the remaining moment over lever arm d − d2.
                    double webArea = 0.8095238095238095 * ξ_lim * d * b * Fcd / Fyd;
                    double webMoment = ξ_lim * (0.8095238095238095 - 0.336734693877551 * ξ_lim) * b * Sqr(d) * Fcd;
                    double compressionArea = (M_sd - overhangMoment - webMoment) / (d - d2) / Fyd;
                    sBData.A_s2 = compressionArea;
                    sBData.A_s1 = overhangArea + webArea + compressionArea;
                }
            }

            // The returned x comes from the final ξ, which is ξ_lim·1.0001 when the μ_max cap was
            // hit.
            sBData.x = ξ * d;
            return sBData;
        }
    }
}
