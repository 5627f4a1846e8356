/*
 * Designs the main reinforcement of a section with buckling effects on both axes. CalculateManual
 * gets the buckling contexts from PrepareBuckling and starting areas from CalcSAR. In each pass it
 * recomputes the total eccentricities and design moments and evaluates one or more calculation
 * directions through CalculatePoint. PickBestOptimizationResult then keeps the cheapest candidate.
 * The chosen areas are rounded up to whole bars and written to the load case's area data, and the
 * next pass reads them back from there.
 */
using EC2.Data;
using EC2.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
	public static partial class Calculator
	{
		/// <summary>
		/// Spočítá nutnou výztuž průřezu s vlivem vzpěru, vybere nejlepší variantu a zapíše ji do zatěžovacího stavu
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CalculateManual(ProjectData data, LoadCase lc, ShapeSettings s, int d = 100)
		{
			if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(1000))
				return;

			// Buckling data for both directions
			var hasNegativeForce = (double)CellToBoxedDouble(GetNValue(GetLoad(lc))) < 0d;
			BucklingContext bucklingData, antibucklingData;
			// Y-axis data comes back in bucklingData and Z-axis data in antibucklingData. Both
			// stay default unless the calculation group is Section or Column.
			PrepareBuckling(data, lc, hasNegativeForce, out bucklingData, out antibucklingData);

			// Shortcuts
			double lowerY, upperY, lowerZ, upperZ, factorY, factorZ, unusedA, unusedB, unusedC;
			double normalForce = (double)CellToBoxedDouble(((LoadData)GetLoad(lc)).N);
			// A zero axial force becomes a tiny negative value. The divisions by normalForce below
			// then never divide by zero, and the loop takes the five-pass branch.
			if (normalForce == 0d)
				normalForce = -1e-08;

			double momentY = Abs((double)CellToBoxedDouble(GetExternalMz(GetLoad(lc))));
			double momentZ = Abs((double)CellToBoxedDouble(GetLoadMz(GetLoad(lc))));
			// Without separate covers both faces use the common Cover. These are static members of
			// Calculator, so the assignment persists into later calls.
			if (!GetUseD1D2(s))
			{
				BottomCover = Cover;
				TopCover = Cover;
			}

			// CalcSAR runs once per axis with B and H swapped. Only the lower and upper bounds and
			// the factor are used afterwards.
			CalcSAR(B, H, BottomCover, TopCover, momentY, normalForce, bucklingData, out lowerY, out upperY, out unusedA, out unusedB, out factorY, out unusedC);
			CalcSAR(H, B, BottomCover, TopCover, momentZ, normalForce, antibucklingData, out lowerZ, out upperZ, out unusedA, out unusedB, out factorZ, out unusedC);

			// Initial estimate of both reinforcement areas
			var areaAs1 = 0d;
			var areaAs2 = 0d;
			// A non-positive product means the bounds differ in sign or one is zero, and only then
			// is the start area 96% of GetMaxExternalMoment. For example, bounds -2 and 3 give -6,
			// so the area is seeded; bounds 2 and 3 leave it at 0.
			if (lowerY * upperY <= 0d)
				areaAs1 = 0.96 * GetMaxExternalMoment(lowerY, upperY);
			if (lowerZ * upperZ <= 0d)
				areaAs2 = 0.96 * GetMaxExternalMoment(lowerZ, upperZ);

			// Helper variables that do not change
			double barArea = PowOperator(ToDouble(data.Element.MainBarsThickness.SelectedClone), 2d) * System.Math.PI / 4d;
			// An empty starting face gets a tiny positive area scaled from GetColumnArea(s), so later steps
			// never see a zero area.
			if (areaAs1 <= 0d)
				areaAs1 = 1e-09 * GetColumnArea(s);
			if (areaAs2 <= 0d)
				areaAs2 = 1e-09 * GetColumnArea(s);

			// Distance in the units of B and H within which the section counts as square.
			var tolerance = 0.04;
			// A negative axial force gets five refinement passes; any other force gets one.
			var iterationCount = normalForce < 0d ? 5 : 1;
			for (var iteration = 0; iteration < iterationCount; iteration++)
			{
				// Each axis passes its current area for both faces. This runs each pass before the
				// eccentricities that read the same contexts.
				CalcBuckling(data.Element, ((BraveRex.Data.Selector<BraveRex.Data.Material>)GetConcreteMaterial(data.Element)).SelectedClone, bucklingData, antibucklingData, areaAs1, areaAs1, areaAs2, areaAs2, normalForce);
				double eccentricityY = CalcTotalEccentricity(Abs((double)CellToBoxedDouble(GetExternalMz(GetLoad(lc))) / normalForce), bucklingData);
				double eccentricityZ = CalcTotalEccentricity(Abs((double)CellToBoxedDouble(GetLoadMz(GetLoad(lc))) / normalForce), antibucklingData);
				// Design moments are N times the total eccentricity, so they carry N's sign. For
				// example, N = -500 and e = 0.05 give -25.
				momentY = normalForce * eccentricityY;
				momentZ = normalForce * eccentricityZ;

				// For a near-square section with moments within 4% of each other, only the Third
				// direction is evaluated. For example, B = 0.40, H = 0.42 and a ratio of 1.02 all
				// pass.
				var isSymmetric = H >= B - tolerance
					&& H <= B + tolerance
					&& momentY / momentZ > 0.96 & momentY / momentZ < 1.04;

				// Container for results
				var listOfOptimizedResults = new List<double[]>();
				listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, (double)CellToBoxedDouble(GetNValue(GetLoad(lc))), s, CalculationDirection.Third, data));
				if (!isSymmetric)
				{
					listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.First, data));
					listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.Second, data));
					listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.Fourth, data));
					listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.Fifth, data));
					listOfOptimizedResults.Add((double[])InvokeCalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.Seventh, data));
					listOfOptimizedResults.Add(CalculatePoint(areaAs1, areaAs2, factorY, factorZ, momentY, momentZ, normalForce, s, CalculationDirection.Sixth, data));
				}

				// Each candidate holds As1 at index 0, As2 at index 1 and the compared value at
				// index 2.
				var best = PickBestOptimizationResult(listOfOptimizedResults);
				areaAs1 = best[0];
				areaAs2 = best[1];

				// Round to whole bars and store
				var barCountAs1 = (int)Ceiling(areaAs1 / barArea);
				var barCountAs2 = (int)Ceiling(areaAs2 / barArea);
				SetAs1(GetCaseArea(lc), ToDataCell(barCountAs1 * barArea));
				((AreaData)GetCaseArea(lc)).As2 = ToDataCell(barCountAs2 * barArea);
				// Reading the stored values back makes the next pass start from whole-bar areas.
				areaAs1 = (double)CellToBoxedDouble(GetAs1(lc.Area));
				areaAs2 = (double)CellToBoxedDouble(GetAs2(lc.Area));
			}
		}

		/// <summary>
		/// Připraví data vzpěru pro oba směry podle skupiny výpočtu
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PrepareBuckling(
			ProjectData data, 
			LoadCase lc,
			bool hasNegativeForce,
			out BucklingContext bucklingData,
			out BucklingContext antibucklingData)
		{
			// The out parameters are assigned first, so the early return below still leaves both
			// of them set.
			bucklingData = default(BucklingContext);
			antibucklingData = default(BucklingContext);
			if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(1004))
				return;

			// In the Section group, each context gets a new BucklingResult that is also attached
			// to the load case's result data, and IsCalculated follows hasNegativeForce.
			if (GetCalcGroup(data.Issue) == CalculationGroup.Section)
			{
				var bucklingResult = new BucklingResult();
				SetResultBucklingY(GetRoData(lc), bucklingResult);
				bucklingData = new BucklingContext
					{
						Data = ((AllCalcTypeData)GetAFWithBABending(GetIssueNumber(data.Issue))).BucklingY,
						IsEnabled = GetUseBuckling(GetAFWithBABending(GetIssueNumber(data.Issue))),
						Result = bucklingResult,
						CalculationType = CalculationType.Design,
						Options = BucklingOptions.Shape,
						IsCalculated = hasNegativeForce
					};

				var antibucklingResult = new BucklingResult();
				SetResultBucklingZ(GetRoData(lc), antibucklingResult);
				antibucklingData = new BucklingContext
					{
						Data = (BucklingData)GetBucklingZ(GetAFWithBABending(GetIssueNumber(data.Issue))),
						IsEnabled = GetUseBuckling(((AllCalcTypeBundle)GetIssueNumber(data.Issue)).AFWithBABending),
						Result = antibucklingResult,
						CalculationType = CalculationType.Design,
						Options = BucklingOptions.Section,
						IsCalculated = hasNegativeForce
					};
			}
			else if (GetCalcGroup(data.Issue) == CalculationGroup.Column)
			{
				// In the Column group, the contexts take the AFWithBending buckling data and the
				// load case's existing results. IsEnabled comes from
				// CheckForGeometricalImperfection on the column bending moment.
				antibucklingData = new BucklingContext
					{
						Data = (BucklingData)GetBucklingZ(GetAFWithBending(GetIssueNumber(data.Issue))),
						Result = (BucklingResult)GetResultBucklingZ(GetRoData(lc)),
						CalculationType = CalculationType.Design,
						IsCalculated = (double)(BraveRex.Data.DataCell)GetNValue(GetLoad(lc)) < 0d,
						IsEnabled = CheckForGeometricalImperfection(GetColumnBendingMoment(GetColumnReinforcement(data.Issue))),
						Options = BucklingOptions.Section
					};
				// The manual coefficient and the column length are written into the context's Data
				// object, replacing the values it held.
				SetBucklingCoefficient(antibucklingData.Data, GetManualBucklingOnZ(GetColumnReinforcement(data.Issue)));
				SetBucklingLength(antibucklingData.Data, ToDataCell((double)GetColumnLength(GetColumnReinforcement(data.Issue))));

				bucklingData = new BucklingContext
					{
						Data = (BucklingData)GetBucklingY(GetAFWithBending(GetIssueNumber(data.Issue))),
						Result = (BucklingResult)GetResultBucklingY(GetRoData(lc)),
						CalculationType = CalculationType.Design,
						IsCalculated = (double)CellToBoxedDouble(GetNValue(GetLoad(lc))) < 0d,
						IsEnabled = CheckForGeometricalImperfection(GetColumnBendingMoment(GetColumnReinforcement(data.Issue))),
						Options = BucklingOptions.Shape
					};
				SetBucklingCoefficient(bucklingData.Data, data.Issue.ColumnReinforcement.ManualBucklingOnY);
				bucklingData.Data.Length = ToDataCell((double)GetColumnLength(GetColumnReinforcement(data.Issue)));
			}
		}

		/// <summary>
		/// Returns the first array with the smallest value at index 2, so a tie keeps the earlier
		/// entry. An empty list makes the indexer throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double[] PickBestOptimizationResult(List<double[]> listOfOptimizedResults)
		{
			var best = listOfOptimizedResults[0];
			foreach (double[] result in listOfOptimizedResults)
			{
				if (result[2] < best[2])
				{
					best = result;
				}
			}

			return best;
		}
	}
}
