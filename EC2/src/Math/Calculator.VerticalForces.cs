using System;
using System.Collections.Generic;
using System.Linq;
using BraveRex.Data;
using System.Security.Cryptography;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Converters = BraveRex.Converters;

namespace EC2.Math
{
  public static partial class Calculator
  {
    #region Public Methods

    #region MinMaxVerticalForce

    /// <summary>
    /// Calculates the minimum and maximum value of Vertical Force.
    /// </summary>
    /// <param name="bundle">The bundle.</param>
    /// <param name="position">The position.</param>
    /// <returns>An instance of <see cref="EC2.Data.MinMaxPoint"/>.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static EC2.Data.MinMaxPoint CalculateMinMaxVerticalForce(EC2.Data.ReinforcementBundle bundle, double position)
    {
      Interval1d results = new Interval1d();

      Interval1d selectedRange = new Interval1d(0, (bundle.LengthI.Value), true);

      // Beams shorter than 10 mm and positions off the beam give an empty interval instead of an
      // evaluated value.
      if (BraveRex.Converters.Units.ValueToMilli(bundle.LengthI) < 10 || position < selectedRange.Lower || position > selectedRange.Upper)
      {
        return new EC2.Data.MinMaxPoint(position, results.Upper, results.Lower);
      }

      // get a matrical coefficients
      EC2.Data.BendingMomentData bmf = bundle.BendingMoment;

      switch (bundle.EnvelopeType)
      {
        // if it is a manual point keep the VForce from the curve
        case EC2.Data.BeamEnvelopeType.Manual:
          // get the shear force diagram
          EC2.Data.MinMaxCurve vfCurve = bundle.VFCurve;

          EC2.Data.MinMaxCurve selectedCurve;

          // The manual curve is restricted to the beam length before it is evaluated.
          selectedCurve = vfCurve.MinMaxPointsInRange(selectedRange, 0.0);

          // if it is manual bundle then check VForce on both sides for discontinuity at the given position
          return selectedCurve.CalculateValue(position, EC2.Data.MinMaxCurve.DiscontinuitySide.Both);

        // if it is a curve envelope then evaluate each case
        case EC2.Data.BeamEnvelopeType.LoadCases:
          foreach (EC2.Data.BeamCase beamCase in bundle.BeamCases.Cases.Items)
          {
            if (beamCase.LoadType == EC2.Data.LoadCaseType.ULS)
            {
              // Missing moment factors default to 1.0, so the case is used unscaled.
              BeamCurve bc = new BeamCurve(beamCase, bmf.MomentFactorA ?? 1.0, bmf.MomentFactorC ?? 1.0);
              // The curve is differentiated before evaluation, so the values taken from it are the
              // shear, the derivative of the moment curve.
              bc.Differentiate();

              Interval1d result = bc.CalculateExtendedMinMax(position, selectedRange, 0.0);

              // adding all the values    
              results = results + result;
            }
          }
          break;
      }

      return new EC2.Data.MinMaxPoint(position, results.Upper, results.Lower);

    }


