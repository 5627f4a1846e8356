/*
 * Builds load combinations from a list of load cases and the coefficient tables added beforehand.
 * Combinate records the positions of simple permanent and variable cases and checks their counts.
 * For each table it then runs several GenerateCombinations passes: a permanent-only pass, an
 * optional pass with every variable case accompanying, and one pass per variable nature acting as
 * main. Each pass reads favourable or unfavourable choices from the shared bit table signPatterns
 * and writes each factor at the case's position in the input list. AddCombination drops repeats by
 * their string key and, when Simultaneous is on, any combination that pairs excluded cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraveRex.Kombinator.Interfaces;
using LoadCaseHelper = BraveRex.Kombinator.Controls.ILoadCaseEx;

namespace BraveRex.Kombinator
{
    public sealed class Kombinator
    {
        /// <summary>
        /// Shared by all instances. signPatterns[row, col] is true when bit col of row is set, so
        /// each row encodes one unfavourable or favourable choice per case.
        /// </summary>
        private static readonly bool[,] signPatterns;
        /// <summary>
        /// ValidateLoadCases checks against these limits. They also size signPatterns, which grows
        /// as 2^n rows.
        /// </summary>
        public static readonly int MaxPermanentLoadsNumber;
        public static readonly int MaxVariableLoadsNumber;
        /// <summary>
        /// When set, CombinateTable skips the all-accompanying pass.
        /// </summary>
        private bool isMainVariableMandatory;
        private List<ICoefficientsTable> coefficientTables;
        /// <summary>
        /// These are positions in the list given to Combinate, not counts. FinalFactors is indexed
        /// by these positions.
        /// </summary>
        private List<int> permanentIndices;
        private List<int> variableIndices;
        /// <summary>
        /// Combinate creates these anew on each call, so AddCombination works only after Combinate
        /// has reset them.
        /// </summary>
        private HashSet<string> combinationKeys;
        private List<ICombination> combinations;
        /// <summary>
        /// Read as simultaneityTable[i][j] for load case positions i &lt; j, so only the upper
        /// triangle matters. A 0 entry means the two cases may not act together.
        /// </summary>
        private byte[][] simultaneityTable;
        private bool simultaneous;

        public bool IsMainVariableMandatory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => isMainVariableMandatory;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => isMainVariableMandatory = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCoeffTable(ICoefficientsTable table) => coefficientTables.Add(table);

        public byte[][] SimultaneityTable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => simultaneityTable;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => simultaneityTable = value;
        }

        /// <summary>
        /// Switches on the simultaneity table: only then are pairs that it excludes dropped.
        /// </summary>
        public bool Simultaneous
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => simultaneous;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => simultaneous = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Kombinator()
        {
            MaxPermanentLoadsNumber = 13;
            MaxVariableLoadsNumber = 13;

            var size = Math.Max(MaxPermanentLoadsNumber, MaxVariableLoadsNumber);
            // 1 << 13 gives 8192 rows, one for every sign pattern of up to 13 cases.
            signPatterns = new bool[1 << size, size];
            FillPatterns(signPatterns, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FillPatterns(bool[,] x, int offset)
        {
            for (var row = 0; row < x.GetLength(0); row++)
            {
                var us = row + offset;
                for (var col = 0; col < x.GetLength(1); col++)
                {
                    // Row 5 (binary 101) gives true, false, true in columns 0 to 2, so each row
                    // stands for a different set of unfavourable cases.
                    x[row, col] = ((us & (1 << col)) > 0)
                        ? true
                        : false;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ICombination> Combinate(List<ILoadCase> loadCases)
        {
            // The order matters here: the split fills the index lists that validation and every
            // pass read.
            SplitLoadCases(loadCases);
            ValidateLoadCases();

            {
                combinationKeys = new HashSet<string>();
                combinations = new List<ICombination>();
            }

            // If validation passed with no permanent cases, there are no variable cases either, so
            // an empty list is returned.
            if (permanentIndices.Count > 0)
            {
                foreach (var table in coefficientTables)
                {
                    CombinateTable(table, loadCases);
                }
            }

            return combinations;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SplitLoadCases(List<ILoadCase> loadCases)
        {
            {
                permanentIndices.Clear();
                variableIndices.Clear();
            }

            for (var i = 0; i < loadCases.Count; i++)
            {
                // Only simple cases take part. Other case types keep their list position but get
                // no factor written.
                if (loadCases[i].CaseExType == LoadCaseExType.SimpleCase)
                {
                    if (LoadCaseHelper.IsPermanent(loadCases[i]))
                    {
                        permanentIndices.Add(i);
                    }
                    else
                    {
                        variableIndices.Add(i);
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ValidateLoadCases()
        {
            if (permanentIndices.Count < 1 && variableIndices.Count > 0)
            {
                // Generation runs only when permanent cases exist, so variable cases alone would
                // otherwise produce nothing without notice.
                throw new Exception(Properties.Resources.Error_AtLeastOnePermamentLoadCaseMustBeDefined);
            }

            // These limits keep 1 << count within the 8192 rows and 13 columns of signPatterns.
            if (permanentIndices.Count > MaxPermanentLoadsNumber)
            {
                throw new Exception(Properties.Resources.Error_ExceededTheMaximumAllowableNumberOfPermamentLoadCases);
            }

            if (variableIndices.Count > MaxVariableLoadsNumber)
            {
                throw new Exception(Properties.Resources.Error_ExceededTheMaximumAllowableNumberOfVariableLoadCases);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CombinateTable(ICoefficientsTable table, List<ILoadCase> loadCases)
        {
            // The base pass adds the permanent-only combinations.
            GenerateCombinations(table, loadCases, true, LoadCaseNature.DeadLoad, false);

            // With the flag set, this pass would keep nothing: it never applies a main
            // coefficient, so hasMainVariable stays false.
            if (!IsMainVariableMandatory)
            {
                GenerateCombinations(table, loadCases, false, LoadCaseNature.DeadLoad, false);
            }

            // Each nature that has a non-permanent case gets one pass as main; all other variable
            // cases take the accompanying coefficient. Several cases of the main nature all take
            // the main coefficient.
            foreach (var nature in (LoadCaseNature[])Enum.GetValues(typeof(LoadCaseNature)))
            {
                if (loadCases.Any(x => x.CaseNature == nature && !LoadCaseHelper.IsPermanent(x)))
                {
                    GenerateCombinations(table, loadCases, false, nature, true);
                }
            }
        }

        /// <summary>
        /// For every permanent sign pattern the base pass adds the permanent-only combination, and
        /// the other passes add one variant for each variable sign pattern. For example, 2
        /// permanent and 3 variable cases give 4 permanent-only combinations, and 4 × 8 = 32
        /// variants per further pass, before duplicates are dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GenerateCombinations(ICoefficientsTable table, List<ILoadCase> loadCases, bool isBasePass, LoadCaseNature mainNature, bool useMainCoefficient = true)
        {
            var permanentCount = permanentIndices.Count();
            // Within the 13-case limit this is at most 8192 patterns, each used as a row index
            // into signPatterns.
            var permanentVariants = 1 << permanentCount;

            var variableCount = variableIndices.Count();
            var variableVariants = 1 << variableCount;

            for (var i = 0; i < permanentVariants; i++)
            {
                var combination = new Combination(loadCases.Count, table.Type);
                for (var j = 0; j < permanentCount; j++)
                {
                    var index = permanentIndices[j];
                    var loadCase = loadCases[index];

                    double factor;

                    // If bit j of pattern i is set, the case takes its unfavourable factor; if
                    // clear, its favourable one.
                    if (signPatterns[i, j])
                    {
                        factor = table.GetRow(loadCase.CaseNature).SafetyFactorUnfavourable;
                    }
                    else
                    {
                        factor = table.GetRow(loadCase.CaseNature).SafetyFactorFavourable;
                    }

                    combination.FinalFactors[index] = factor;
                }

                if (isBasePass)
                {
                    // Permanent-only combinations skip the variable loop entirely.
                    AddCombination(combination);
                    continue;
                }

                for (var k = 0; k < variableVariants; k++)
                {
                    // Every variable pattern k starts from a DeepClone of the same permanent-only
                    // combination.
                    var variant = combination.DeepClone();

                    var hasMainVariable = false;

                    for (var m = 0; m < variableCount; m++)
                    {
                        var index = variableIndices[m];
                        var loadCase = loadCases[index];

                        var factor = 0D;

                        if (signPatterns[k, m])
                        {
                            factor = table.GetRow(loadCase.CaseNature).SafetyFactorUnfavourable;
                        }
                        else
                        {
                            factor = table.GetRow(loadCase.CaseNature).SafetyFactorFavourable;
                        }

                        if (loadCase.CaseNature == mainNature && useMainCoefficient)
                        {
                            factor *= table.GetRow(loadCase.CaseNature).CombinationCoefficientsMain;

                            // A favourable factor of 0 stays 0 here, so that variant does not
                            // count as having the main variable.
                            if (factor != 0)
                            {
                                hasMainVariable = true;
                            }
                        }
                        else
                        {
                            // For example, an unfavourable factor of 1.5 with an accompanying
                            // coefficient of 0.7 gives 1.05.
                            factor *= table.GetRow(loadCase.CaseNature).CombinationCoefficientsAccompanying;
                        }

                        variant.FinalFactors[index] = factor;
                    }

                    // When the flag is set, a variant is kept only if a main coefficient was
                    // applied and gave a nonzero factor. The base pass still adds the permanent-only
                    // combinations either way.
                    if (!IsMainVariableMandatory || (IsMainVariableMandatory && hasMainVariable))
                    {
                        AddCombination(variant);
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCombination(Combination combination)
        {
            // Duplicates are judged by the ToString text alone, across all passes and tables of
            // one Combinate call. The first one added is kept.
            if (combinationKeys.Contains(combination.ToString()))
            {
                return;
            }

            if (simultaneous && simultaneityTable != null)
            {
                // Factor positions are load case positions, so the table rows must follow the
                // order of the list given to Combinate.
                for (var i = 0; i < simultaneityTable.Length; i++)
                {
                    //Unnecessary loads
                    if (combination.FinalFactors[i] == 0)
                    {
                        // A zero factor means the case is absent from this combination, so it
                        // cannot clash with any other case.
                        continue;
                    }

                    for (var j = i + 1; j < simultaneityTable.Length; j++)
                    {
                        //Unnecessary loads
                        if (combination.FinalFactors[j] == 0)
                        {
                            continue;
                        }

                        // For factors [1.35, 0, 1.5], only the pair (0, 2) is checked; if
                        // simultaneityTable[0][2] is 0, the combination is rejected.
                        if (simultaneityTable[i][j] == 0)
                        {
                            //Exclusive loads
                            return;
                        }
                    }
                }
            }

            {
                // Rejected combinations get no key, so an identical one from a later pass is
                // checked again and rejected again.
                combinationKeys.Add(combination.ToString());
                combinations.Add(combination);
            }
        }

        /// <summary>
        /// Only the lists that persist between calls are created here. combinationKeys and
        /// combinations are created by Combinate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Kombinator()
        {
            {
                coefficientTables = new List<ICoefficientsTable>();
                permanentIndices = new List<int>();
            }

            variableIndices = new List<int>();
        }
    }
}
