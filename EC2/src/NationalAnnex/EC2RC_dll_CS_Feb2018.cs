namespace EC2.NationalAnnex
{
    using System;

    // <EC2_Europe>
    #region NationalAnnex base class
    #region DefaultNationalAnnex class
    /// <summary>Default national annex base class.</summary>
    public class NationalAnnex
    {
        // <EC2_Europe>
        #region Public: Methods (8)
        #region Shear
        /// <summary>
        /// Gets the Crdc coefficient used in Shear check according to the national annex.
        /// </summary>
        /// <param name="gammaC">Concrete partial reduction factor</param>
        public virtual double ShearCoefficientCRdc(double gammaC) { return 0.18 / gammaC; }
        /// <summary>
        /// Gets the minimum shear resistance coefficient used in Shear check according to the national annex.
        /// </summary>
        /// <param name="k">BS shear coefficient</param>
        /// <param name="fck">fck</param>
        /// <param name="gammaC">Concrete partial reduction factor</param>
        /// <param name="d_eff">d_eff</param>
        public virtual double ShearCoefficientNiMin(double k, double fck, double gammaC, double d_eff)
        {
            // fck is in Pa: scaled to MPa for the square root and the result back to Pa. With k =
            // 2 and fck = 30e6: 0.035 × 2.828 × 5.477 ≈ 0.542 MPa, returned as about 0.542e6.
            double k1_5 = Math.Pow(k, 1.5);
            return 0.035 * k1_5 * Math.Pow(fck * 1e-6, 0.5) * 1e6;
        }
        /// <summary>
        /// Gets the K coefficient used in Shear check according to the national annex (k)
        /// </summary>
        public virtual double ShearCoefficientK(double d)
        { double calcul = 1d + Math.Pow(200d / (d * 1e3d), 0.5); return Math.Min(calcul, 2d); }
        #endregion

        #region Cracking
        /// <param name="cnom">cnom</param>
        /// <param name="fi">fi</param>
        public virtual double Get_k3_ForCrackCalculation(double cnom, double fi)
        { return 3.4; }
        #endregion

        #region Check ductility class C
        /// <param name="eps_uk">eps_uk</param>
        /// <param name="fck">fck</param>
        public virtual double Get_k5_ForRedistributionFactor(double eps_uk, double fck)
        {
            return 0.7;
        }
        /// <param name="fck">fck</param>
        public virtual double Get_k6_ForRedistributionFactor(double fck)
        {
            return 0.8;
        }
        /// <param name="ε_cu">ε_cu</param>
        public virtual double Get_k2_ForRedistributionFactor(double ε_cu)
        {
            // With ε_cu = 0.0035: 1.25 × (0.6 + 0.4) = 1.25.
            return 1.25 * (0.6 + 0.0014 / ε_cu);
        }
        /// <param name="ε_cu">ε_cu</param>
        public virtual double Get_k4_ForRedistributionFactor(double ε_cu)
        {
            // Same expression as k2, so both coefficients always agree in the base annex.
            return 1.25 * (0.6 + 0.0014 / ε_cu);
        }
        #endregion

        #region Others
        /// <summary>
        /// Should return the biggest CotTheta according to the n.annex.
        /// </summary>
        public virtual double CtgThetaUpperLimit() { return 2.5; }
        #endregion
        #endregion

        // </EC2_Europe>

        #region Constructor
        public NationalAnnex()
        {

        }
        #endregion
    }
    #endregion
    #endregion
}
namespace EC2.NationalAnnex.Countries
{
    #region DE
    using System;
    /// <summary>
    /// Only CRdc is overridden; every other coefficient falls back to the Eurocode defaults.
    /// </summary>
    internal class DE : NationalAnnex
    {
        // <EC2_Europe>
        #region Public: Methods (1)
        #region Shear
        /// <summary>
        /// Gets the Crdc coefficient used in Shear check according to the national annex.
        /// </summary>
        public override double ShearCoefficientCRdc(double gamma_C)
        {
            // With gamma_C = 1.5: 0.15, against 0.12 from the default annex.
            return 0.18 * 1.25 / gamma_C;
        }
        #endregion

        // </EC2_Europe>
        #endregion
    }
    #endregion

    #region UK
    /// <summary>
    /// Drops the 1.25 factor on k2 and k4: with ε_cu = 0.0035 both give 1.0 instead of 1.25.
    /// </summary>
    internal class UK : NationalAnnex
    {
        #region Check ductility class C
        /// <param name="ε_cu">ε_cu</param>
        public override double Get_k2_ForRedistributionFactor(double ε_cu)
        {
            return 0.6 + 0.0014 / ε_cu;
        }
        /// <param name="ε_cu">ε_cu</param>
        public override double Get_k4_ForRedistributionFactor(double ε_cu)
        {
            return (0.6 + 0.0014 / ε_cu);
        }
        #endregion
    }
    #endregion
}
namespace EC2.NationalAnnex.Countries
{
    #region IR
    /// <summary>
    /// Uses every Eurocode default unchanged.
    /// </summary>
    internal class IR : NationalAnnex
    {
    }
    #endregion

    #region PL
    internal class PL : NationalAnnex
    {
        #region Public: Methods (1)
        #region Shear
        /// <summary>
        /// Gets the Crdc coefficient used in Shear check according to the national annex.
        /// </summary>
        public override double ShearCoefficientCRdc(double gamma_C)
        {
            // Fixed value of about 0.106 whatever gamma_C is passed.
            return 0.180 / 1.7;
        }
        #endregion
        #endregion
    }
    #endregion
    // </EC2_Europe>
}
