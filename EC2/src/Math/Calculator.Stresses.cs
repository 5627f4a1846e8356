/*
 * Derives steel and concrete stresses and strains for a section under axial force, bending or
 * both, plus helpers for a bar-diameter factor, the gross area and effective depth of a shape, and
 * a piecewise factor. GetStresses picks its formulas by load type and scales N and M by at. It
 * uses the cracked properties in coeffs for the steel and the uncracked ones for the concrete
 * tension stress σ_c. Every method reads shared static dimensions and material values of the
 * partial Calculator class, so these must be set before any call.
 */
using EC2.Data;

namespace EC2.Math {
  public static partial class Calculator {
    /// <summary>
    /// Load types other than the three handled leave the stresses as StressAndCrack is constructed,
    /// and strains are still derived from them.
    /// </summary>
    public static StressAndCrack GetStresses(ElementData element, LoadsType loadType, PhaseIICoeffs coeffs,
      double N_k, double M_k, double A_s_ceff, double at, double α_e)
    {
      StressAndCrack Result = new StressAndCrack();
      var Shape = (ShapeSettings) element.ShapeData;
      Result.coeffs = coeffs;

      double значение_c = N_k * at;
      switch (loadType) {
        case LoadsType.AxialForce:
          SetStressesFromAxialForce(A_s_ceff, Result, Shape, N_k, значение_c);
          break;
        case LoadsType.SimpleBending:
          double M_kα = Abs(M_k) * at;
          // A zero α_e means none was supplied, so the modular ratio is taken from the project's
          // current bundle.
          if (α_e == 0) α_e = GetConcreteEquivalent(GetBundleCurrent(GetIssueNumber(element.MainProject.Issue)));
          // Depth from the compressed face to the steel; applyCoefficientTables decides which
          // cover is subtracted.
          double q = applyCoefficientTables
            ? H - BottomCover
            : H - TopCover;
          // Neutral-axis depth of a cracked rectangle of width B from B·x²/2 = α_e·A_s·(q − x),
          // positive root. Example: B=1, α_e·A_s=0.01, q=0.5 gives x = −0.01 + √0.0101 ≈ 0.0905.
          double x = 1 / B * (-α_e * A_s_ceff +
            Sqrt(α_e * α_e * A_s_ceff * A_s_ceff + 2 * B * α_e * A_s_ceff * q));
          Result.σ_s = Result.σ_s1 = α_e * M_kα * (q - x) / coeffs.Iii;
          // The top layer lies above the neutral axis, so σ_s2 comes out negative.
          Result.σ_s2 = -α_e * M_kα * (x - TopCover) / coeffs.Iii;
          Result.σ_cu = -coeffs.x0 * M_kα / coeffs.Iii;
          // σ_c uses the uncracked section (Ii and the phase-one neutral axis) at the bottom
          // fibre.
          Result.σ_c = M_kα * (H - coeffs.x0i_phaseOne) / coeffs.Ii;
          break;
        case LoadsType.AxialForceWithBending:
          double M_ка = Abs(M_k) * at;
          if (α_e == 0) α_e = GetConcreteEquivalent(element.MainProject.Issue.Design.Current);
          // A non-positive neutral-axis depth means no compression zone, so the section is treated
          // as under axial force alone.
          if (coeffs.x <= 0) {
            SetStressesFromAxialForce(A_s_ceff, Result, Shape, N_k, значение_c);
          } else {
            double Різниця = applyCoefficientTables
              ? H - BottomCover
              : H - TopCover;
            // Stresses follow N/A + M·y/I with the cracked Aii and Iii, where y is measured from
            // x0.
            Result.σ_s = Result.σ_s1 = α_e * (значение_c / coeffs.Aii + M_ка * (Різниця - coeffs.x0) / coeffs.Iii);
            Result.σ_s2 = α_e * (значение_c / coeffs.Aii - M_ка * (coeffs.x0 - TopCover) / coeffs.Iii);
            Result.σ_cu = значение_c / coeffs.Aii - coeffs.x0 * M_ка / coeffs.Iii;
            Result.σ_c = значение_c / coeffs.Ai + M_ка * (H - coeffs.x0i_phaseOne) / coeffs.Ii;
          }
          break;
      }
      // SwapSigmaS runs before the strains are derived, so the strains match the final stresses.
      if (!applyCoefficientTables) Result.SwapSigmaS();
      Result.ε_s1 = Result.σ_s1 / Es;
      Result.ε_s2 = Result.σ_s2 / Es;
      Result.ε_cu = Result.σ_cu / Ecm;
      return Result;
    }

