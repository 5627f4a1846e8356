using System;
using System.Linq;
using EC2.Math;
using BraveRex.Converters;

namespace EC2.Data
{
    public class TableDataInterpolation
    {
        #region Table6.2

        // Table 6.2 specific constants
        public static readonly double μ_cs_max_62c;
        public static readonly double ω_max_62c;
        public static readonly double ε_s1_min_62c;

        // Limits of Table 6.2a
        private static readonly double ξ_lim_62a;
        private static readonly double ε_s1_lim_62a;
        private static readonly double ω_lim_62a;
        private static readonly double μ_cs_lim_62a;

        /// <summary>
        /// Fills the table limits and columns from the parabola-rectangle diagram (EN 1992-1-1 3.1.7,
        /// ε_c2 = 2‰, ε_cu2 = 3.5‰): 6.2a holds ε_s1 at 10‰ up to ε_c = 3.5‰, 6.2c runs to ε_s1 = 0
        /// (ξ = 1), 6.4 lists ω_x and k_c for ε_cf = -0.1‰ … -3.5‰.
        /// </summary>
        static TableDataInterpolation()
        {
            ε_s1_lim_62a = 0.01;
            ξ_lim_62a = 3.5 / (3.5 + 10);
            ω_lim_62a = OmegaFromTable62c(ξ_lim_62a);
            μ_cs_lim_62a = CapacityCoeffFromTable62c(ξ_lim_62a);
            ω_max_62c = OmegaFromTable62c(1);
            μ_cs_max_62c = CapacityCoeffFromTable62c(1);
            ε_s1_min_62c = Es1FromTable62c(1);

            KsiArr = new double[26]; OmegaArr = new double[26]; McsArr = new double[26];
            for (int i = 0; i < 26; ++i)
            {
                double ksi = ξ_lim_62a * i / 25, ec = 10 * ksi / (1 - ksi);
                KsiArr[i] = ksi;
                OmegaArr[i] = StressBlockAlpha(ec) * ksi;
                McsArr[i] = OmegaArr[i] * (1 - StressBlockK(ec) * ksi);
            }

            OmegaXArr = new double[35]; KcArr = new double[35];
            for (int i = 0; i < 35; ++i)
            {
                OmegaXArr[i] = StressBlockAlpha((i + 1) * 0.1);
                KcArr[i] = StressBlockK((i + 1) * 0.1);
            }

            // Cl. 7.3.2(2): k = 1.0 up to 300 mm, 0.65 from 800 mm.
            kPoint1Width = kPoint1Height = 0.3; kAtPoint1 = 1.0;
            kPoint2Width = kPoint2Height = 0.8; kAtPoint2 = 0.65;
            kPointsDistance = System.Math.Sqrt(2) * 0.5;
        }

        // Mean stress / fcd of a zone whose edge strain is ec (‰) and whose other edge is unstrained.
        private static double StressBlockAlpha(double ec)
        {
            return ec <= 2 ? ec / 2 - ec * ec / 12 : 1 - 2 / (3 * ec);
        }

