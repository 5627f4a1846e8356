/*
 * Builds axial-force and moment points for interaction diagrams, one method for rectangular
 * sections with reinforcement given as arguments and one for T sections that reads it from the
 * project's load case. Both step the relative neutral-axis depth xi upward in equal steps. At each
 * step they take strains from the table lookups, cap bar stresses, sum concrete and bar forces
 * into N, and take moments of those forces into M. Both read section sizes, covers and material
 * values from the class's static state, and the rectangular method can overwrite both covers
 * first.
 */
namespace EC2.Math
{
    using System;
    using EC2.Data;

    using BraveRex;
    using BraveRex.Data;

    using System.Runtime.CompilerServices;

    /// <summary>
    /// Class for all calculating functions and
    /// mathematical formulas
    /// </summary>
    public static partial class Calculator
    {
        #region Pravokotni profil
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InteractionDiagramForRectWithSymetry(ProjectData data,double A_s1, double A_s2, bool DrawInZDirection, 
                                                                out double[] Mc, out double[] Nc, int nmax = 100)
        {
            // When this call with 924 returns false, both outputs are null and no points are
            // computed.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(924))
            {
                Mc = null;
                Nc = null;
                return;
            }

            // Without separate covers, both covers are set to Cover. These are shared static
            // values, so later calculations in the class also see the change.
            bool hasCovers = GetUseD1D2(GetShapeData(data.Element));
            if (!hasCovers)
            {
                BottomCover = Cover;
                TopCover = Cover;
            }

            // When drawing in the Z direction, B and H swap roles, so h here and width below
            // always take opposite dimensions.
            double h = DrawInZDirection ? B : H; // višina preseka
            double d = h - BottomCover; // statična višina
            double coverRatio1 = BottomCover / h;
            double coverRatio2 = TopCover / h;

            double xiMax = 0.8;
            // With nmax = 100, delXi = 0.008, so xi runs from 0.008 up to about 0.8. An nmax of
            // zero gives empty arrays, and the writes to index 0 below then throw.
            double delXi = xiMax / nmax;
            double xi = 0.0;

            double[] N = new double[nmax];
            double[] M = new double[nmax];
            bool Mirror_bool = false;

            double N_tension = (A_s1 + A_s2) * Fyd;
            double A_c = GetColumnArea(GetShapeData(data.Element));
            // Compression is negative. This is the full squash load of concrete and steel, and
            // N_tension is the force when both bar sets yield in tension.
            double N_compression = -(A_s1 + A_s2) * Fyd - A_c * Fcd;

            for (int i = 0; i < nmax; i++)
            {
                xi += delXi;

                double beta = ζInterpolation(xi);
                double omega = TableDataInterpolation.OmegaFromTable62(xi, Mirror_bool);

                double eps1 = GetEs1FromTable6(xi, coverRatio1, Mirror_bool);
                double eps2 = GetEs2FromTable6(xi, coverRatio1, coverRatio2, Mirror_bool);

                double sigma1 = eps1 * Es;
                double sigma2 = eps2 * Es;
                // Each bar keeps its elastic stress until that stress reaches the limit used here.
                // Past that, its stress is taken from Sign(eps) times the limit, for compression
                // and tension alike.
                if (Abs(eps1) * Es >= Fyd)
                    sigma1 = Sign(eps1) * Fyd;
                // Example: a strain that gives an elastic stress above Fyd is clamped to ±Fyd with
                // the strain's sign.
                if (Abs(eps2) * Es >= Fyd)
                    sigma2 = Sign(eps2) * Fyd;

                double width = DrawInZDirection ? H : B; // širina preseka
                double F_c = omega * width * d * Fcd;
                double F_s1 = A_s1 * sigma1;
                double F_s2 = A_s2 * sigma2;

                double z = beta * d;
                // The concrete force is subtracted, which matches the sign convention that
                // compression is negative.
                double NEd = F_s1 - F_c + F_s2;

                double a_1 = h / 2.0 - BottomCover;
                double a_2 = h / 2.0 - TopCover;
                double lever = z - a_1;

                // Moments are taken about mid-height. For example, h = 500 and BottomCover = 50
                // give a_1 = 200.
                double MEd = F_s1 * a_1 - F_s2 * a_2 + F_c * lever;

                M[i] = MEd / 1000.0;
                N[i] = NEd / 1000.0;
            }

            // The first and last computed points are replaced by the pure-tension and
            // pure-compression ends, both with zero moment.
            M[0] = 0.0;
            M[M.Length - 1] = 0.0;
            N[0] = N_tension / 1000.0;
            N[N.Length - 1] = N_compression / 1000.0;

            Nc = N;
            Mc = M;
        }
        #endregion

