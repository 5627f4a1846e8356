/*
 * Computes the tension reinforcement a section needs under a bending moment combined with an axial
 * force. ComputeSectionResponse turns moment and force into an eccentricity and a lever arm, then
 * compares the force with the concrete resistance of the compressed zone. It then either applies
 * direct formulas or solves a cubic for the compressed-depth ratio. Dimensions, covers, strengths,
 * strains and bar count come from shared Calculator members. GetClippedPolygon cuts a regular
 * polygon by a horizontal line, and GetCompressionCentroidOffset uses it, or a circular-segment
 * formula, to turn a compressed depth into an offset.
 */
using System;
using EC2.Data;

namespace EC2.Math
{
  public static partial class Calculator
  {
    /// <summary>
    /// For circles, returns the distance from the centre to the centroid of a segment of height d,
    /// computed as chord³/(12·area); for example, d = R gives halfAngle π/2, chord 2R, area πR²/2
    /// and offset 4R/(3π) ≈ 0.42R. The guard on tiny d avoids dividing by a zero segment area.
    /// </summary>
    private static double GetCompressionCentroidOffset(SectionType sectionType, double d)
    {
      switch (sectionType) {
        case SectionType.Circular:
          if (d <= Calculator.zeroAccuracy) { return Calculator.Radius; }
          if (d > 2.0 * Calculator.Radius - Calculator.zeroAccuracy) { return 0; }
          double halfAngle = System.Math.Acos(d / Calculator.Radius - 1.0);
          double chord = 2.0 * Calculator.Radius * System.Math.Sin(halfAngle);
          double area = Calculator.Radius * Calculator.Radius * (System.Math.PI - halfAngle + 0.5 * System.Math.Sin(2.0 * halfAngle));
          return chord * chord * chord / (12.0 * area);
        // For polygons, the polygon of radius Radius is clipped at depth d and the Y of the first
        // stored point is returned; that Y is R − d when the first rotation step already crosses
        // the cut.
        case SectionType.Polygonal:
          Point2d[] fbpPoints = Calculator.GetClippedPolygon(Calculator.Radius, d, true, true);
          Point2d firstPoint = fbpPoints[0];
          return firstPoint.Y;
      }
      // Other section types return half the depth.
      return d / 2.0;
    }

    /// <summary>
    /// Walks the NumBars vertices of a regular polygon on a circle of radius d, starting at an axis
    /// point chosen by the two flags, and keeps the part with Y at or above d − d_decenter. An edge
    /// that crosses the line stores its crossing point instead of the current vertex. Unused slots
    /// repeat the start point, so the array always has NumBars entries. For example, NumBars = 4, d
    /// = 1 and d_decenter = 0.5 give (±0.5, 0.5), (∓0.5, 0.5), (0, 1), (0, 1).
    /// </summary>
    private static Point2d[]
      GetClippedPolygon(double d,
      double d_decenter, bool isCircle1, bool
      isCircle2)
    {
      double startX;
      if (isCircle1) {
        startX = 0.0;
      }
      else {
        startX = isCircle2 ? d : -d;
      }
      double startY;
      if (!isCircle1) {
        startY = 0.0;
      }
      else {
        startY = isCircle2 ? d : -d;
      }
      Point2d startPoint =
        new Point2d(startX, startY); // Initial point on the circumscribed circle
      Point2d current = new Point2d(startPoint);
      // Each step turns by a full circle divided by NumBars, so NumBars steps return to the start.
      Matrix2d withAngle = Matrix2d.CreateRotation(6.2831853071795862 / Calculator.NumBars);
      double limit = d - d_decenter;
      Point2d[] p = new Point2d[Calculator.NumBars];
      int count = 0;
      bool wasBelow = startPoint.Y < limit;
      for (int index = 0; index < Calculator.NumBars; ++index) {
        Point2d next = Matrix2d.Mul(current, withAngle);
        bool isBelow = next.Y < limit;
        if (isBelow != wasBelow) {
          // Linear interpolation along the edge gives the X where it meets the cut line; the two Y
          // values differ because they lie on opposite sides.
          double crossX = next.X -
            (next.X - current.X) * (next.Y - limit) / (next.Y - current.Y);
          p[count++] = new Point2d(crossX, limit);
        }
        else if (!isBelow) {
          p[count++] = current;
        }
        current = next;
        wasBelow = isBelow;
      }
      for (; count < Calculator.NumBars; ++count) {
        p[count] = startPoint;
      }
      return p;
    }

