using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.Expertise.Database.Rows;

namespace EC2.Calculation.Expertise
{
    using Math = System.Math;

    /// <summary>
    /// Ultimate limit state check of an existing section: a plastic stress block. The compressed
    /// concrete carries fcd, a rod in it (fyd / fcd - 1) * fcd more than the concrete it displaces,
    /// a rod in tension fyd. The compressed zone is the part of the outline on the side that the
    /// bending moments compress; its depth is found so that the internal normal force equals N
    /// (positive N compresses, as in the SLS check). The section fails when no depth gives N or
    /// when the internal moment about the centroid is smaller than the applied one.
    /// </summary>
    public class ULSCalculationExpertise
    {
        /// <summary>Ultimate concrete strain; the strain plane runs through it at the most compressed fibre.</summary>
        private const double ConcreteUltimateStrain = 0.0035;
        /// <summary>Depth of the stress block as a part of the neutral axis depth.</summary>
        private const double StressBlockFactor = 0.8;

        internal List<ULSCalculationExpertiseResults> CalculateExpertiseULS(ExpertiseDesignData designData, double plasticFactor, double fcd, double fyd)
        {
            List<ULSCalculationExpertiseResults> results = new List<ULSCalculationExpertiseResults>();
            List<List<Point>> zones;
            List<Point> outline;
            List<ReinforcementBar> bars;
            CommonCalculation.GenerateEdgeAndReinforcementLists(designData, out zones, out outline, out bars, fyd);

            foreach (var load in designData.Loads.Where(l => l.CaseType == LoadCaseType.ULS))
            {
                // Direction towards the compressed face: the moments My and Mz compress the side
                // of -y and -x respectively, like the stresses of the SLS check.
                Vector direction = new Vector(-load.Mz, -load.My);
                if (direction.Length == 0)
                {
                    direction = new Vector(0, 1);
                }
                direction.Normalize();

                double top = outline.Max(p => Project(p, direction));
                double bottom = outline.Min(p => Project(p, direction));

                double reference = Project(Centroid(zones), direction);
                double force, moment;

                // The internal force grows as the zone deepens: bisection between no compressed
                // zone and the whole section.
                double low = 0d, high = top - bottom;
                Resultants(zones, bars, direction, top, high, reference, plasticFactor, fcd, fyd, out force, out moment);
                bool failed = load.N > force;
                Resultants(zones, bars, direction, top, low, reference, plasticFactor, fcd, fyd, out force, out moment);
                failed |= load.N < force;
                for (int i = 0; i < 100 && !failed; i++)
                {
                    double middle = (low + high) / 2;
                    Resultants(zones, bars, direction, top, middle, reference, plasticFactor, fcd, fyd, out force, out moment);
                    if (force < load.N)
                        low = middle;
                    else
                        high = middle;
                }
                double depth = (low + high) / 2;
                double neutralAxisDepth = depth / StressBlockFactor;
                Resultants(zones, bars, direction, top, depth, reference, plasticFactor, fcd, fyd, out force, out moment);
                failed |= moment < Math.Sqrt(load.My * load.My + load.Mz * load.Mz);

                ULSCalculationExpertiseResults result = new ULSCalculationExpertiseResults();
                result.Id = load.Id;
                result.CompressionArea = zones.Select(z => ClipToCompressedZone(z, direction, top - depth)).Where(z => z.Count > 2).ToList();
                result.ResultsForRods = new List<ResultsForRod>();
                for (int r = 0; r < bars.Count; r++)
                {
                    // Strain from the plane through the ultimate concrete strain: compression
                    // negative, tension positive, like the concrete stresses of the SLS check. The
                    // SLS rod stresses take the bending terms with the opposite sign, so under
                    // bending a compressed SLS rod comes out positive and a compressed ULS rod
                    // negative.
                    double fromTop = top - Project(bars[r].Coordinate, direction);
                    double strain = neutralAxisDepth > 0 ? -ConcreteUltimateStrain * (neutralAxisDepth - fromTop) / neutralAxisDepth : 0d;
                    ResultsForRod rod = new ResultsForRod();
                    rod.RodNumber = r + 1;
                    rod.Coord = designData.Rods[r].Coord;
                    rod.Diam = designData.Rods[r].Diameter;
                    rod.Strain = strain;
                    rod.Stress = Math.Sign(strain) * Math.Min(Math.Abs(strain) * bars[r].YoungModulus, fyd);
                    rod.IsExceededMaximumAllowableStress = failed;
                    result.ResultsForRods.Add(rod);
                }
                results.Add(result);
            }
            return results;
        }

        private static double Project(Point point, Vector direction)
        {
            return point.X * direction.X + point.Y * direction.Y;
        }

        /// <summary>
        /// Internal normal force (compression positive) with a stress block of the given depth, and
        /// its moment about the reference towards the compressed side.
        /// </summary>
        private static void Resultants(List<List<Point>> zones, List<ReinforcementBar> bars, Vector direction, double top, double depth, double reference, double plasticFactor, double fcd, double fyd, out double force, out double moment)
        {
            force = 0d;
            moment = 0d;
            foreach (var zone in zones)
            {
                List<Point> part = ClipToCompressedZone(zone, direction, top - depth);
                double area = Math.Abs(MyTriangulator.SignedArea(part));
                if (area > 0)
                {
                    force += fcd * area;
                    moment += fcd * area * (Project(Centroid(new List<List<Point>> { part }), direction) - reference);
                }
            }
            foreach (var bar in bars)
            {
                double barForce = Project(bar.Coordinate, direction) >= top - depth ? plasticFactor * fcd * bar.Area : -fyd * bar.Area;
                force += barForce;
                moment += barForce * (Project(bar.Coordinate, direction) - reference);
            }
        }

        /// <summary>Area centroid of the polygons.</summary>
        private static Point Centroid(List<List<Point>> polygons)
        {
            double area = 0d, x = 0d, y = 0d;
            foreach (var polygon in polygons)
            {
                for (int i = 0; i < polygon.Count; i++)
                {
                    Point p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                    double cross = p.X * q.Y - q.X * p.Y;
                    area += cross / 2;
                    x += (p.X + q.X) * cross / 6;
                    y += (p.Y + q.Y) * cross / 6;
                }
            }
            return area == 0 ? new Point() : new Point(x / area, y / area);
        }

        /// <summary>The part of a polygon whose projection on the direction is at least the limit.</summary>
        private static List<Point> ClipToCompressedZone(List<Point> polygon, Vector direction, double limit)
        {
            List<Point> clipped = new List<Point>();
            for (int i = 0; i < polygon.Count; i++)
            {
                Point a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                double da = Project(a, direction) - limit, db = Project(b, direction) - limit;
                if (da >= 0)
                    clipped.Add(a);
                if (da * db < 0)
                    clipped.Add(a + (b - a) * (da / (da - db)));
            }
            return clipped;
        }
    }
}
