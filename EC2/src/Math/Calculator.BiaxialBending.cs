/*
 * Sizes column reinforcement for bending about two axes. CalculateShortcuts grows two
 * reinforcement areas step by step, reads each axis's moment resistance off an interaction diagram
 * at the design axial force, and stops once a power-law sum of the two utilisations drops below
 * one. The circular-section methods turn loads into a relative moment mi and axial force ni,
 * choose a band of the d1/(2·Radius−d1) ratio, and evaluate polynomial rows through ro_polenomian.
 * Every method reads shared Calculator members such as Fcd, Fyd, H, B, Cover, Radius and
 * interpolationTable, so these must hold the current section's values before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EC2.Data;
using BraveRex.Common;

namespace EC2.Math
{
    static public partial class Calculator
    {
        #region Private Methods

        #region Shortcuts for second order consideration

        /// <summary>
        /// Increases the reinforcement areas step by step until the biaxial bending check is satisfied.
        /// </summary>
        /// <param name="asc">Reinforcement area for the first direction.</param>
        /// <param name="asl">Reinforcement area for the second direction.</param>
        /// <param name="Ec">Not used.</param>
        /// <param name="Es">Not used.</param>
        /// <param name="M_Ed0">Design moment for the first direction.</param>
        /// <param name="M_Ed90">Design moment for the second direction.</param>
        /// <param name="N_b">Axial force.</param>
        /// <param name="settings">Section settings.</param>
        /// <param name="increment">The way the reinforcement areas are increased.</param>
        /// <param name="projectData">Project parameters.</param>
        /// <returns>Both reinforcement areas and their sum.</returns>
        static double[] CalculateShortcuts(
            double asc, double asl, double Ec, double Es,
            double M_Ed0, double M_Ed90, double N_b,
            ShapeSettings settings,
            ReinforcementIncrement increment,
            ProjectData projectData)
        {
            // Caps the search; if it runs out, both areas become double.MaxValue as a failure
            // marker, and their sum in the result then overflows to positive infinity.
            var maxIter = 10000;
            var iter = 0;
            // The step is proportional to the gross section area, e.g. an Area of 90000 gives koef
            // = 25.2 per increment.
            var koef = 0.00028 * settings.Area;
            var M_Rd90 = 0.0;
            var M_Rd0 = 0.0;
            var r = 1.0;
            var check = 0.0;

            do
            {
                // Each area is counted twice because each diagram is built with the same area on
                // both faces (asc, asc and asl, asl).
                var As_tot = 2 * asc + 2 * asl;
                // For negative N_b the concrete net of steel adds to the resistance; otherwise
                // only the steel carries the force.
                var N_Rd = N_b < 0 ?
                    (settings.Area - As_tot) * Fcd + Fyd * As_tot :
                    Fyd * As_tot;
                // The exponent rises with axial utilisation: N_b = 0 gives r = 1, while an
                // ExponentFactor of 2 with |N_b/N_Rd| = 0.5 gives r ≈ 1.414.
                r = System.Math.Pow(settings.ExponentFactor, System.Math.Abs(N_b / N_Rd));

                // The diagrams are rebuilt on every pass because they depend on the current areas;
                // the boolean selects which axis each one describes.
                List<Point> diagram0 = InteractionMethods.GetInteractionDiagramForColumn(projectData, asc, asc, false, 15);
                List<Point> diagram90 = InteractionMethods.GetInteractionDiagramForColumn(projectData, asl, asl, true, 15);

                // A horizontal ray from the moment-free point at the design force meets the
                // diagram boundary, and its X coordinate is the moment resistance. The diagram is
                // scaled by 1000 against the inputs, so N_b is divided by 1000 here and M_Rd is
                // multiplied by 1000 below.
                var point0 = GeometricAlgorithms.GetPolygonPointThatIntersectRay(
                    diagram0, new Point(0, N_b / 1000), GeometricAlgorithms.Direction.Right);
                M_Rd0 = point0.X;
                var point90 = GeometricAlgorithms.GetPolygonPointThatIntersectRay(
                    diagram90, new Point(0, N_b / 1000), GeometricAlgorithms.Direction.Right);
                M_Rd90 = point90.X;

                // For example, utilisations of 0.6 and 0.5 give 1.1 with r = 1, so the areas keep
                // growing, but 0.61 with r = 2, which passes.
                check = System.Math.Pow(System.Math.Abs(M_Ed90) / System.Math.Abs(M_Rd90 * 1000), r)
                    + System.Math.Pow(System.Math.Abs(M_Ed0) / System.Math.Abs(M_Rd0 * 1000), r);

                // Leaving here keeps the areas that passed the check, so the last increment is
                // never applied after success.
                if (check < 1) break;

                switch (increment)
                {
                    // Only one area grows in this mode and the next; the other stays at its input
                    // value.
                    case ReinforcementIncrement.FirstDirection:
                        asc += koef;
                        break;
                    case ReinforcementIncrement.SecondDirection:
                        asl += koef;
                        break;
                    case ReinforcementIncrement.MomentUtilization:
                        {
                            // The multiplier for asc is the axis utilisation clamped to [1.01, 2]:
                            // a ratio of 1.5 gives 1.5, a ratio of 3 gives 2, and a ratio of 0.8
                            // still gives 1.01, so the area always grows.
                            double x;
                            var ratio0 = System.Math.Abs(M_Ed0 / (M_Rd0 * 1000));
                            if (ratio0 > 1 && ratio0 <= 2)
                            {
                                x = System.Math.Abs(M_Ed0) / System.Math.Abs(M_Rd0 * 1000);
                                x = x > 1.01 ? x : 1.01;
                            }
                            else if (ratio0 >= 2) x = 2;
                            else x = 1.01;

                            // Same clamping for the second axis, so asl also grows on every pass
                            // even when its own axis already holds.
                            double y;
                            var ratio90 = System.Math.Abs(M_Ed90 / (M_Rd90 * 1000));
                            if (ratio90 > 1 && ratio90 <= 2)
                            {
                                y = System.Math.Abs(M_Ed90) / System.Math.Abs(M_Rd90 * 1000);
                                y = y > 1.01 ? y : 1.01;
                            }
                            else if (ratio90 >= 2) y = 2;
                            else y = 1.01;

                            asc += x * koef;
                            asl += y * koef;
                        }
                        break;
                    case ReinforcementIncrement.SectionProportion:
                        {
                            // ALFA and TIT are the aspect ratios floored at 1, e.g. Height 600 and
                            // Width 300 give ALFA = 2 and TIT = 1, so asc grows twice as fast.
                            var ALFA = settings.Height / settings.Width > 1 ?
                                settings.Height / settings.Width : 1;
                            var TIT = settings.Width / settings.Height > 1 ?
                                settings.Width / settings.Height : 1;
                            asc += ALFA * koef;
                            asl += TIT * koef;
                        }
                        break;
                    case ReinforcementIncrement.MomentProportion:
                        {
                            // k0 and k90 are the moment ratios floored at 1, e.g. M_Ed0 = 200 and
                            // M_Ed90 = 50 give k0 = 4 and k90 = 1; a zero moment on the other axis
                            // leaves the factor at 1.
                            var k0 = System.Math.Abs(M_Ed90) > 0 && System.Math.Abs(M_Ed0) / System.Math.Abs(M_Ed90) > 1 ?
                                System.Math.Abs(M_Ed0) / System.Math.Abs(M_Ed90) : 1;
                            var k90 = System.Math.Abs(M_Ed0) > 0 && System.Math.Abs(M_Ed90) / System.Math.Abs(M_Ed0) > 1 ?
                                System.Math.Abs(M_Ed90) / System.Math.Abs(M_Ed0) : 1;
                            asc += k0 * koef;
                            asl += k90 * koef;
                        }
                        break;
                    case ReinforcementIncrement.MomentAndSectionProportion:
                        {
                            // Combines both weightings by multiplying them, so the 600 by 300
                            // section with moments 200 and 50 adds 8·koef to asc and koef to asl.
                            var ALFA = settings.Height / settings.Width > 1 ?
                                settings.Height / settings.Width : 1;
                            var TIT = settings.Width / settings.Height > 1 ?
                                settings.Width / settings.Height : 1;
                            var k0 = System.Math.Abs(M_Ed90) > 0 && System.Math.Abs(M_Ed0) / System.Math.Abs(M_Ed90) > 1 ?
                                System.Math.Abs(M_Ed0) / System.Math.Abs(M_Ed90) : 1;
                            var k90 = System.Math.Abs(M_Ed0) > 0 && System.Math.Abs(M_Ed90) / System.Math.Abs(M_Ed0) > 1 ?
                                System.Math.Abs(M_Ed90) / System.Math.Abs(M_Ed0) : 1;
                            asc += k0 * koef * ALFA;
                            asl += k90 * koef * TIT;
                        }
                        break;
                    // Any other increment value grows both areas equally.
                    default:
                        asc += koef;
                        asl += koef;
                        break;
                }

                iter++;
                if (iter >= maxIter)
                {
                    asc = double.MaxValue;
                    asl = double.MaxValue;
                    break;
                }
            }
            while (check >= 1);

            // The result array holds the first area, the second area and their sum, in that order.
            var zaver = new double[3];
            zaver[0] = asc;
            zaver[1] = asl;
            zaver[2] = asc + asl;

            return zaver;
        }

        /// <summary>
        /// Calculates the moment resistance of a section from the steel and the concrete parts.
        /// </summary>
        /// <param name="x">Depth of the compression zone.</param>
        /// <param name="sect_type">Section type.</param>
        /// <param name="centroidParameter">Parameter for the centroid of the compression zone.</param>
        /// <param name="As">Reinforcement area of one layer.</param>
        /// <param name="e">Value subtracted from the section height.</param>
        static double CalculateMomentResistance(
            double x, SectionType sect_type, double centroidParameter, double As, double e)
        {
            // The compression zone depth is scaled by a fixed factor before it is used as the
            // concrete block size.
            var F_c = 0.8095238095238095 * x;
            // z_s is the lever arm of each reinforcement layer from mid-height, and z_c is that of
            // the concrete resultant, whose offset depends on the section type.
            var z_s = H / 2 - Cover;
            var z_c = H / 2 - GetCompressionCentroidOffset(sect_type, centroidParameter);

            // The steel term counts two layers of area As at yield, each at lever arm z_s; the
            // concrete term is the block force times its lever arm z_c.
            return As * Fyd * 2 * z_s
                + F_c * B * (H - e)
                * Fcd * z_c;
        }

        /// <summary>
        /// Calculates the reinforcement ratio of a circular section under biaxial bending.
        /// </summary>
        /// <param name="N">Axial force.</param>
        /// <param name="Mmax">Bending moment.</param>
        /// <param name="e_tot">Eccentricity.</param>
        /// <param name="d1">Geometric parameter of the section.</param>
        public static double Circular_Biaxial_bending(
            double N, double Mmax, double e_tot, double d1)
        {
            double mi, ni, ratio;

            // With no axial force the moment is used directly; otherwise N·e_tot gives it. Both
            // are normalised by 2πR³Fcd, e.g. R = 0.2 and Fcd = 20 give a divisor of about 1.005.
            if (System.Math.Abs(N) <= zeroAccuracy)
                mi = System.Math.Abs(Mmax) /
                    (2 * System.Math.PI * Radius * Radius
                    * Radius * Fcd);
            else
                mi = System.Math.Abs(N) * System.Math.Abs(e_tot) /
                    (2 * System.Math.PI * Radius * Radius
                    * Radius * Fcd);

            // Unlike mi, ni keeps the sign of N.
            ni = N /
                (System.Math.PI * Radius * Radius
                * Fcd);

            // The ratio chooses the coefficient band, e.g. Radius 250 and d1 40 give 40/460 ≈
            // 0.087, so rows 2 and 3 are used.
            ratio = d1 / (2 * Radius - d1);

            // Each band evaluates two rows; the first is returned when it exceeds 1, otherwise the
            // second.
            if (ratio < 0.05)
            {
                var e_l = ro_polenomian(mi, ni, 0);
                var e_r = ro_polenomian(mi, ni, 1);
                if (e_l > 1)
                    return e_l;
                return e_r;
            }

            if (ratio < 0.1)
            {
                var e_l = ro_polenomian(mi, ni, 2);
                var e_r = ro_polenomian(mi, ni, 3);
                if (e_l > 1)
                    return e_l;
                return e_r;
            }

            if (ratio < 0.15)
            {
                var e_l = ro_polenomian(mi, ni, 4);
                // In this band only, the second row is evaluated with the sign of ni reversed.
                var e_r = ro_polenomian(mi, -ni, 5);
                if (e_l > 1)
                    return e_l;
                return e_r;
            }

            if (ratio < 0.2)
            {
                var e_l = ro_polenomian(mi, ni, 6);
                var e_r = ro_polenomian(mi, ni, 7);
                if (e_l > 1)
                    return e_l;
                return e_r;
            }

            // Ratios of 0.2 or more fall outside every band and raise an exception with the text
            // from GetTryAnotherValuesMessage.
            throw new Exception((string)GetTryAnotherValuesMessage());
        }

        /// <summary>
        /// Calculates the reinforcement ratio of a circular section from relative values.
        /// </summary>
        /// <param name="ni">Relative axial force.</param>
        /// <param name="mi">Relative bending moment.</param>
        /// <param name="d1">Geometric parameter of the section.</param>
        public static double Circular_Biaxial_bending_nimi(double ni, double mi, double d1)
        {
            // Takes ni and mi already normalised, so unlike Circular_Biaxial_bending it skips the
            // load conversion but uses the same bands, rows and selection.
            var ratio = d1 / (2 * Radius - d1);

            if (ratio < 0.05)
            {
                var e_l = ro_polenomian(mi, ni, 0);
                var e_r = ro_polenomian(mi, ni, 1);
                if (e_l > 1) return e_l;
                return e_r;
            }

            if (ratio < 0.10)
            {
                var e_l = ro_polenomian(mi, ni, 2);
                var e_r = ro_polenomian(mi, ni, 3);
                if (e_l > 1) return e_l;
                return e_r;
            }

            if (ratio < 0.15)
            {
                var e_l = ro_polenomian(mi, ni, 4);
                var e_r = ro_polenomian(mi, -ni, 5);
                if (e_l > 1) return e_l;
                return e_r;
            }

            if (ratio < 0.2)
            {
                var e_l = ro_polenomian(mi, ni, 6);
                var e_r = ro_polenomian(mi, ni, 7);
                if (e_l > 1) return e_l;
                return e_r;
            }

            throw new Exception((string)GetTryAnotherValuesMessage());
        }


        /// <summary>
        /// Calculation approximation in polynomial view.
        /// </summary>
        /// <param name="mi">Relative bending moment.</param>
        /// <param name="ni">Relative axial force.</param>
        /// <param name="i">Row number of the coefficients table.</param>
        public static double ro_polenomian(double mi, double ni, int i)
        {

            // Evaluates the full two-variable polynomial of degree five: one coefficient for each
            // term ni^a·mi^b with a + b ≤ 5, which is 21 terms read from columns 0 to 20 of row i.
            double val = interpolationTable[i, 0]
                + interpolationTable[i, 1] * ni
                + interpolationTable[i, 2] * mi
                + interpolationTable[i, 3] * System.Math.Pow(ni, 2.0)
                + interpolationTable[i, 4] * ni * mi
                + interpolationTable[i, 5] * System.Math.Pow(mi, 2)
                + interpolationTable[i, 6] * System.Math.Pow(ni, 3)
                + interpolationTable[i, 7] * System.Math.Pow(ni, 2) * mi
                + interpolationTable[i, 8] * ni * System.Math.Pow(mi, 2)
                + interpolationTable[i, 9] * System.Math.Pow(mi, 3)
                + interpolationTable[i, 10] * System.Math.Pow(ni, 4)
                + interpolationTable[i, 11] * System.Math.Pow(ni, 3) * mi
                + interpolationTable[i, 12] * System.Math.Pow(ni, 2) * System.Math.Pow(mi, 2)
                + interpolationTable[i, 13] * ni * System.Math.Pow(mi, 3)
                + interpolationTable[i, 14] * System.Math.Pow(mi, 4)
                + interpolationTable[i, 15] * System.Math.Pow(ni, 5)
                + interpolationTable[i, 16] * System.Math.Pow(ni, 4.0) * mi
                + interpolationTable[i, 17] * System.Math.Pow(ni, 3) * System.Math.Pow(mi, 2)
                + interpolationTable[i, 18] * System.Math.Pow(ni, 2) * System.Math.Pow(mi, 3)
                + interpolationTable[i, 19] * ni * System.Math.Pow(mi, 4)
                + interpolationTable[i, 20] * System.Math.Pow(mi, 5);

            // Negative results are clamped to zero, so callers never receive a negative ratio.
            if (val >= 0)
                return val;

            return 0;
        }

        #endregion
        #endregion
    }
}
