/*
 * Builds the tension side of an axial force and moment interaction curve for a reinforced concrete
 * section. Each method steps a strain parameter in equal increments and looks up concrete block
 * factors and the strains of the two reinforcement layers from tables. It caps steel stress at
 * Fyd, sums the forces into N and their moments into M, and returns both arrays divided by 1000.
 * The first method handles a rectangle with steel areas passed in, along either axis; the second
 * handles a flanged section and reads its areas from the load case. Both rely on static fields of
 * the partial class (B, H, covers, Es, Fyd, Fcd) being set before the call.
 */
using System;
using System.Windows;
using EC2.Data;
using System.Runtime.CompilerServices;
using EC2.Data.Core;
using CommonComponentsEC2;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region interaction - zug

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Interaction_2_tension(ProjectData data, double A_s2, double A_s1, bool DrawInZDirection, out double[] Mt, out double[] Nt, int nmax = 100)
        {
            // When this check returns true, both outputs are null and nothing is computed, so
            // callers must accept null arrays.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(932))
            {
                Mt = null;
                Nt = null;
                return;
            }

            // Makes A_s1 the smaller area, and swapped flips the moment sign back at the end.
            // Example: A_s1=10, A_s2=4 becomes A_s1=4, A_s2=10, swapped=true.
            bool swapped = false;
            if (A_s1 > A_s2)
            {
                double A_tmp = A_s1;
                A_s1 = A_s2;
                A_s2 = A_tmp;
                swapped = true;
            }

            BucklingContext NMt = new BucklingContext();
            NMt.Data = (BucklingData)GetBucklingY(GetAFWithBending(GetAnalysis(data.Issue)));
            NMt.IsEnabled = GetUseBuckling(GetAFWithBending(GetAnalysis(data.Issue)));
            NMt.CalculationType = CalculationType.Analysis;
            NMt.Options = default(BucklingOptions);
            NMt.IsCalculated = false;

            // With the flag off, both covers are overwritten with Cover, which changes the shared
            // static fields for later calls as well.
            bool tensionIs = GetUseD1D2(GetShapeData(data.Element));
            if (!tensionIs)
            {
                BottomCover = Cover;
                TopCover = Cover;
            }

            // DrawInZDirection makes B the depth direction instead of H.
            double h = DrawInZDirection
                ? B - BottomCover
                : H - BottomCover;

            Point2d[] shape = (Point2d[])InputSectionPointsShapes(data.Element.ShapeData);
            Point2d point = (Point2d)InvokeGetCentroidOfContour(shape);

            // r0 and alfa are the bottom and top covers as fractions of the depth, for example
            // cover 40 over H 400 gives 0.1.
            double r0 = DrawInZDirection
                ? BottomCover / B
                : BottomCover / H;
            double alfa;
            alfa = DrawInZDirection
                ? TopCover / B
                : TopCover / H;

            // The parameter goes from ep_u/nmax up to ep_u in nmax steps and never starts at zero.
            // With nmax=100 the step is 0.0135 and the last point is 1.35.
            double ep_u = 1.35;
            double nMax = nmax;
            double d_epsilon = ep_u / nMax;

            double[] N = new double[nmax];
            double[] M = new double[nmax];

            double epin = 0;

            int i = 0;
            while (i < nmax)
            {
                epin += d_epsilon;

                double ec = ζInterpolation(epin);
                double es = Rectangle_μsFromXUlt(epin, assignCombinationTypes);
                double eps1 = GetEs1FromTable6(epin, r0, true);
                double eps2 = GetEs2FromTable6(epin, r0, alfa, true);

                double sigma1 = eps1 * Es;
                double sigma2 = eps2 * Es;
                // Stress is strain times Es until it reaches Fyd, then held at ±Fyd with the
                // strain's sign. For example, 0.003 × 200000 = 600 ≥ 435 gives sigma1 = 435.
                if (Abs(eps1) * Es >= Fyd)
                    sigma1 = System.Math.Sign(eps1) * Fyd;
                if (Abs(eps2) * Es >= Fyd)
                    sigma2 = System.Math.Sign(eps2) * Fyd;

                double Nb = DrawInZDirection
                    ? es * H * h * Fcd
                    : es * B * h * Fcd;
                double fs1 = A_s1 * sigma1;
                double fs2 = A_s2 * sigma2;
                double xc = ec * h;
                // Concrete and layer 1 forces enter negative and layer 2 positive.
                double Nti = -fs1 - Nb + fs2;

                // Lever arms of both layers are measured from half the section depth.
                double y1 = DrawInZDirection
                    ? B / 2d - BottomCover
                    : H / 2d - BottomCover;
                double y2 = DrawInZDirection
                    ? B / 2d - TopCover
                    : H / 2d - TopCover;
                double yb = xc - y1;

                double MMM = fs1 * y1 - fs2 * y2 + Nb * yb;

                // M is negated unless the areas were swapped, so a mirrored layout lands on the
                // opposite moment side.
                M[i] = -MMM / 1000d;
                if (swapped)
                    M[i] = MMM / 1000d;
                N[i] = Nti / 1000d;
                i++;
            }

            Nt = N;
            Mt = M;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InteractionTensionTsection(ProjectData data, out double[] Mt, out double[] Nt)
        {
            // Unlike the method above, here the arrays are null when the check returns false.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(936))
            {
                Mt = null;
                Nt = null;
                return;
            }

            var loadcase = (LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));

            // b is As1 and c is As2 of the load case; below, fs1 uses c and fs2 uses b.
            var b = (double)CellToBoxedDouble(GetAs1(GetCaseArea(loadcase)));
            var c = (double)((AreaData)GetCaseArea(loadcase)).As2;

            BucklingContext nFMt = new BucklingContext();
            nFMt.Data = (BucklingData)GetBucklingY(GetAFWithBending(GetAnalysis(data.Issue)));
            nFMt.IsEnabled = GetUseBuckling(GetAFWithBending(GetAnalysis(data.Issue)));
            nFMt.CalculationType = CalculationType.Analysis;
            nFMt.Options = default(BucklingOptions);
            nFMt.IsCalculated = false;

            double h = H - BottomCover;
            Point2d[] shape = (Point2d[])InputSectionPointsShapes((EC2.Data.ShapeSettings)GetShapeData(data.Element));
            Point2d point = (Point2d)InvokeGetCentroidOfContour(shape);
            double r0 = BottomCover / H;
            double alfa = TopCover / H;
            // The y coordinate of the contour centroid is the reference for the lever arms y1 and
            // y2.
            double fydd = GetPoint2dY(point);

            int nmax = 100;
            double nMax = nmax;
            double fcd = 1.3;
            double d_fcd = fcd / nMax;

            double eps = 0;

            double[] N = new double[nmax];
            double[] M = new double[nmax];

            // g is the flange overhang beyond the web width B.
            double k = FlangeThickness;
            double g = FlangeWidth - B;

            int s = 0;
            while (s < nmax)
            {
                eps += d_fcd;

                double ec = ζInterpolation(eps);
                double es = Rectangle_μsFromXUlt(eps, assignCombinationTypes);
                double eps1 = GetEs1FromTable6(eps, r0, true);
                double eps2 = GetEs2FromTable6(eps, r0, alfa, true);

                double sigma1 = eps1 * Es;
                double sigma2 = eps2 * Es;
                if (Abs(eps1) * Es >= Fyd)
                    sigma1 = Sign(eps1) * Fyd;
                if (Abs(eps2) * Es >= Fyd)
                    sigma2 = Sign(eps2) * Fyd;

                double Mro3 = 0d;
                double xf = 0d;
                // Past (h-k)/h the flange contributes. With h=500 and k=100 the threshold is 0.8,
                // and at eps=0.9 the flange depth used is 450-400=50.
                if (eps >= (h - k) / h)
                {
                    double epf = StrainInConcrete1 * (eps - (h - k) / h) / eps;
                    double sf = EC2.Data.TableDataInterpolation.KcFromTable64(epf);
                    double tf = EC2.Data.TableDataInterpolation.OmegaXFromTable64(epf);
                    Mro3 = tf * g * (eps * h - (h - k)) * Fcd;
                    xf = sf * (eps * h - (h - k));
                }

                // The flange force is added to the web block force.
                double Nb = es * B * h * Fcd + Mro3;
                double fs1 = c * sigma1;
                double fs2 = b * sigma2;
                double xc = ec * h;
                double y1 = h - fydd;
                double y2 = fydd - TopCover;
                // The flange shift xf moves the concrete resultant's lever arm.
                double yb = xc - y1 - xf;

                double Nti = -fs1 - Nb + fs2;
                double Mz = fs1 * y1 - fs2 * y2 + Nb * yb;

                M[s] = -Mz / 1000d;
                N[s] = Nti / 1000d;

                s++;
            }

            Nt = N;
            Mt = M;
        }

        #endregion
    }
}
