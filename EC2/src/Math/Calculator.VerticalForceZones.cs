// CalcVerticalForceZones, moved out of Calculator.VerticalForceReinforcement.cs, with its helpers EvaluateShearAt and EvaluateShearRange
// (moved out of Calculator.MainBarAreas.cs): nothing calls it (the Vrdc arrangement runs
// CalcVerticalForcePoints) and it needs CalcVerticalForceZoneAreas and members (VerticalForceData.Top/Bottom,
// the shear state's ToReinforcementZone) that exist nowhere. It stays out of the build (EC2.csproj, group Calculator).
using System;
using System.Collections.ObjectModel;
using BraveRex.Common;
using BraveRex.Data;
using BraveRex.Kombinator;

namespace EC2.Math
{
    public static partial class Calculator
    {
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
                maxResults[0].Boundary = double.NegativeInfinity;
                maxResults[1].Boundary = double.PositiveInfinity;
            }

            if (System.Math.Abs(startMin - endMin) < zeroAccuracy)
            {
                minResults[0].Boundary = double.NegativeInfinity;
                minResults[1].Boundary = double.PositiveInfinity;
            }

            var maxInterval = new Interval1d(maxResults[0].Boundary, maxResults[1].Boundary, true);
            var minInterval = new Interval1d(minResults[0].Boundary, minResults[1].Boundary, true);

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
                warningCollector.AddWarning(string.Empty, null);
                return;
            }

            // Each end zone takes its result from whichever curve has the larger absolute value at
            // that end.
            var left = System.Math.Abs(startMax) > System.Math.Abs(startMin) ? maxResults[0] : minResults[0];
            left.Length = interval.Lower;

            var right = System.Math.Abs(endMax) > System.Math.Abs(endMin) ? maxResults[1] : minResults[1];
            // The right zone length is measured back from the beam end to the upper bound of the
            // interval.
            right.Length = (double)reinforcementState.Length - interval.Upper;

            var middle = new ShearState();
            middle.Shear = System.Math.Max(left.Shear0, right.Shear0);
            middle.Length = interval.Length;

            CalcVerticalForceZoneAreas(left, middle, right, calcTop, calcBottom);

            int zoneNumber = 1;

            // The flag is reset before the zones are rebuilt, so the vertical force results must
            // be recalculated.
            reinforcementState.IsVFCalculated = false;
            vfData.ZoneList.Items.Clear();

            if (left.HasZone)
            {
                vfData.ZoneList.Items.Add(left.ToReinforcementZone(zoneNumber++));
            }

            vfData.ZoneList.Items.Add(middle.ToReinforcementZone(zoneNumber++));

            if (right.HasZone)
            {
                vfData.ZoneList.Items.Add(right.ToReinforcementZone(zoneNumber++));
            }
        }

		/// <summary>
		/// Vraci objekt ShearState s vysledky smyku pro zadanou polohu
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private static ShearState EvaluateShearAt(ProjectData data, double xcoord)
		{
			ShearState shearState;
			IssueData issue;
			AllCalcTypeData shear;

			shearState = new ShearState();
			shearState.Position = xcoord;
			issue = data.Issue;
			shear = ((AllCalcTypeBundle)issue.Design).ShearAndTorsion;
			ReportProgress(1);
			warningCollector.Begin();
			((LoadData)((LoadCase)shear.Case).Load).V = (DataCell)xcoord;
			data.Calculate();
			warningCollector.End();
			// Vrdc gets the sign of xcoord so it can be matched against the signed curve in
			// FindIntervalAt.
			shearState.Vrdc = xcoord >= 0 ? (double)((ShearData)shear.Shear).Vrdc : -(double)((ShearData)shear.Shear).Vrdc;
			shearState.Shear0 = (double)((ShearData)shear.Shear).Shear0;
			shearState.Shear = (double)((ShearData)shear.Shear).Shear;
			shearState.MaxCriticalShear = (double)((ShearData)shear.Shear).MaxCriticalShear;
			shearState.IsStressTooBig = ((ShearData)shear.Shear).IsStressTooBig;
			return shearState;
		}
		
		/// <summary>
		/// Naplni pole dvou objektu ShearState pro zacatek a konec useku a urci jejich meze
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private static ShearState[] EvaluateShearRange(ProjectData data, ReinforcementBundle reinf, MinMaxPoint.CurveType curveType, double begin, double end)
		{
			ShearState[] shearStates;
			Interval1d beginInterval, endInterval, wholeInterval;
			double tolerance, diffBegin, diffEnd;

			shearStates = new ShearState[2];
			shearStates[0] = EvaluateShearAt(data, begin);
			shearStates[1] = EvaluateShearAt(data, end);
			beginInterval = (Interval1d)reinf.FindIntervalAt(shearStates[0].Vrdc, curveType);
			endInterval = (Interval1d)reinf.FindIntervalAt(shearStates[1].Vrdc, curveType);
			wholeInterval = new Interval1d(0, (double)reinf.LengthI, true);

			// For the Min curve the tolerance and both differences are negated so one comparison
			// serves both curve types.
			tolerance = curveType == MinMaxPoint.CurveType.Min ? -zeroAccuracy : zeroAccuracy;
			diffBegin = curveType == MinMaxPoint.CurveType.Min ? begin - shearStates[0].Vrdc : shearStates[0].Vrdc - begin;
			diffEnd = curveType == MinMaxPoint.CurveType.Min ? end - shearStates[1].Vrdc : shearStates[1].Vrdc - end;

			// A bound is kept only if an interval was found, it starts inside 0..LengthI, and its
			// difference is not below the tolerance. Otherwise the begin bound becomes -infinity
			// and the end bound +infinity, leaving that side open.
			if (!beginInterval.IsEmpty && wholeInterval.Contains(beginInterval.Lower) && !(diffBegin < tolerance))
			{
				shearStates[0].Boundary = beginInterval.Upper;
				shearStates[0].HasZone = true;
			}
			else
			{
				shearStates[0].Boundary = double.NegativeInfinity;
				shearStates[0].HasZone = false;
			}

			if (!endInterval.IsEmpty && wholeInterval.Contains(endInterval.Lower) && !(diffEnd < tolerance))
			{
				shearStates[1].Boundary = endInterval.Upper;
				shearStates[1].HasZone = true;
			}
			else
			{
				shearStates[1].Boundary = double.PositiveInfinity;
				shearStates[1].HasZone = false;
			}
			return shearStates;
		}
    }
}
