/*
 * Sets up the calculator's static defaults, filters a section design's load cases, and combines
 * the design results of many load cases. It also picks one governing load case, and resets results
 * before a design run. Most of the file is thin helpers that cast an object argument and return
 * one property or resource. The shared state is the static warning collector and the zero
 * tolerance. GetValidLoadCases adds warnings to the collector, and CalculateDesign empties it at
 * the start of each run. CalculateDesign then either resets shear results or checks that a ULS
 * case exists and clears every case, loads section, material and issue data, and stores the
 * coefficients last.
 */
namespace EC2.Math 
{
    using BraveRex;
    using BraveRex.Converters;
    using BraveRex.Controls.Viewers;
    using BraveRex.Data;
    using BraveRex.ViewerDV2;
    using EC2.Data;
    using EC2.Data.Core;
    using EC2.Data.MultispanBeam;
    using EC2.Data.MultispanBeam.Database.Rows;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public static partial class Calculator
    {
        /// <summary>
        /// Type initialiser, run once before Calculator is first used; azh is called before any of
        /// the static fields below are given their values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Calculator()
        {
            azh();
            drawInteractionDiagram = null;
            doubleConverter = new DoubleDataToStringConverter(BraveRex.Properties.Resources.NoLocDef, 3);
            numberFormat = "I3 1";
            // An 8 by 21 coefficient table. A C# rectangular array initialiser requires every row
            // to have the same length, so every row holds exactly 21 values.
            interpolationTable = new double[,] { { 0.07543, 0.5502, 0.6382, 0.5045, 1.101, 13.81, -0.08699, 1.035, -5.606, -33.96, -0.03778, -0.3757, -2.716, 5.791, 40.3, 0.001138, -0.2026, 0.5184, 2.143, -0.9693, -18.01 }, { 0.02399, 0.7335, 1.441, 0.6085, 2.51, 7.034, -0.2591, 1.368, -12.41, 14.0, -0.1217, -3.083, -4.484, -1.415, -128.4, 0.002593, -1.609, 4.17, -3.965, 26.76, 191.9 }, { 0.05211, 0.4162, 2.0, 0.5482, 1.465, 2.0, 0.0, 0.6747, 0.0, 2.0, -0.04865, -0.9045, 1.34, -22.15, 14.8, -0.009884, -0.3175, 1.354, -5.685, 30.09, -29.12 }, { 0.0277, 0.7047, 1.179, 0.585, 3.679, 11.66, -0.2323, 2.038, -22.41, 1.513, -0.1032, -3.774, -11.05, 21.66, -126.1, 0.004643, -1.898, 5.864, 14.59, 23.33, 221.6 }, { 0.07424, 0.5315, -0.07919, 0.4882, 2.205, 24.67, -0.08173, 1.799, -13.24, -55.74, -0.03385, -0.7146, -6.409, 16.46, 47.39, 0.001581, -0.3347, 1.502, 8.025, -0.8643, -1.761 }, { 0.02673, -0.7355, 1.323, 0.5953, -5.497, 9.115, 0.2375, 2.569, 29.46, 71.01, -0.08796, 6.082, -13.26, 9.557, -417.1, -0.01146, -2.932, -10.61, 7.009, -123.0, 573.4 }, { 0.09228, 0.5141, -0.3878, 0.4567, 2.671, 24.09, -0.07741, 2.31, -16.75, 1.565, -0.02854, -0.8208, -7.979, 18.67, -161.4, 0.002092, -0.3946, 1.986, 7.239, 2.964, 225.7 }, { 0.03595, 0.6755, 1.265, 0.5414, 5.599, 3.774, -0.209, 2.541, -28.65, 168.9, -0.06152, -6.02, -7.987, -25.05, -789.6, 0.01654, -2.854, 11.86, -23.15, 114.9, 966.2 } };
            upperLimit = 1000000.0;
            lowerLimit = 0.01;
            // Tolerance below which GetValidLoadCases and GetCriticalLoadCase treat forces,
            // moments and areas as zero. For example, an N of 5e-7 counts as zero, while 2e-6 does
            // not.
            zeroAccuracy = 1.0e-06;
            applyCoefficientTables = true;
            assignCombinationTypes = false;
            // Stays null until CalculateDesign copies project.General.CurrentCoefficients into it
            // as its final step.
            coefficients = null;
            // Shared by every call in the type: GetValidLoadCases appends warnings to it, and
            // CalculateDesign clears it at the start of each run.
            warningCollector = new WarningCollector();
        }

        /// <summary>
        /// Returns the cases of one limit-state type (ULS or SLS) whose loads fit the design's load
        /// type. A case that fails a check is skipped with a named warning instead of stopping the
        /// run. Finding no ULS case throws, while finding no SLS case only adds a warning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Collection<LoadCase> GetValidLoadCases(ProjectData project, LoadCaseType caseType)
        {
            Collection<LoadCase> result = new Collection<LoadCase>();

            // Only section design checks produce cases; every other calculation group or type
            // gets an empty list and skips the ULS error below.
            if (project.Issue.CalcGroup != CalculationGroup.Section || project.Issue.CalcType != CalculationType.Design)
            {
                return result;
            }

            LoadsType loadType = project.Issue.Design.LoadType;

            var currentData = project.Issue.Design.Current;

            // Reset on every call, ULS included, so the flag ends true only after an SLS call
            // finds at least one valid case. A later ULS call sets it back to false.
            currentData.UseSLSLoads = false;

            // Null entries and cases of the other limit-state type are skipped without a warning.
            foreach (var loadCase in currentData.LoadCases.Cases.Items)
            {
                if (loadCase == null || loadCase.LoadType != caseType)
                {
                    continue;
                }

                // The switch uses the design's load type, not each case's own Load.Type. Cases
                // under a load type with no branch here are neither added nor warned about.
                switch (loadType)
                {
                    case LoadsType.AxialForce:
                        // Only SLS cases must have N of at least zeroAccuracy. N = 0 or N = -10
                        // gives the warning for SLS, while a ULS case is accepted with any N.
                        if (caseType == LoadCaseType.SLS && (double)loadCase.Load.N < zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.NkIsNotPositive, loadCase.Name);
                            break;
                        }

                        result.Add(loadCase);
                        break;
                    case LoadsType.SimpleBending:
                        // Mmin may be zero or negative (up to +zeroAccuracy), and Mmax zero or
                        // positive. Mmin = 2 is rejected, but Mmin = 0 with Mmax = 0 passes.
                        if ((double)loadCase.Load.Mmin > zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.MminMustBeNegative, loadCase.Name);
                            break;
                        }

                        if ((double)loadCase.Load.Mmax < -zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.MmaxMustBePositive, loadCase.Name);
                            break;
                        }

                        result.Add(loadCase);
                        break;
                    case LoadsType.AxialForceWithBending:
                        // Both N and M must be non-zero. The N check comes first, so a case with
                        // both zero gets only the N warning.
                        if (Math.Abs((double)loadCase.Load.N) < zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.NMustBeNonZero, loadCase.Name);
                            break;
                        }

