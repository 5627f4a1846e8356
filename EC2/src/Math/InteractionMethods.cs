/*
 * Builds and reads column interaction diagrams as lists of WPF Points, with X as bending moment
 * and Y as axial force. GetInteractionDiagramForColumn asks Calculator for M–N branches by section
 * type and joins them into one closed outline. MaxAndMinAxialForce casts rays against such an
 * outline to read axial and moment limits. The biaxial overload chains these: it normalizes the
 * axial force, picks an exponent, reads moment limits at that force from the two N–M outlines, and
 * traces four power-law quarters between them. The remaining methods turn reinforcement section
 * moments into points converted with Units.ValueToKilo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data;

namespace EC2.Math
{
    public class InteractionMethods
    {
        #region Methods

        #region Building Interaction diagram
        /// <summary>
        /// Reads limits off a closed (M, N) outline. Rays from the origin straight up and down give
        /// the axial limits at zero moment. Rays from (0, axialForce) to the right and left give
        /// the moment limits at that axial force.
        /// </summary>
        public static void MaxAndMinAxialForce(List<Point> diagram, double axialForce, out double Nmax, out double Nmin, out double Mmax, out double Mmin)
        {
            var pointForAxis = new Point(0, 0);
            var pointForM = new Point(0, axialForce);

            Nmax = GeometricAlgorithms.GetPolygonPointThatIntersectRay(diagram, pointForAxis, GeometricAlgorithms.Direction.Up).Y;
            Nmin = GeometricAlgorithms.GetPolygonPointThatIntersectRay(diagram, pointForAxis, GeometricAlgorithms.Direction.Down).Y;
            Mmax = GeometricAlgorithms.GetPolygonPointThatIntersectRay(diagram, pointForM, GeometricAlgorithms.Direction.Right).X;
            Mmin = GeometricAlgorithms.GetPolygonPointThatIntersectRay(diagram, pointForM, GeometricAlgorithms.Direction.Left).X;
        }
        
        /// <summary>
        /// Get and return interaction diagram for rectangular column
        /// </summary>
        /// <param name="data"></param>
        /// <param name="A_s1"></param>
        /// <param name="A_s2"></param>
        /// <param name="DrawInZDirection"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static List<Point> GetInteractionDiagramForColumn(EC2.Data.ProjectData data, double A_s1, double A_s2, bool DrawInZDirection, int n = 100)
        {
            var vector = new List<Point>();
            double[] diagramM = null, diagramN = null;
            double[] diagramMPositive = null, diagramNPositive = null;
            // Only these three section types assign the branch arrays that the joining loops below
            // read.
            switch (data.Element.ShapeData.SectionType)
            {
                case SectionType.Rectangular:
                    if (data.Issue.ColumnReinforcement.UseSymmetricalReinforcement)
                    {
                        Calculator.InteractionDiagramForRectWithSymetry(data, A_s1, A_s2, DrawInZDirection, out diagramM, out diagramN, n);

                        // With symmetrical reinforcement the second branch is the first mirrored
                        // about the N axis: moments negated, axial forces copied into a new array.
                        diagramMPositive = diagramM.Select(a => -a).ToArray();
                        diagramNPositive = diagramN.Select(a => a).ToArray();
                    }
                    else
                    {
                        // Unsymmetrical reinforcement needs separately computed compression and
                        // tension branches, because the two sides of the diagram differ.
                        Calculator.Interaction_2_compression(data, A_s1, A_s2, DrawInZDirection, out diagramM, out diagramN, n);
                        Calculator.Interaction_2_tension(data, A_s1, A_s2, DrawInZDirection, out diagramMPositive, out diagramNPositive, n);
                    }
                    break;
                case SectionType.Circular:
                case SectionType.Polygonal:
                    Calculator.InteractionCircularSection(data, out diagramM, out diagramN);

                    var diagramMForPolygon = new List<double>();
                    var diagramNForPolygon = new List<double>();
                    for (int i = 0; i < diagramM.Count(); i++)
                    {
                        // Drops every point with a zero moment or a zero axial force, so points
                        // lying on either axis are left out. Both branches are then built from the
                        // filtered lists.
                        if (diagramM[i] != 0)
                            if (diagramN[i] != 0)
                            {
                                diagramMForPolygon.Add(diagramM[i]);
                                diagramNForPolygon.Add(diagramN[i]);
                            }
                    }
                    diagramM = diagramMForPolygon.ToArray();
                    diagramN = diagramNForPolygon.ToArray();

                    diagramMPositive = diagramMForPolygon.Select(a => -a).ToArray();
                    diagramNPositive = diagramNForPolygon.Select(a => a).ToArray();
                    break;
            }


            // The first branch is appended in order, rounded to 3 decimals.
            for (int i = 0; i < diagramM.Count(); i++)
            {
                vector.Add(new Point(System.Math.Round(diagramM[i], 3), System.Math.Round(diagramN[i], 3)));
            }

            // The second branch is appended in reverse so the outline runs out along one branch
            // and back along the other. For example, branches of k points each give indices 0..k-1
            // and then k-1..0.
            for (int i = diagramMPositive.Count() - 1; i >= 0; i--)
            {
                vector.Add(new Point(System.Math.Round(diagramMPositive[i], 3), System.Math.Round(diagramNPositive[i], 3)));
            }
            // Repeats the first point to close the polygon, so the list holds len1 + len2 + 1
            // points.
            vector.Add(vector.First());

            return vector;
        }

        #endregion

        #region CS4

        /// <summary>
        /// Traces n points of Mzeta = Mz * (1 - (M/Mx)^a)^(1/a), starting at M and moving by |Mx|/n
        /// in the sign of stepSign. The point at M + n*step is not produced. With stepSign 0 the
        /// step is 0 and all points repeat. Math.Pow returns NaN when M/Mx is negative and a is not
        /// an integer. Example: M=0, Mx=100, Mz=50, a=1, n=100 gives (0,50), (1,49.5) … (99,0.5).
        /// </summary>
        public static List<Point> GetQuarterOfInteractionDiagramForColumnBetweenBendingMoments(
            double M,
            double Mx,
            double Mz,
            double a,
            int stepSign,    //zmiana kierunku powiekszenia dalszych punktow
            int n = 100)           //ilosc punktow diagramu
        {
            var vector = new List<Point>();

            double Mzeta = 0;

            // Taking the absolute value of Mx and the sign of stepSign means the caller alone sets
            // the direction of travel.
            double step = System.Math.Abs(Mx) / n * System.Math.Sign(stepSign); ;

            for (int i = 0; i < n; i++)
            {
                Mzeta = System.Math.Pow((1 - System.Math.Pow(M / Mx, a)), 1 / a) * Mz;
                vector.Add(new Point(System.Math.Round(M, 3), System.Math.Round(Mzeta, 3)));
                M += step;
            }

            return vector;
        }

        /// <summary>
        /// Get and return points for interaction diagram from bending moment. 
        /// </summary>
        /// <param name="Mxmax"></param>
        /// <param name="Mxmin"></param>
        /// <param name="Mzmax"></param>
        /// <param name="Mzmin"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public static List<Point> GetInteractionDiagramForColumnBetweenBendingMoments(double Mxmax, double Mxmin, double Mzmax, double Mzmin, double a)
        {
            var vector = new List<Point>();

            // The four quarters trace the loop, assuming Mxmin < 0 < Mxmax. First, from (Mxmin, 0)
            // up towards (0, Mzmax), since M/Mx starts at 1. Second, from (0, Mzmax) towards
            // (Mxmax, 0). Third, back from (Mxmax, 0) towards (0, Mzmin). Fourth, from (0, Mzmin)
            // towards Mxmin. Example with Mxmin=-100: the first points are (-100, 0) and (-99,
            // 0.01*Mzmax) when a=1.
            vector.AddRange(InteractionMethods.GetQuarterOfInteractionDiagramForColumnBetweenBendingMoments(Mxmin, Mxmin, Mzmax, a, 1));
            vector.AddRange(InteractionMethods.GetQuarterOfInteractionDiagramForColumnBetweenBendingMoments(0, Mxmax, Mzmax, a, 1));

            vector.AddRange(InteractionMethods.GetQuarterOfInteractionDiagramForColumnBetweenBendingMoments(Mxmax, Mxmax, Mzmin, a, -1));
            vector.AddRange(InteractionMethods.GetQuarterOfInteractionDiagramForColumnBetweenBendingMoments(0, Mxmin, Mzmin, a, -1));

            // Closes the outline by repeating its first point.
            vector.Add(vector.First());

            return vector;
        }
        // return points for interaction diagram from bending moments with axial force
        public static List<Point> GetInteractionDiagramForColumnBetweenBendingMoments(EC2.Data.ProjectData data, double axialForce, List<Point> diagramNMy, List<Point> diagramNMz)
        {
            // Total reinforcement is the sum of the four area entries.
            var As = data.Issue.ColumnReinforcement.Area.As1 + data.Issue.ColumnReinforcement.Area.As2 + data.Issue.ColumnReinforcement.Area.As3 + data.Issue.ColumnReinforcement.Area.As4;
            var capacityEffort = CapacityEffortInAxialForceForColumn(data, As, axialForce);
            var a = InteractionMethods.IndexInterpolationForBBInteraction(data.Element.ShapeData.SectionType, capacityEffort);

            double Nmax, Nmin, Mmaxy, Mminy, Mmaxz, Mminz;
            // Only the moment limits at axialForce are used. Nmax and Nmin are overwritten by the
            // second call and never read.
            InteractionMethods.MaxAndMinAxialForce(diagramNMy, axialForce, out Nmax, out Nmin, out Mmaxy, out Mminy);
            InteractionMethods.MaxAndMinAxialForce(diagramNMz, axialForce, out Nmax, out Nmin, out Mmaxz, out Mminz);

            return InteractionMethods.GetInteractionDiagramForColumnBetweenBendingMoments(Mmaxy, Mminy, Mmaxz, Mminz, a);
        }

        #endregion

        #region Common

        /// <summary>
        /// Obliczenie wartości wymiarowej sprowadzonej siły osiowej dla klasy ekscentrycznie zginanych i ściskanych.
        /// </summary>
        /// <returns>wartość norm. sił</returns>
        public static double CapacityEffortInAxialForceForColumn(EC2.Data.ProjectData data, double As, double NEd)
        {
            // Normalizes NEd by the section's design resistance Ared = As*fyd + Ac*fcd. NEd is
            // multiplied by 1000 and its sign flipped. Example: NEd=-500, Ared=5000 gives 0.1.
            double fyd = 0, Ared = 0, fcd = 0;
            fyd = data.Element.MainBarsMaterial.Selected.Resistance;
            //wartosc powierzchni betonu
            var Ac = data.Element.ShapeData.Area;
            //wartosc wytrzymalosci betonu na sciskanie
            fcd = data.Element.ConcreteMaterial.Selected.Resistance;

            Ared = As * fyd + Ac * fcd;
            return -NEd * 1000 / Ared;
        }

        /// <summary>
        /// Obliczenie wartości interpolacji dla obliczeń BBInteraction różnych przekroi.
        /// </summary>
        /// <param name="sectionType"></param>
        /// <returns></returns>
        public static double IndexInterpolationForBBInteraction(SectionType sectionType, double CapacityEffort)
        {
            // Circular and polygonal sections always get 2. Rectangular sections rise linearly
            // from 1 at 0.1 to 1.5 at 0.7, and on to 2 at 1.0. Effort at or below 0.1, or above 1,
            // gives 1. Example: 0.4 gives 1 + 0.5*0.3/0.6 = 1.25.
            double a = 0;

            if (sectionType == SectionType.Circular || sectionType == SectionType.Polygonal)
                a = 2;
            else
            {
                a = 1;
                if (CapacityEffort <= 0.1)
                    a = 1;
                else if (CapacityEffort <= 0.7)
                    a = 1 + 0.5 * (CapacityEffort - 0.1) / (0.7 - 0.1);
                else if (CapacityEffort <= 1)
                    a = 1.5 + 0.5 * (CapacityEffort - 0.7) / (1 - 0.7);
                else
                    a = 1;
            }

            return a;
        }
        #endregion

        #region CS8,11
        /// <summary>
        /// Metoda zwraca listę punktów dla danego MEdz1 i MEdz2 w wybranej konfiguracji momentu w danym kierunku
        /// </summary>
        /// <param name="sections"></param>
        /// <returns></returns>
        public static List<Point> StrenghtIssueForMomentInYDirection(ColumnReinforcementSectionList sections)
        {
            // Pairs each nonzero M1 and M2 with the item's N, giving 0 to 2 points per item. Null
            // items are skipped.
            var points = new List<Point>();
            for (int i = 0; i < sections.Items.Count(); i++)
            {
                var item = sections.Items[i];
                if (item == null)
                    continue;

                if (item.M1 != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M1), BraveRex.Converters.Units.ValueToKilo(item.N)));
                if (item.M2 != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M2), BraveRex.Converters.Units.ValueToKilo(item.N)));
            }
            return points;
        }
        /// <summary>
        /// Metoda zwraca listę punktów dla danego MEdy1 i MEdy2 w wybranej konfiguracji momentu w danym kierunku
        /// </summary>
        /// <param name="sections"></param>
        /// <returns></returns>
        public static List<Point> StrenghtIssueForMomentInZDirection(ColumnReinforcementSectionList sections)
        {
            // Same as the previous method but uses M1_z and M2_z, each paired with N.
            var points = new List<Point>();
            for (int i = 0; i < sections.Items.Count(); i++)
            {
                var item = sections.Items[i];
                if (item == null)
                    continue;

                if (item.M1_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M1_z), BraveRex.Converters.Units.ValueToKilo(item.N)));
                if (item.M2_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M2_z), BraveRex.Converters.Units.ValueToKilo(item.N)));
            }
            return points;
        }
        /// <summary>
        /// Metoda zwraca listę punktów dla danego MEdz1 i MEdz2 oraz dla MEdy1 i MEdy2 w wybranej konfiguracji momentu
        /// </summary>
        /// <param name="sections"></param>
        /// <returns></returns>
        public static List<Point> StrenghtIssueForMomentInBothDirection(ColumnReinforcementSectionList sections)
        {
            // Pairs y moments with z moments, with N not used. All four combinations of M1/M2 with
            // M1_z/M2_z are tried. A pair is added only when both values are nonzero, so each item
            // gives up to 4 points.
            var points = new List<Point>();              
            for (int i = 0; i < sections.Items.Count(); i++)
            {
                var item = sections.Items[i];
                if (item == null)
                    continue;

                if (item.M1 != 0 && item.M1_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M1), BraveRex.Converters.Units.ValueToKilo(item.M1_z)));
                if (item.M2 != 0 && item.M2_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M2), BraveRex.Converters.Units.ValueToKilo(item.M2_z)));

                if (item.M1 != 0 && item.M2_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M1), BraveRex.Converters.Units.ValueToKilo(item.M2_z)));
                if (item.M2 != 0 && item.M1_z != 0)
                    points.Add(new Point(BraveRex.Converters.Units.ValueToKilo(item.M2), BraveRex.Converters.Units.ValueToKilo(item.M1_z)));
            }

            return points;
        }
        #endregion
        #endregion
    }
}