    /// <summary>
    /// Calculates the minimum and maximum value of Vertical Force.
    /// </summary>
    /// <param name="bundle">The bundle.</param>
    /// <param name="range">The range.</param>
    /// <returns>An instance of <see cref="EC2.Data.MinMaxPoint"/>.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static EC2.Data.MinMaxPoint CalculateMinMaxVerticalForce(EC2.Data.ReinforcementBundle bundle, Interval1d range)
    {
      Interval1d results = new Interval1d();

      double maxPoint = (double)bundle.LengthI;

      if ((double)BraveRex.Converters.Units.ValueToMilli(bundle.LengthI) < 10)
      {
        return new EC2.Data.MinMaxPoint(range.Mid, results.Upper, results.Lower);
      }

      Interval1d selectedRange = new Interval1d(0, maxPoint, true);

      // keep only the part of the range that lies on the beam
      range = range * selectedRange;

      if (BraveRex.Converters.Units.ValueToMilli(range.Upper - range.Lower) < 1)
      {
        return new EC2.Data.MinMaxPoint(range.Mid, results.Upper, results.Lower);
      }

      // get a matrical coefficients
      EC2.Data.BendingMomentData bmf = bundle.BendingMoment;

      switch (bundle.EnvelopeType)
      {
        case EC2.Data.BeamEnvelopeType.Manual:
          // get the shear force diagram
          EC2.Data.MinMaxCurve vfCurve = bundle.VFCurve;

          EC2.Data.MinMaxCurve manCurve;
          manCurve = vfCurve.MinMaxPointsInRange(selectedRange, 0);

          results = results + manCurve.CalculateMinMax(range);
          break;

        // if it is a curve envelope then evaluate each case
        case EC2.Data.BeamEnvelopeType.LoadCases:
          foreach (EC2.Data.BeamCase beamCase in bundle.BeamCases.Cases.Items)
          {
            if (beamCase.LoadType == EC2.Data.LoadCaseType.ULS)
            {
              BeamCurve bc = new BeamCurve(beamCase, bmf.MomentFactorA ?? 1.0, bmf.MomentFactorC ?? 1.0);
              bc.Differentiate();

              Interval1d result = bc.CalculateMinMax(range);

              // adding all the values    
              results = results + result;
            }
          }
          break;
      }

      return new EC2.Data.MinMaxPoint(range.Mid, results.Upper, results.Lower);
    }

