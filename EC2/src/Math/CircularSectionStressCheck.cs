/*
 * Searches downward for a compression-zone height x at which the steel stress, computed from phase
 * II section properties, exceeds the crack-width stress limit. FindCompressionZoneHeight steps x
 * down from xStart by 0.001 and calls IsStressExceeded at each height. IsStressExceeded builds new
 * geometry coefficients for that height and compares the two stresses.
 */
using System;
using EC2.Data;
using BraveRex.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    internal class CircularSectionStressCheck
    {
        public bool FindCompressionZoneHeight(ProjectData data, ShapeSettings shape, double fi, out double x, double xStart, double y, double alpha_e,
                                              double As, double M, double N, double e0, out Calculator.PhaseIICoeffs coeffs, bool checkCompressionSLSZone)
        {
            const double step = 0.001;
            bool result;

            // Starting one step above xStart makes xStart the first height tested. The loop stops
            // at the first exceedance or after testing a height at or below zero. x and coeffs
            // keep the last tested state, so on failure x ends at or just below zero.
            x = xStart + step;
            do
            {
                x -= step;
                result = IsStressExceeded(data, shape, x, fi, y, As, alpha_e, N, M, e0, out coeffs, checkCompressionSLSZone);
                if (result)
                    break;
            } while (x > 0);

            return result;
        }

        public bool IsStressExceeded(ProjectData data, ShapeSettings shape, double x, double fi, double y, double As, double alpha_e,
                                     double N, double M, double e0, out Calculator.PhaseIICoeffs coeffs, bool checkCompressionSLSZone)
        {
            double sigma_s;
            double sigma_max;
            double A;
            double x0;
            double Iii;

            var circularSec = new CircularSectionCalculation();

            coeffs = circularSec.GeometryCharacteristicForPhaseII(x, alpha_e, fi, shape, checkCompressionSLSZone);

            A = coeffs.Aii;
            x0 = coeffs.x0;
            Iii = coeffs.Iii;

            // Polygonal or circular sections and Analysis runs use the moment M directly; other
            // cases use N·e0 as the moment.
            if (shape.SectionType == SectionType.Polygonal || shape.SectionType == SectionType.Circular
                || data.Issue.CalcType == CalculationType.Analysis)
                sigma_s = alpha_e * (N / A + (y - x0) * M / Iii);
            else
                sigma_s = alpha_e * (N / A + (y - x0) * (N * e0) / Iii);

            double wkmax = (double) data.Element.Calculation.Wmax;
            sigma_max = CircularSectionCalculation.CalculationMaximalStressForCrackWidthForCircular(data, shape, x, alpha_e, fi, As, alpha_e, checkCompressionSLSZone, wkmax);

            return sigma_s > sigma_max;
        }
    }
}
