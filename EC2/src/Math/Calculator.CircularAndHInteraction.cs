/*
 * Builds moment versus axial force interaction curves for a circular section and for a compressed
 * H section, returning each as parallel moment and force arrays divided by 1000. Both methods read
 * shared static section fields of this class, such as Radius, H, the covers, Fcd, Fyd and Es. The
 * circular method searches for dimensionless force and moment values against a reinforcement
 * target using Circular_Biaxial_bending_nimi. The H method steps a relative depth ν, caps the
 * steel stresses at Fyd, corrects the concrete force for the flanges from table lookups and sums
 * forces and moments.
 */
using System;
using BraveRex;

namespace EC2.Math
{
    /// <summary>
    /// EC2 calculations.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Creates the moment vs normal interacion curves for a circular cross section.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="M">The moments array.</param>
        /// <param name="N">The normal array.</param>
        public static void InteractionCircularSection(EC2.Data.ProjectData data, out double[] M, out double[] N)
        {
            double Ac, M1, M2;

            GetCaseForCheckboxes(GetAFWithBending(data.Issue.Analysis));
            // Ac is the column reinforcement area, replaced by the load case area when the
            // calculation group is Section.
            Ac = (double)CellToBoxedDouble(GetAs(((EC2.Data.ColumnBundle)GetColumnReinforcement(data.Issue)).Area));
            if (GetCalcGroup(data.Issue) == EC2.Data.Core.CalculationGroup.Section)
                Ac = (double)CellToBoxedDouble(GetAs(GetCaseArea(GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue))))));

            BucklingContext settings = default(BucklingContext);
            settings.Data = (EC2.Data.BucklingData)GetBucklingY(((EC2.Data.AllCalcTypeBundle)GetAnalysis(data.Issue)).AFWithBending);
            settings.IsEnabled = GetUseBuckling(GetAFWithBending(GetAnalysis(data.Issue)));
            settings.CalculationType = EC2.Data.Core.CalculationType.Analysis;
            settings.Options = default(BucklingOptions);

            // M1 is the reinforcement area over the gross circle area πR², scaled by Fyd/Fcd;
            // every search loop below compares the function value against it.
            M1 = Ac / (System.Math.PI * System.Math.Pow(Radius, 2)) * (Fyd / Fcd);

            int n = 200;
            // The first pass fills the arrays from index 0 upward and the second from 2n-1
            // downward; slots neither pass reaches keep the value 0.
            double[] moments = new double[2 * n], normals = new double[2 * n];
            double nx = -3.1;
            double alven = 0.0001;

            // Raises nx in 0.0001 steps while the function exceeds M1; M2 is evaluated before each
            // step, so nx ends one step past the value that gave M2 <= M1.
            M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
            while (M1 < M2)
            {
                M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
                nx += 0.0001;
            }

            // The step splits the span up to 0.43 into n parts. For example, nx = -3 gives dNx ≈
            // 0.01715, so the loop stops at nx >= -0.43 after about 150 points.
            double dNx = (0.43 - nx) / n;
            int i = 0;
            while (i < n && nx < -0.43)
            {
                nx += dNx;
                // alven is not reset between points, so each search continues from the previous
                // moment; the do-while raises it by at least 0.0001 per point.
                do
                {
                    M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
                    alven += 0.0001;
                } while (M1 > M2);
                // Converts back to physical values: force = nx·πR²·Fcd/1000, moment =
                // alven·2πR³·Fcd/1000.
                normals[i] = nx * (System.Math.PI * Radius * Radius * Fcd) / 1000;
                moments[i] = alven * (2 * System.Math.PI * Radius * Radius * Radius * Fcd) / 1000;
                i++;
            }

            // The second branch resets alven to 0 and searches downward from nx = 2 for the point
            // where the function no longer exceeds M1.
            alven = 0;
            nx = 2;
            M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
            while (M1 < M2)
            {
                M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
                nx -= 0.0001;
            }

            // The step is 2·nx/n. The loop runs for at most n-1 points and stops once nx falls to
            // -0.46 or below.
            dNx = 2 * nx / n;
            int j = 2 * n;
            for (int l = n + 1; l < 2 * n && nx > -0.46; l++)
            {
                j--;
                nx -= dNx;
                do
                {
                    M2 = Circular_Biaxial_bending_nimi(nx, alven, Cover);
                    alven += 0.0001;
                } while (M1 > M2);
                normals[j] = nx * (System.Math.PI * Radius * Radius * Fcd) / 1000;
                moments[j] = alven * (2 * System.Math.PI * Radius * Radius * Radius * Fcd) / 1000;
            }

            N = normals;
            M = moments;
        }

        /// <summary>
        /// Creates the moment vs normal interaction curves for a compressed H section.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="Mc">The moments array.</param>
        /// <param name="Nc">The normal array.</param>
        public static void InteractionCompressionHSection(EC2.Data.ProjectData data, out double[] Mc, out double[] Nc)
        {
            EC2.Data.LoadCase LC = (EC2.Data.LoadCase)GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue)));
            double As1 = (double)CellToBoxedDouble(GetAs1(GetCaseArea(LC)));
            double As2 = (double)CellToBoxedDouble(((EC2.Data.AreaData)GetCaseArea(LC)).As2);

            BucklingContext settings = default(BucklingContext);
            settings.Data = (EC2.Data.BucklingData)GetBucklingY(GetAFWithBending(GetAnalysis(data.Issue)));
            settings.IsEnabled = GetUseBuckling(GetAFWithBending(GetAnalysis(data.Issue)));
            settings.CalculationType = EC2.Data.Core.CalculationType.Analysis;
            settings.Options = default(BucklingOptions);
            settings.IsCalculated = false;

            // d is the depth to the bottom reinforcement; h and j are the cover ratios passed to
            // the Table 6 strain lookups.
            double d = H - BottomCover;
            Point2d[] pointsArray = (Point2d[])InputSectionPointsShapes((EC2.Data.ShapeSettings)GetShapeData(data.Element));
            Point2d P3 = (Point2d)InvokeGetCentroidOfContour(pointsArray);
            double h = BottomCover / H;
            double j = TopCover / H;
            double centroid = GetPoint2dY(P3);

            int arraySize = 100;
            // ν is raised before use, so it covers 0.007 to 0.7 in 100 steps and ν = 0 is never
            // evaluated.
            double nStep = 0.7 / arraySize;
            double ν = 0;
            double[] v = new double[arraySize];
            double[] m = new double[arraySize];
            bool appliesSmallStrainPrincipleForTensileReinforcement = true;

            for (int z = 0; z < arraySize; z++)
            {
                ν += nStep;
                double ζ = ζInterpolation(ν);
                double ω = EC2.Data.TableDataInterpolation.OmegaFromTable62(ν, assignCombinationTypes);
                double εs1 = GetEs1FromTable6(ν, h, appliesSmallStrainPrincipleForTensileReinforcement);
                double εs2 = GetEs2FromTable6(ν, h, j, appliesSmallStrainPrincipleForTensileReinforcement);

                double σs1 = εs1 * Es;
                double σs2 = εs2 * Es;
                // Each stress is capped at ±Fyd with the strain's sign; if εs1·Es is below -Fyd,
                // σs1 becomes -Fyd.
                if (Abs(εs1) * Es >= Fyd)
                    σs1 = Sign(εs1) * Fyd;
                if (Abs(εs2) * Es >= Fyd)
                    σs2 = Sign(εs2) * Fyd;

                double Fs1 = As1 * σs1;
                double Fs2 = As2 * σs2;
                double z1 = d - centroid;
                double z2 = centroid - TopCover;

                double Δz1 = 0, ΔFc1 = 0, Δz2 = 0, ΔFc2 = 0;
                // The top flange correction applies only once ν·d exceeds FlangeThickness; the
                // strain at the flange edge scales StrainInConcrete1 linearly by depth.
                if (!(ν <= FlangeThickness / d))
                {
                    double εc1 = StrainInConcrete1 * (ν - FlangeThickness / d) / ν;
                    double k1 = EC2.Data.TableDataInterpolation.KcFromTable64(εc1);
                    ΔFc1 = EC2.Data.TableDataInterpolation.OmegaXFromTable64(εc1) * (FlangeWidth - B) * (ν * d - FlangeThickness) * Fcd;
                    Δz1 = k1 * (ν * d - FlangeThickness);

                    // The bottom flange correction applies only when the depth ν·d reaches d -
                    // BottomFlangeThickness, and it is computed the same way.
                    if (ν >= (d - BottomFlangeThickness) / d)
                    {
                        double εc2 = StrainInConcrete1 * (ν - (d - BottomFlangeThickness) / d) / ν;
                        double k2 = EC2.Data.TableDataInterpolation.KcFromTable64(εc2);
                        ΔFc2 = EC2.Data.TableDataInterpolation.OmegaXFromTable64(εc2) * (BottomFlangeWidth - B) * (ν * d - (d - BottomFlangeThickness)) * Fcd;
                        Δz2 = k2 * (ν * d - (d - BottomFlangeThickness));
                    }
                }

                // zc is the concrete lever arm reduced by both flange offsets; zcs moves it to the
                // centroid.
                double zc = ζ * d - Δz1 - Δz2;
                double zcs = zc - z1;
                double Fc = ω * FlangeWidth * d * Fcd - ΔFc1 + ΔFc2;
                // Steel forces add and the concrete force subtracts, so NRd carries the concrete
                // compression with a negative sign.
                double NRd = Fs1 - Fc + Fs2;
                double MRd = Fs1 * z1 - Fs2 * z2 + Fc * zcs;

                m[z] = MRd / 1000;
                v[z] = NRd / 1000;
            }

            Nc = v;
            Mc = m;
        }
    }
}
