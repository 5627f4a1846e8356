/*
 * Designs the longitudinal reinforcement for shear (vertical force) along a beam and writes the
 * result into the vertical force data of the reinforcement bundle. The public method sets the
 * shear coefficient and, unless the minimum area is overridden, derives it. It then configures a
 * working project as a shear-and-torsion section design and builds calculation points with the
 * chosen arrangement. Finally it checks each zone at its start coordinate. CalcVerticalForcePoints
 * serves the VrdcMethod arrangement and switches to constant spacing when no interval is long
 * enough.
 */
using System;
using System.Collections.ObjectModel;
using BraveRex.Common;
using BraveRex.Data;
using BraveRex.Kombinator;

namespace EC2.Math
{
    public static partial class Calculator
    {
        #region Czynności publiczne

        public static void CalcReinforcementVerticalForce(EC2.Data.ProjectData data,
            EC2.Data.ProjectData tempData)
        {
            var reinforcement = data.Issue.Reinforcement;
            var vfData = (EC2.Data.VerticalForceData)reinforcement.VerticalForce;
            var shearCoef = data.General.CurrentCoefficients.ShearCoefficients;

            // An automatic CRdc resolves to 0.18; otherwise the value set in the coefficients is
            // used.
            vfData.Shear.Crd = (BraveRex.Data.DataCell)(shearCoef.CRdc.IsAuto ? 0.18 : (double)shearCoef.CRdc);

            // A derived minimum needs an earlier vertical force or bending calculation, so without
            // an override and without either flag a bare Exception is thrown.
            if (!vfData.OverrideMinimumReinforcement && !reinforcement.IsVFCalculated
                && !reinforcement.IsBMCalculated)
            {
                throw new Exception();
            }

            // The stored value survives only when overridden; otherwise it is replaced below.
            double minForce = (double)vfData.MinimumReinforcement;    //minimalne pole zbrojenia podłużnego na jednym boku

            if (!vfData.OverrideMinimumReinforcement)
            {
                //wyznaczenie pola zbrojenia podłużnego, minimalnego, maksymalnego i obliczeniowego na 1m długości 
                var calc = CalcReinforcementMainBars1(data, 0.1, true, tempData);

                double area = 0.0;

                if (reinforcement.IsVFCalculated)
                {
                    // Cross-section of all stirrup arms, e.g. thickness 10 gives radius 5, and 2
                    // arms give 2·π·25 ≈ 157.1.
                    double radius = (double)data.Element.StirrupsThickness.SelectedClone.Value / 2.0;
                    area = vfData.Shear.NumberOfArms * System.Math.PI * radius * radius;
                }

                // The minimum is the larger of the stirrup-arm area (0 before the first vertical
                // force run) and calc.As_t_min, and it is stored back into the data.
                minForce = System.Math.Max(area, calc.As_t_min);
                vfData.MinimumReinforcement = (BraveRex.Data.DataCell)minForce;
            }

            // Without a supplied working copy the project is deep-cloned through XML, so the
            // settings below leave data untouched; a supplied copy is modified in place.
            tempData = tempData ?? BraveRex.Data.DeepCloner.XMLClone(data);
            var issue = tempData.Issue;

            tempData.Element.Calculation.Reinforcement = EC2.Data.CalculationData.ReinforcementType.Beam;
            issue.CalcGroup = EC2.Data.Core.CalculationGroup.Section;
            issue.CalcType = EC2.Data.Core.CalculationType.Design;
            issue.Current.LoadType = EC2.Data.LoadsType.ShearAndTorsion;

            var allCalcType = (EC2.Data.AllCalcTypeData)issue.Current.Current;
            // A maximal area of 0 and the computed minimum bound the design run.
            allCalcType.MaximalReinforcementArea = (BraveRex.Data.DataCell)0d;
            allCalcType.MinimalReinforcementArea = (BraveRex.Data.DataCell)minForce;
            // Shear is cloned so the design run cannot change vfData.Shear.
            allCalcType.Shear = BraveRex.Data.DeepCloner.XMLClone<EC2.Data.ShearData>(vfData.Shear);

            //obliczenia podłużnego zbrojenia na ścinanie
            switch (vfData.Arrangement)
            {
                case EC2.Data.ArrangementType.VrdcMethod:
                    CalcVerticalForcePoints(tempData, reinforcement);
                    break;

                case EC2.Data.ArrangementType.ConstantSpacing:
                    CalculateMinMaxVerticalForces(tempData, reinforcement, -1);
                    break;

                // Other arrangements skip point generation and only get the zone checks below.
                default:
                    break;
            }

            // Accumulates zone lengths so each zone is checked from its own start, e.g. lengths
            // 1.0 and 2.0 give starts 0, 1.0 and 3.0.
            double position = 0.0;
            var zones = vfData.ZoneList.Items;
            int zonesCount = zones.Count;

            for (int i = 0; i < zonesCount; i++)
            {
                var zone = zones[i];
                zone.AsI = (BraveRex.Data.DataCell)minForce;
                IsZoneSusceptibleToShear(tempData, reinforcement, position, zone);

                if (i == 0)
                {
                    // Only the first zone has its Number raised by one.
                    zone.Number = zone.Number + 1;
                }

                position += (double)zone.Length;
            }

            // Setting the flag satisfies the guard above and enables the stirrup-area branch on
            // later calls.
            reinforcement.IsVFCalculated = true;
        }
        #endregion Czynności publiczne

