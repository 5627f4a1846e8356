/*
 * Builds stirrup reinforcement zones along a column from its vertical force. The variable-spacing
 * route reruns the project calculation and takes Vrdc as a limit. It keeps the intervals above
 * that limit, samples the force at points stepped by movemCFG inside them, and passes the ordered
 * points to BuildReinforcementZones. When no interval survives, it falls back to the
 * constant-spacing route, which samples at equal steps. BuildReinforcementZones turns each pair of
 * consecutive points into a zone with a rounded spacing, merges equal neighbours and rounds counts
 * so the excess length collects in the widest-spaced zone; DistributeZoneRemainder and
 * FitZoneCounts regrade three adjacent StirrupZone objects to step-multiple spacings, and
 * CalculateCurveExtension derives a length from the section height and shear angles.
 */
using System;
using System.Collections.ObjectModel;
using EC2.Data;
using BraveRex.Data;
namespace EC2.Math
{
    public static partial class Calculator 
    {            
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CalculateVariableSpacingZones(ProjectData prd, ColumnBundle columnBundle)
        {                        
            VerticalForceData vfData;
            double aggregateExtension;
            AllCalcTypeData issueData;
            double forceLimit;
            ObservableCollection<Interval1d> vfIntervals;
            double minGap;
            double aggregateSpace, movemCFG;
            ObservableCollection<MinMaxPoint> VPoints;
            int i;
            Interval1d vfInt;            
            double currX, borderX;
            int splitIndex;
            int compareResult;

            vfData = columnBundle.ColumnVerticalForce;
            aggregateExtension = columnBundle.GeomLength;
            // Calculate runs between Start and Stop of warningCollector, and the issue data is
            // read after it, so the Vrdc limit reflects the freshly calculated project.
            warningCollector.Start();
            prd.Calculate(out _);
            warningCollector.Stop();
            issueData = prd.Issue.Current.Current;
            forceLimit = (double)issueData.Shear.Vrdc;
            vfIntervals = CalculateVerticalForceGreaterThenIntervals(columnBundle, forceLimit);
            minGap = vfData.SpacingIncrement.ToDouble();
            // Iterates backwards so that RemoveAt does not shift items not yet visited. Intervals
            // no longer than minGap plus zeroAccuracy are dropped, so with minGap 0.05 an interval
            // of exactly 0.05 goes.
            for (int k = vfIntervals.Count - 1; k >= 0; k--)
            {
                if (!(vfIntervals[k].Length > minGap + zeroAccuracy))
                    vfIntervals.RemoveAt(k);
            }
            // With no interval left, the arrangement is switched to constant spacing and the
            // constant-spacing route builds the zones instead, using its default point count.
            if (vfIntervals.Count == 0)
            {
                vfData.Arrangement = ArrangementType.ConstantSpacing;
                CalculateConstantSpacingZones(prd, columnBundle, -1);
                warningCollector.AddWarning("", null);
                return;
            }
            ShapeSettings el = prd.Element.ShapeData;
            aggregateSpace = el.Height - el.DistanceToEdge;
            // Sampling step; for example aggregateSpace 0.5 and CtgTheta 2 give 0.9 * 0.5 * 2 =
            // 0.9.
            movemCFG = 0.9 * aggregateSpace * vfData.Shear.CtgTheta;
            VPoints = new ObservableCollection<MinMaxPoint>();
            // The point list always starts at x = 0 and is kept in ascending x order by all of the
            // branches below.
            VPoints.Add(CalculateMinMaxVerticalForceForColumn(columnBundle, 0d));
            for (i = 0; i < vfIntervals.Count; i++)
            {
                vfInt = vfIntervals[i];
                // The interval bound is added only when CompareTo, with minGap as tolerance, puts
                // the last point before it, which avoids near-duplicate points.
                if (VPoints[VPoints.Count - 1].CompareTo(vfInt.Lower, minGap) < 0)
                    VPoints.Add(CalculateMinMaxVerticalForceForColumn(columnBundle, vfInt.Lower));
                // The first interval, which is also the case when there is only one, is sampled
                // forward from Lower while Between holds.
                if (i == 0)
                {
                    for (currX = vfInt.Lower + movemCFG; vfInt.Between(currX); currX += movemCFG)
                        VPoints.Add(CalculateMinMaxVerticalForceForColumn(columnBundle, currX));
                }
                else if (i == vfIntervals.Count - 1)
                {
                    // The last interval is sampled backward from Upper. Each point is inserted at
                    // the same index, so smaller x lands first: with Upper 1, Lower 0 and step 0.3
                    // the inserts 0.7, 0.4, 0.1 end up as 0.1, 0.4, 0.7.
                    splitIndex = VPoints.Count;
                    for (borderX = vfInt.Upper - movemCFG; vfInt.Between(borderX); borderX -= movemCFG)
                        VPoints.Insert(splitIndex, CalculateMinMaxVerticalForceForColumn(columnBundle, borderX));
                }
                else
                {
                    // Middle intervals are filled from both ends inward. Lower 0, Upper 1 and step
                    // 0.3 insert 0.3 and 0.7, then, once the fronts cross, the midpoint 0.5
                    // between them; the next check, 0.9 - 0.1 > 0.3, stops the loop, leaving 0.3,
                    // 0.5, 0.7.
                    splitIndex = VPoints.Count;
                    currX = vfInt.Lower + movemCFG;
                    borderX = vfInt.Upper - movemCFG;
                    while (currX - borderX <= movemCFG)
                    {
                        if (currX < borderX)
                        {
                            VPoints.Insert(splitIndex++, CalculateMinMaxVerticalForceForColumn(columnBundle, currX));
                            VPoints.Insert(splitIndex, CalculateMinMaxVerticalForceForColumn(columnBundle, borderX));
                        }
                        else
                        {
                            VPoints.Insert(splitIndex, CalculateMinMaxVerticalForceForColumn(columnBundle, 0.5 * (currX + borderX)));
                        }
                        currX += movemCFG;
                        borderX -= movemCFG;
                    }
                }
                // The interval's upper bound is appended under the same tolerance rule as its
                // lower bound.
                if (VPoints[VPoints.Count - 1].CompareTo(vfInt.Upper, minGap) < 0)
                    VPoints.Add(CalculateMinMaxVerticalForceForColumn(columnBundle, vfInt.Upper));
            }
            // Closing point at the column length: appended when the last point is below it,
            // snapped onto it when within tolerance, left as is when beyond.
            compareResult = VPoints[VPoints.Count - 1].CompareTo(aggregateExtension, minGap);
            if (compareResult < 0)
                VPoints.Add(CalculateMinMaxVerticalForceForColumn(columnBundle, aggregateExtension));
            else if (compareResult == 0)
                VPoints[VPoints.Count - 1].X = aggregateExtension;
            BuildReinforcementZones(prd, columnBundle, VPoints);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CalculateConstantSpacingZones(ProjectData prd, ColumnBundle columnBundle, int nr = -1)
        {
            VerticalForceData vfData;            
            double defaultDepth;
            ObservableCollection<MinMaxPoint> VPoints;
            vfData = columnBundle.ColumnVerticalForce;                
            // A non-positive nr selects ceil(1 / SpacingIncrement) points; an increment of 0.25
            // gives 4, and a length of 3 then gives defaultDepth 0.75.
            if (nr <= 0)
                nr = (int)System.Math.Ceiling(1.0 / vfData.SpacingIncrement.ToDouble());
            defaultDepth = columnBundle.GeomLength / (double)nr;
            VPoints = new ObservableCollection<MinMaxPoint>();
            ColumnCalculateMinMaxVerticalForces(columnBundle, defaultDepth, VPoints);                                
            BuildReinforcementZones(prd, columnBundle, VPoints);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildReinforcementZones(ProjectData prd, ColumnBundle columnBundle, ObservableCollection<MinMaxPoint> VPoints)
        {
            int i;
            var v = columnBundle.ColumnVerticalForce;
            var sinc = (double)v.SpacingIncrement;
            var zoneList = v.ZoneList.Items;
            // The flag is cleared and the zone list is rebuilt from scratch on every call.
            columnBundle.IsVFCalculated = false;
            zoneList.Clear();
            for (i = 1; i < VPoints.Count; i++)
            {
                // Each pair of consecutive points becomes one interval.
                var vfInt = new Interval1d(VPoints[i].X, VPoints[i - 1].X, true);
                // Intervals shorter than 1 mm, converted to model units, produce no zone.
                if (vfInt.Length >= BraveRex.Converters.Units.MilliToValue(1d))
                {
                    var minmax = CalculateMinMaxVerticalForceForColumn(columnBundle, vfInt);
                    // The governing force is the larger magnitude of the interval's minimum and
                    // maximum.
                    var vfMax = System.Math.Max(System.Math.Abs(minmax.Max), System.Math.Abs(minmax.Min));                        
                    var spc = CalculateSpacing(prd, vfMax);
                    // With Reference set, the ideal spacing is used alone; otherwise it is capped
                    // by SpacingMax. It is then floored to a multiple of the increment, so 0.237
                    // with increment 0.025 becomes 0.225.
                    var actSpc = spc.Reference ? spc.SpacingIdeal : System.Math.Min(spc.SpacingIdeal, spc.SpacingMax);
                    actSpc = System.Math.Floor(actSpc/sinc)*sinc;
                    if (zoneList.Count > 0)
                    {
                        var lastZone = zoneList[zoneList.Count - 1];
                        // A zone whose rounded spacing matches the previous one, within less than
                        // one increment, is merged by adding its length.
                        if ((System.Math.Abs(actSpc - lastZone.Spacing) < sinc - 0.0000001))
                        {
                            lastZone.Length += vfInt.Length;
                            continue;
                        }
                    }
                    zoneList.Add(new ReinforcementZone(0)
                    {
                        Length = vfInt.Length,
                        Spacing = actSpc
                    });
                }
            }
            v.ZoneList.RefreshAllViews();
            ApplyExtremeGaps(zoneList, v);
            // The scan runs from the end with >=, so ties resolve to the lowest index; iSpace is
            // the widest-spaced zone.
            var iSpace = -1;
            var smp = double.NegativeInfinity;
            for (i = zoneList.Count - 1; i >= 0; i--)
            {
                if (zoneList[i].Spacing >= smp)
                {
                    smp = zoneList[i].Spacing;
                    iSpace = i;
                }
            }
            var rl = 0.0;
            var rr = 0.0;
            // cs is the larger distance from iSpace to either end, so ci and cj start symmetric
            // about iSpace and meet exactly there. With 5 zones and iSpace 1: cs 3, ci -2, cj 4.
            int cs = System.Math.Max(iSpace, zoneList.Count - iSpace - 1), ci = iSpace -cs, cj= iSpace+ cs;
            while (ci <= iSpace)
            {
                if (ci == cj)
                {
                    // The widest zone takes both carries and keeps its reduced length instead of
                    // rounding up, so the total length of all zones stays unchanged.
                    var z = zoneList[ci];
                    z.Length -= rl + rr;
                    z.Number = (int)System.Math.Ceiling((z.Length - v.ExtremeGap(ci)) / z.Spacing);
                }
                else
                {
                    if (ci >= 0)
                    {
                        var zl = zoneList[ci];
                        zl.Length -= rl;
                        var extGap = v.ExtremeGap(ci);
                        // The count is rounded up and the length grown to match, and the excess is
                        // carried inward. Length 0.5, gap 0.05 and spacing 0.2 give ceil(0.45 /
                        // 0.2) = 3, a new length of 0.65 and a carry of 0.15.
                        zl.Number = (int)System.Math.Ceiling((zl.Length - extGap) / zl.Spacing);
                        var newLength = zl.Number * zl.Spacing + extGap;
                        rl = newLength - zl.Length;
                        zl.Length = newLength;
                    }
                    else
                    {
                        // An out-of-range side passes no carry inward.
                        rl = 0.0;
                    }
                    if (cj < zoneList.Count)
                    {
                        var zr = zoneList[cj];
                        zr.Length -= rr;
                        var extGap = v.ExtremeGap(cj);
                        zr.Number = (int)System.Math.Ceiling((zr.Length - extGap) / zr.Spacing);
                        var newLength = zr.Number * zr.Spacing + extGap;
                        rr = newLength - zr.Length;
                        zr.Length = newLength;
                    }
                    else
                    {
                        rr = 0.0;
                    }
                }
                ci++;
                cj--;
            }
            // Gaps are applied again because the lengths have changed.
            ApplyExtremeGaps(zoneList, v);                                
            for (i = 0; i < zoneList.Count; i++)
            {
                // Zone indices are 1-based.
                zoneList[i].Index = i + 1;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DistributeZoneRemainder(StirrupZone a, StirrupZone b, StirrupZone c, double stepGapDistance, double gapExtentsionValue)
        {
            double x1Limit, x2Limit, x3Limit, ratio, currX1, currX2, currX3, sumLen;
            int J0, J1, J2;

            // Each spacing is floored to a multiple of the step; 0.237 with step 0.025 gives
            // 0.225.
            x1Limit = System.Math.Floor(a.Spacing / stepGapDistance) * stepGapDistance;
            x2Limit = System.Math.Floor(b.Spacing / stepGapDistance) * stepGapDistance;
            x3Limit = System.Math.Floor(c.Spacing / stepGapDistance) * stepGapDistance;
            // The gap extension is taken off the outer zones while balancing and added back when
            // the lengths are written.
            a.Length -= gapExtentsionValue;
            c.Length -= gapExtentsionValue;
            // The middle zone keeps only whole spacings: length 1.0 at 0.3 keeps 3 spacings (0.9),
            // leaving a sumLen of 0.1 to give away.
            ratio = b.Length / x2Limit;
            J1 = (int)System.Math.Floor(ratio);
            currX2 = J1 * x2Limit;
            currX1 = a.Length;
            currX3 = c.Length;
            sumLen = b.Length - currX2;
            // Equal outer limits, within half a step, share the remainder equally; otherwise the
            // outer zone with the larger limit takes all of it.
            if (System.Math.Abs(x1Limit - x3Limit) < 0.5 * stepGapDistance)
            {
                currX1 += 0.5 * sumLen;
                currX3 += 0.5 * sumLen;
            }
            else if (x1Limit > x3Limit)
            {
                currX1 += sumLen;
            }
            else if (x3Limit > x1Limit)
            {
                currX3 += sumLen;
            }
            J0 = (int)System.Math.Floor(currX1 / x1Limit);
            // If the average spacing over J0 parts exceeds the zone's original spacing, the limit
            // drops by one step and J0 is recomputed.
            if (currX1 / J0 > a.Spacing)
            {
                x1Limit -= stepGapDistance;
                J0 = (int)System.Math.Floor(currX1 / x1Limit);
            }
            J2 = (int)System.Math.Floor(currX3 / x3Limit);
            if (currX3 / J2 > c.Spacing)
            {
                x3Limit -= stepGapDistance;
                J2 = (int)System.Math.Floor(currX3 / x3Limit);
            }
            a.Spacing = x1Limit;
            b.Spacing = x2Limit;
            c.Spacing = x3Limit;
            a.Length = currX1 + gapExtentsionValue;
            b.Length = currX2;
            c.Length = currX3 + gapExtentsionValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        private static void FitZoneCounts(StirrupZone a, StirrupZone b, StirrupZone c, double stepGapDistance, double gapExtentsionValue)
        {
            double x1Limit, x2Limit, x3Limit, currX1, currX3, sumLen;

            // An outer zone with spacing below one step gets a limit of 0 and a count of 0, and
            // keeps its length unchanged.
            x1Limit = (a.Spacing < stepGapDistance) ? 0 : System.Math.Floor(a.Spacing / stepGapDistance) * stepGapDistance;
            x2Limit = System.Math.Floor(b.Spacing / stepGapDistance) * stepGapDistance;
            x3Limit = (c.Spacing < stepGapDistance) ? 0 : System.Math.Floor(c.Spacing / stepGapDistance) * stepGapDistance;
            // Counts round up, so the zone grows: length 0.5, gap 0.05 and limit 0.2 give
            // ceil(2.25) = 3 and a length of 0.65.
            a.Count = x1Limit < stepGapDistance ? 0 : (int)System.Math.Ceiling((a.Length - gapExtentsionValue) / x1Limit);
            currX1 = (a.Spacing < stepGapDistance) ? a.Length : a.Count * x1Limit + gapExtentsionValue;
            c.Count = x3Limit < stepGapDistance ? 0 : (int)System.Math.Ceiling((c.Length - gapExtentsionValue) / x3Limit);
            currX3 = (c.Spacing < stepGapDistance) ? c.Length : c.Count * x3Limit + gapExtentsionValue;
            // The middle zone gives up whatever the outer zones gained, keeping a + b + c
            // unchanged.
            sumLen = b.Length - (currX1 - a.Length) - (currX3 - c.Length);
            b.Count = (int)System.Math.Floor(sumLen / x2Limit);
            // The middle spacing drops one step at a time until the average spacing over b.Count
            // no longer exceeds b.Spacing.
            while (sumLen / b.Count > b.Spacing)
            {
                x2Limit -= stepGapDistance;
                b.Count = (int)System.Math.Floor(sumLen / x2Limit);
            }
            a.Spacing = x1Limit;
            b.Spacing = x2Limit;
            c.Spacing = x3Limit;
            a.Length = currX1;
            b.Length = sumLen;
            c.Length = currX3;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalculateCurveExtension(ShapeSettings shapeData, ReinforcementBundle bundle, bool? isVFReady = null)
        {
            // A missing shape or bundle yields 0.
            if (shapeData == null || bundle == null) return 0;
            var val = shapeData.Height - shapeData.BottomDistanceToEdge;
            // An explicit isVFReady overrides the bundle's IsVFCalculated flag.
            var isVF = (isVFReady == null) ? bundle.IsVFCalculated : (bool)isVFReady;
            if (isVF)
            {
                // Math.Tan reads Selected in radians. A base of 0.5, CtgTheta 2.5 and an
                // inclination of π/2 (cotangent about 0) give 0.5 * 0.9 * 2.5 = 1.125.
                val *= (0.9 * (bundle.VerticalForce.Shear.CtgTheta - 1 / System.Math.Tan(bundle.VerticalForce.Shear.Inclination.Selected)));
            }
            return val;
        }
    }
}
