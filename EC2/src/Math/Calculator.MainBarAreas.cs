/*
 * Sizes longitudinal main-bar reinforcement segment by segment along a member and tests shear
 * zones. CalcReinforcementMainBars1 builds ULS and SLS bending-moment envelopes at a fixed step.
 * It turns each pair of neighbouring envelope points into a simple-bending section design on a
 * working copy of the project, and collects the area, lbd values and rod counts per segment into
 * an AreaSet. FindMaxLbdIntXcoord later reads such a set by x position. IsZoneSusceptibleToShear
 * runs the project's own shear calculation for one zone and stores the results on that zone.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EC2.Data;
using BraveRex.Data;
using EC2.Data.Core;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
	/// <summary>
	/// Statický kalkulátor. Provádí všechny výpočty aplikace.
	/// </summary>
	public static partial class Calculator
	{

		#region Privátní statické metody

		/// <summary>
		/// Určí zmenšený průměr trnu tak, aby trn nevyčníval za konstrukci.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private static double CalculateReductionInDiameter(double distBegin, double shapeBegin, double shapeEnd, double diameter, AreaSet area, bool TOF)
		{
			// The unused area parameter has no effect on the result.
			double reductionInDiameter, length, limit;

			reductionInDiameter = 0.005;
			length = 15;
			limit = TOF ? 12 : 11;
			// Length starts at 15, which is above both limits, so the diameter is always reduced
			// at least once. Example: diameter 12, distBegin 0, zero shape span, TOF false; steps
			// of 0.005 run until length, and so the diameter, falls just below 11.
			while (length >= limit)
			{
				diameter = diameter - reductionInDiameter;
				length = diameter + distBegin - (shapeEnd - shapeBegin);
			}
			return diameter;
		}

		/// <summary>
		/// Najde lbd pro první oblast, která leží za zadanou x-ovou souřadnicí.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static double FindMaxLbdIntXcoord(AreaSet area, double Xcoord)
		{
			double maxLbd = 0;
			double lbd;

			// Scans in the set's enumeration order and stops at the first entry whose pos is
			// strictly greater than Xcoord. An entry exactly at Xcoord is skipped, and 0 is
			// returned when no entry qualifies.
			foreach (AreaNums num in area)
			{
				if (num.pos > Xcoord)
				{
					lbd = System.Math.Round(System.Math.Max(num.elong1, num.elong2), 2);
					return lbd;
				}
			}
			return maxLbd;
		}

		#endregion

		#region Veřejné statické metody
		
		/// <summary>
		/// Vypocte vyztuz ve VV v zadanem kroku.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static AreaSet CalcReinforcementMainBars1(ProjectData data, double step, bool useSLS, ProjectData tempData = null)
		{
			ReinforcementBundle reinf;
			BendingMomentData bendMom;

			IssueData issue;
			AllCalcTypeData redist;

			bool platesInTension;
			double curveExtension;
			ObservableCollection<MinMaxPoint> tempBastsULS;
			ObservableCollection<MinMaxPoint> tempBastsSLS;
			AreaSet curArea;
			int i;
			LoadCase curLoadCase;
			double maxElongation, minElongation, maxElongationSLS, minElongationSLS, reinfArea;
			AreaNums areaNums;
			ResultData result;
			double lbd1, lbd2;

			reinf = data.Issue.Reinforcement;
			bendMom = reinf.BendingMoment;
			// Without a supplied tempData the design runs on an XML deep clone, so the settings
			// forced below do not touch data. A caller-supplied tempData is changed in place.
			if (tempData == null)
				tempData = BraveRex.Data.DeepCloner.XMLClone<ProjectData>(data);
			issue = tempData.Issue;
			tempData.Element.Calculation.Reinforcement = CalculationData.ReinforcementType.Beam;
			issue.CalcGroup = CalculationGroup.Section;
			issue.CalcType = CalculationType.Design;
			issue.Design.LoadType = LoadsType.SimpleBending;
			redist = issue.Design.SimpleBending;
			redist.IncludeMinimumReinforcement = bendMom.IncludeMinimumReinforcement;
			redist.LongTermParticipation = (DataCell)bendMom.LongTermParticipation;
			redist.UseCrackRestriction = bendMom.UseCrackRestriction;
			platesInTension = reinf.IsBMCalculated;
			new Interval1d(0, (double)reinf.LengthI, true);
			// The shift is worked out once and passed to both the ULS and the SLS moment curves.
			curveExtension = bendMom.ShiftMomentCurve ? CalculateCurveExtension(data.Element.ShapeData, reinf, (bool?)null) : 0.0;

			tempBastsULS = new ObservableCollection<MinMaxPoint>();
			CalculateBendingMoments(reinf, step, tempBastsULS, LoadCaseType.ULS, curveExtension);
			tempBastsSLS = new ObservableCollection<MinMaxPoint>();
			CalculateBendingMoments(reinf, step, tempBastsSLS, LoadCaseType.SLS, curveExtension);

			curArea = new AreaSet();
			// A list of n envelope points gives n-1 segments. With fewer than two points the
			// returned set is empty.
			for (i = 1; i < tempBastsULS.Count; i++)
			{
				// The load cases are cleared first, so each design sees only this segment's ULS
				// and SLS cases.
				redist.LoadCases.Cases.Items.Clear();

				curLoadCase = new LoadCase(LoadCaseType.ULS, 1);
				// Each segment takes the envelope of both end points. Example: Max 10 and 14 with
				// Min -3 and 0 give max 14, min -3, and M = 14, the value with the larger
				// magnitude.
				maxElongation = System.Math.Max(tempBastsULS[i].Max, tempBastsULS[i - 1].Max);
				minElongation = System.Math.Min(tempBastsULS[i].Min, tempBastsULS[i - 1].Min);
				// Clamping keeps max at least 2·zeroAccuracy and min at most -2·zeroAccuracy, so
				// both moment signs are always present.
				maxElongation = System.Math.Max(maxElongation, zeroAccuracy * 2);
				minElongation = System.Math.Min(minElongation, -zeroAccuracy * 2);
				curLoadCase.Load.Mmax = (DataCell)maxElongation;
				curLoadCase.Load.Mmin = (DataCell)minElongation;
				curLoadCase.Load.M = (DataCell)(System.Math.Abs(maxElongation) > System.Math.Abs(minElongation) ? maxElongation : minElongation);
				redist.LoadCases.Add(curLoadCase, LoadsType.SimpleBending, true);

				maxElongationSLS = System.Math.Max(tempBastsSLS[i].Max, tempBastsSLS[i - 1].Max);
				minElongationSLS = System.Math.Min(tempBastsSLS[i].Min, tempBastsSLS[i - 1].Min);
				curLoadCase = new LoadCase(LoadCaseType.SLS, 1);
				maxElongationSLS = System.Math.Max(maxElongationSLS, zeroAccuracy * 2);
				minElongationSLS = System.Math.Min(minElongationSLS, -zeroAccuracy * 2);
				curLoadCase.Load.Mmax = (DataCell)maxElongationSLS;
				curLoadCase.Load.Mmin = (DataCell)minElongationSLS;
				redist.LoadCases.Add(curLoadCase, LoadsType.SimpleBending, true);

				// Warnings raised during this design are collected between Begin and End.
				warningCollector.Begin();
				reinfArea = DesignCalcSimpleBending(tempData, platesInTension);
				warningCollector.End();

				areaNums = new AreaNums();
				result = (ResultData)tempData.Issue.Design.SimpleBending.Case.Result;
				lbd1 = (double)(DataCell)(System.Math.Abs(minElongation) < zeroAccuracy ? result.Lbd_comp : result.Lbd_tens);
				lbd2 = (double)(System.Math.Abs(maxElongation) < zeroAccuracy ? result.Lbd_tens : result.Lbd_comp);
				areaNums.elong1 = lbd1;
				areaNums.elong2 = lbd2;
				// The set keeps the smallest area seen over all segments in addition to the
				// per-segment entries.
				curArea.Add_As_t_min(reinfArea);
				areaNums.numRods1 = redist.Case.Area.Rods.NumRods1;
				areaNums.numRods2 = redist.Case.Area.Rods.NumRods2;
				// Each entry is keyed by the x of the segment's left end.
				areaNums.pos = tempBastsULS[i - 1].X;
				curArea.Add(areaNums);
			}
			return curArea;
		}
		
		/// <summary>
		/// Zjistí zda daný úsek bude náchylný či nenáchylný k posouvající síle.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private static bool IsZoneSusceptibleToShear(ProjectData data, ReinforcementBundle reinf, double xcoord, ReinforcementZone zone)
		{
			double length;
			IssueData issue;
			AllCalcTypeData design;
			MinMaxPoint point;
			Interval1d interval;

			length = (double)reinf.LengthI;
			if (xcoord < 0)
				return false;
			// The zone must fit inside [0, LengthI] with zeroAccuracy tolerance. Example: LengthI
			// 10 and zone length 2 accept xcoord 8.0 and reject 8.1.
			if (xcoord > length - (double)zone.Length + zeroAccuracy)
				return false;

			issue = data.Issue;
			design = issue.Design.ShearAndTorsion;
			ReportProgress(1);
			interval = new Interval1d(xcoord, xcoord + (double)zone.Length, true);
			point = CalculateMinMaxVerticalForce(reinf, interval);
			// The design shear is the largest absolute vertical force over the zone, written into
			// the shared ShearAndTorsion case of data.
			design.Case.Load.V = (DataCell)System.Math.Max(System.Math.Abs(point.Max), System.Math.Abs(point.Min));
			warningCollector.Begin();
			// A full project calculation fills design.Shear and the result that are copied onto
			// the zone below.
			data.Calculate(out _);
			warningCollector.End();
			// The clone keeps the zone's shear data apart from data, because data is overwritten
			// by the next zone's calculation.
			zone.Shear = BraveRex.Data.DeepCloner.XMLClone<ShearData>((ShearData)design.Shear);
			zone.Ro = design.Case.Result.Ro;
			zone.V = (DataCell)design.Case.Load.V;
			return !zone.Shear.IsNotRequired;
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static void CalcReinforcementVerticalForce(ProjectData data)
		{
			// Forwards to the overload with a null second argument.
			CalcReinforcementVerticalForce(data, null);
		}

		#endregion

	}
}
