/*
 * Works out shear reinforcement zones along a column from the maximum and minimum shear curves.
 * For each curve, CalculateZone writes an end force into the active calc type's loads, runs
 * CalculateProject, and reads back that run's resistance limit and spacing. CalculateEndZones uses
 * those limits to find the start and end zone boundaries. CalculateShearZones intersects both
 * curves' boundaries into a middle interval and rebuilds the column's zone list from it.
 * TryUpdateZone recalculates a single zone placed at a given position. Every run overwrites the
 * shared calc type, so its results must be read before the next CalculateProject call.
 */
namespace EC2.Math
{
    public static partial class Calculator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ShearZone CalculateZone(EC2.Data.ProjectData project, double force)
        {
            ShearZone zone = new ShearZone();
            zone.DesignForce = force;
            EC2.Data.IssueData issue = project.Issue;
            EC2.Data.AllCalcTypeData calcType = (EC2.Data.AllCalcTypeData)GetActiveCalcType(GetIssueCalcTypes(issue));
            SetProgress(1d);
            BeginCalculation(warningCollector);
            // The force must be set before CalculateProject, because everything read after
            // EndCalculation comes from this run.
            SetShearForce(GetLoads(GetCase(calcType)), CreateCell(force));
            CalculateProject(project);
            EndCalculation(warningCollector);
            // The limit takes the sign of the design force: a force of -40 with a resistance
            // magnitude of 60 gives -60, and a force of 0 gives +60.
            zone.ForceLimit = force >= 0d ? GetMagnitude(GetResistance(GetShear(calcType))) : -GetMagnitude(GetResistance(GetShear(calcType)));
            zone.MaxSpacing = (double)((EC2.Data.ShearData)GetShear(calcType)).MaxSpacing;
            zone.Spacing = (double)ToDouble(GetSpacing(GetShear(calcType)));
            zone.Reinforcement = GetReinforcement(GetShear(calcType));
            zone.ReinforcementLayout = GetReinforcementLayout(GetShear(calcType));
            return zone;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ShearZone[] CalculateEndZones(EC2.Data.ProjectData project, EC2.Data.ColumnBundle column, EC2.Data.MinMaxPoint.CurveType curveType, double startForce, double endForce)
        {
            ShearZone[] zones = new ShearZone[2];
            // The two runs happen one after another, and each zone reads its values straight after
            // its own run.
            zones[0] = (ShearZone)InvokeCalculateZone(project, startForce);
            zones[1] = CalculateZone(project, endForce);
            Interval1d startInterval = (Interval1d)FindExceedingInterval(column, zones[0].ForceLimit, curveType);
            Interval1d endInterval = (Interval1d)FindExceedingInterval(column, zones[1].ForceLimit, curveType);
            Interval1d columnInterval = new Interval1d(0d, GetGeomLength(column), true);
            bool isMax = curveType == EC2.Data.MinMaxPoint.CurveType.Max;
            // For Max, tolerance is -zeroAccuracy, so an excess a little below zero still counts.
            // For Min, the excess must be above +zeroAccuracy. With Max, start force 120 and limit
            // 100, the excess is 20. With Min, force -120 and limit -100, it is also 20.
            double tolerance = isMax ? -zeroAccuracy : zeroAccuracy;
            double startExcess = isMax ? startForce - zones[0].ForceLimit : zones[0].ForceLimit - startForce;
            double endExcess = isMax ? endForce - zones[1].ForceLimit : zones[1].ForceLimit - endForce;

            // A start zone is kept only if the interval exists, its lower end lies on [0, length],
            // and the excess passes the tolerance. Otherwise the boundary is -infinity, which
            // later lets the middle interval start at 0.
            if (IsIntervalNull(startInterval) || !IntervalContains(columnInterval, GetMinimum(startInterval)) || startExcess < tolerance)
            {
                zones[0].Boundary = double.NegativeInfinity;
                zones[0].IsRequired = false;
            }
            else
            {
                zones[0].Boundary = GetMinimum(startInterval);
                zones[0].IsRequired = true;
            }

            // This mirrors the start case but uses the upper end of the interval, and falls back
            // to +infinity.
            if (endInterval.IsNull || !IntervalContains(columnInterval, GetMaximum(endInterval)) || endExcess < tolerance)
            {
                zones[1].Boundary = double.PositiveInfinity;
                zones[1].IsRequired = false;
            }
            else
            {
                zones[1].Boundary = GetMaximum(endInterval);
                zones[1].IsRequired = true;
            }
            return zones;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryUpdateZone(EC2.Data.ProjectData project, EC2.Data.ColumnBundle column, double position, EC2.Data.ReinforcementZone zone)
        {
            double columnLength = GetGeomLength(column);
            if (position < 0d)
            {
                return false;
            }
            // The zone must end within the column: with a column length of 3.0 and a zone length
            // of 0.5, positions above 2.5 + zeroAccuracy are rejected.
            if (position > columnLength - (double)ToDouble(zone.Length) + zeroAccuracy)
            {
                return false;
            }

            EC2.Data.IssueData issue = project.Issue;
            EC2.Data.AllCalcTypeData calcType = (EC2.Data.AllCalcTypeData)GetActiveCalcType(GetIssueCalcTypes(issue));
            SetProgress(1d);
            Interval1d zoneInterval = new Interval1d(position, position + (double)zone.Length, true);
            EC2.Data.MinMaxPoint shearRange = (EC2.Data.MinMaxPoint)FindMinMaxShearForce(column, zoneInterval);
            // The design force is the larger magnitude over the zone: a max of 30 and a min of -45
            // give 45.
            SetShearForce(GetLoads(GetCase(calcType)), CreateCell((double)MaxValue(System.Math.Abs(GetMax(shearRange)), AbsValue(GetMin(shearRange)))));
            // The collector is reset here instead of going through BeginCalculation, before the
            // run is ended as usual.
            warningCollector.Reset();
            CalculateProject(project);
            EndCalculation(warningCollector);
            // The zone stores a clone rather than the shared shear object itself, which the next
            // CalculateProject run writes over.
            SetZoneShear(zone, BraveRex.Data.DeepCloner.XMLClone<EC2.Data.ShearData>((EC2.Data.ShearData)GetShear(calcType)));
            SetZoneResult(zone, GetResultCell(GetCaseResult(GetCase(calcType))));
            zone.V = (BraveRex.Data.DataCell)GetShearCell(GetLoads(calcType.Case));
            // The return value reports whether this run's check result was satisfied.
            return IsSatisfied(GetCheckResult());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CalculateShearZones(EC2.Data.ProjectData project, EC2.Data.ColumnBundle column)
        {
            EC2.Data.VerticalForceData columnForce = (EC2.Data.VerticalForceData)GetVerticalForceData(column);
            double depthInDirection1 = (double)ToDouble(GetDepthInDirection1(columnForce));
            double depthInDirection2 = (double)ToDouble(GetDepthInDirection2(columnForce));
            GetGeomLength(column);
            // These are the force extremes at the column's two ends, at 0 and at GeomLength.
            EC2.Data.MinMaxPoint startForce = (EC2.Data.MinMaxPoint)CalculateMinMaxVerticalForce(column, 0d);
            EC2.Data.MinMaxPoint endForce = CalculateMinMaxVerticalForceForColumn(column, column.GeomLength);
            double startMax = GetMax(startForce);
            double endMax = GetMax(endForce);
            double startMin = startForce.Min;
            double endMin = GetMin(endForce);

            ShearZone[] maxZones = (ShearZone[])InvokeCalculateEndZones(project, column, EC2.Data.MinMaxPoint.CurveType.Max, startMax, endMax);
            ShearZone[] minZones = (ShearZone[])InvokeCalculateEndZones(project, column, EC2.Data.MinMaxPoint.CurveType.Min, startMin, endMin);

            // When the force is the same at both ends, no end zone is kept on this curve. The
            // boundaries are widened here, and both end zones are marked as not required.
            if (AbsValue(startMax - endMax) < zeroAccuracy)
            {
                maxZones[0].Boundary = double.NegativeInfinity;
                maxZones[1].Boundary = double.PositiveInfinity;
                maxZones[0].IsRequired = false;
                maxZones[1].IsRequired = false;
            }
            if (AbsValue(startMin - endMin) < zeroAccuracy)
            {
                minZones[0].Boundary = double.NegativeInfinity;
                minZones[1].Boundary = double.PositiveInfinity;
                minZones[0].IsRequired = false;
                minZones[1].IsRequired = false;
            }

            // Each curve leaves a span between its start and end boundaries. The middle zone is
            // where both spans overlap, clipped to the column. Max [0.6, 2.4], min [-inf, 2.1] and
            // length 3 give [0.6, 2.1].
            Interval1d maxInterval = new Interval1d(maxZones[0].Boundary, maxZones[1].Boundary, true);
            Interval1d minInterval = new Interval1d(minZones[0].Boundary, minZones[1].Boundary, true);
            Interval1d middleInterval = (Interval1d)IntersectIntervals(maxInterval, minInterval);
            middleInterval = (Interval1d)IntersectIntervals(middleInterval, new Interval1d(0d, GetGeomLength(column), false));

            // With no middle span, the column falls back to constant spacing with a factor of 1/3,
            // is updated with -1, gets a message, and returns without rebuilding the zone list.
            if (middleInterval.IsNull || IsIntervalEmpty(middleInterval))
            {
                columnForce.Arrangement = EC2.Data.ArrangementType.ConstantSpacing;
                SetSpacingFactor(columnForce, CreateCell(0.3333333333333333));
                UpdateColumn(project, column, -1);
                warningCollector.AddMessage((string)GetMessageText(), null);
                return;
            }

            // Each end zone comes from the curve with the larger magnitude at that end, and ties
            // go to the min curve. startMax 80 and startMin -90 pick the min zone. In the example
            // above, the start length is 0.6 and the end length is 3 - 2.1 = 0.9.
            ShearZone startZone = AbsValue(startMax) > AbsValue(startMin) ? maxZones[0] : minZones[0];
            startZone.Length = GetMinimum(middleInterval);
            ShearZone endZone = AbsValue(endMax) > System.Math.Abs(endMin) ? maxZones[1] : minZones[1];
            endZone.Length = GetGeomLength(column) - GetMaximum(middleInterval);
            ShearZone middleZone = new ShearZone();
            // The middle spacing is derived from the max spacing of both end zones.
            middleZone.Spacing = CombineSpacing(startZone.MaxSpacing, endZone.MaxSpacing);
            middleZone.Length = GetIntervalLength(middleInterval);
            DistributeZones(startZone, middleZone, endZone, depthInDirection1, depthInDirection2);

            // The list is cleared and renumbered from 1 in column order. The middle zone is always
            // added, and end zones only when required, so if the start zone is dropped, the middle
            // becomes zone 1.
            int zoneNumber = 1;
            SetCalculated(column, false);
            ClearItems(((BraveRex.Data.MultiSelectableCollection<EC2.Data.ReinforcementZone>)GetZoneList(columnForce)).Items);
            if (startZone.IsRequired)
            {
                ((BraveRex.Data.MultiSelectableCollection<EC2.Data.ReinforcementZone>)GetZoneList(columnForce)).Items.Add((EC2.Data.ReinforcementZone)InvokeCreateZone(startZone, zoneNumber++));
            }
            columnForce.ZoneList.Items.Add(middleZone.CreateZone(zoneNumber++));
            if (endZone.IsRequired)
            {
                ((BraveRex.Data.MultiSelectableCollection<EC2.Data.ReinforcementZone>)GetZoneList(columnForce)).Items.Add((EC2.Data.ReinforcementZone)InvokeCreateZone(endZone, zoneNumber++));
            }
        }
    }
}