        #region T prerez
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InteractionCompressionTSection(ProjectData data, out double[] Mc, out double[] Nc)
        {
            // When this call with 928 returns true, both outputs are null.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(928))
            {
                Mc = null;
                Nc = null;
                return;
            }

            LoadCase loadCase = (LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));
            double A_s1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(loadCase)));
            double A_s2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(loadCase)));
            // After the swap, A_s1 holds the larger area.
            if (A_s2 > A_s1)
            {
                A_s1 = (double)CellToBoxedDouble(((AreaData)GetCaseArea(loadCase)).As2);
                A_s2 = (double)(DataCell)GetAs1(GetCaseArea(loadCase));
            }

            double d = H - BottomCover; // statična višina

            Point2d[] points_2d = (Point2d[])InputSectionPointsShapes(data.Element.ShapeData);
            Point2d T_0 = GetGravityCenterOfFigure(points_2d); // težišče preseka

            double coverRatio1 = BottomCover / H;
            double coverRatio2 = TopCover / H;
            // The lever arms a_1 and a_2 below are measured from z_T, the centroid's Y coordinate,
            // so moments are taken about the centroid.
            double z_T = GetPoint2dY(T_0);

            int nmax = 100;
            double xiMax = 0.9;
            // This gives 100 steps of 0.009, so xi reaches about 0.9.
            double delXi = xiMax / nmax;
            double xi = 0.0;

            double[] N = new double[nmax];
            double[] M = new double[nmax];
            bool Mirror_bool = true;

            for (int i = 0; i < nmax; i++)
            {
                xi += delXi;

                double beta = ζInterpolation(xi);
                double alpha = Rectangle_μsFromXUlt(xi, assignCombinationTypes);

                double eps1 = GetEs1FromTable6(xi, coverRatio1, Mirror_bool);
                double eps2 = GetEs2FromTable6(xi, coverRatio1, coverRatio2, Mirror_bool);

                double sigma1 = eps1 * Es;
                double sigma2 = eps2 * Es;
                if (Abs(eps1) * Es >= Fyd)
                    sigma1 = Sign(eps1) * Fyd;
                if (Abs(eps2) * Es >= Fyd)
                    sigma2 = Sign(eps2) * Fyd;

                double F_s1 = A_s1 * sigma1;
                double F_s2 = A_s2 * sigma2;

                double shift = 0.0;
                double a_1 = d - z_T;
                double a_2 = z_T - TopCover;

                double F_c;
                // The neutral axis stays in the flange while xi·d is at most FlangeThickness. With
                // d = 450 and FlangeThickness = 100, the limit is about 0.222.
                if (xi <= FlangeThickness / d)
                {
                    // nevtralna os v pasnici
                    F_c = alpha * FlangeWidth * d * Fcd;
                }
                else
                {
                    // nevtralna os v stojini
                    double ratio = StrainInConcrete1 * (xi - FlangeThickness / d) / xi;
                    // ratio scales StrainInConcrete1 by (x − FlangeThickness)/x. For example, xi =
                    // 0.5 with d = 450 gives x = 225 and a factor of 125/225.
                    double betaFlange = EC2.Data.TableDataInterpolation.KcFromTable64(ratio);
                    double alphaFlange = EC2.Data.TableDataInterpolation.OmegaXFromTable64(ratio);
                    // The rectangular block over FlangeWidth is reduced by the block over the
                    // overhangs below the flange. shift then moves the resultant, which shortens
                    // z.
                    F_c = (alpha * FlangeWidth * d - alphaFlange * (FlangeWidth - B) * (xi * d - FlangeThickness)) * Fcd;
                    shift = betaFlange * (xi * d - FlangeThickness);
                }

                double z = beta * d - shift;
                double lever = z - a_1;

                double NEd = F_s1 - F_c + F_s2;
                double MEd = F_s1 * a_1 - F_s2 * a_2 + F_c * lever;

                //Točke diagrama
                M[i] = MEd / 1000.0;
                N[i] = NEd / 1000.0;
            }

            // Unlike the rectangular method, the end points are left as computed, with no
            // override.
            Nc = N;
            Mc = M;
        }
        #endregion
    }
}
