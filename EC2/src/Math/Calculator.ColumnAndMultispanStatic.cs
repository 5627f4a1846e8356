/*
 * Part of the static Calculator class: it holds shared numeric settings, starts column
 * reinforcement design, and runs the static analysis of a continuous beam. CalcColumnReinforcement
 * supports only the internal-forces design type and throws for any other. CalcMultispanBeamStatic
 * checks that the beam has spans and enough support restraints, then builds FEM input from the
 * element's concrete and section data and solves it. It then forms load combinations with
 * Kombinator, splits case and combination diagrams into ULS and SLS groups, and reduces each group
 * to an envelope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BraveRex.Data;
using BraveRex.Kombinator.Interfaces;
using BraveRex.Kombinator;
using EC2.Data;
using System.Windows;
using EC2.Data.Core;
using EC2.Calculation;
using EC2.Calculation.FEM;
using EC2.Data.MultispanBeam.Database.Rows;
using BraveRex.Common;

namespace EC2.Math
{
	public static partial class Calculator
	{
		/// <summary>
		/// This is the only value this file passes as the first argument of
		/// LinearStaticCalculator.Calculate, so changing it affects every diagram and envelope
		/// built from that result.
		/// </summary>
		private const int DivisionsPerSpan = 19;
		public static DrawInterDiag drawInteractionDiagram;
		#region Properties
		private static readonly Double lowerLimit;
        private static readonly Double upperLimit;
        private static double stepFactor =2d;
        private static double maxIterations =30d;
        private static double iterationDivisions =10d;
        private static double percentScale =100d;
        private static double halfDivisor =2d;
        private static double initialStep =0.1d;
        private static double minimumStep =0.1d;
        private static double stepReduction =10d;
        private static double reductionFactor =0.75;
        private static double reinforcementRatioLimit =0.06;
        private static double minimumBarCount =2d;
        private static double minimumCornerBars =4d;
        private static double sideBarMultiplier = 2d;
        private static double slendernessLimitFactor = 20d;
        private static double rebarDiameterStep = 10d;
        private static double maxBarSpacing = 200d;
        private static double lowerRatio = 0.2;
        private static double strainTolerance = 0.02;
        private static double halfFactor = 0.5;
        private static double upperRatio = 0.06;
        private static double coverFactor = 0.5;
        private static double minimumRatio = 0.2;
        private static int combinationMode = 0;
		private static BraveRex.Converters.DoubleDataToStringConverter doubleConverter;
		private static readonly string numberFormat;
		private static double[,] interpolationTable;
		public static EC2.Data.Coefficients coefficients;
        private static Boolean applyCoefficientTables;
        private static Boolean assignCombinationTypes;
        private static Calculator.CalculationCache calculationCache;
        #endregion
        #region Methods 

		/// <summary>
		/// Metoda zprostředkuje výpočet potřebné výztuže pro zadaný problém - průřez. Může vypočítat symetrickou a nebo
		/// nesymetrickou výztuž.
		/// </summary>
		#region Method: public static void CalcColumnReinforcement(...)
		[MethodImpl(MethodImplOptions.NoInlining)]

		public static void CalcColumnReinforcement(ProjectData data)
		{
			
            ColumnBundle _rebricek;
			Boolean _isInternalForces;

            // The direct cast throws InvalidCastException if the issue's reinforcement object is
            // not a ColumnBundle.
            _rebricek = (ColumnBundle)GetColumnReinforcement(data.Issue);

			_isInternalForces = IsColumnDesignType(_rebricek, ColumnDesignType.InternalForces);

			if (_isInternalForces)
			{
                // The flag passed here is always true, because this branch runs only for the
                // internal-forces design type.
                CalculateReinforcementInSections(data, null, _isInternalForces);
			}
			else
			{
				// Any other design type stops the calculation with the message from
				// GetUnsupportedDesignTypeMessage.
				throw new Exception(GetUnsupportedDesignTypeMessage());
			}


		}


		/// <summary>
		/// Method calculates sollicitations in individual spans of continuous beam.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static EC2.Data.MultispanBeam.BeamStaticData CalcMultispanBeamStatic(EC2.Data.MultispanBeam.BeamDesignData inputData, EC2.Data.ElementData element, EC2.Data.GeneralData general, Boolean considerSelfWeight, Double gammaG = 0)
		{
            DiscretizationGenerator _generator;
            LinearStaticCalculator _calc;
			Double _supportElasticityModulus;

            LinearStaticCalculatorInputData _inputDataForCalc;
            EC2.Data.MultispanBeam.BeamStaticData _result;
            SectionParameters _secParams;
            Int32 _numberOfFemSpans;
            Kombinator _kombinator;
            List<ILoadCase> _loadCases;
            List<ICombination> _combinations;
            Int32 _combCounter;

            List<List<Point>> _bendingMoments;

            List<List<Point>> _shearForces;

            List<List<Point>> _bendingMomentsC;

            List<List<Point>> _shearForcesC;

            _generator = new DiscretizationGenerator();

            _calc = new LinearStaticCalculator();

			// An empty span list is rejected before any FEM input is built.
			if (inputData.Spans.Count < 1)
			{
				throw new Exception((string)GetNoSpansMessage());
			}

			// Adds up the restraints from all supports. Two pinned supports give 1 + 1 = 2, and a
			// single fixed support gives 2, so both pass; a single pinned support gives 1 and
			// fails the check below.
			_numberOfFemSpans = 0;
            foreach (SupportRow support in inputData.Supports)
			{
				_numberOfFemSpans = _numberOfFemSpans + GetNumberOfFemSpans(support);
			}

			// With fewer than two restraints the beam cannot be held in place, so the analysis is
			// refused instead of being handed to the solver.
			if (_numberOfFemSpans < 2)
			{
				throw new Exception((string)GetLevitatingBeamMessage());
			}

			//Young's modulus
			 _supportElasticityModulus = GetCellValue(GetModulusOfElasticity(((MaterialSelector)GetConcreteMaterial(element)).Selected));

            // The section parameters are computed from the element and go into the FEM input
            // together with the modulus.
            _secParams = EC2.Calculation.SectionParametersCalculator.Calculate(element);

            // Self weight uses the concrete unit weight and gammaG; a gammaG of 0 adds no self
            // weight at all.
            _inputDataForCalc = _generator.GenerateInputDataToFEM(inputData, _supportElasticityModulus, _secParams, considerSelfWeight, gammaG, GetCellValue(GetSelfWeight(((MaterialSelector)GetConcreteMaterial(element)).Selected)));
			// The result's BendingMomentDiagrams and ShearForceDiagrams are indexed like
			// inputData.Cases, which the split loop below relies on.
			_result = _calc.Calculate(DivisionsPerSpan, _inputDataForCalc, inputData.Supports);

            _kombinator = new Kombinator();

			// Seven coefficient tables are registered: three ULS tables, then four SLS tables for
			// deflection and cracking.
			_kombinator.AddCoeffTable(general.ULSConcreteEurocode2PersistentOrTransient);
			_kombinator.AddCoeffTable(general.ULSConcreteEurocode2SeismicLoading);
			_kombinator.AddCoeffTable(general.ULSConcreteEurocode2Accidental);
			_kombinator.AddCoeffTable(general.SLSDeflectionConcreteEurocode2QuasiPermanent);
			_kombinator.AddCoeffTable(general.SLSDeflectionConcreteEurocode2Frequent);
			_kombinator.AddCoeffTable(general.SLSDeflectionConcreteEurocode2Characteristic);
			_kombinator.AddCoeffTable(general.SLSCrackingConcreteEurocode2QuasiPermanent);

			// The simultaneity table from the beam input is set, and simultaneity is switched on,
			// before Combinate runs.
			_kombinator.SimultaneityTable = inputData.SimultaneityTable;

			_kombinator.Simultaneous = true;

			_loadCases = inputData.Cases.ToList<ILoadCase>();

			_combinations = _kombinator.Combinate(_loadCases);

			_result.Combinations = new List<EC2.Data.MultispanBeam.Combination>();
            _combCounter = 0;
            // Each combination is copied into the beam data model. The SLS limit state maps to SLS
            // and every other type maps to ULS. The prefix += gives Ids 1, 2, 3 and so on, in list
            // order.
            foreach (ICombination comb in _combinations)
            {
                EC2.Data.MultispanBeam.Combination _comb;
                _comb = new EC2.Data.MultispanBeam.Combination();
                _comb.FinalFactors = comb.FinalFactors;
                _comb.Type = (comb.Type == LimitStateType.SLS ? LoadCaseType.SLS : LoadCaseType.ULS);
                _comb.Id = _combCounter += 1;
                _result.Combinations.Add(_comb);
            }

			// The load cases are kept in the result next to the combinations, so both are
			// available alongside the diagrams.
			_result.Cases = inputData.Cases.ToList<CaseRow>();

			// One diagram is built per combination, from the per-case diagrams, in the same order
			// as Combinations.
			_result.BendingMomentDiagramsFromCombinations = ConectedDiagramCalculator.CalculateForCombinations(_result.Combinations, _result.BendingMomentDiagrams);
			_result.ShearForceDiagramsFromCombinations = ConectedDiagramCalculator.CalculateForCombinations(_result.Combinations, _result.ShearForceDiagrams);

            // The lists without a suffix collect ULS diagrams, and the C lists collect SLS
            // diagrams, for the envelopes below.
            _bendingMoments = new List<List<Point>>();
			_shearForces = new List<List<Point>>();

			_bendingMomentsC = new List<List<Point>>();
			_shearForcesC = new List<List<Point>>();

			// SLS load cases go into the C lists and cases of every other type go into the ULS
			// lists, so each envelope covers single cases as well as combinations.
			for (Int32 _iLoadgroup = 0; _iLoadgroup < inputData.Cases.Count; _iLoadgroup++)
			{
				if (inputData.Cases[_iLoadgroup].CaseType == LoadCaseType.SLS)
				{
					_bendingMomentsC.Add(_result.BendingMomentDiagrams[_iLoadgroup]);
					_shearForcesC.Add(_result.ShearForceDiagrams[_iLoadgroup]);
				}
				else
				{
					_bendingMoments.Add(_result.BendingMomentDiagrams[_iLoadgroup]);
					_shearForces.Add(_result.ShearForceDiagrams[_iLoadgroup]);
				}
			}

			// Index i of Combinations matches index i of the diagrams built from them.
			for (Int32 _iCombination = 0; _iCombination < _result.Combinations.Count; _iCombination++)
			{
				// Combination diagrams are added after the single-case diagrams, using the SLS or
				// ULS type set when the combinations were copied.
				if (_result.Combinations[_iCombination].Type == LoadCaseType.SLS)
				{
					_bendingMomentsC.Add(_result.BendingMomentDiagramsFromCombinations[_iCombination]);
					_shearForcesC.Add(_result.ShearForceDiagramsFromCombinations[_iCombination]);
				}
				else
				{
					_bendingMoments.Add(_result.BendingMomentDiagramsFromCombinations[_iCombination]);
					_shearForces.Add(_result.ShearForceDiagramsFromCombinations[_iCombination]);
				}
			}

			// Each envelope is taken over all cases and combinations of its limit state,
			// separately for bending moment and shear force.
			_result.BendingMomentEnvelopeUls = EnvelopeCalculator.Calculate(_bendingMoments);
			_result.BendingMomentEnvelopeSls = EnvelopeCalculator.Calculate(_bendingMomentsC);
			_result.ShearForceEnvelopeUls = EnvelopeCalculator.Calculate(_shearForces);
			_result.ShearForceEnvelopeSls = EnvelopeCalculator.Calculate(_shearForcesC);

			return _result;
		}

		/// <summary>
		/// How many restraints across the beam a support gives: a pinned support holds the
		/// displacement, a fixed one also the rotation, a cantilever end nothing.
		/// </summary>
		private static Int32 GetNumberOfFemSpans(object support)
		{
			switch (GetSupportType(support))
			{
				case SupportType.Pinned: return 1;
				case SupportType.Fixed: return 2;
				// Any support type other than pinned or fixed adds no restraint to the count.
				default: return 0;
			}
		}
		#endregion
		#endregion


	}
}