        // Depth of that zone's resultant from the strained edge, as a part of the zone depth.
        private static double StressBlockK(double ec)
        {
            return ec <= 2 ? (8 - ec) / (4 * (6 - ec)) : (3 * ec * ec - 4 * ec + 2) / (2 * ec * (3 * ec - 2));
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="x">(ξ)></param>
        /// <returns>a</returns>
        public static double GetA(double x)
        {
            Point2d p1 = new Point2d(0.1,   1),
                    p2 = new Point2d(0.7, 1.5),
                    p3 = new Point2d(1,     2);
            
            return Interpolation.Lagrange2(p1, p2, p3, x);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>ω (%)</returns>
        public static double OmegaFromTable62a(double ksi)
        {
            Point2d p1 = new Point2d( 0.02,  0.002),
                    p2 = new Point2d( 0.12, 0.0632),
                    p3 = new Point2d( 0.22,  0.168);

            return Interpolation.Lagrange2(p1, p2, p3, ksi);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>μ_cs (%)</returns>
        public static double CapacityCoeffFromTable62a(double ksi)
        {
            double mcs;
            if (ksi <= 0.16)
            {
                // Each Lagrange2 call fits a second-degree curve through three table rows. Values
                // of ξ outside the rows are extrapolated, not clipped.
                Point2d p1 = new Point2d( 0.02,  0.002),
                        p2 = new Point2d( 0.10,  0.0437),
                        p3 = new Point2d( 0.16,  0.0978);

                mcs = Interpolation.Lagrange2(p1, p2, p3, ksi);
            }
            else
            {
                // This joins the quadratic above: at ξ = 0.16 it gives (-1.4592 + 18.24 - 7) *
                // 0.01 = 0.0978, the last table point, so the curve is continuous at the switch.
                mcs = (-57 * ksi * ksi + 114 * ksi - 7) * 0.01;
            }
            return mcs;
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>ε_c2 (‰)</returns>
        public static double Ec2FromTable62a(double ksi)
        {
            Point2d p1 = new Point2d( 0.02,  -0.20),
                    p2 = new Point2d( 0.12, -1.36),
                    p3 = new Point2d( 0.22, -2.82);

            return Units.PromilToValue (Interpolation.Lagrange2(p1, p2, p3, ksi));
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>ε_s1 (‰)</returns>
        public static double Es1FromTable62a(double ksi)
        {
            return ε_s1_lim_62a;
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="a">(ξ)></param>
        /// <returns>a(ω)</returns>
        private static double A(double a)
        {
            Point2d p1 = new Point2d( 0.02, 0.31),
                    p2 = new Point2d( 0.12, -0.80),
                    p3 = new Point2d( 0.22, -2.18);

            return Interpolation.Lagrange2(p1, p2, p3, a);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="a">(ξ)></param>
        /// <returns>a(ω)</returns>
        private static double B(double a)
        {
            Point2d p1 = new Point2d( 0.02, 1.84),
                    p2 = new Point2d( 0.12, 0.91),
                    p3 = new Point2d( 0.22, -0.26);
            
            return Interpolation.Lagrange2(p1, p2, p3, a);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <param name="d2d">d2d</param>
        /// <returns>ε_s2 (‰)</returns>
        public static double Es2FromTable62a(double ksi, double d2d)
        {
            // This reduces to -10 (ξ - d2d) / (1 - ξ) ‰. For ξ = 0.2 and d2d = 0.1 it gives
            // -1.25‰. ξ = 0 gives 0/0, which is NaN, and ξ = 1 divides by zero.
            double a = - 10 * ksi / (1 - ksi) * (ksi - d2d) / ksi;  // calculated ε_s2<0 based on ε_s1 = 10‰
            return Units.PromilToValue(a);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="omega">ω</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62aFromOmega(double omega)
        {
            // Linear lookup in the stored 6.2a columns. ω outside the stored range is
            // extrapolated.
            return IsBetween(omega, OmegaArr, KsiArr);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2a
        /// </summary>
        /// <param name="m_cs">μ_cs</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62aFromCapacityCoeff(double m_cs)
        {
            return IsBetween(m_cs, McsArr, KsiArr);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>ω</returns>
        public static double OmegaFromTable62b(double ksi)
        {
            Point2d p1 = new Point2d( 0.02,  0.0038),
                    p2 = new Point2d( 0.08,  0.0494),
                    p3 = new Point2d( 0.14,  0.1113);

            return Interpolation.Lagrange2(p1, p2, p3, ksi);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>μ_cs (%)</returns>
        public static double CapacityCoeffFromTable62b(double ksi)
        {
            Point2d p1 = new Point2d( 0.02, 0.0038),
                    p2 = new Point2d( 0.08, 0.0479),
                    p3 = new Point2d( 0.14, 0.1049);

            return Interpolation.Lagrange2(p1, p2, p3, ksi);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <returns>ε_c2 (‰)</returns>
        public static double Ec2FromTable62b(double ksi)
        {
            Point2d p1 = new Point2d( 0.02,  -0.41),
                p2 = new Point2d(0.08, -1.74),
                p3 = new Point2d(0.14, -3.26);
            return Units.PromilToValue(Interpolation.Lagrange2(p1, p2, p3, ksi));
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="a">(ξ)></param>
        /// <returns>a(ω)</returns>
        private static double C(double a)
        {
            Point2d p1 =new Point2d( 0.02, 0.61),
                p2 = new Point2d(0.08, -0.65),
                p3 = new Point2d(0.14, -2.09);

            return Interpolation.Lagrange2(p1, p2, p3, a);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="a">(ξ)></param>
        /// <returns>a(ω)</returns>
        private static double D(double a)
        {
            Point2d p1 = new Point2d( 0.02, 3.67),
                p2 = new Point2d(0.08, 2.61),
                p3 = new Point2d(0.14, 1.4);

            return Interpolation.Lagrange2(p1, p2, p3, a);
        }

        /// <summary>
        /// Interpolation of values in Table 6.2b
        /// </summary>
        /// <param name="ksi">(ξ)></param>
        /// <param name="d2d">d2d</param>
        /// <returns>ε_s2 (‰)</returns>
        public static double Es2FromTable62b(double ksi, double d2d)
        {
            // Interpolates linearly in d2d between the table columns for d2d = 0.05 and 0.20, and
            // extrapolates outside them.
            Point2d p1 = new Point2d(0.05, C(ksi)),
                p2 = new Point2d(0.20, D(ksi));

            return Units.PromilToValue(Interpolation.Line(p1, p2, d2d));
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="x">ξ</param>
        /// <returns>ω</returns>
        public static double OmegaFromTable62c(double x)
        {
            return 17 * x / 21;
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="x">ξ</param>
        /// <returns>μ_cs</returns>
        public static double CapacityCoeffFromTable62c(double x)
        {
            return 17 * x / 21 - 33 * x * x / 98;
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="x">ξ</param>
        /// <returns>ε_s1</returns>
        public static double Es1FromTable62c(double x)
        {
            // This is the inverse of KsiFromTable62cFromEs1. ξ = 0 divides by zero.
            return 0.0035 * (1 - x) / x;
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d2d">d2d</param>
        /// <returns>ε_s2</returns>
        public static double Es2FromTable62c(double x, double d2d)
        {
            return -0.0035 * (x - d2d) / x;
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="es1">ε_s1</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62cFromEs1(double es1)
        {
            // Linear strain with 3.5‰ at the compressed edge. For ε_s1 = 0.01, ξ = 1 / (1 + 0.01 /
            // 0.0035) ≈ 0.259. Zero strain gives ξ = 1.
            return 1 / (1 + es1 / 0.0035);
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="omega">ω</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62cFromOmega(double omega)
        {
            // This is the inverse of OmegaFromTable62c: ω = 17/21 ξ.
            return 21.0 / 17.0 * omega;
        }

        /// <summary>
        /// Values in Table 6.2c
        /// </summary>
        /// <param name="m_cs">μ_cs</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62cFromCapacityCoeff(double m_cs)
        {
            // The coefficients are -33/98 and 17/21 from CapacityCoeffFromTable62c, so this solves
            // -33/98 ξ² + 17/21 ξ - μ_cs = 0. For μ_cs = 0.1 the smaller positive root is ξ ≈
            // 0.131.
            double minRoot = Equation.QuadraticMinRoot(-0.336734693877551, 0.8095238095238095, -m_cs);
            double maxRoot = Equation.QuadraticMaxRoot(-0.336734693877551, 0.8095238095238095, -m_cs);

            // With one positive root it is taken. With two positive roots the smaller one is
            // taken, which lies on the rising side of the curve. With two negative roots the one
            // nearer zero is taken. Any other case, such as a zero root or no real root, returns
            // 0.
            if (minRoot < 0 && maxRoot > 0)
            {
                return maxRoot;
            }

            if (minRoot > 0 && maxRoot > 0)
            {
                return System.Math.Min(minRoot, maxRoot);
            }

            if (minRoot < 0 && maxRoot < 0)
            {
                return System.Math.Max(minRoot, maxRoot);
            }

            return 0;
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ω</returns>
        public static double OmegaFromTable62(double x, bool use62a)
        {
            if (use62a && x < ξ_lim_62a)
            {
                return OmegaFromTable62a(x);
            }
            return OmegaFromTable62c(x);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>μ_cs</returns>
        public static double CapacityCoeffFromTable62(double x, bool use62a)
        {
            if (use62a && x < ξ_lim_62a)
            {
                return CapacityCoeffFromTable62a(x);
            }
            return CapacityCoeffFromTable62c(x);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ε_s1</returns>
        public static double Es1FromTable62(double x, bool use62a)
        {
            if (use62a && x < ξ_lim_62a)
            {
                return 0.01;
            }
            // Small ξ is capped at a fixed ε_s1 here instead of using the 6.2c formula, which
            // grows without bound as ξ approaches zero.
            if (x < 0.0338)
            {
                return 0.1;
            }
            return Es1FromTable62c(x);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d2d">d2d</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ε_s2</returns>
        public static double Es2FromTable62(double x, double d2d, bool use62a)
        {
            if (use62a && x < ξ_lim_62a)
            {
                return Es2FromTable62a(x, d2d);
            }
            return Es2FromTable62c(x, d2d);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="es1">ε_s1</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62FromEs1(double es1, bool use62a)
        {
            // In the 6.2a range ξ is held at its limit for any ε_s1 at or above the limit strain.
            if (use62a && es1 >= ε_s1_lim_62a)
            {
                return ξ_lim_62a;
            }
            return 1 / (1 + es1 / 0.0035);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="omega">ω</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ε_s1</returns>
        public static double Es1FromTable62FromOmega(double omega, bool use62a)
        {
            // ξ is found first so that ε_s1 is read from the same part of Table 6.2 that produced
            // ξ.
            return Es1FromTable62(KsiFromTable62FromOmega(omega, use62a), use62a);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="omega">ω</param>
        /// <param name="d2d">d2d</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ε_s2</returns>
        public static double Es2FromTable62FromOmega(double omega, double d2d, bool use62a)
        {
            return Es2FromTable62(KsiFromTable62FromOmega(omega, use62a), d2d, use62a);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="omega">ω</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>μ_cs</returns>
        public static double CapacityCoeffFromTable62FromOmega(double omega, bool use62a)
        {
            return CapacityCoeffFromTable62(KsiFromTable62FromOmega(omega, use62a), use62a);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="omega">ω</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62FromOmega(double omega, bool use62a)
        {
            // The 6.2a inverse is used only below its ω limit; larger ω uses the closed 6.2c
            // formula.
            if (use62a && omega < ω_lim_62a)
            {
                return KsiFromTable62aFromOmega(omega);
            }
            return KsiFromTable62cFromOmega(omega);
        }

        /// <summary>
        /// Values in Table 6.2
        /// </summary>
        /// <param name="m_cs">μ_cs</param>
        /// <param name="use62a">use Table 6.2a</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable62FromCapacityCoeff(double m_cs, bool use62a)
        {
            // The 6.2a inverse is used only below its μ_cs limit; larger μ_cs uses the 6.2c
            // quadratic.
            if (use62a && m_cs < μ_cs_lim_62a)
            {
                return KsiFromTable62aFromCapacityCoeff(m_cs);
            }
            return KsiFromTable62cFromCapacityCoeff(m_cs);
        }

        #endregion

        #region Omega -> Ksi, Table 6.3

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ω</returns>
        public static double OmegaFromTable63(double x, double d1d)
        {
            double a = 1 + d1d;

            // 7ξ = 3(1 + d1d) divides by zero. Table 6.3 formulas are only reached for ξ ≥ 1 +
            // d1d, which stays clear of that.
            double b = System.Math.Pow(4 * a / (7 * x - 3 * a), 2);

            return a * (1 - b * 4.0 / 21.0);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <returns>μ_cs</returns>
        public static double CapacityCoeffFromTable63(double x, double d1d)
        {
            double a = 1 + d1d;

            double b = System.Math.Pow(4 * a / (7 * x - 3 * a), 2);

            return a * (1 - a / 2 - b * (4.0 / 21.0 - (8.0 / 49.0) * a));
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ε_c1</returns>
        public static double Ec1FromTable63(double x, double d1d)
        {
            double a = 1 + d1d;

            // The factor -14 / (7 - 3a/ξ) sets the strain at the point 3a/7 to -2‰. For ξ → ∞
            // every strain tends to -2‰, matching the *MaxFromTable63 values.
            return Units.PromilToValue(- 14 * (1 - a / x) / (7 - 3 * a / x));
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ε_c2</returns>
        public static double Ec2FromTable63(double x, double d1d)
        {
            double a = 1 + d1d;

            return Units.PromilToValue(-14 / (7 - 3 * a / x));
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ε_s1</returns>
        public static double Es1FromTable63(double x, double d1d)
        {
            double a = 1 + d1d;

            return Units.PromilToValue(-14 * (1 - 1 / x) / (7 - 3 * a / x));
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="es1">ε_s1</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable63(double es1, double d1d)
        {
            double a = 1 + d1d;
            double b = Units.ValueToPromil(es1);
            // This is the inverse of Es1FromTable63: solving b(7ξ - 3a) = -14(ξ - 1) for ξ. b =
            // -2‰ divides by zero, which is the uniform-compression limit.
            return (3 * b * a + 14) / 7 / (b + 2);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="x">ξ</param>
        /// <param name="d1d">d1d</param>
        /// <param name="d2d">d2d</param>
        /// <returns>ε_s2</returns>
        public static double Es2FromTable63(double x, double d1d, double d2d)
        {
            double a = 1 + d1d;
            return Units.PromilToValue(-14 * (1 - d2d / x) / (7 - 3 * a / x));
        }
        
        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="m_cs">μ_cs</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable63FromCapacityCoeff(double m_cs, double d1d)
        {
            double a = 1 + d1d;

            // This inverts CapacityCoeffFromTable63 for the square term. A non-positive result
            // means μ_cs is at or above the maximum a(1 - a/2), reported as ξ = +∞.
            double a1 = (m_cs / a - (1 - a / 2)) / ((8.0 / 49.0) * a - 4.0 / 21.0);

            if (a1 <= 0)
            {
                return Double.PositiveInfinity;
            }

            double b = System.Math.Sqrt(a1);

            // Taking the positive square root picks the branch where 7ξ > 3a, the one the forward
            // formulas use.
            return (4 * a / b + 3 * a) / 7;
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="omega">ω</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ξ</returns>
        public static double KsiFromTable63FromOmega(double omega, double d1d)
        {
            double a = 1 + d1d;

            // This inverts OmegaFromTable63: (4a / (7ξ - 3a))² = 21/4 (1 - ω/a). When ω reaches a
            // (ω_max) this is zero or negative, and ξ = +∞ is returned.
            double b = (-omega / a + 1) / 4 * 21;

            if (b <= 0)
            {
                return Double.PositiveInfinity;
            }

            double c = System.Math.Sqrt(b);

            return (4 * a / c + 3 * a) / 7;
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="d1d">d1d</param>
        /// <returns>ω_max</returns>
        public static double OmegaMaxFromTable63(double d1d)
        {
            double a = 1 + d1d;

            return a;
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <param name="d1d">d1d</param>
        /// <returns>μ_cs_max</returns>
        public static double CapacityCoeffMaxFromTable63(double d1d)
        {
            double a = 1 + d1d;

            // For d1d = 0.1, a = 1.1 and μ_cs_max = 1.1 * 0.45 = 0.495.
            return a * (1 - a / 2);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <returns>ε_s1_max (‰)</returns>
        public static double Es1MaxFromTable63()
        {
            return Units.PromilToValue (-2);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <returns>ε_s2_max (‰)</returns>
        public static double Es2MaxFromTable63()
        {
            return Units.PromilToValue(-2);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <returns>ε_c1_max (‰)</returns>
        public static double Ec1MaxFromTable63()
        {
            return Units.PromilToValue(-2);
        }

        /// <summary>
        /// Interpolation of values in Table 6.3
        /// </summary>
        /// <returns>ε_c2_max (‰)</returns>
        public static double Ec2MaxFromTable63()
        {
            return Units.PromilToValue(-2);
        }

        #endregion

        #region Table6.4

        static double[] KsiArr;
        static double[] OmegaArr;
        static double[] McsArr;

        static double[] OmegaXArr;
        static double[] KcArr;

        /// <summary>
        /// Cl. 6.5.1.3.
        /// </summary>
        /// <param name="epsilonCF">εcf</param>
        /// <returns>ωx</returns>
        public static double OmegaXFromTable64(double epsilonCF)
        {
            // εcf is expected to be zero or negative: the table nodes lie at -0.0001, -0.0002 and
            // so on.
            return IsAfter(epsilonCF, OmegaXArr);
        }

        /// <summary>
        /// Cl. 6.5.1.3.
        /// </summary>
        /// <param name="epsilonCF">εcf (Table 6.4)</param>
        /// <returns>kc</returns>
        public static double KcFromTable64(double epsilonCF)
        {
            return IsAfter(epsilonCF, KcArr);
        }

        #endregion


        /// <summary>
        /// Piecewise-linear lookup of y for a, assuming arrX is ascending. Returns NaN for empty or
        /// mismatched arrays and the only y for a single point. Outside the range it extrapolates
        /// from the first or last segment. Two equal neighbouring x values make h - f zero.
        /// </summary>
        private static double IsBetween(double a, double[] arrX, double[] arrY)
        {
            int m = arrX.Length;
            double f, h, prevY, nextY;

            if (m != arrY.Length || m == 0)
            {
                return double.NaN;
            }

            if (m == 1)
            {
                return arrY[0];
            }

            if (a < arrX[0])
            {
                f = arrX[0];
                h = arrX[1];
                prevY = arrY[0];
                nextY = arrY[1];
            }
            else if (a > arrX[m - 1])
            {
                f = arrX[m - 2];
                h = arrX[m - 1];
                prevY = arrY[m - 2];
                nextY = arrY[m - 1];
            }
            else
            {
                f = a;
                h = a;
                prevY = 0;
                nextY = 0;

                // Takes the first node at or above a, so a value on a node is interpolated from
                // the segment that ends at that node and lands exactly on its y.
                for (int i = 1; i < m; ++i)
                {
                    if (arrX[i] >= a)
                    {
                        f = arrX[i - 1];
                        h = arrX[i];
                        prevY = arrY[i - 1];
                        nextY = arrY[i];
                        break;
                    }
                }
            }

            return prevY + (a - f) * (nextY - prevY) / (h - f);
        }

        /// <summary>
        /// Looks up a value in a table whose x nodes are evenly spaced at negative steps of 0.0001:
        /// entry i (0-based) belongs to x = -(i + 1) * 0.0001. Between nodes it interpolates
        /// linearly, and beyond the ends it extends the nearest end segment. The fallback branches
        /// read two entries, so arrY needs at least two.
        /// </summary>
        private static double IsAfter(double a, double[] arrY)
        {
            const double smallStep = -0.0001;
            double prevX, prevY, nextY;

            // Counts how many whole steps a lies below zero. For a = -0.00025, a / smallStep =
            // 2.5, so whichXInd = 2 and the segment runs from -0.0002 (arrY[1]) to -0.0003
            // (arrY[2]).
            int whichXInd = (int)System.Math.Floor(a / smallStep);

            // The value counts as a node only if it is an exact multiple of the step and lies
            // inside the table. A rounding residue in a sends it to the interpolating branches,
            // which give the same value to within the rounding.
            bool isOnNode = a - whichXInd * smallStep == 0 && whichXInd >= 1 && whichXInd <= arrY.Length;

            if (isOnNode)
            {
                return arrY[whichXInd - 1];
            }

            if (whichXInd >= 1 && whichXInd < arrY.Length)
            {
                prevX = whichXInd * smallStep;
                prevY = arrY[whichXInd - 1];
                nextY = arrY[whichXInd];
            }
            else if (whichXInd >= 1)
            {
                // Values below the last node extend the line through the last two entries.
                prevX = (arrY.Length - 1) * smallStep;
                prevY = arrY[arrY.Length - 2];
                nextY = arrY[arrY.Length - 1];
            }
            else
            {
                // Values above -0.0001, including zero and positive strains, extend the line
                // through the first two entries.
                prevX = smallStep;
                prevY = arrY[0];
                nextY = arrY[1];
            }

            // The divisor is the signed step, and the node spacing is always exactly one step, so
            // the slope keeps the correct sign.
            return prevY + (a - prevX) * (nextY - prevY) / smallStep;
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="x">ksi</param>
        /// <param name="d1d">d1d</param>
        /// <returns></returns>
        public static double OmegaFromTable6(double x, double d1d, bool use62a)
        {
            // ξ below 1 + d1d uses Table 6.2; ξ at or above it uses Table 6.3.
            return x < 1 + d1d ? OmegaFromTable62(x, use62a) : OmegaFromTable63(x, d1d);
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="x">ksi</param>
        /// <param name="d1d">d1d</param>
        /// <returns></returns>
        public static double CapacityCoeffFromTable6(double x, double d1d, bool use62a)
        {
            return x < 1 + d1d ? CapacityCoeffFromTable62(x, use62a) : CapacityCoeffFromTable63(x, d1d);
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="x">ksi</param>
        /// <param name="d1d">d1d</param>
        /// <returns></returns>
        public static double Es1FromTable6(double x, double d1d, bool use62a)
        {
            return x < 1 + d1d ? Es1FromTable62(x, use62a) : Es1FromTable63(x, d1d);
            
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="x">ksi</param>
        /// <param name="d1d">d1d</param>
        /// <param name="d2d">d2d</param>
        /// <returns></returns>
        public static double Es2FromTable6(double x, double d1d, double d2d, bool use62a)
        {
            return x < 1 + d1d ? Es2FromTable62(x, d2d, use62a) : Es2FromTable63(x, d1d, d2d);
            
        }
        
        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="m_cs">m_cs</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ksi</returns>
        public static double KsiFromTable6FromCapacityCoeff(double m_cs, double d1d, bool use62a)
        {
            double ksiFromTable62;
            // Values beyond the 6.2c maximum go straight to Table 6.3. Otherwise the Table 6.2 depth is
            // kept only while it stays below 1 + d1d.
            if (m_cs > μ_cs_max_62c)
            {
                return KsiFromTable63FromCapacityCoeff(m_cs, d1d);
            }
            else
            {
                ksiFromTable62 = KsiFromTable62FromCapacityCoeff(m_cs, use62a);
            }
            return (ksiFromTable62 < 1 + d1d) ? ksiFromTable62 : KsiFromTable63FromCapacityCoeff(m_cs, d1d);
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="omega">omega</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ksi</returns>
        public static double KsiFromTable6FromOmega(double omega, double d1d, bool use62a)
        {
            double ksiFromTable62;
            // Values beyond the 6.2c maximum go straight to Table 6.3. Otherwise the Table 6.2
            // depth is kept only while it stays below 1 + d1d.
            if (omega > ω_max_62c)
                return KsiFromTable63FromOmega(omega, d1d);
            else
                ksiFromTable62 = KsiFromTable62FromOmega(omega, use62a);

            return (ksiFromTable62 < 1 + d1d) ? ksiFromTable62: KsiFromTable63FromOmega(omega, d1d);
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="es1">es1</param>
        /// <param name="d1d">d1d</param>
        /// <returns>ksi</returns>
        public static double KsiFromTable6FromEs1(double es1, double d1d, bool use62a)
        {
            double ksiFromTable62;
            // ε_s1 below the 6.2c minimum is solved with Table 6.3. Either way, a result at or
            // above 1 + d1d is replaced by the Table 6.3 depth.
            if (es1 < ε_s1_min_62c)
                ksiFromTable62 = KsiFromTable63(es1, d1d);
            else
            {
                ksiFromTable62 = KsiFromTable62FromEs1(es1, use62a);
                return (ksiFromTable62 < 1 + d1d) ? ksiFromTable62 : KsiFromTable63(es1, d1d);
            }
            return (ksiFromTable62 < 1 + d1d) ? ksiFromTable62 : KsiFromTable63(es1, d1d);
        }

        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="omega">omega</param>
        /// <param name="d1d">d1d</param>
        /// <returns>es1</returns>
        public static double Es1FromTable6FromOmega(double omega, double d1d, bool use62a)
        {
            // ξ is found first so that the strain comes from the same table, 6.2 or 6.3, that
            // produced it.
            double ksi = KsiFromTable6FromOmega(omega, d1d, use62a);
            return Es1FromTable6(ksi, d1d, use62a);
        }


        /// <summary>
        /// Interpolation of values in Table 6
        /// </summary>
        /// <param name="omega">omega</param>
        /// <param name="d1d">d1d</param>
        /// <param name="d2d">d2d</param>
        /// <returns>es2</returns>
        public static double Es2FromTable6FromOmega(double omega, double d1d, double d2d, bool use62a)
        {
            double ksi = KsiFromTable6FromOmega(omega, d1d, use62a);
            return Es2FromTable6(ksi, d1d, d2d, use62a);
        }

        // Reference points of the k factor
        private static double kPoint1Width;
        private static double kPoint1Height;
        private static double kPoint2Width;
        private static double kPoint2Height;
        private static double kPointsDistance;
        /// <summary>
        /// d1 and d2 are measured along the line from each reference point, and their sum is
        /// kPointsDistance. At point 1, d1 = 0, so k = kAtPoint1; at point 2, k = kAtPoint2.
        /// kPointsDistance must not be zero.
        /// </summary>
        private static double kAtPoint1;
        private static double kAtPoint2;

        /// <summary>
        /// Cl. 6.2.2(10)
        /// </summary>
        /// <param name="flangeWidth">širinu tlačne pojasnice b</param>
        /// <param name="webHeight">visinu hrpta h</param>
        /// <returns>faktor povećanja k</returns>
        public static double kForAsminCrackRestriction(double flangeWidth, double webHeight)
        {
            double x, y;

            // The inputs are clamped to the rectangle spanned by the two reference points, so k
            // never leaves the range between kAtPoint1 and kAtPoint2 for points on the segment.
            if (flangeWidth < kPoint1Width)
            {
                x = kPoint1Width;
            }
            else if (flangeWidth > kPoint2Width)
            {
                x = kPoint2Width;
            }
            else
            {
                x = flangeWidth;
            }

            if (webHeight < kPoint1Height)
            {
                y = kPoint1Height;
            }
            else if (webHeight > kPoint2Height)
            {
                y = kPoint2Height;
            }
            else
            {
                y = webHeight;
            }

            // squared distances from both reference points
            double r1 = (x - kPoint1Width) * (x - kPoint1Width) + (y - kPoint1Height) * (y - kPoint1Height);
            double r2 = (x - kPoint2Width) * (x - kPoint2Width) + (y - kPoint2Height) * (y - kPoint2Height);

            // projections on the line between the reference points
            double d1 = 0.5 * (r1 - r2 + kPointsDistance * kPointsDistance) / kPointsDistance;
            double d2 = 0.5 * (r2 - r1 + kPointsDistance * kPointsDistance) / kPointsDistance;

            double k = (kAtPoint2 * d1 + kAtPoint1 * d2) / (d1 + d2);

            return k;
        }
    }
}