    /// <summary>
    /// Calculates the array of tuples containing the minimum and maximum values 
    /// of the VForce function of the specified bundle at <paramref name="step"/>s.
    /// </summary>
    /// <param name="bundle">The bundle ot calculate the minimum and maximum 
    /// VForce values along the beam lenght.</param>
    /// <param name="step">The step at which to calculate the minimum and maximum 
    /// VForce values along the beam lenght.</param>
    /// <returns>
    /// true if the calculations were succesful, false if something went wrong.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CalculateMinMaxVerticalForces(EC2.Data.ReinforcementBundle bundle,
      double step, ObservableCollection<EC2.Data.MinMaxPoint> points)
    {
      // Beams under 10 mm, steps under 1 mm or a step longer than the beam are rejected before
      // sampling, which also keeps the loop from running without end at a zero step.
      if (BraveRex.Converters.Units.ValueToMilli(bundle.LengthI) < 10 || BraveRex.Converters.Units.ValueToMilli(step) < 1 || step > bundle.LengthI.Value + zeroAccuracy)
      {
        return false;
      }

      Interval1d range = new Interval1d(0, bundle.LengthI.Value, true);

      EC2.Data.BendingMomentData momentCoefficients = bundle.BendingMoment;

      EC2.Data.MinMaxCurve manualCurve = null;

      switch (bundle.EnvelopeType)
      {
        case EC2.Data.BeamEnvelopeType.LoadCases:
          double mixA = momentCoefficients.MomentFactorA ?? 1;
          double mixC = momentCoefficients.MomentFactorC ?? 1;
          ObservableCollection<EC2.Data.BeamCase> listOfBeamCases = bundle.BeamCases.Cases.Items;
          Collection<BeamCurve> beamCurves = new Collection<BeamCurve>();
          // Keys are discontinuity positions of each ULS case; the bool marks whether the
          // position has already been emitted. They are visited in increasing position.
          SortedList<double, bool> discontinuities = new SortedList<double, bool>(listOfBeamCases.Count, new _CmparerDiscontinuitySide());

          foreach (EC2.Data.BeamCase beamCase in listOfBeamCases)
          {
            if (beamCase.LoadType == EC2.Data.LoadCaseType.ULS)
            {
              BeamCurve bc = new BeamCurve(beamCase, mixA, mixC);
              bc.Differentiate();
              beamCurves.Add(bc);

              try
              {
                // A duplicate position makes SortedList.Add throw; the catch keeps one entry per
                // position, so cases sharing a discontinuity produce it only once.
                discontinuities.Add(bc.X, false);
              }
              catch (Exception e) { }
            }
          } // foreach (EC2.Data.BeamCase beamCase in listOfBeamCases)

          // The small overshoot lets the last sample reach the beam end despite floating-point
          // drift in x += step; x2 then clamps it to the end. With length 5 and step 2 the samples
          // are 0, 2, 4 only, because 6 is past the overshoot.
          double endPoint = range.Upper + 0.00001, x;
          bool found;
          for (x = range.Lower; x < endPoint; x += step)
          {
            double x2 = x > range.Upper ? range.Upper : x;
            found = false;

            foreach (KeyValuePair<double, bool> pair in discontinuities.ToList())
            {
              double shadX = pair.Key;
              if (!pair.Value)
              {
                // Every pending discontinuity at or behind the current sample is emitted here, in
                // increasing position and before the ordinary sample, so the points stay in order
                // even when the step jumps over several.
                if (x2 > shadX - zeroAccuracy)
                {
                  Interval1d leftSum = new Interval1d(0);
                  Interval1d rightSum = new Interval1d(0);

                  foreach (BeamCurve bc in beamCurves)
                  {
                    leftSum += bc.CalculateValue(shadX, DiscontinuitySide.Left);
                    rightSum += bc.CalculateValue(shadX, DiscontinuitySide.Right);
                  }

                  points.Add(new EC2.Data.MinMaxPoint(shadX, leftSum.Upper, leftSum.Lower));

                  // The right-hand value is added only when it differs from the left, so a jump
                  // shows as two points at the same position and a continuous point shows once.
                  if (!leftSum.IsEqualTo(rightSum))
                  {
                    points.Add(new EC2.Data.MinMaxPoint(shadX, rightSum.Upper, rightSum.Lower));
                  }

                  // Marking it emitted keeps later samples from adding the same discontinuity
                  // again.
                  discontinuities[shadX] = true;

                  // When the sample falls on the discontinuity itself it is already covered, so
                  // the regular point is skipped; otherwise the sample is still added after it.
                  found = (x2 < shadX + zeroAccuracy);
                } // if (x2 > shadX - zeroAccuracy)
              } // if (!pair.Value)
            } // foreach (KeyValuePair<double, bool> pair in discontinuities)

            if (!found)
            {
              Interval1d sum = new Interval1d(0);

              foreach (BeamCurve bc in beamCurves)
              {
                sum = sum + bc.CalculateValue(x2, DiscontinuitySide.Left);
              }

              points.Add(new EC2.Data.MinMaxPoint(x2, sum.Upper, sum.Lower));
            }

          } // for (double x = range.Lower; x < endPoint; x += step)

          break;
        case EC2.Data.BeamEnvelopeType.Manual:
          EC2.Data.MinMaxCurve masterCurve = bundle.VFCurve;
          manualCurve = masterCurve.MinMaxPointsInRange(range, 0);

          endPoint = range.Upper + 0.00001;
          double xx, y;
          // Manual envelopes are sampled on the same grid. Each sample takes both sides of any
          // discontinuity, so a jump gives one point instead of two.
          for (xx = range.Lower; xx < endPoint; xx += step)
          {
            y = xx > range.Upper ? range.Upper : xx;
            EC2.Data.MinMaxPoint point = manualCurve.CalculateValue(y, EC2.Data.MinMaxCurve.DiscontinuitySide.Both);
            points.Add(point);
          }

          break;
      } // switch (bundle.EnvelopeType)

      return true;
    }
    #endregion MinMaxVerticalForce