        #region Czynności prywatne        

        /// <summary>
        /// Builds calculation points at the beam start, at interval bounds, stepped through each
        /// interval and at the beam end; points closer than the spacing increment to the previous
        /// point are skipped.
        /// </summary>
        private static void CalcVerticalForcePoints(EC2.Data.ProjectData data, EC2.Data.ReinforcementBundle reinforcementState)
        {
            var vfData = (EC2.Data.VerticalForceData)reinforcementState.VerticalForce;

            double length = (double)reinforcementState.Length;

            warningCollector.Begin();
            // Runs the configured design so that Shear.Vrdc is filled in; warnings raised
            // meanwhile are cleared.
            data.Calculate(out _);
            warningCollector.Clear();

            var allCalcType = (EC2.Data.AllCalcTypeData)data.Issue.Current.Current;

            double beamUltimateYield = (double)allCalcType.Shear.Vrdc;

            // Intervals are computed against Vrdc, the threshold taken from the design result.
            var intervals = CalculateVerticalForceGreaterThenIntervals(reinforcementState, beamUltimateYield);

            double minDistance = (double)vfData.SpacingIncrement;

            // Walks backwards so RemoveAt does not shift indices still to be visited.
            for (int k = intervals.Count - 1; k >= 0; --k)
            {
                // Intervals no longer than the spacing increment plus the tolerance are too short to
                // hold separate points.
                if (intervals[k].Length <= minDistance + zeroAccuracy)
                {
                    intervals.RemoveAt(k);
                }
            }

            if (intervals.Count == 0)
            {
                // The switch to ConstantSpacing is kept in vfData, and a warning with empty text
                // is recorded.
                vfData.Arrangement = EC2.Data.ArrangementType.ConstantSpacing;

                CalculateMinMaxVerticalForces(data, reinforcementState, -1);
                warningCollector.AddWarning(string.Empty, null);
                return;
            }

            var height = (EC2.Data.ShapeSettings)data.Element.ShapeData;
            var span = height.Height - System.Math.Max(height.TopDistanceToEdge, height.BottomDistanceToEdge);
            // step = 0.9·span·ctgθ, where span is the height minus the larger edge distance, e.g.
            // 0.5 − 0.05 = 0.45 and ctgθ 2.0 give 0.81.
            double step = 0.9 * span * (double)vfData.Shear.CtgTheta;

            var points = new ObservableCollection<EC2.Data.MinMaxPoint>();
            points.Add(CalculateMinMaxVerticalForce(reinforcementState, 0.0));

            for (int p = 0; p < intervals.Count; ++p)
            {
                var interval = intervals[p];

                // The lower bound is added only when the last point compares below it with
                // minDistance as tolerance.
                if (points[points.Count - 1].CompareTo(interval.Lower, minDistance) < 0)
                {
                    points.Add(CalculateMinMaxVerticalForce(reinforcementState, interval.Lower));
                }

                if (p == 0)
                {
                    // The first interval is stepped forward from its lower bound.
                    double x = interval.Lower + step;

                    while (interval.Contains(x))
                    {
                        points.Add(CalculateMinMaxVerticalForce(reinforcementState, x));
                        x += step;
                    }
                }
                else if (p == intervals.Count - 1)
                {
                    // The last interval is stepped backward from its upper bound; inserting every
                    // point at the same index keeps the list ascending.
                    int insertIndex = points.Count;
                    double x = interval.Upper - step;

                    while (interval.Contains(x))
                    {
                        points.Insert(insertIndex, CalculateMinMaxVerticalForce(reinforcementState, x));
                        x -= step;
                    }
                }
                else
                {
                    // Middle intervals are filled from both ends toward the centre, e.g. bounds 0
                    // and 4 with step 1 insert 1 and 3, then the midpoint 2 between them, and the
                    // loop stops once xStart − xEnd exceeds step.
                    int insertIndex = points.Count;
                    double xStart = interval.Lower + step;
                    double xEnd = interval.Upper - step;

                    while (xStart - xEnd <= step)
                    {
                        if (xStart < xEnd)
                        {
                            points.Insert(insertIndex++, CalculateMinMaxVerticalForce(reinforcementState, xStart));
                            points.Insert(insertIndex, CalculateMinMaxVerticalForce(reinforcementState, xEnd));
                        }
                        else
                        {
                            points.Insert(insertIndex, CalculateMinMaxVerticalForce(reinforcementState, 0.5 * (xStart + xEnd)));
                        }

                        xStart += step;
                        xEnd -= step;
                    }
                }

                // The upper bound is appended under the same tolerance rule as the lower one.
                if (points[points.Count - 1].CompareTo(interval.Upper, minDistance) < 0)
                {
                    points.Add(CalculateMinMaxVerticalForce(reinforcementState, interval.Upper));
                }
            }

            int comparison = points[points.Count - 1].CompareTo(length, minDistance);

            // A beam end beyond tolerance gets its own point; a last point within tolerance is
            // moved onto the end instead.
            if (comparison < 0)
            {
                points.Add(CalculateMinMaxVerticalForce(reinforcementState, length));
            }
            else if (comparison == 0)
            {
                points[points.Count - 1].X = length;
            }

            CalculateMinMaxVerticalForces(data, reinforcementState, points);
        }

        #endregion Czynności prywatne
    }
}
