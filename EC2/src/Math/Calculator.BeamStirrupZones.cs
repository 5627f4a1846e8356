/*
 * Splits the length of a reinforcement bundle into zones of constant spacing, sized from the
 * vertical force, and fits whole counts of spacings into them. The count overload cuts the side
 * into equal steps and passes the resulting points to the zone overload. The zone overload
 * rebuilds side.VerticalForce.ZoneList in place and calls ApplyExtremeGaps to fold zones too short
 * for one spacing into a neighbour. It then rounds counts from both ends toward the widest-spaced
 * zone. Two helpers adjust a first, middle and last SpacingData triple to a spacing increment, and
 * AnalysisCalcAxialForce runs the axial-force analysis steps in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
	{
	public static partial class Calculator
		{
		private static void CalculateMinMaxVerticalForces(ProjectData data,
			ReinforcementBundle side, int number = -1)
			{
			var vertForce = side.VerticalForce;
			// With no count given, the side is cut into ceil(1 / increment) equal steps: an
			// increment of 0.05 gives 20 steps, so a length of 6.0 gives del = 0.3.
			if (number <= 0)
				number = (int)System.Math.Ceiling(1d / (double)vertForce.SpacingIncrement);

			double del = (double)side.Length / number;
			ObservableCollection<MinMaxPoint> VPoints = new ObservableCollection<MinMaxPoint>();
			CalculateMinMaxVerticalForces(side, del, VPoints);
			CalculateMinMaxVerticalForces(data, side, VPoints);
			}

		private static void CalculateMinMaxVerticalForces(ProjectData data,
			ReinforcementBundle side, ObservableCollection<MinMaxPoint> VPoints)
			{
			var a = side.VerticalForce;
			double sMin = a.SpacingIncrement;

			ObservableCollection<ReinforcementZone> zoneList = a.ZoneList.Items;
			// The calculated flag is cleared and the zone list emptied, so every call rebuilds the
			// zones from scratch.
			side.IsVFCalculated = false;
			zoneList.Clear();

			List<MinMaxPoint> VmSorted = VPoints.OrderBy(o => o.X).ToList();
			for (int i = 1; i < VmSorted.Count; i++)
				{
				// Each pair of neighbouring sorted points bounds one interval; intervals shorter
				// than 1 mm are skipped, so repeated X values add no zone.
				var p = new Interval1d(VmSorted[i].X, VmSorted[i - 1].X, true);
				if (p.Length < BraveRex.Converters.Units.MilliToValue(1.0)) continue;
				var VExtreme = CalculateMinMaxVerticalForce(side, p);
				// The spacing depends on the largest magnitude of the force over the interval,
				// whatever its sign.
				double VMax = System.Math.Max(System.Math.Abs(VExtreme.Max), System.Math.Abs(VExtreme.Min));
				var space = CalculateSpacing(data, VMax);
				// Unless the spacing data is flagged Reference, the ideal spacing is capped by the
				// maximum; the result is rounded down to a multiple of the increment, so 0.237
				// with an increment of 0.05 becomes 0.20.
				double s = (space.Reference) ? space.SpacingIdeal :
					System.Math.Min(space.SpacingIdeal, space.SpacingMax);
				s = System.Math.Floor(s / sMin) * sMin;
				if (zoneList.Count > 0)
					{
					var zone = zoneList[zoneList.Count - 1];
					// Both spacings are multiples of sMin, so a difference below sMin means they
					// are equal, and the interval lengthens the previous zone instead of starting
					// a new one.
					if (System.Math.Abs(s - zone.Spacing) < sMin - 1e-7)
						{
						zone.Length += p.Length;
						continue;
						}
					}
				zoneList.Add(new ReinforcementZone(0) { Length = p.Length, Spacing = s });
				}

			a.ZoneList.RefreshAllViews();
			ApplyExtremeGaps(zoneList, a);

			// Scanning downward with >= makes kMax the lowest index among zones sharing the widest
			// spacing; with an empty list kMax stays -1 and the rounding loop is skipped.
			int kMax = -1;
			double SMax = double.NegativeInfinity;
			for (int k = zoneList.Count - 1; k >= 0; k--)
				if (zoneList[k].Spacing >= SMax)
					{
					SMax = zoneList[k].Spacing;
					kMax = k;
					}

			double tapL = 0, tapR = 0;
			// kl and kr start equally far from kMax, so the loop walks inward from both ends in
			// step and reaches the widest zone last; an index outside the list is skipped and its
			// tap reset to 0.
			int length = System.Math.Max(kMax, zoneList.Count - kMax - 1);
			int kl = kMax - length, kr = kMax + length;
			while (kMax >= 0 && kl <= kMax)
				{
				if (kl == kr)
					{
					var zone = zoneList[kl];
					// The widest-spaced zone absorbs both taps, which keeps the total length; its
					// count is rounded up without changing its length.
					zone.Length -= (tapL + tapR);
					zone.Number = (int)System.Math.Ceiling((zone.Length - a.ExtremeGap(kl)) / zone.Spacing);
					}
				else
					{
					if (kl >= 0)
						{
						var zone = zoneList[kl];
						zone.Length -= tapL;
						double extremeGap = a.ExtremeGap(kl);
						// The count is rounded up and the zone grows to the gap plus whole
						// spacings; the overshoot is carried as a tap and taken off the next zone
						// inward. Length 1.0, gap 0.05 and spacing 0.2 give ceil(4.75) = 5, length
						// 1.05 and a tap of 0.05.
						zone.Number = (int)System.Math.Ceiling((zone.Length - extremeGap) / zone.Spacing);
						double adjLength = extremeGap + zone.Number * zone.Spacing;
						tapL = adjLength - zone.Length;
						zone.Length = adjLength;
						}
					else tapL = 0;
					if (kr < zoneList.Count)
						{
						var zone = zoneList[kr];
						zone.Length -= tapR;
						double extremeGap = a.ExtremeGap(kr);
						zone.Number = (int)System.Math.Ceiling((zone.Length - extremeGap) / zone.Spacing);
						double adjLength = extremeGap + zone.Number * zone.Spacing;
						tapR = adjLength - zone.Length;
						zone.Length = adjLength;
						}
					else tapR = 0;
					}
				kl++;
				kr--;
				}

			// Taking taps off inner zones can leave them shorter than one spacing, so short zones
			// are folded again.
			ApplyExtremeGaps(zoneList, a);

			// Zone indices are 1-based and follow list order.
			for (int i = 0; i < zoneList.Count; i++)
				zoneList[i].Index = i + 1;
			}
		/// <summary>
		/// Repeats passes until one changes nothing, folding each zone whose length minus its
		/// extreme gap cannot hold one spacing into a neighbour; the list is never reduced below
		/// one zone.
		/// </summary>
		private static void ApplyExtremeGaps(ObservableCollection<ReinforcementZone> zoneList,
			VerticalForceData a)
			{
			bool aggiustato = true;
			while (aggiustato && zoneList.Count > 1)
				{
				aggiustato = false;
				for (int j = zoneList.Count - 1; j >= 0 && zoneList.Count > 1; j--)
					{
					var zone = zoneList[j];
					double length = zone.Length - a.ExtremeGap(j);
					if (length < zone.Spacing)
						{
						aggiustato = true;
						if (j == zoneList.Count - 1)
							{
							var pZoneM = zoneList[j - 1];
							pZoneM.Length += zone.Length;
							}
						else if (j == 0)
							{
							var pZoneP = zoneList[j + 1];
							pZoneP.Length += zone.Length;
							}
						else
							{
							var pZoneM = zoneList[j - 1];
							var pZoneP = zoneList[j + 1];
							// An inner zone goes to the neighbour with the smaller spacing; on a
							// tie, it and the following zone are both merged into the previous
							// one.
							if (pZoneM.Spacing < pZoneP.Spacing)
								{
								pZoneM.Length += zone.Length;
								}
							else if (pZoneP.Spacing < pZoneM.Spacing)
								{
								pZoneP.Length += zone.Length;
								}
							else
								{
								pZoneM.Length += zone.Length + pZoneP.Length;
								zoneList.RemoveAt(j + 1);
								}
							}
						// Removing j after j + 1 keeps the lower indices valid, and the scan
						// continues at j - 1.
						zoneList.RemoveAt(j);
						}
					}
				}
			}

		/// <summary>
		/// End zone lengths exclude the extreme gap while the triple is balanced, and get it back
		/// at the end.
		/// </summary>
		private static void BalanceZoneSpacings(SpacingData first, SpacingData middle,
			SpacingData last, double increment, double extremeGap)
			{
			double sFirst = System.Math.Floor(first.SpacingMax / increment) * increment;
			double sMiddle = System.Math.Floor(middle.SpacingMax / increment) * increment;
			double sLast = System.Math.Floor(last.SpacingMax / increment) * increment;

			first.Length -= extremeGap;
			last.Length -= extremeGap;

			int nMiddle = (int)System.Math.Floor(middle.Length / sMiddle);
			double lMiddle = nMiddle * sMiddle;
			double lFirst = first.Length;
			double lLast = last.Length;
			double rest = middle.Length - lMiddle;

			// The leftover is split evenly when the end spacings match within half an increment,
			// otherwise it all goes to the wider end; a middle of 2.05 at 0.2 keeps 10 spacings,
			// 2.0, and passes on 0.05.
			if (System.Math.Abs(sFirst - sLast) < 0.5 * increment)
				{
				lFirst += 0.5 * rest;
				lLast += 0.5 * rest;
				}
			else if (sFirst > sLast)
				lFirst += rest;
			else if (sLast > sFirst)
				lLast += rest;

			int nFirst = (int)System.Math.Floor(lFirst / sFirst);
			// If whole spacings over the grown length would exceed the maximum, the end spacing is
			// cut by one increment.
			if (lFirst / nFirst > first.SpacingMax)
				sFirst -= increment;

			int nLast = (int)System.Math.Floor(lLast / sLast);
			if (lLast / nLast > last.SpacingMax)
				sLast -= increment;

			first.SpacingMax = sFirst;
			middle.SpacingMax = sMiddle;
			last.SpacingMax = sLast;
			first.Length = lFirst + extremeGap;
			middle.Length = lMiddle;
			last.Length = lLast + extremeGap;
			}

		private static void FitZoneSpacings(SpacingData first, SpacingData middle,
			SpacingData last, double increment, double extremeGap)
			{
			// An end zone whose maximum spacing is below one increment gets spacing 0 and count 0
			// and keeps its length.
			double sFirst = first.SpacingMax < increment ? 0d :
				System.Math.Floor(first.SpacingMax / increment) * increment;
			double sMiddle = System.Math.Floor(middle.SpacingMax / increment) * increment;
			double sLast = last.SpacingMax < increment ? 0d :
				System.Math.Floor(last.SpacingMax / increment) * increment;

			// Other end zones round their count up and grow to count times spacing plus the gap;
			// that growth is taken from the middle zone.
			first.Number = sFirst < increment ? 0 :
				(int)System.Math.Ceiling((first.Length - extremeGap) / sFirst);
			double lFirst = first.SpacingMax < increment ? first.Length :
				first.Number * sFirst + extremeGap;

			last.Number = sLast < increment ? 0 :
				(int)System.Math.Ceiling((last.Length - extremeGap) / sLast);
			double lLast = last.SpacingMax < increment ? last.Length :
				last.Number * sLast + extremeGap;

			double lMiddle = middle.Length - (lFirst - first.Length) - (lLast - last.Length);
			middle.Number = (int)System.Math.Floor(lMiddle / sMiddle);
			// The middle spacing drops one increment at a time until the spacing actually used
			// fits the original maximum: 1.9 at 0.3 gives 6 and 0.317, too wide, then 0.25 gives 7
			// and 0.271.
			while (lMiddle / middle.Number > middle.SpacingMax)
				{
				sMiddle -= increment;
				middle.Number = (int)System.Math.Floor(lMiddle / sMiddle);
				}

			first.SpacingMax = sFirst;
			middle.SpacingMax = sMiddle;
			last.SpacingMax = sLast;
			first.Length = lFirst;
			middle.Length = lMiddle;
			last.Length = lLast;
			}

		public static void AnalysisCalcAxialForce(ProjectData data)
			{
			InitAnalysisAxial(data, null);
			data.Issue.Current.Current.ConcreteEquivalent = ComputeConcreteEquivalent(data);
			data.Issue.Element.PMRoas = data.Issue.PMRoas;
			CalculateControls(data);
			// Other shapes keep the reinforcement type they already have.
			if (data.Issue.Element.ShapeData.IsWall)
				InitusValueMultiplierWall(data);
			CalcRoAndAsMaxMin(data, false, null);
			}

		/// <summary>
		/// Sets the element's reinforcement area limits and the analysis load values from the issue.
		/// </summary>
		private static void CalculateControls(ProjectData data)
			{
			SetMaxAndMinReinforcementArea(data.Issue.Element, data.Issue.Analysis);
			SetLoadValuesFromIssue(data);
			}

		/// <summary>
		/// A wall takes the ratio multipliers of the "column or wall" reinforcement type, 0.002 and 0.04 of the
		/// concrete area (EN 1992-1-1, 9.6.2 (1)), which CalcRoAndAsMaxMin then applies; Calculator.ColumnSectionReinforcement sets the
		/// same type for a column.
		/// </summary>
		private static void InitusValueMultiplierWall(ProjectData data)
			{
			data.Element.Calculation.Reinforcement = CalculationData.ReinforcementType.Column;
			}
		}
	}
