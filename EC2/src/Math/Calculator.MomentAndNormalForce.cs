/*
 * Computes how rectangular and flanged reinforced concrete sections resist combined bending and
 * axial force, using section and material values shared across the partial Calculator class (H, B,
 * covers, Fcd, Fyd, Es and others). The flanged-section routine sweeps the relative compression
 * depth to build paired moment and axial-force arrays. The rectangle analysis reads reinforcement
 * areas and eccentricity from the load case and repeatedly solves a quadratic equilibrium with a
 * buckling-adjusted eccentricity, stopping when the buckling check allows it or after 1000 passes.
 * It then writes the limit forces back to the load case. The same quadratic setup appears in both
 * the raw-roots helper and the clamped `_old` solver.
 */
using System;
using EC2.Data;
using BraveRex.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// interakce normala a osni sily
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InteractionTensionHSection(ProjectData data, out double[] Mc, out double[] Nc)
        {
            var lc = (EC2.Data.LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));
            double As1 = (double)(BraveRex.Data.DataCell)GetAs1(GetCaseArea(lc));
            double As2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(lc)));
            // Effective depth, measured from the top edge down to the bottom reinforcement.
            double hd = H - BottomCover;
            Point2d[] pts = (Point2d[])InputSectionPointsShapes((EC2.Data.ShapeSettings)GetShapeData(data.Element));
            var g = GetGravityCenterOfFigure(pts);
            double relCover1 = BottomCover / H;
            double relCover2 = TopCover / H;
            // The centroid's vertical coordinate sets the lever arms of both reinforcement layers.
            double xG = GetPoint2dY(g);

            const int n = 100;
            double xiMax = 0.9;
            // xi steps from dxi (0.009) up to about 0.9 in 100 equal steps, so xi is never zero
            // when it divides the flange strains below.
            double dxi = xiMax / n;
            double xi = 0d;
            double[] Ncn = new double[n];
            double[] Mcn = new double[n];
            bool useLimit = true;

            for (int i = 0; i < n; i++)
            {
                xi += dxi;
                double kAs = ζInterpolation(xi);
                double kAt = Rectangle_μsFromXUlt(xi, assignCombinationTypes);
                // Both strains come from table lookups for the current xi, and relCover1 is passed
                // to both lookups.
                double eps1 = GetEs1FromTable6(xi, relCover1, useLimit);
                double eps2 = GetEs2FromTable6(xi, relCover1, relCover2, useLimit);
                double sig1 = eps1 * Es;
                double sig2 = eps2 * Es;
                // Stresses follow the elastic law and are capped at ±Fyd with the strain's sign,
                // so that a yielded bar carries exactly Fyd.
                if (Abs(eps1) * Es >= Fyd)
                {
                    sig1 = Sign(eps1) * Fyd;
                }
                if (Abs(eps2) * Es >= Fyd)
                {
                    sig2 = Sign(eps2) * Fyd;
                }
                double F1 = As1 * sig1;
                double F2 = As2 * sig2;
                double z1 = hd - xG;
                double z2 = xG - TopCover;

                double cg = 0d;
                double ck = 0d;
                double cm = 0d;
                double cr = 0d;
                // Flange corrections apply only once the compressed depth xi*hd passes
                // BottomFlangeThickness. For example, with hd=500 and a thickness of 100, the
                // threshold is xi>0.2.
                if (xi > BottomFlangeThickness / hd)
                {
                    // This scales StrainInConcrete1 linearly to the flange edge. With the numbers
                    // above and xi=0.3, it gives StrainInConcrete1*(0.1/0.3), one third of it,
                    // over a strip 150-100=50 deep.
                    double cu = StrainInConcrete1 * (xi - BottomFlangeThickness / hd) / xi;
                    double db = EC2.Data.TableDataInterpolation.KcFromTable64(cu);
                    double dc = EC2.Data.TableDataInterpolation.OmegaXFromTable64(cu);
                    // ck is the force over the width difference BottomFlangeWidth-B, and cg is the
                    // shift of its resultant. Both are taken from the table factors for the edge
                    // strain.
                    ck = dc * (BottomFlangeWidth - B) * (xi * hd - BottomFlangeThickness) * Fcd;
                    cg = db * (xi * hd - BottomFlangeThickness);
                    // The second correction applies once the depth also reaches
                    // hd-FlangeThickness. It uses the same linear strain scaling against
                    // FlangeWidth-B.
                    if (xi >= (hd - FlangeThickness) / hd)
                    {
                        double dg = StrainInConcrete1 * (xi - (hd - FlangeThickness) / hd) / xi;
                        double dgh = EC2.Data.TableDataInterpolation.KcFromTable64(dg);
                        double dgl = EC2.Data.TableDataInterpolation.OmegaXFromTable64(dg);
                        cr = dgl * (FlangeWidth - B) * (xi * hd - (hd - FlangeThickness)) * Fcd;
                        cm = dgh * (xi * hd - (hd - FlangeThickness));
                    }
                }

                double y = kAs * hd - cg - cm;
                double zc = y - z1;
                // The base concrete force uses FlangeWidth over the full hd. ck is then subtracted
                // and cr added.
                double Fc = kAt * FlangeWidth * hd * Fcd - ck + cr;
                double dx = F1 - Fc + F2;
                double dy = F1 * z1 - F2 * z2 + Fc * zc;
                // Both outputs are divided by 1000, and the moment's sign is flipped.
                Mcn[i] = -dy / 1000d;
                Ncn[i] = dx / 1000d;
            }
            Nc = Ncn;
            Mc = Mcn;
        }

        /// <summary>
        /// interakce ohyb s normalovou silou
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AnalysisCalcRectangleBendingWithAxForce(ProjectData data)
        {
            // The reinforcement areas and total eccentricity all come from the same load case's
            // area data.
            var lc = (EC2.Data.LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));
            double A_s1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(lc)));
            double A_s2 = (double)CellToBoxedDouble(GetAs2(GetCaseArea(lc)));
            double etot = (double)CellToBoxedDouble(GetAreaEccentricity(GetCaseArea(lc)));
            // The check rejects the case when both areas are zero or when the eccentricity is
            // zero.
            if (A_s1 == 0d && A_s2 == 0d) throw new Exception((string)GetReinforcementNotRequiredText());
            if (etot == 0d) throw new Exception((string)GetMmaxMustBePositiveText());

            // Buckling state for the Y direction is collected so that CalcBuckling and
            // CalcTotalEccentricity can read it and update it.
            var r = new BucklingContext();
            r.Data = (BucklingData)GetBucklingY(GetAFWithBending(GetAnalysis(data.Issue)));
            var result = new BucklingResult();
            SetResultBucklingY(((EC2.Data.LoadCase)GetCaseForCheckboxes(GetAFWithBABending(GetAnalysis(data.Issue)))).Result, result);
            r.Result = result;
            r.IsEnabled = GetUseBuckling(GetAFWithBending(GetAnalysis(data.Issue)));
            r.CalculationType = EC2.Data.Core.CalculationType.Analysis;
            r.Options = BucklingOptions.Y;
            r.IsCalculated = true;

            // The do-while runs at least once and repeats while CalcBuckling returns true, with a
            // cap of 1000 passes.
            const int nstep = 1000;
            int i = 0;
            double N_rd1, N_rd2, xc;
            do
            {
                double ecc = CalcTotalEccentricity(etot, r);
                AnalysisCalcBendingWithAxForceForRectangle_old(A_s1, A_s2, ecc, out N_rd1, out xc);
                // The sign of the quadratic solver's result is flipped for storage as Nmin.
                N_rd1 *= -1d;
                // This recomputes N_rd2 with the undisturbed etot and overwrites xc from the
                // previous call.
                CalculateAxialResistance(A_s1, A_s2, etot, out N_rd2, out xc);
                i++;
            }
            while (CalcBuckling(data.Element, ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone, r, r, A_s1, A_s2, 0d, 0d, N_rd1) && i < nstep);

            // Both moments use etot, not the buckling-adjusted eccentricity. For example,
            // N_rd2=-500 and etot=0.1 give Mmax=50.
            SetNmax(lc.Load, ToDataCell(N_rd2));
            SetMmax(GetLoad(lc), ToDataCell(-N_rd2 * etot));
            SetNmin(lc.Load, ToDataCell(N_rd1));
            SetMmin(lc.Load, ToDataCell(-N_rd1 * etot));
            SetAs(GetCaseArea(lc), ToDataCell(A_s1 + A_s2));
        }

        /// <summary>
        /// Returns both unclamped roots of the compression-depth quadratic that the `_old` method
        /// also builds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AnalysisCalcRectangleCompressionZoneRoots(double A_s1, double A_s2, double e, out double x1, out double x2)
        {
            double ka = GetStressBlockLambda(Fck);
            double bw = GetStressBlockEta(Fck);
            double d = H - BottomCover;
            // Concrete force per unit compressed depth, using the stress-block factors for Fck.
            double Fc = bw * ka * B * Fcd;
            double qa = ka / 2d;
            // This is the eccentricity less d/2 and BottomCover, and it serves as the linear
            // coefficient. Both covers shift it to each reinforcement layer in the constant term.
            double ddd = e - d / 2d - BottomCover;
            double qc = Fyd * (A_s2 * (ddd + TopCover) - A_s1 * (ddd + d)) / Fc;
            double[] roots = Equation.QuadraticRoots(qa, ddd, qc);
            x1 = roots[0];
            x2 = roots[1];
        }

        /// <summary>
        /// metoda pro analyzu interakce tlak s ohybem, obdelnik
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AnalysisCalcBendingWithAxForceForRectangle_old(double A_s1, double A_s2, double e, out double N_rd, out double x)
        {
            double ka = GetStressBlockLambda(Fck);
            double bw = GetStressBlockEta(Fck);
            double d = H - BottomCover;
            double Fc = bw * ka * B * Fcd;
            double qa = ka / 2d;
            double ddd = e - d / 2d - BottomCover;
            double qc = Fyd * (A_s2 * (ddd + TopCover) - A_s1 * (ddd + d)) / Fc;
            double[] roots = Equation.QuadraticRoots(qa, ddd, qc);
            double x1 = roots[0];
            double x2 = roots[1];

            // Each root is clamped to [0, d]. A root below zero flips the sign on A_s2, and a root
            // above d flips the sign on A_s1.
            int z1_i = 1;
            int z2_i = 1;
            if (x1 < 0d)
            {
                x1 = 0d;
                z2_i = -1;
            }
            else if (x1 > d)
            {
                x1 = d;
                z1_i = -1;
            }
            // Axial resistance for root one. For example, x1=-20 becomes 0, so Nrd_1 =
            // Fyd*(A_s1+A_s2).
            double Nrd_1 = Fyd * (z1_i * A_s1 - z2_i * A_s2) - Fc * x1;

            z1_i = 1;
            z2_i = 1;
            if (x2 < 0d)
            {
                x2 = 0d;
                z2_i = -1;
            }
            else if (x2 > d)
            {
                x2 = d;
                z1_i = -1;
            }
            double Nrd_2 = Fyd * (z1_i * A_s1 - z2_i * A_s2) - Fc * x2;

            // The root with the smaller absolute resistance is kept. On a tie, root one wins.
            if (Abs(Nrd_2) < Abs(Nrd_1))
            {
                N_rd = Nrd_2;
                x = x2;
            }
            else
            {
                N_rd = Nrd_1;
                x = x1;
            }
        }
    }
}