    /// <summary>
    /// Returns Fctm·предел·высота / (2.9e+06·f·c), where H − второй reduces to the cover c chosen
    /// by applyCoefficientTables.
    /// </summary>
    private static double GetBarDiameterFactor(PhaseIICoeffs coeffs, ProjectData project, double at) {
      LoadsType loadsType = GetBundleLoadType(GetIssueCurrent(project.Issue));
      double f = 0;
      double предел = 0;
      double высота = 0;
      double второй = applyCoefficientTables
        ? H - BottomCover
        : H - TopCover;
      switch (loadsType) {
        case LoadsType.AxialForce:
          предел = 1;
          высота = H;
          f = 8;
          break;
        case LoadsType.SimpleBending:
          предел = 0.4;
          высота = H - coeffs.x0i_phaseOne;
          f = 2;
          break;
        case LoadsType.AxialForceWithBending:
          // strain is H capped at 1. Example: H=2 gives kk=1/3 and H/strain=2, so предел =
          // min(0.4·(1 + 6·at·Fctm), 1).
          double strain = H > 1 ? 1 : H;
          double kk = 0.6666666666666666 * strain / H;
          предел = GetMinimum(0.4 * (1 + at / kk * (H / strain) * Fctm), 1);
          высота = H - coeffs.x0i_phaseOne;
          f = 2;
          break;
      }
      // Under EN1992_3, plain bending takes the full-height values and overrides the case above.
      if (((CalculationData) GetCalculation(project.Element)).CrackCalculationStandard == CalculationData.CrackCalculationStandardType.EN1992_3
          && loadsType == LoadsType.SimpleBending)
      {
        предел = 1;
        f = 10;
        высота = H;
      }
      return Fctm * предел * высота /
        (2.9e+06 * f * (H - второй));
    }

    private static double GetGrossSectionArea(SectionType shape) {
      double Result;
      switch (shape) {
        case SectionType.Rectangular:
        case SectionType.HShape:
        case SectionType.TShape:
        case SectionType.LShape:
          // Rectangular, H, T and L shapes all use the bounding B·H, and unknown shapes give 0.
          Result = B * H;
          break;
        case SectionType.Circular:
          Result = System.Math.PI * Sqr(Radius);
          break;
        case SectionType.Polygonal:
          // Area of a regular n-gon with circumradius r is n/2·r²·sin(2π/n). Example: n=4, r=1
          // gives 2.
          Result = NumBars / 2d * Sqr(Radius) *
            Sin(6.283185307179586 / NumBars);
          break;
        default:
          Result = 0;
          break;
      }
      return Result;
    }

    private static double EffectiveDepth(SectionType shape) {
      double Result;
      switch (shape) {
        case SectionType.Rectangular:
        case SectionType.LShape:
        case SectionType.TShape:
        case SectionType.HShape:
          Result = H - Cover;
          break;
        case SectionType.Polygonal:
          // An odd polygon uses the vertex-to-flat distance r·(1 + cos(π/n)), while an even one
          // uses the flat-to-flat distance 2r·cos(π/n); cover is subtracted in both cases.
          if (NumBars % 2 != 0)
            Result = Radius * (1 + System.Math.Cos(System.Math.PI / NumBars)) - Cover;
          else
            Result = 2 * Radius * System.Math.Cos(System.Math.PI / NumBars) - Cover;
          break;
        case SectionType.Circular:
          Result = 2 * Radius - Cover;
          break;
        default:
          Result = 0;
          break;
      }
      return Result;
    }

    /// <summary>
    /// Returns 1 when α1 ≤ 0 or |ρ| ≥ Fcd. Otherwise it rises from 1 to 1.25 up to 0.25·Fcd, holds
    /// 1.25 up to 0.5·Fcd, then falls as 2.5·(1 − |ρ|/Fcd). Example: |ρ| = 0.75·Fcd gives 0.625.
    /// </summary>
    private static double AreaEffFI(double α1, double ρ) {
      var Result = 1d;
      if (α1 <= 0) return Result;
      double ρ_abs = Abs(ρ);
      if (ρ_abs <= 0.25 * Fcd) Result = 1 + ρ_abs / Fcd;
      else if (ρ_abs <= 0.5 * Fcd) Result = 1.25;
      else if (ρ_abs < Fcd) Result = 2.5 * (1 - ρ_abs / Fcd);
      return Result;
    }
  }
}