    /// <summary>
    /// Calculates the vertical force solution.
    /// </summary>
    /// <param name="bundle">The bundle.</param>
    /// <param name="V">The vertical force.</param>
    /// <param name="curveType">Type of the curve.</param>
    /// <returns>The positions along the beam where the vertical force is reached.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Interval1d CalculateVerticalForceSolution(EC2.Data.ReinforcementBundle bundle, double V, EC2.Data.MinMaxPoint.CurveType curveType)
    {
      // initialize the interval
      Interval1d result = new Interval1d();

      // calculate the suggested max point
      Interval1d range = new Interval1d(0, bundle.LengthI.Value, true);

      if (BraveRex.Converters.Units.ValueToMilli(bundle.LengthI) < 10)
        return result;

      switch (curveType)
      {
        case EC2.Data.MinMaxPoint.CurveType.Min:
          // A minimum envelope cannot reach a positive V, and a maximum one cannot reach a
          // negative V, within zeroAccuracy, so the search is skipped.
          if (V > zeroAccuracy)
            return result;
          break;
        case EC2.Data.MinMaxPoint.CurveType.Max:
          if (V < -zeroAccuracy) 
            return result;
          break;
      }
      EC2.Data.BendingMomentData bmf = bundle.BendingMoment;

      switch (bundle.EnvelopeType)
      {
        case EC2.Data.BeamEnvelopeType.LoadCases:
          Collection<BeamCurve> beamCurves = new Collection<BeamCurve>();

          // Loading the bendingMomentData
          double gammaA = bmf.MomentFactorA ?? 1;
          double gammaC = bmf.MomentFactorC ?? 1;

          // flow down the beam cases and
          // find all the solutions for current VForce
          foreach (EC2.Data.BeamCase beamCase in bundle.BeamCases.Cases.Items)
          {
            // we can group it only for ULS load cases
            if (beamCase.LoadType == EC2.Data.LoadCaseType.ULS)
            {
              BeamCurve beamCurve = new BeamCurve(beamCase, gammaA, gammaC);
              beamCurve.Differentiate();
              beamCurves.Add(beamCurve);
            }
          }

          // instantiate the list of possible X points (solutions)
          Collection<double> xMainCandidates = new Collection<double>();

          // find the solutions to current VForce
          foreach (BeamCurve beamcurve in beamCurves)
          {
            // find the solutions to the given vertical force for current load case
            Collection<double> xCandidateSolutions = beamcurve.CalculateSolutions(V, range);

            foreach (double x in xCandidateSolutions)
            {
              bool found = true;
              foreach (BeamCurve bc in beamCurves)
              {
                // the curve the candidate comes from is not compared with itself
                if (bc.Equals(beamcurve))
                  continue;

                // A candidate root of one case is kept only if no other case goes beyond V (below
                // it for Min, above it for Max) at that position by more than tol, so V must lie
                // on the envelope itself.
                Interval1d v = bc.CalculateMinMax(x);

                switch (curveType)
                {
                  case EC2.Data.MinMaxPoint.CurveType.Min:
                    if (v.Lower < V - EC2.Data.MinMaxPoint.tol)
                    {
                      found = false;
                      // This break only leaves the switch; the check on found below leaves the
                      // loop over curves.
                      break;
                    }
                    break;
                  case EC2.Data.MinMaxPoint.CurveType.Max:
                    if (v.Upper > V + EC2.Data.MinMaxPoint.tol)
                    {
                      found = false;
                      break;
                    }
                    break;
                }

                if (!found)
                  break;
              }

              if (found)
                xMainCandidates.Add(x);
            }
          }
          int counter = xMainCandidates.Count;
          // Only one or two solutions give a result: one adds a single position, and two give the
          // interval between them. Zero or more than two leave the result empty.
          switch (counter)
          {
            case 1:
              result += xMainCandidates[0];
              break;
            case 2:
              result = new Interval1d(xMainCandidates[0], xMainCandidates[1], true);
              break;
          }
          break;

        case EC2.Data.BeamEnvelopeType.Manual:
          // get the shear force diagram
          EC2.Data.MinMaxCurve vfCurve = bundle.VFCurve.MinMaxPointsInRange(range, 0);

          Collection<Interval1d> solutions = vfCurve.GetAllSolutions(V, range, curveType);
          // As with load cases, more than two manual solutions leave the result empty.
          switch (solutions.Count)
          {
            case 1:
              result = result + solutions[0];
              break;
            case 2:
              result = result + solutions[0];
              result = result + solutions[1];
              break;
          }
          break;
      }
      return result;
    }
    #endregion Public Methods

  }
}