                        if (Math.Abs((double)loadCase.Load.M) < zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.MMustBeNonZero, loadCase.Name);
                            break;
                        }

                        result.Add(loadCase);
                        break;
                    case LoadsType.AxialForceWithBiaxialBending:
                        // Rejected only when N, My and Mz are all zero. N = 0 with My = 5 is
                        // accepted.
                        if (Math.Abs((double)loadCase.Load.My) < zeroAccuracy && Math.Abs((double)loadCase.Load.Mz) < zeroAccuracy && Math.Abs((double)loadCase.Load.N) < zeroAccuracy)
                        {
                            warningCollector.AddWarning(EC2.Properties.Resources.NMustBeNonZeroIfMyMzAreZero, loadCase.Name);
                            break;
                        }

                        result.Add(loadCase);
                        break;
                }
            }

            // An empty ULS list ends the design with an exception. An empty SLS list adds a
            // warning with no case name and returns the empty list.
            if (result.Count == 0)
            {
                switch (caseType)
                {
                    case LoadCaseType.ULS:
                        throw new Exception(EC2.Properties.Resources.NoULSCases);
                    case LoadCaseType.SLS:
                        warningCollector.AddWarning(EC2.Properties.Resources.NoSLSLoad, null);
                        break;
                }
            }
            else
            {
                switch (caseType)
                {
                    case LoadCaseType.SLS:
                        currentData.UseSLSLoads = true;
                        break;
                }
            }

            return result;
        }


        /// <summary>
        /// Builds a new ULS case holding the envelope of all cases: the largest required area of
        /// each bar group and the largest strains and compression height. It also marks, on the
        /// source cases, which case governed each area. The load type of the first case is used for
        /// every case in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LoadCase GetCriticalLoadCase(Collection<LoadCase> loadCases, SectionType sectionType)
        {
            if (loadCases == null || loadCases.Count == 0)
            {
                return null;
            }

            var spanLC = loadCases[0];
            var loadType = spanLC.Load.Type;

            var criticalLC = new LoadCase(LoadCaseType.ULS) { Load = { Type = loadType } };

            // One slot per area, in this order: 0 As, 1 As1, 2 As2, 3 As3, 4 As4. The index is
            // later passed to SetToCriticalForAs.
            var critLCsForAs = new LoadCase[5];

            foreach (var loadCase in loadCases)
            {
                var spanArea = loadCase.Area;
                var criticalArea = criticalLC.Area;

                switch (loadType)
                {
                    case LoadsType.AxialForce:
                        // The strict comparison keeps the earliest case on ties. For As values of
                        // 3, 5 and 5, the second case is marked.
                        if ((double)spanArea.As > (double)criticalArea.As)
                        {
                            criticalArea.As = spanArea.As;
                            critLCsForAs[0] = loadCase;  // a szukseges As-hoz tartozo BC
                        }

                        break;
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        if ((double)spanArea.As1 > (double)criticalArea.As1)
                        {
                            criticalArea.As1 = spanArea.As1;
                            criticalArea.IsTension1 = spanArea.IsTension1;
                            critLCsForAs[1] = loadCase;  // a szukseges As ut-hoz tartozo BC
                        }

                        if ((double)spanArea.As2 > (double)criticalArea.As2)
                        {
                            criticalArea.As2 = spanArea.As2;
                            criticalArea.IsTension2 = spanArea.IsTension2;
                            critLCsForAs[2] = loadCase;  // a szukseges As fo-hoz tartozo BC
                        }

                        // Keeps the smallest non-zero Asmin. The first value is adopted while the
                        // envelope is still zero, and later zero values are ignored. The sequence
                        // 0, 4, 2 gives 0, then 4, then 2.
                        if ((double)criticalArea.Asmin < zeroAccuracy)
                        {
                            criticalArea.Asmin = spanArea.Asmin;
                        }
                        else if ((double)spanArea.Asmin > zeroAccuracy)
                        {
                            criticalArea.Asmin = (DataCell)Math.Min((double)spanArea.Asmin, (double)criticalArea.Asmin);
                        }

                        break;
                    case LoadsType.AxialForceWithBiaxialBending:
                        // Rectangular tracks As1 and As2, T adds As3, and L and H add As3 and As4.
                        // Circular and polygonal sections use the single As. Any other section
                        // type tracks no area.
                        switch (sectionType)
                        {
                            case SectionType.Rectangular:
                            case SectionType.TShape:
                            case SectionType.LShape:
                            case SectionType.HShape:
                                if (sectionType == SectionType.LShape || sectionType == SectionType.HShape)
                                {
                                    if ((double)spanArea.As4 > (double)criticalArea.As4)
                                    {
                                        criticalArea.As4 = spanArea.As4;
                                        critLCsForAs[4] = loadCase;
                                    }
                                }

                                if (sectionType != SectionType.Rectangular)
                                {
                                    if ((double)spanArea.As3 > (double)criticalArea.As3)
                                    {
                                        criticalArea.As3 = spanArea.As3;
                                        critLCsForAs[3] = loadCase;
                                    }
                                }

                                if ((double)spanArea.As1 > (double)criticalArea.As1)
                                {
                                    criticalArea.As1 = spanArea.As1;
                                    critLCsForAs[1] = loadCase;
                                }

                                if ((double)spanArea.As2 > (double)criticalArea.As2)
                                {
                                    criticalArea.As2 = spanArea.As2;
                                    critLCsForAs[2] = loadCase;
                                }

                                break;
                            case SectionType.Circular:
                            case SectionType.Polygonal:
                                if ((double)spanArea.As > (double)criticalArea.As)
                                {
                                    criticalArea.As = spanArea.As;
                                    critLCsForAs[0] = loadCase;
                                }

                                break;
                        }

                        break;
                }

                // These maxima are taken over every case, apart from the area choice above. The
                // strains and the compression height can therefore come from different cases.
                var criticalResult = criticalLC.Result;
                var spanResult = loadCase.Result;

                criticalResult.StrainsInConcrete = (DataCell)Math.Max((double)spanResult.StrainsInConcrete, (double)criticalResult.StrainsInConcrete);
                criticalResult.CompressionZoneHeight = (DataCell)Math.Max((double)spanResult.CompressionZoneHeight, (double)criticalResult.CompressionZoneHeight);
                criticalResult.StrainsInSteel1 = (DataCell)Math.Max((double)spanResult.StrainsInSteel1, (double)criticalResult.StrainsInSteel1);
                criticalResult.StrainsInSteel2 = (DataCell)Math.Max((double)spanResult.StrainsInSteel2, (double)criticalResult.StrainsInSteel2);
            }

            // Each case that won a slot is marked once per slot it won, so one case may be marked
            // for several areas. Slots that no case won stay null and are skipped.
            for (int i = 0; i < 5; ++i)
            {
                var lc = critLCsForAs[i];
                if (lc != null)
                {
                    lc.SetToCriticalForAs(i);
                }
            }

            return criticalLC;
        }


        /// <summary>
        /// Returns the case with the largest reinforcement sum (or total As) when byReinforcement
        /// is true, and the largest crack width otherwise. The first case is the default, so it is
        /// returned when no value exceeds zero. This includes every biaxial-bending list, since
        /// that load type leaves the value at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LoadCase GetGoverningLoadCase(Collection<LoadCase> loadCases, bool byReinforcement)
        {
            if (loadCases == null || loadCases.Count == 0)
            {
                return null;
            }

            var spanLC = loadCases[0];
            var loadType = spanLC.Load.Type;

            var criticalValue = 0.0;

            foreach (var loadCase in loadCases)
            {
                var spanArea = loadCase.Area;
                var spanResult = loadCase.Result;

                var currentValue = 0.0;
                switch (loadType)
                {
                    case LoadsType.AxialForce:
                        currentValue = (double)(byReinforcement ? spanArea.As : spanResult.MaxCracksWidth);
                        break;
                    case LoadsType.SimpleBending:
                    case LoadsType.AxialForceWithBending:
                        // Bending cases compare the sum of both areas. Areas of 3 + 2 = 5 and 4 +
                        // 4 = 8 make the second case governing.
                        currentValue = byReinforcement ? ((double)spanArea.As1 + (double)spanArea.As2) : spanResult.MaxCracksWidth.Value;
                        break;
                }

                if (currentValue > criticalValue)
                {
                    spanLC = loadCase;
                    criticalValue = currentValue;
                }
            }

            return spanLC;
        }

        /// <summary>
        /// Entry point of a design run, and the calls must stay in this order. Warnings are cleared
        /// first so only this run's warnings remain. The shape, materials and issue data are read
        /// after the results are reset, and the coefficients are stored last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateDesign(ProjectData project, ShapeSettings shapeSettings = null)
        {
            warningCollector.ClearWarnings(false);

            // A shear-and-torsion bundle only has its shear results reset. Every other bundle must
            // hold a ULS case.
            if (GetBundleLoadType(GetIssueNumber(project.Issue)) == LoadsType.ShearAndTorsion)
            {
                ResetShearResults(project);
            }
            else
            {
                var current = (AllCalcTypeData)GetBundleCurrent(project.Issue.Design);
                // Index 0 of the ULS cases. A null here means the list has no ULS case, and the
                // run stops with the no-ULS message.
                var ulsCase = ((BaseCaseList<LoadCase>)GetLoadCases(current))[LoadCaseType.ULS, 0];

                if (ulsCase == null)
                {
                    throw new Exception((string)GetNoULSCasesText());
                }

                CalculateAllLoadCases(project);
            }

            // When no shape settings are passed, the element's own shape data is used.
            object settings = shapeSettings;
            if (shapeSettings == null)
            {
                settings = GetShapeData(project.Element);
            }

            InvokeGetSectionData(settings);
            GetMaterialsData(project);
            GetIssueCalcDataOf(project);

            coefficients = project.General.CurrentCoefficients;
        }

        /// <summary>
        /// Clears the design results of the checkbox case and of every case in the current bundle's
        /// list. The method computes nothing itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CalculateAllLoadCases(ProjectData project)
        {
            var allCalc = (AllCalcTypeData)GetBundleCurrent(GetIssueNumber(project.Issue));

            ClearLoadCaseDesignResults(GetCaseForCheckboxes(allCalc));

            foreach (var loadCase in ((BaseCaseList<LoadCase>)GetLoadCases(allCalc)).Cases.Items)
            {
                ClearLoadCaseDesignResults(loadCase);
            }
        }

        /// <summary>
        /// Empties the shear outputs of the current bundle with new DataCells and sets
        /// IsNotRequired and the stress flag to false. Ro of the checkbox case becomes NaN rather
        /// than an empty cell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ResetShearResults(ProjectData project)
        {
            var allCalc = (AllCalcTypeData)GetBundleCurrent(GetIssueNumber(project.Issue));

            SetMaxSpacing(GetForShearCheckbox(allCalc), new DataCell());

            SetSpacing(GetForShearCheckbox(allCalc), new DataCell());

            SetVrdc(GetForShearCheckbox(allCalc), new DataCell());

            ((ShearData)GetForShearCheckbox(allCalc)).IsNotRequired = false;

            SetIsStressTooBig(GetForShearCheckbox(allCalc), false);

            SetResultRo(((LoadCase)GetCaseForCheckboxes(allCalc)).Result, ToDataCell(double.NaN));

            _ = new Interpolation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetExpertiseResultValue(Calculation.Expertise.ExpertiseResult result)
        {
            return GetExpertiseResultId(result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataCell GetSectionPrimaryValue(ColumnReinforcementSection section)
        {
            return (DataCell)GetAs1(GetSectionArea(section));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DataCell GetSectionSecondaryValue(ColumnReinforcementSection section)
        {
            return (DataCell)GetAs3(GetSectionArea(section));
        }

        /// <summary>
        /// Returns numRods1, the same field as GetFirstRodCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetRodCount1(AreaNums areaNums)
        {
            return areaNums.numRods1;
        }

        /// <summary>
        /// Returns numRods2, the same field as GetSecondRodCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetRodCount2(AreaNums areaNums)
        {
            return areaNums.numRods2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MainRodType GetMainRodType(MainRodData mainRodData)
        {
            return GetRodType(mainRodData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetMainRodLength(MainRodData mainRodData)
        {
            return mainRodData.Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetFirstRodCount(AreaNums areaNums)
        {
            return areaNums.numRods1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetSecondRodCount(AreaNums areaNums)
        {
            return areaNums.numRods2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetMinMaxPointValue(MinMaxPoint minMaxPoint)
        {
            return GetPointX(minMaxPoint);
        }

        /// <summary>
        /// The test is exact, so Y = 1e-12 counts as off the axis. IsOnYAxis does the same for X.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsOnXAxis(Point point)
        {
            return (point.Y == 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsOnYAxis(Point point)
        {
            return (point.X == 0);
        }

        /// <summary>
        /// This and the helpers below take object arguments and cast them. An argument of the wrong
        /// type throws InvalidCastException, and a null argument throws on the member access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnReinforcement(object issue)
        {
            return ((IssueData)issue).ColumnReinforcement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasInputDataFor(object bundle, ColumnDesignType designType)
        {
            return ((ColumnBundle)bundle).HasInputDataFor(designType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoDefinedEnvelopeMessage()
        {
            return EC2.Properties.Resources.NoDefinedEnvelope;
        }

        /// <summary>
        /// Constant predicates that return the same result on every call.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBarRowCount(object rows)
        {
            // Counts the rows only after a cast to ReadOnlyCollection<BarRow>, so any other
            // collection type fails the cast.
            return ((ReadOnlyCollection<BarRow>)rows).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNoSpansMessage()
        {
            return EC2.Properties.Resources.ErrorMsgMultispanBeamNoSpans;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SupportType GetSupportType(object support)
        {
            return ((SupportRow)support).Type;
        }

        /// <summary>
        /// Advances a non-generic enumerator; false means it has moved past the last element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLevitatingBeamMessage()
        {
            return EC2.Properties.Resources.ErrorMsgMultispanBeamLevitatingBeam;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConcreteMaterial(object element)
        {
            return ((ElementData)element).ConcreteMaterial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelfWeight(object material)
        {
            return ((BraveRex.Data.Material)material).SelfWeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCellValue(object cell)
        {
            return ((DataCell)cell).Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModulusOfElasticity(object material)
        {
            return ((BraveRex.Data.Material)material).E_cm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ToDouble(object cell)
        {
            // Casts twice, first to DataCell and then through DataCell's conversion to double, so
            // the argument must be a boxed DataCell.
            return (double)(DataCell)cell;
        }
    }
}
