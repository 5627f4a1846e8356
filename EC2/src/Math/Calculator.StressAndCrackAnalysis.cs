/*
 * Works out serviceability limits for a reinforced concrete section and stores them on the current
 * load case. SetLoadValuesFromIssue derives the axial force bounds from the reinforcement area.
 * AnalysisCalcSimpleBending runs the simple-bending design and then, when crack restriction is on,
 * calls AnalysisCalcStressAndCrack. That method bounds the steel stress, either with
 * CalcLimitSteelStress or a bar-diameter route, and turns the bound into the largest tension force
 * or moment the section may carry. The static flag applyCoefficientTables is shared between these
 * methods and may be flipped during the crack analysis.
 */
using System;
using EC2.Data;

namespace EC2.Math
{
	/// <summary>
	/// Definiuje <see cref="Calculator" />.
	/// </summary>
	public static partial class Calculator
	{
		/// <summary>
		/// Nmax is As·Fyd and Nmin is the negated squash load. For example, with As = 0.002, gross
		/// area 0.1, Fyd = 435e6 and Fcd = 20e6, Nmax is 870000 and Nmin is -(870000 + 0.098·20e6)
		/// = -2830000.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SetLoadValuesFromIssue(ProjectData data)
		{
			double issueValue = (double) (BraveRex.Data.DataCell) GetAs(GetCaseArea(GetCaseForCheckboxes(GetBundleAxialForce(GetAnalysis(data.Issue)))));
			// The check is exact equality, so only a stored area of exactly zero is rejected, with
			// the message from GetNshouldBeNonZeroText.
			if (issueValue == 0d)
			{
				throw new Exception((string) GetNshouldBeNonZeroText());
			}
			double shapeValue = GetColumnArea(GetShapeData(data.Element));
			double loadValue = issueValue*Fyd;
			double caseValue = -(issueValue*Fyd + (shapeValue - issueValue)*Fcd);
			SetNmax(((LoadCase) GetCaseForCheckboxes(GetBundleAxialForce(data.Issue.Analysis))).Load, (BraveRex.Data.DataCell) loadValue);
			SetNmin(GetLoad(((AllCalcTypeData) GetBundleAxialForce(GetAnalysis(data.Issue))).Case), ToDataCell(caseValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void AnalysisCalcStressAndCrack(ProjectData data)
		{
			ShapeSettings shapeSettings = (ShapeSettings) GetShapeData(data.Element);
			EC2.Data.Core.CalculationType calculationType = GetIssueCalcType(data.Issue);
			LoadsType loadsType = GetBundleLoadType(GetIssueCurrent(data.Issue));
			AllCalcTypeData calcTypeData = (AllCalcTypeData) GetBundleCurrent(GetIssueCurrent(data.Issue));
			LoadCase loadCase = (LoadCase) GetCaseForCheckboxes(calcTypeData);
			CalculationData calculationData = (CalculationData) GetCalculation(data.Element);

			GetCaseForCheckboxes(GetBundleCurrent(GetIssueCurrent(data.Issue)));
			double modularRatio = GetConcreteEquivalent(GetBundleCurrent(GetAnalysis(data.Element.MainProject.Issue)));
			double issueParameter = (double) CellToBoxedDouble(GetCalcTypeLongTermParticipation(calcTypeData));
			// The crack width limit on the result starts from Wmax of the element's calculation
			// data; the block below may set a lower value on the case's ro data.
			SetMaxCracksWidth(loadCase.Result, ToDataCell((double) ToDouble(GetWmax(data.Element.Calculation))));

			// Only when the crack standard is EN1992_3, the construction standard's culture name
			// matches a fixed value and compression zone verification is on. Water-proof class one
			// then gives 0.00015 and class two gives 0.00012; any other class leaves the ro data
			// unchanged.
			if (GetCrackCalculationStandard(calculationData) == CalculationData.CrackCalculationStandardType.EN1992_3 &&
			    AreEqual(GetCultureName(GetConstructionStandard(calculationData)), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(24922)) &&
			    GetVerifyCompressionZone(GetBundleCurrent(GetIssueCurrent(data.Issue))))
			{
				if (GetWaterProof(calculationData) == CalculationData.WaterProofType.one)
				{
					SetMaxCracksWidth(GetRoData(loadCase), (BraveRex.Data.DataCell) 0.00015);
				}
				else if (GetWaterProof(calculationData) == CalculationData.WaterProofType.two)
				{
					SetMaxCracksWidth(GetRoData(loadCase), ToDataCell(0.00012));
				}
			}

			// When As1 is smaller than As2, the shared flag is inverted rather than assigned, so
			// the result depends on its value on entry; AnalysisCalcSimpleBending sets it to true
			// before calling.
			if ((double) CellToBoxedDouble(GetAs1(GetCaseArea(loadCase))) < (double) CellToBoxedDouble(GetAs2(GetCaseArea(loadCase))))
			{
				applyCoefficientTables = !applyCoefficientTables;
			}

			PhaseIICoeffs coeffs = new PhaseIICoeffs();
			new CircularSectionCalculation();
			new FAGIPJKDFHJCGKPLAPCKEIFGGOMACOBLCAIH.HIKODGLICHLCEOCFJBOCCKPLKNMCHJEJFGAL();

			double diameter = GetShapeDiameter(data.Element.CircularData);
			double cover = GetShapeDistanceToEdge(data.Element.CircularData);
			double barsThickness = (double) GetBarSize(data.Element.MainBarsThickness.SelectedClone);
			double force;
			double moment;
			double tensionArea;
			double compressionArea;

			// For circular sections the areas come from the axial-force-with-bending bundle, while
			// other shapes read As1 and As2 from the load case.
			if (GetSectionType(shapeSettings) == SectionType.Circular)
			{
				tensionArea = (double) CellToBoxedDouble(GetAs(GetCaseArea(GetCaseForCheckboxes(GetAFWithBending(GetAnalysis(data.Issue))))));
				compressionArea = (double) CellToBoxedDouble(((AreaData) GetCaseArea(GetCaseForCheckboxes(((AllCalcTypeBundle) GetAnalysis(data.Issue)).AFWithBending))).As2);
				coeffs = CalculateSLSPhaseIICoefficients(data, GetSectionType(shapeSettings), calculationType, loadsType, loadCase, loadCase,
					tensionArea, issueParameter, true, barsThickness, compressionArea, out force, out moment);
				// Only when loadsType equals its default, A_ceff is replaced by the ring between
				// diameters D and D − 3·cover. For D = 0.5 and cover = 0.05 this is 0.19635 −
				// 0.09621 = 0.10014.
				if (loadsType == default(LoadsType))
				{
					coeffs.A_ceff = System.Math.PI*PowOperator(diameter, 2d)/4d -
					                System.Math.PI*PowOperator(diameter - 3d*cover, 2d)/4d;
				}
			}
			else
			{
				tensionArea = GetCaseAs1(loadCase);
				compressionArea = GetCaseAs2(loadCase);
				coeffs = CalculateSLSPhaseIICoefficients(data, shapeSettings.SectionType, calculationType, loadsType, loadCase, loadCase,
					tensionArea, issueParameter, true, barsThickness, compressionArea, out force, out moment);
			}

			// Effective reinforcement ratio As/A_ceff; A_ceff must be non-zero or the ratio
			// becomes infinite.
			double reinforcementRatio = tensionArea/coeffs.A_ceff;
			StressCoefficients stressCoefficients = (StressCoefficients) GetStressCoefficients(coefficients);
			double stressCoefficient = (double) (BraveRex.Data.DataCell) GetStressK3(stressCoefficients);
			double steelStress;
			// A restriction parameter of 0 bounds the stress from the crack width formula; any
			// other value takes the smaller of k3·Fyk and the stress from CalcStressInSteelForSLS.
			if (GetCrackRestrictionParameter(GetBundleCurrent(GetIssueCurrent(data.Issue))) == 0)
			{
				steelStress = CalcLimitSteelStress(data.Element, loadCase, reinforcementRatio);
			}
			else
			{
				double stressValue = GetBarDiameterFactor(coeffs, data, 0d);
				steelStress = System.Math.Min(stressCoefficient*Fyk, CalcStressInSteelForSLS(data.Element, GetBundleCurrent(GetIssueCurrent(data.Issue)), stressValue));
			}
			// The same kind of standard test caps the steel stress at 2e+08 whichever route
			// produced it.
			if (calculationData.CrackCalculationStandard == CalculationData.CrackCalculationStandardType.EN1992_3 &&
			    AreEqual(GetCultureName(GetConstructionStandard(calculationData)), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(24936)))
			{
				steelStress = GetMinimum(steelStress, 2e+08);
			}

			// Force and moment are reset so that the out values from the coefficient calculation
			// above do not leak into load types the switch does not handle.
			force = 0d;
			moment = 0d;
			SectionType sectionType = GetSectionType(GetShapeData(data.Element));
			LoadsType currentLoadsType = GetBundleLoadType(GetIssueCurrent(data.Issue));
			switch (currentLoadsType)
			{
			case LoadsType.AxialForce:
				force = steelStress*tensionArea;
				SetMaximumTension(GetRoData(loadCase), ToDataCell(force));
				break;
			case LoadsType.SimpleBending:
				{
					modularRatio = GetConcreteEquivalent(GetBundleCurrent(GetAnalysis(data.Element.MainProject.Issue)));
					// The flag picks the lever depth: H − BottomCover when true, H − TopCover when
					// false.
					double distance = applyCoefficientTables
						? H - BottomCover
						: H - TopCover;
					// Steel stress per unit moment is n·(d − x)/Iii. With n = 15, d − x = 0.3 and
					// Iii = 0.002 this is 2250, so a steel stress of 2e8 allows a moment of about
					// 88889.
					double stressPerMoment = modularRatio*(distance - coeffs.x)/coeffs.Iii;
					moment = steelStress/stressPerMoment;
					SetMaximumMoment(GetRoData(loadCase), ToDataCell(moment));
					break;
				}
			case LoadsType.AxialForceWithBending:
			case LoadsType.AxialForceWithBiaxialBending:
				if (sectionType == SectionType.Rectangular || sectionType == SectionType.LShape ||
				    sectionType == SectionType.TShape || sectionType == SectionType.HShape)
				{
					// The flag may be inverted a second time here, before the phase II
					// coefficients are recomputed for the eccentric load.
					if ((double) CellToBoxedDouble(((AreaData) GetCaseArea(loadCase)).As1) < (double) (BraveRex.Data.DataCell) GetAs2(GetCaseArea(loadCase)))
					{
						applyCoefficientTables = !applyCoefficientTables;
					}
					tensionArea = GetCaseAs1(loadCase);
					compressionArea = GetCaseAs2(loadCase);
					coeffs = CalculateSLSPhaseIICoefficients(data, GetSectionType(shapeSettings), calculationType, loadsType, loadCase, loadCase,
						tensionArea, issueParameter, true, barsThickness, compressionArea, out force, out moment);
					double eccentricity = (double) (BraveRex.Data.DataCell) GetAreaEccentricity(GetCaseArea(loadCase));
					Abs(eccentricity);
					// A positive eccentricity measures from the bottom cover, and zero or negative
					// from the top cover.
					double leverDistance = eccentricity > 0d
						? H - BottomCover
						: H - TopCover;
					GetShapeWidth(shapeSettings);
					modularRatio = GetConcreteEquivalent(GetBundleCurrent(GetAnalysis(data.Element.MainProject.Issue)));
					// Solves σs = n·N·(1/Aii + (d − x)·e/Iii) for N, and the moment then follows
					// as N·e.
					force = steelStress/(modularRatio*(1d/coeffs.Aii + (leverDistance - coeffs.x)*eccentricity/coeffs.Iii));
					moment = force*eccentricity;
					SetMaximumTension(GetRoData(loadCase), ToDataCell(force));
					SetMaximumMoment(GetRoData(loadCase), ToDataCell(moment));
				}
				else if (sectionType == SectionType.Circular)
				{
					// For circular sections force and moment are taken directly from the out
					// parameters of the coefficient calculation.
					coeffs = CalculateSLSPhaseIICoefficients(data, GetSectionType(shapeSettings), calculationType, loadsType, loadCase, loadCase,
						tensionArea, issueParameter, true, barsThickness, compressionArea, out force, out moment);
					double eccentricity = (double) CellToBoxedDouble(GetAreaEccentricity(GetCaseArea(loadCase)));
					Abs(eccentricity);
					GetShapeWidth(shapeSettings);
					modularRatio = ((AllCalcTypeData) GetBundleCurrent(GetAnalysis(((BraveRex.Data.UnitData<ProjectData, GeneralData, ElementData, IssueData>) data.Element).MainProject.Issue))).ConcreteEquivalent;
					SetMaximumTension(GetRoData(loadCase), ToDataCell(force));
					SetMaximumMoment(GetRoData(loadCase), ToDataCell(moment));
				}
				break;
			}

			// Biaxial bending on circular or polygonal sections is evaluated as uniaxial bending
			// with axial force.
			if ((sectionType == SectionType.Circular || sectionType == SectionType.Polygonal) &&
			    loadsType == LoadsType.AxialForceWithBiaxialBending)
			{
				loadsType = LoadsType.AxialForceWithBending;
			}

			// The moment passed in is read back from the ro data, not taken from the local
			// variable.
			StressAndCrack result = (StressAndCrack) GetStressesOf( data.Element, loadsType,  coeffs, force,
				(double) CellToBoxedDouble(GetMaximumMoment(GetRoData(loadCase))), tensionArea, issueParameter, modularRatio);
			// Minimum compression zone depth is the smaller of 0.05 and 0.2·H; H = 0.2 gives 0.04,
			// and H = 0.5 gives 0.05.
			double minDepth = GetMinimum(0.05, 0.2*H);
			result.x_min = minDepth;
			SetResultCompressionZoneHeightPhaseTwo(GetRoData(loadCase), ToDataCell(coeffs.x));
			UpdateStressAndCrackResult(result, loadCase);
		}

		/// <summary>
		/// Adds the crack width term wmax/sr,max·Es to the tension term 0.4·fctm/ρ·(1 + n·ρ). The
		/// sum is capped by wmax/sr,max·Es/0.6, by 2e+08 under the matching standard, and finally
		/// by the main bars' resistance. With wmax = 0.0003, sr,max = 0.3 and Es = 2e11 the first
		/// term is 2e8 and the cap is about 3.33e8.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double CalcLimitSteelStress(ElementData element, LoadCase loadCase, double reinforcementRatio)
		{
			double baseValue = (double) CellToBoxedDouble(GetWmax(GetCalculation(element)));
			double modularRatio = GetConcreteEquivalent(GetBundleCurrent(GetAnalysis(element.MainProject.Issue)));
			double tensionTerm = 0.4*Fctm/reinforcementRatio*(1d + modularRatio*reinforcementRatio);
			double divisor = GetS_r_maxOf( element,  loadCase, reinforcementRatio, 1d, 0d);
			double scaledValue = baseValue/divisor;
			double stress = scaledValue*Es + tensionTerm;
			double limit = scaledValue*Es/0.6;
			if (AreEqual(GetCultureName(GetConstructionStandard(GetCalculation(element))), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(24950)) &&
			    GetCrackCalculationStandard(GetCalculation(element)) == CalculationData.CrackCalculationStandardType.EN1992_3)
			{
				limit = 2e+08;
			}
			if (limit > (double) CellToBoxedDouble(GetMainBarsResistance(element)))
			{
				limit = (double) CellToBoxedDouble(GetMainBarsResistance(element));
			}
			if (stress > limit)
			{
				stress = limit;
			}
			return stress;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void AnalysisCalcSimpleBending(ProjectData data)
		{
			// The order matters: axial initialisation and reinforcement limits come first, and the
			// concrete equivalent is stored before design because the crack analysis reads it back
			// from the bundle.
			InitAnalysisAxial(data, null);
			SetMaxAndMinReinforcementArea(data.Issue.Element, data.Issue.Analysis);
			SetConcreteEquivalent(GetBundleCurrent(GetIssueCurrent(data.Issue)), ComputeConcreteEquivalent(data));

			SectionType shapeType = GetSectionType(GetShapeData(data.Element));
			// Only rectangular, L, T and H shapes are designed here; other section types go
			// straight on to the crack check.
			switch (shapeType)
			{
			case SectionType.Rectangular:
				DesignSimpleBending(data);
				break;
			case SectionType.LShape:
			case SectionType.TShape:
			case SectionType.HShape:
				DesignSectionBending(data);
				break;
			}
			// Resets the shared flag so that each crack analysis starts from true.
			applyCoefficientTables = true;

			if (((AllCalcTypeData) GetBundleCurrent(GetIssueCurrent(data.Issue))).UseCrackRestriction)
			{
				AnalysisCalcStressAndCrack(data);
			}
			// Reinforcement ratios and area bounds are recomputed last, whether or not the crack
			// analysis ran.
			CalcRoAndAsMaxMin(data, false, null);
		}
	}//Calculator
}//EC2.Math