    /// <summary>
    /// Sets tensionArea to the required reinforcement and outYNeg to the ratio of |axialForce| to
    /// the compressed-zone resistance, or to the cubic root when one is chosen.
    /// </summary>
    private static void
      ComputeSectionResponse(ShapeSettings shapeSetting,
      double moment,
      double axialForce,
      BucklingContext
      buckling, bool
      isPositiveAxialForce, double
      sectionHeight, out double
      tensionArea, out double outYNeg)
    {
      tensionArea = 0.0;
      double absAxialForce = Calculator.Abs(axialForce);
      bool isPositive = moment > 0.0;
      SectionType sectionType = Calculator.GetSectionType(shapeSetting);
      double factor = 1.0;
      double sectionSize = sectionHeight;
      // Round sections use the diameter as size and double the fallback area through factor.
      if (sectionType == SectionType.Circular || sectionType == SectionType.Polygonal) {
        factor = 2.0;
        sectionSize = 2.0 * Calculator.Radius;
      }
      double cover;
      if (Calculator.GetUseD1D2(shapeSetting)) {
        cover = isPositiveAxialForce ? Calculator.BottomCover : Calculator.TopCover;
      }
      else {
        cover = Calculator.Cover;
      }
      double eccentricity = moment / axialForce;
      if (buckling.IsEnabled) {
        eccentricity = Calculator.CalcTotalEccentricity(moment / axialForce, buckling);
      }
      // A negative axial force flips the eccentricity sign so that the lever is measured on the same
      // side.
      if (axialForce < 0.0) {
        eccentricity = -eccentricity;
      }
      // For example, eccentricity 0.1, size 0.5 and cover 0.05 give a lever of 0.3.
      double lever = eccentricity + sectionSize / 2.0 - cover;
      double depth = Calculator.GetRemainingDepth(sectionType, isPositiveAxialForce, isPositive, cover);
      double capacity = Calculator.GetCompressedArea(sectionType, isPositiveAxialForce, isPositive, depth);
      double resistance = capacity * Calculator.Fcd;
      outYNeg = absAxialForce / resistance;
      double limitValue = Calculator.GetReductionFactor(Calculator.Fck);
      // Equals the reduction factor times |εc2|/(|εc2| + εyd).
      double limitRatio = limitValue / (1.0 + Calculator.EpsilonYd / System.Math.Abs(Calculator.StrainInConcrete2));

      // For a positive force, both lever arms are tried and the larger area is kept.
      if (axialForce > 0.0) {
        double first = axialForce * lever / Calculator.Fyd / (depth - cover);
        double second = axialForce * (sectionHeight - lever) / Calculator.Fyd / (depth - cover);
        tensionArea = first >= second ? first : second;
      }
      else if (axialForce < 0.0) {
        bool solved = false;
        // Above limitRatio, the ratio is taken from a root of x³ + a2·x² + a1·x + a0 = 0.
        if (outYNeg > limitRatio) {
          double termB = 2.0 * outYNeg * lever / depth;
          double termC = outYNeg * (depth - cover) / depth;
          double a2 = -(2.0 + limitRatio);
          double a1 = 1.0 + limitRatio - cover / depth * (1.0 - limitRatio) + termB;
          double a0 = -termB * limitRatio - termC * (1.0 - limitRatio);
          double[] roots;
          int rootCount = Equation.CubicRoots(a2, a1, a0, out roots);
          Array.Sort<double>(roots);
          // If every root is below limitRatio, the largest root is kept and solved stays false, so
          // the fallback formulas run with it; otherwise the loop stops at the smallest root not
          // below limitRatio.
          if (roots[rootCount - 1] < limitRatio) {
            outYNeg = roots[rootCount - 1];
          }
          else {
            int index = 0;
            while (roots[index] < limitRatio)
              ++index;
            outYNeg = roots[index];
            // A ratio of 1 or more means the whole depth is compressed; the force beyond the
            // concrete resistance is split equally between two layers at Fyd.
            if (outYNeg >= 1.0) {
              tensionArea = (absAxialForce - resistance) / 2.0 / Calculator.Fyd;
            }
            else {
              double compression = 0.0;
              // Rectangular-like sections scale the area linearly, round sections recompute it at
              // the reduced depth, and other types leave it at zero.
              switch (sectionType) {
                case SectionType.Rectangular:
                case SectionType.LShape:
                case SectionType.TShape:
                case SectionType.HShape:
                  compression = capacity * outYNeg;
                  break;
                case SectionType.Circular:
                case SectionType.Polygonal:
                  compression = Calculator.GetCompressedArea(sectionType, isPositiveAxialForce, isPositive, depth * outYNeg);
                  break;
              }
              tensionArea = 0.5 * (absAxialForce - compression * Calculator.Fcd) * (1.0 - limitRatio)
                / ((outYNeg - limitRatio) * Calculator.Fyd);
            }
            solved = true;
          }
        }
        if (!solved) {
          double denominator = Calculator.Fyd * (depth - cover);
          // Below this ratio, the compression term is ignored and only the eccentric axial-force term
          // is kept.
          if (outYNeg < 2.0 * Calculator.Cover / depth) {
            tensionArea = absAxialForce * (eccentricity - sectionHeight / 2.0 + cover) / denominator;
          }
          else {
            double compression = 0.0;
            switch (sectionType) {
              case SectionType.Rectangular:
              case SectionType.LShape:
              case SectionType.TShape:
              case SectionType.HShape:
                compression = capacity * outYNeg;
                break;
              case SectionType.Circular:
              case SectionType.Polygonal:
                compression = Calculator.GetCompressedArea(sectionType, isPositiveAxialForce, isPositive, depth * outYNeg);
                break;
            }
            // The moment of the force about the reinforcement minus that of the concrete block,
            // whose lever is depth·(1 − ratio/2), divided by Fyd times (depth − cover).
            tensionArea = factor * (absAxialForce * lever - compression * (1.0 - outYNeg / 2.0) * depth * Calculator.Fcd) / denominator;
          }
        }
      }
      // Negative results from any branch are clamped to no reinforcement.
      if (tensionArea < 0.0) {
        tensionArea = 0.0;
      }
    }
  }
}
