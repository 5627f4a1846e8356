using System;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
    // Helpers the section pieces call and no file holds, each written from its callers.
    public static partial class Calculator
    {
        private static SectionType GetElementSectionType(object element) => ((ElementData)element).ShapeData.SectionType;
        private static object GetInclination(object shear) => ((ShearData)shear).Inclination;

        /// <summary>Imperfection moment of one direction (EN 1992-1-1 5.2(7)): N times the eccentricity of CalculateNUEcc.</summary>
        private static double CalculateDD(ForcesData forces) => (double)forces.Forces.N * CalculateNUEcc(forces);

        /// <summary>The design runs of a biaxial case (Calculator.BucklingReinforcement): each direction raises the two areas its own way
        /// (CalculateShortcuts); Third, tried alone for symmetric sections, raises both by the same step.</summary>
        private static double[] CalculatePoint(double areaAs1, double areaAs2, double factorY, double factorZ, double momentY, double momentZ, double normalForce, ShapeSettings shape, CalculationDirection direction, ProjectData data)
        {
            ReinforcementIncrement increment;
            switch (direction)
            {
                case CalculationDirection.First: increment = ReinforcementIncrement.FirstDirection; break;
                case CalculationDirection.Second: increment = ReinforcementIncrement.SecondDirection; break;
                case CalculationDirection.Fourth: increment = ReinforcementIncrement.MomentUtilization; break;
                case CalculationDirection.Fifth: increment = ReinforcementIncrement.SectionProportion; break;
                case CalculationDirection.Sixth: increment = ReinforcementIncrement.MomentProportion; break;
                case CalculationDirection.Seventh: increment = ReinforcementIncrement.MomentAndSectionProportion; break;
                // No named increment: CalculateShortcuts raises both areas by one step.
                default: increment = (ReinforcementIncrement)(-1); break;
            }
            return CalculateShortcuts(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, shape, increment, data);
        }

        /// <summary>Total eccentricity (EN 1992-1-1 5.8.8.2): the first-order e0 plus the imperfection and
        /// second-order eccentricities that CalcBuckling stored, on the side of e0; kept in the result as Etot.</summary>
        private static double CalcTotalEccentricity(double e0, BucklingContext buckling)
        {
            if (!buckling.IsEnabled || !buckling.IsCalculated || buckling.Result == null)
                return e0;
            double ei = (double)buckling.Result.Ei, e2 = (double)buckling.Result.E2;
            double added = (double.IsNaN(ei) ? 0d : ei) + (double.IsNaN(e2) ? 0d : e2);
            double etot = e0 + (e0 < 0d ? -added : added);
            buckling.Result.Etot = (DataCell)etot;
            return etot;
        }

        /// <summary>Second-order effects of the two directions by Calculator.SecondOrderEffects (nominal curvature, EN 1992-1-1 5.8.8,
        /// with the imperfection of 5.2(7)): stores Ei and E2 in each result and returns true while a slender direction's
        /// E2 still changes, so the design around it repeats with the new reinforcement.</summary>
        private static bool CalcBuckling(object element, object material, BucklingContext first, BucklingContext second,
            double As1, double As2, double As3, double As4, double axialForce)
        {
            ForcesData forces1 = ToForcesData(first, axialForce), forces2 = ToForcesData(second, axialForce);
            bool slender = CalculateSecondOrderEffects((ElementData)element, (Material)material, forces1, forces2, As1, As2, As3, As4, axialForce);
            bool changed = StoreEccentricities(first, forces1);
            if (second.Result != first.Result)
                changed |= StoreEccentricities(second, forces2);
            return slender && changed;
        }

        private static ForcesData ToForcesData(BucklingContext buckling, double axialForce)
        {
            return new ForcesData
            {
                Buckling = buckling.Data,
                Direction = buckling.Options,
                Forces = new LoadData { N = (DataCell)axialForce },
                IsActive = buckling.IsEnabled && buckling.IsCalculated && buckling.Data != null,
                IsImperfectionConsidered = true
            };
        }

        private static bool StoreEccentricities(BucklingContext buckling, ForcesData forces)
        {
            if (!forces.IsActive || buckling.Result == null)
                return false;
            double previous = (double)buckling.Result.E2;
            buckling.Result.Ei = (DataCell)CalculateNUEcc(forces);
            buckling.Result.E2 = (DataCell)forces.E2;
            return double.IsNaN(previous) || System.Math.Abs(previous - forces.E2) > 1e-6;
        }

        /// <summary>Flanged section under M and N with the compressed flange bf × hf: a compression zone inside the
        /// flange is a rectangle of width bf, a deeper one goes to DesignReinforcementWithAxialForce. Used for a negative
        /// moment designed with its sign flipped (Calculator.UlsBendingWithAxialForce), so the compressed zone is the bottom one; returns the
        /// compressed concrete area.</summary>
        private static double ULSDesignFlangedWithAxialForce(double bf, double hf, ShapeSettings shape, double d1, double d2, double moment, double axialForce, BucklingContext buckling,
            out double As1, out double As2, out double εs1, out double εs2, out double x, out double εc)
        {
            CalcSAR(bf, H, d1, d2, moment, axialForce, buckling, out As1, out As2, out εs1, out εs2, out x, out εc);
            if (GetReductionFactor(Fck) * x > hf)
                DesignReinforcementWithAxialForce(B, bf, hf, shape, d1, d2, moment, axialForce, buckling, out As1, out As2);
            return GetCompressedArea(shape.SectionType, true, false, GetReductionFactor(Fck) * x);
        }

        private static void ApplyPolygonSides(int numberOfSides, ShapeSettings shape) => shape.VertexCount = numberOfSides;

        /// <summary>The bar diameter the rods of the issue are counted with (as Calculator.SimpleBendingDesign sets it).</summary>
        private static void Set20mmBarDiameterWhenSumOfReinforcementAreIsMoreThanOne(ElementData element, double barDiameter)
            => element.MainProject.Issue.CurrentRods.RodThickness = barDiameter;

        /// <summary>Minimum reinforcement area of the element: the largest of the minimum areas of its ULS cases.</summary>
        private static double CalculateMinimumReinforcementArea(ProjectData data)
        {
            double area = 0d;
            foreach (LoadCase loadCase in GetValidLoadCases(data, LoadCaseType.ULS))
                area = System.Math.Max(area, MinimumReinforcementArea(data, loadCase));
            return area;
        }

        /// <summary>The coefficient k of EN 1992-1-1 7.3.2(2) for the governing dimension of GetKG: 1.0 up to 300 mm,
        /// 0.65 from 800 mm, linear between.</summary>
        internal static double GetKCoefficient(this ShapeSettings shape)
        {
            double size = GetKG(shape);
            return size <= 0.3 ? 1d : size >= 0.8 ? 0.65 : 1d - 0.35 * (size - 0.3) / 0.5;
        }

        /// <summary>Polygon helpers of the flanged-section design (Calculator.AxialForceWithBendingDesign).</summary>
        private static class PolygonOperations
        {
            /// <summary>The point at lambda of the way from p to its foot on the line.</summary>
            public static Point2d pointToLine(Point2d p, Line2d line, double lambda)
            {
                Point2d foot = line.NearestPointTo(p);
                return new Point2d(p.X + lambda * (foot.X - p.X), p.Y + lambda * (foot.Y - p.Y));
            }

            /// <summary>The part of the polygon on the side of the line that holds p.</summary>
            public static Point2d[] intersectPolyPolyLine(Point2d[] polygon, Line2d line, Point2d p)
            {
                double side = line.Function(p) < 0d ? -1d : 1d;
                var result = new System.Collections.Generic.List<Point2d>();
                for (int i = 0; i < polygon.Length; i++)
                {
                    Point2d a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                    double fa = side * line.Function(a), fb = side * line.Function(b);
                    if (fa >= 0d)
                        result.Add(a);
                    if (fa * fb < 0d)
                        result.Add(new Point2d(a.X + fa / (fa - fb) * (b.X - a.X), a.Y + fa / (fa - fb) * (b.Y - a.Y)));
                }
                return result.ToArray();
            }

            public static Point2d centroidPoly(Point2d[] polygon) => GetCentroidOfContour(polygon);
            public static double areaPoly(Point2d[] polygon) => System.Math.Abs(GetAreaOfContour(polygon));
            public static Point2d intersectLineLine(Line2d first, Line2d second) => first.LineIntersect(second);
        }
    }
}
