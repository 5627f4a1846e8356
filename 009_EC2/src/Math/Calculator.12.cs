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
            var shearCoef = data.General.Shearcoefficients;

            // An empty CRdc coefficient falls back to 0.18 before the shear data is copied into
            // the design calculation.
            vfData.Shear.Crd = (BraveRex.Data.DataCell)(shearCoef.CRdc.IsEmpty ? 0.18 : (double)shearCoef.CRdc);

            // At least one source of minimum area must exist: a user value, an earlier vertical
            // force result or a finished bending calculation; otherwise the method throws.
            if (!vfData.OverrideMinimumReinforcement && !reinforcement.IsVFCalculated
                && !reinforcement.Calculations[(int)EC2.Data.Core.ReinforcementDesignType.BendingMoment].IsCalculated)
            {
                throw new Exception();
            }

            double minForce = (double)vfData.MinimumReinforcement;    //minimalne pole zbrojenia podłużnego na jednym boku

            if (!vfData.OverrideMinimumReinforcement)
            {
                //wyznaczenie pola zbrojenia podłużnego, minimalnego, maksymalnego i obliczeniowego na 1m długości 
                var calc = CalcReinforcementMainBars1(data, 0.1, true, tempData);

                double area = 0.0;

                if (reinforcement.Calculations[(int)EC2.Data.Core.ReinforcementDesignType.Shear].IsCalculated)
                {
                    // Stirrup area is arms * pi * r^2; for example two arms of diameter 8 give 2 *
                    // pi * 16, about 100.5 in the diameter's units squared.
                    double radius = (double)data.Element.StirrupsThickness.SelectedClone.Diameter / 2.0;
                    area = vfData.Shear.NumberOfArms * System.Math.PI * radius * radius;
                }

                // The minimum is the larger of the stirrup area and the longitudinal minimum;
                // stirrup area stays 0 when shear has not been calculated.
                minForce = System.Math.Max(area, calc.MinimalArea);
                vfData.MinimumReinforcement = (BraveRex.Data.DataCell)minForce;
            }

            // When no working copy is passed in, a deep clone is made so the design settings below
            // do not change the caller's data.
            tempData = tempData ?? BraveRex.Data.DeepCloner.XMLClone(data);
            var issue = tempData.Issue;

            tempData.Element.ElementReinforcementType = EC2.Data.CalculationData.ReinforcementType.Beam;
            issue.CalcGroup = EC2.Data.Core.CalculationGroup.Section;
            issue.CalcType = EC2.Data.Core.CalculationType.Design;
            issue.Calculation.LoadsType = EC2.Data.LoadsType.ShearAndTorsion;

            var allCalcType = (EC2.Data.AllCalcTypeData)issue.Calculation.Allcalctypedata;
            // A maximum of 0 and a minimum of minForce fix the longitudinal limits that the shear
            // and torsion design runs with.
            allCalcType.Longitudinaldata.MaximumArea = (BraveRex.Data.DataCell)0d;
            allCalcType.Longitudinaldata.MinimumArea = (BraveRex.Data.DataCell)minForce;
            // The shear data is cloned so the design calculation cannot write back into
            // vfData.Sheardata.
            allCalcType.Shearcalctypedata = BraveRex.Data.DeepCloner.XMLClone<EC2.Data.ShearData>(vfData.Shear);

            //obliczenia podłużnego zbrojenia na ścinanie
            switch (vfData.StirrupsPositions)
            {
                case EC2.Data.ArrangementType.VrdcMethod:
                    ReinforcementVRDCMethod(tempData, reinforcement);
                    break;

                case EC2.Data.ArrangementType.ConstantSpacing:
                    LOKIIAGBCDCPOOAOKNBIBOAAINMAHEEDFAEI(tempData, reinforcement, -1);
                    break;

                default:
                    break;
            }

            double position = 0.0;
            var zones = vfData.ZoneList.Items;
            int zonesCount = zones.Count;

            // Zones are processed in order because position accumulates zone lengths, giving each
            // zone its start coordinate.
            for (int i = 0; i < zonesCount; i++)
            {
                var zone = zones[i];
                zone.MinimumReinforcement = (BraveRex.Data.DataCell)minForce;
                CalcShearReinforcementZone(tempData, reinforcement, position, zone);

                if (i == 0)
                {
                    // The first zone gets one extra stirrup, so a stirrup is also placed at the
                    // start of the beam.
                    zone.Number = zone.Number + 1;
                }

                position += (double)zone.Length;
            }

            reinforcement.IsVFCalculated = true;
        }
        #endregion Czynności publiczne

        #region Czynności prywatne        

        /// <summary>
        /// Splits the beam into up to three zones: an optional left zone, a middle zone and an
        /// optional right zone. It falls back to constant spacing when the max and min curves leave
        /// no common interval of positive length.
        /// </summary>
        private static void CalcVerticalForceZones(EC2.Data.ProjectData data, EC2.Data.ReinforcementBundle reinforcementState)
        {
            var vfData = (EC2.Data.VerticalForceData)reinforcementState.VerticalForce;

            double calcTop = (double)vfData.Top;
            double calcBottom = (double)vfData.Bottom;

            var startPoint = (EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, 0.0);
            var endPoint = (EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, (double)reinforcementState.LengthI);

            double startMax = startPoint.Max;
            double endMax = endPoint.Max;
            double startMin = startPoint.Min;
            double endMin = endPoint.Min;

            var maxResults = EvaluateShearRange(data, reinforcementState, EC2.Data.MinMaxPoint.CurveType.Max, startMax, endMax);
            var minResults = EvaluateShearRange(data, reinforcementState, EC2.Data.MinMaxPoint.CurveType.Min, startMin, endMin);

            // When the maximum values at both ends are equal, the max curve does not limit the
            // interval, so its bounds are opened to infinity.
            if (System.Math.Abs(startMax - endMax) < zeroAccuracy)
            {
                maxResults[0].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM = double.NegativeInfinity;
                maxResults[1].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM = double.PositiveInfinity;
            }

            if (System.Math.Abs(startMin - endMin) < zeroAccuracy)
            {
                minResults[0].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM = double.NegativeInfinity;
                minResults[1].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM = double.PositiveInfinity;
            }

            var maxInterval = new Interval1d(maxResults[0].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM, maxResults[1].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM, true);
            var minInterval = new Interval1d(minResults[0].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM, minResults[1].ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM, true);

            var interval = maxInterval * minInterval;
            // The interval is clipped to the beam length, so zone lengths cannot run past either
            // end.
            interval = interval * new Interval1d(0.0, (double)reinforcementState.Length, false);

            if (interval.IsNull || interval.IsEmpty)
            {
                // With no usable middle interval, stirrups use constant spacing of 1/3 and the
                // method stops before the zones are rebuilt.
                vfData.StirrupsPositions = EC2.Data.ArrangementType.ConstantSpacing;
                vfData.ConstantSpacing = (BraveRex.Data.DataCell)(1.0 / 3.0);

                LOKIIAGBCDCPOOAOKNBIBOAAINMAHEEDFAEI(data, reinforcementState, -1);
                JPNBCNJOIONDKLNLDCNNPIOJFOHMIABPOAMO.IONDIDBIAEPBJCOJHDOHBBFCMGIGJHMHGNHF(string.Empty, null);
                return;
            }

            // Each end zone takes its result from whichever curve has the larger absolute value at
            // that end.
            var left = System.Math.Abs(startMax) > System.Math.Abs(startMin) ? maxResults[0] : minResults[0];
            left.MOHFHIMMMECKHLGAMKNAKDDDMLPINFDIPFCG = interval.Lower;

            var right = System.Math.Abs(endMax) > System.Math.Abs(endMin) ? maxResults[1] : minResults[1];
            // The right zone length is measured back from the beam end to the upper bound of the
            // interval.
            right.MOHFHIMMMECKHLGAMKNAKDDDMLPINFDIPFCG = (double)reinforcementState.Length - interval.Upper;

            var middle = new FJJHPFCOFIDMMFCILABGLODCFFMKOEEGFCMA();
            middle.LIFODHGOONCFMBEBBIPEEEIAIJFJJBPFKOMP = System.Math.Max(left.LHAJLIDJDOKELAJFKJNDKOLEKABLIJNOOCIN, right.LHAJLIDJDOKELAJFKJNDKOLEKABLIJNOOCIN);
            middle.MOHFHIMMMECKHLGAMKNAKDDDMLPINFDIPFCG = interval.Length;

            CalcVerticalForceZoneAreas(left, middle, right, calcTop, calcBottom);

            int zoneNumber = 1;

            // The flag is reset before the zones are rebuilt, so the vertical force results must
            // be recalculated.
            reinforcementState.IsVFCalculated = false;
            vfData.ZoneList.Items.Clear();

            if (left.HGGKPGAJJFABEGDPAHIAAEGMIDKOKPBFCOBA)
            {
                vfData.ZoneList.Items.Add(left.ToReinforcementZone(zoneNumber++));
            }

            vfData.ZoneList.Items.Add(middle.ToReinforcementZone(zoneNumber++));

            if (right.HGGKPGAJJFABEGDPAHIAAEGMIDKOKPBFCOBA)
            {
                vfData.ZoneList.Items.Add(right.ToReinforcementZone(zoneNumber++));
            }
        }

        /// <summary>
        /// Builds calculation points at the beam start, at interval bounds, stepped through each
        /// interval and at the beam end; points closer than Top to the previous point are skipped.
        /// </summary>
        private static void CalcVerticalForcePoints(EC2.Data.ProjectData data, EC2.Data.ReinforcementBundle reinforcementState)
        {
            var vfData = (EC2.Data.VerticalForceData)reinforcementState.VerticalForce;

            double length = (double)reinforcementState.Length;

            JPNBCNJOIONDKLNLDCNNPIOJFOHMIABPOAMO.OBHOKILJJHKILIOKJEBPFAODONINHOIKFECP();
            data.IsModified = true;
            JPNBCNJOIONDKLNLDCNNPIOJFOHMIABPOAMO.Clear();

            var allCalcType = (EC2.Data.AllCalcTypeData)data.Issue.Calculation.Allcalctypedata;

            double beamUltimateYield = (double)allCalcType.Ultimatelimitstate.Steelultimateyield;

            var intervals = CalculateVerticalForceGreaterThenIntervals(reinforcementState, beamUltimateYield);

            double minDistance = (double)vfData.Top;

            for (int k = intervals.Count - 1; k >= 0; --k)
            {
                // Intervals no longer than Top plus the tolerance are too short to hold separate
                // points.
                if (intervals[k].Length <= minDistance + zeroAccuracy)
                {
                    intervals.RemoveAt(k);
                }
            }

            if (intervals.Count == 0)
            {
                vfData.StirrupsPositions = EC2.Data.ArrangementType.ConstantSpacing;

                LOKIIAGBCDCPOOAOKNBIBOAAINMAHEEDFAEI(data, reinforcementState, -1);
                JPNBCNJOIONDKLNLDCNNPIOJFOHMIABPOAMO.IONDIDBIAEPBJCOJHDOHBBFCMGIGJHMHGNHF(string.Empty, null);
            }

            var height = (EC2.Data.ShapeSettings)data.Element.ShapeData;
            var span = height.Height - System.Math.Max(height.TopDistanceToEdge, height.BottomDistanceToEdge);
            // Point spacing is 0.9 * span * cot(theta); for example a span of 0.5 and cot(theta) =
            // 2.0 gives a step of 0.9.
            double step = 0.9 * span * (double)vfData.Shear.CtgTheta;

            var points = new ObservableCollection<EC2.Data.MinMaxPoint>();
            points.Add((EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, 0.0));

            for (int p = 0; p < intervals.Count; ++p)
            {
                var interval = intervals[p];

                if (points[points.Count - 1].CompareTo(interval.Lower, minDistance) < 0)
                {
                    points.Add((EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, interval.Lower));
                }

                if (p == 0)
                {
                    double x = interval.Lower + step;

                    while (interval.Contains(x))
                    {
                        points.Add((EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, x));
                        x += step;
                    }
                }
                else if (p == intervals.Count - 1)
                {
                    int insertIndex = points.Count;
                    double x = interval.Upper - step;

                    while (interval.Contains(x))
                    {
                        points.Insert(insertIndex, (EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, x));
                        x -= step;
                    }
                }
                else
                {
                    int insertIndex = points.Count;
                    double xStart = interval.Lower + step;
                    double xEnd = interval.Upper - step;

                    // Walks inward from both ends of a middle interval at the same step, so points
                    // are symmetric; when the two cursors cross within one step, a single midpoint
                    // is inserted instead of a pair.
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

                if (points[points.Count - 1].CompareTo(interval.Upper, minDistance) < 0)
                {
                    points.Add((EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, interval.Upper));
                }
            }

            int comparison = points[points.Count - 1].CompareTo(length, minDistance);

            // If the last point is already within minDistance of the end, it is moved onto the end
            // instead of adding a near-duplicate point.
            if (comparison < 0)
            {
                points.Add((EC2.Data.MinMaxPoint)GPOBCECLKJKMKJBJHPPMMMGNBKPEEFLAMGFU(reinforcementState, length));
            }
            else if (comparison == 0)
            {
                points[points.Count - 1].ZPoint = length;
            }

            JFNBMEDIOOCFJADPIDOJAAAFLJJPGIODAIAE(data, reinforcementState, points);
        }

        #endregion Czynności prywatne
    }
}
