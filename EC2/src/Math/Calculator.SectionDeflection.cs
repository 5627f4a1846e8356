/*
 * Computes the long-term deflection of a reinforced concrete member for the current deflection
 * case, stores the results in that case, and posts a warning comparing the deflection with its
 * limit. CalcDeflection drives the process: it reads the bending moment, runs the span-to-depth
 * check in ConditionForDeflectionIsSatisfied, and returns early when that check passes. Otherwise
 * it gets section properties from CalculateGeometryCoeff and combines creep, shrinkage and load
 * terms. The shared applyCoefficientTables flag is set from the sign of the moment before either
 * helper is called, because both helpers use it to choose the tension side. Both exit paths of
 * CalcDeflection set the flag back to true.
 */
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2.Math;
public static partial class Calculator
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CalcDeflection(ProjectData data)
    {
        // Earlier results and warnings are cleared, and material and section data are loaded,
        // before any of the fields read below are used.
        ResetDeflection(data);
        warningCollector.ClearWarnings(false);
        InvokeGetMaterialsData(data);
        InvokeGetSectionData(GetShapeData(data.Element));

        var deflection = (DeflectionData)GetCurrentDeflection(GetIssueDeflection(data.Issue));
        double M = (double)CellToBoxedDouble(GetLoadM(GetLoad(GetDeflectionCase(deflection))));
        // A positive moment sets the shared flag, which both helpers read to choose the tension
        // side, so this must come before the calls to them.
        applyCoefficientTables = M > 0d;

        bool calculateExactly = GetSkipVerificationCheck(deflection);
        double d_eff, A_c;
        bool conditionSatisfied = ConditionForDeflectionIsSatisfied(data, out d_eff, out A_c);
        // A forced exact calculation always records the verification as required, whatever the
        // simplified check returns.
        SetIsVerificationNotRequired(deflection, calculateExactly ? false : conditionSatisfied);
        if (!calculateExactly && conditionSatisfied)
        {
            applyCoefficientTables = true;
            return;
        }

        DeflectionType deflectionType = GetSchemeType(GetIssueDeflection(data.Issue));
        bool useAnnexFormula = AreEqual(GetCurrentNationalAnnexName(), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(25002));
        double t = (double)CellToBoxedDouble(GetConcreteAge(deflection));
        double t_0 = (double)CellToBoxedDouble(GetFirstLoadAge(deflection));
        double RH = (double)CellToBoxedDouble(GetDeflectionRH(deflection));
        // The value 2 stays as the creep coefficient when the annex formula applies; otherwise it
        // is computed from the section, concrete, humidity and ages.
        double φ = 2d;
        if (!useAnnexFormula)
            φ = CalcCreepCoefficient((ShapeSettings)GetShapeData(data.Element), ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone, A_c, RH, t, t_0);
        double f_cm = GetMeanStrength((double)CellToBoxedDouble(((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone.f_cm));
        // The effective modulus is reduced by creep; with φ = 2 it is Ecm / 3.
        double E_ceff = Ecm / (1d + φ);
        double α_e = Es / E_ceff;

        var area = (AreaData)GetCaseArea(GetDeflectionCase(deflection));
        double x, ξ1, I1, I2, S1, S2;
        CalculateGeometryCoeff(data, area, d_eff, out x, out ξ1, out I1, out I2, out S1, out S2, α_e);
        // This overwrites the depth returned by CalculateGeometryCoeff and rescales ξ1 by the
        // effective depth rather than by the section height.
        x = ξ1 * d_eff;
        double W1 = I1 / (H - x);
        double M_cr = Fctm * W1;
        double M_Ed = M * (double)CellToBoxedDouble(GetDeflectionLongTermParticipation(deflection));
        const double β = 0.5;
        double crackRatio = M_cr / M_Ed;
        // With a cracking-to-design moment ratio of 0.5, the β form gives ζ = 1 − 0.5·0.25 =
        // 0.875, and the square-root form gives about 0.293.
        double ζ = 1d - (useAnnexFormula ? Sqrt(crackRatio) : β * crackRatio * crackRatio);

        double u = GetPerimeter(GetShapeData(data.Element));
        // The notional size is twice the area over the perimeter; A_c = 60000 and u = 1000 give
        // 120, so k_h = 1.
        double h_0 = Normalize(2d * A_c / u);
        double k_h;
        if (h_0 < 200d)
            k_h = 1d;
        else if (h_0 < 300d)
            k_h = 0.85;
        else if (h_0 < 500d)
            k_h = 0.75;
        else
            k_h = 0.7;

        double L = (double)CellToBoxedDouble(deflection.Lo);
        double t_s = 0d;
        // With t_s fixed at zero, t = 28 and h_0 = 100 give 28 / (28 + 40) ≈ 0.41.
        double β_ds = (t - t_s) / (t - t_s + 0.04 * PowOperator(h_0, 1.5));
        double ε_cd0 = CalcDryingShrinkageStrain(f_cm, RH);
        double ε_cd = β_ds * k_h * ε_cd0;
        // At t = 28: Sqrt gives 5.29, Exp(−1.058) ≈ 0.347, so β_as ≈ 0.653.
        double β_as = 1d - Exp(-0.2 * Sqrt(t));
        double ε_ca_inf = 2.5 * (Fck / upperLimit - 10d) * 1e-06;
        double ε_ca = β_as * ε_ca_inf;
        // Total shrinkage is stored as a negative strain; the shrinkage term below negates it
        // again.
        double ε_cs = -(ε_cd + ε_ca);

        double fi = 0d;
        switch (deflectionType)
        {
            case DeflectionType.SsbFdist:
            case DeflectionType.Ssb2Fdist:
            case DeflectionType.CanUnidist:
            case DeflectionType.CanFdist:
                // Only the schemes with a load position use fi, the position-to-span ratio; the
                // small tolerance avoids warning on rounding just above 1.
                fi = (double)CellToBoxedDouble(GetXLo(deflection)) / L;
                if (fi > 1.0000001)
                    warningCollector.AddWarning(EC2.Properties.Resources.XL0MustBeLessThanL0, null);
                break;
        }

        double β_a, β_l;
        switch (deflectionType)
        {
            case DeflectionType.SsbUni: // simply supported beam, unidistribution loading, deflection at mid-width
                β_a = 0.10416666666666667; // 5/48
                β_l = 0.125;
                break;
            case DeflectionType.SsbFdist: // simply supported beam, normal force distribution
                // fi = 0.5 gives (3 − 1) / (48 · 0.5) ≈ 0.083.
                β_a = (3d - 4d * Sqr(fi)) / (48d * (1d - fi));
                β_l = 0.125;
                break;
            case DeflectionType.Ssb2M: // simply supported beam, two opposite moments
                β_a = 0.125;
                β_l = 0.125;
                break;
            case DeflectionType.Ssb2Fdist:
                β_a = 0.125 - Sqr(fi) / 6d;
                β_l = 0.125;
                break;
            case DeflectionType.SsbUni2M:
                double M_A = (double)CellToBoxedDouble(GetMx(GetSchemeLoad(deflection)));
                double M_B = (double)CellToBoxedDouble(GetExternalMz(GetSchemeLoad(deflection)));
                // When the end moments sum to zero, this reduces to the plain 5/48 coefficient.
                β_a = 0.10416666666666667 * (1d + (M_A + M_B) / (10d * M_Ed));
                β_l = 0.125;
                break;
            case DeflectionType.CanFdist: // cantilever, normal force distribution
                // At fi = 1 this gives 2/6 ≈ 0.333, the tip-load cantilever value.
                β_a = fi * (3d - fi) / 6d;
                β_l = 0.5;
                break;
            case DeflectionType.CanUnidist: // cantilever, uniform load
                // At fi = 1 this gives 3/12 = 0.25.
                β_a = fi * (4d - fi) / 12d;
                β_l = 0.5;
                break;
            default:
                // Schemes not listed produce NaN coefficients, which carry through to a NaN
                // deflection.
                β_a = double.NaN;
                β_l = double.NaN;
                break;
        }

        double loadTerm = β_a * M_Ed * Sqr(L);
        double shrinkageTerm = -β_l * Es * ε_cs * Sqr(L);
        double EI_1 = E_ceff * I1;
        double EI_2 = E_ceff * I2;
        // Each state's deflection adds the load curvature term and the shrinkage term, each
        // divided by that state's stiffness, with the shrinkage term scaled by S1 or S2.
        double δ_1 = loadTerm / EI_1 + S1 * shrinkageTerm / EI_1;
        double δ_2 = loadTerm / EI_2 + S2 * shrinkageTerm / EI_2;

        double δ = δ_1;
        // Interpolation between the uncracked and cracked results applies only when the design
        // moment reaches the cracking moment, giving (1 − ζ)·δ_1 + ζ·δ_2; otherwise δ_1 is kept.
        if (M_cr <= Abs(M_Ed))
        {
            δ *= 1d - ζ;
            δ += ζ * δ_2;
        }

        double δ_lim = (double)(BraveRex.Data.DataCell)GetMaxDeflection(deflection);
        SetDeflection(deflection, ToDataCell(δ));
        ((LoadData)GetLoad(GetDeflectionCase(deflection))).M = ToDataCell(M_cr);
        SetFi(deflection, (BraveRex.Data.DataCell)φ);
        deflection.AlphaE = ToDataCell(α_e);
        SetEcs(deflection, ToDataCell(ε_cs));
        deflection.B1 = ToDataCell(EI_1);
        deflection.B2 = ToDataCell(EI_2);

        // The deflection's magnitude is compared, so a negative result is checked against the same
        // limit.
        if (System.Math.Abs(δ) <= δ_lim)
            warningCollector.AddWarning(EC2.Properties.Resources.DeflectionNotExceedAllowable, null);
        else
            warningCollector.AddWarning((string)GetDeflectionExceedsAllowableMessage(), null);

        applyCoefficientTables = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CalculateGeometryCoeff(ProjectData data, AreaData area, double d_eff, out double x,
        out double ξ1, out double I1, out double I2, out double S1, out double S2, double α_e)
    {
        // The flag held in applyCoefficientTables, set from the sign of M, selects
        // which reinforcement, flange and cover values count as tension side.
        double As1 = applyCoefficientTables ? ((BraveRex.Data.DataCell)GetAs1(area)).Value : ToDouble(area.As2);
        // When the flag is false, the two reinforcement areas and covers are swapped, so the
        // tension side becomes the other face.
        double As2 = applyCoefficientTables ? ToDouble(GetAs2(area)) : ToDouble(GetAs1(area));
        double b_f = applyCoefficientTables ? FlangeWidth : BottomFlangeWidth;
        double h_f = applyCoefficientTables ? FlangeThickness : BottomFlangeThickness;
        double a_1 = applyCoefficientTables ? BottomCover : TopCover;
        double a_2 = applyCoefficientTables ? TopCover : BottomCover;
        SectionType sectionType = GetSectionType(GetShapeData(data.Element));

        bool flanged;
        switch (sectionType)
        {
            case SectionType.Rectangular:
                flanged = false;
                break;
            case SectionType.LShape:
            case SectionType.TShape:
            case SectionType.HShape:
                // L and T sections count as flanged only when the flag is set; an H section always
                // counts as flanged.
                flanged = applyCoefficientTables || sectionType == SectionType.HShape;
                break;
            default:
                // Any other section type sets every output to NaN and returns.
                ξ1 = double.NaN;
                I1 = double.NaN;
                I2 = double.NaN;
                S1 = double.NaN;
                S2 = double.NaN;
                x = double.NaN;
                return;
        }

        if (!flanged)
        {
            RectangularUncracked(α_e, B, a_1, a_2, As1, As2, out I1, out S1, out ξ1);
            RectangularCracked(α_e, B, a_1, a_2, As1, As2, out I2, out S2);
            // For rectangular sections the depth is ξ1 scaled by the section height.
            x = ξ1 * H;
            return;
        }

        FlangedUncracked(α_e, B, h_f, b_f, a_1, a_2, As1, As2, out I1, out S1, out ξ1);
        // Here the depth comes from a force balance of net reinforcement force over flange width;
        // a value inside the flange thickness lets the cracked state be treated as a rectangle of
        // width b_f.
        x = (As1 * Fyd - As2 * Fyd) / (b_f * Fcd);
        if (x <= h_f)
            RectangularCracked(α_e, b_f, a_1, a_2, As1, As2, out I2, out S2);
        else
            FlangedCracked(α_e, B, h_f, b_f, a_1, a_2, As1, As2, out I2, out S2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool ConditionForDeflectionIsSatisfied(ProjectData data, out double d_eff, out double A_c)
    {
        // The effective depth uses the shared flag as set by CalcDeflection before this call.
        d_eff = applyCoefficientTables
            ? H - BottomCover
            : H - TopCover;
        var deflection = (DeflectionData)GetCurrentDeflection(data.Issue.Deflection);
        double sqrt_fck = Sqrt(Fck / upperLimit);
        double ρ_0 = sqrt_fck * 0.001;

        var area = (AreaData)GetCaseArea(GetDeflectionCase(deflection));
        double As1 = applyCoefficientTables ? ToDouble(GetAs1(area)) : ToDouble(GetAs2(area));
        double As2 = applyCoefficientTables ? ToDouble(GetAs2(area)) : ((BraveRex.Data.DataCell)GetAs1(area)).Value;
        // The concrete area is the gross area minus both reinforcement areas; it is also returned
        // for the creep and shrinkage steps.
        A_c = GetColumnArea(GetShapeData(data.Element)) - (As1 + As2);
        double ρ = As1 / A_c;
        double ρ_2 = As2 / A_c;
        SetRo(deflection, ToDataCell(ρ));

        double la = 1d;
        SectionType section = GetSectionType(GetShapeData(data.Element));
        if (section == SectionType.LShape ||
            section == SectionType.TShape ||
            section == SectionType.HShape)
        {
            // For flanged sections, the limiting span-to-depth ratio is reduced by 0.8 when the flange is
            // more than three times the web width.
            if (FlangeWidth / B > 3d)
                la = 0.8;
        }

        double span = (double)CellToBoxedDouble(GetDeflectionLo(deflection));
        double K = (double)CellToBoxedDouble(GetDeflectionK(deflection));
        // With sqrt_fck = 5, ρ_0 = 0.005; at ρ = 0.005 this branch gives a limit of la·K·(11 +
        // 7.5) = 18.5·la·K.
        if (ρ_0 >= ρ)
            return (span / d_eff) <= la * K * (11d + 1.5 * sqrt_fck * (ρ_0 / ρ) +
                                             3.2 * sqrt_fck * PowOperator(ρ_0 / ρ - 1d, 1.5));

        // This branch applies only when ρ exceeds ρ_0, and it uses the compression ratio ρ_2.
        return (span / d_eff) <= la * K * (11d + 1.5 * sqrt_fck * (ρ_0 / (ρ - ρ_2)) +
                                         1d / 12d * sqrt_fck * Sqrt(ρ_2 / ρ_0));
    }
}
