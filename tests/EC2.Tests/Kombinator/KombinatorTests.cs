using System;
using System.Collections.Generic;
using System.Linq;
using BraveRex.Kombinator;
using BraveRex.Kombinator.Interfaces;
using BraveRex.Kombinator.Tables;
using Xunit;

namespace EC2.Tests.Kombinator
{
    public class KombinatorTests
    {
        /// <summary>
        /// The minimal ILoadCase. Index is the position in the list, which is also the position of
        /// the case's factor in FinalFactors.
        /// </summary>
        private class Case : ILoadCase
        {
            public Case(int index, LoadCaseNature nature, LoadCaseExType type = LoadCaseExType.SimpleCase)
            {
                Index = index;
                CaseNature = nature;
                CaseExType = type;
            }
            public LoadCaseExType CaseExType { get; }
            public LoadCaseNature CaseNature { get; }
            public string ExtendedName => "";
            public int Index { get; }
        }

        /// <summary>
        /// natures[i] gets index i, so FinalFactors[i] belongs to natures[i].
        /// </summary>
        private static List<ILoadCase> Cases(params LoadCaseNature[] natures)
        {
            return natures.Select((n, i) => (ILoadCase)new Case(i, n)).ToList();
        }

        private static BraveRex.Kombinator.Kombinator Create(params CoefficientsTableType[] types)
        {
            var kombinator = new BraveRex.Kombinator.Kombinator();
            foreach (var type in types)
                kombinator.AddCoeffTable(CoefficientsTableFactory.Get(type));
            return kombinator;
        }

        /// <summary>
        /// Rounding to 6 decimals keeps float noise from splitting equal factors. The invariant
        /// culture keeps "1.35" from becoming "1,35" on a comma locale.
        /// </summary>
        private static string Key(ICombination c)
        {
            return c.Type + ":" + string.Join("/", c.FinalFactors.Select(f => System.Math.Round(f, 6).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void CombinatesPermanentAndVariableCasesPerTable()
        {
            var kombinator = Create(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient,
                CoefficientsTableType.SLSDeflectionConcreteEurocode2Characteristic);
            var cases = Cases(LoadCaseNature.DeadLoad, LoadCaseNature.LiveLoadA);
            // This DesignCase stays at factor 0 in every expected combination below.
            cases.Add(new Case(2, LoadCaseNature.Snow, LoadCaseExType.DesignCase));

            var keys = kombinator.Combinate(cases).Select(Key).ToList();

            // Both sides are sorted, so only the set and its size count. ULS: dead 1 or 1.35 times
            // live 0, 1.05 or 1.5 gives 6. SLS: dead 1 with live 0, 0.7 or 1 gives 3.
            Assert.Equal(new[]
            {
                "ULS:1/0/0", "ULS:1.35/0/0", "ULS:1/1.05/0", "ULS:1.35/1.05/0", "ULS:1/1.5/0", "ULS:1.35/1.5/0",
                "SLS:1/0/0", "SLS:1/0.7/0", "SLS:1/1/0",
            }.OrderBy(k => k), keys.OrderBy(k => k));
        }

        [Fact]
        public void MandatoryMainVariableDropsAllAccompanyingCombinations()
        {
            var kombinator = Create(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient);
            // Every combination that has a variable must then have one at its main factor 1.5.
            // "1/0.9/0.75" has both accompanying, and "1/0.9/0" has only an accompanying one.
            kombinator.IsMainVariableMandatory = true;

            var keys = kombinator.Combinate(Cases(LoadCaseNature.Prestress, LoadCaseNature.Wind, LoadCaseNature.Snow)).Select(Key).ToList();

            Assert.Contains("ULS:1/0/0", keys);
            Assert.Contains("ULS:1/1.5/0.75", keys);
            Assert.Contains("ULS:1/0.9/1.5", keys);
            Assert.DoesNotContain("ULS:1/0.9/0.75", keys);
            Assert.DoesNotContain("ULS:1/0.9/0", keys);
        }

        [Fact]
        public void ValidationRejectsMissingPermanentAndTooManyCases()
        {
            var kombinator = Create(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient);

            // Combinate throws a plain Exception, so only the words of the message tell the cases
            // apart.
            var e = Assert.Throws<Exception>(() => kombinator.Combinate(Cases(LoadCaseNature.Wind)));
            Assert.Contains("permanent", e.Message);
            e = Assert.Throws<Exception>(() => kombinator.Combinate(Cases(Enumerable.Repeat(LoadCaseNature.SoilPressures, 14).ToArray())));
            Assert.Contains("permanent", e.Message);
            // One permanent case does not help once there are fourteen variable ones.
            e = Assert.Throws<Exception>(() => kombinator.Combinate(Cases(new[] { LoadCaseNature.DeadLoad }.Concat(Enumerable.Repeat(LoadCaseNature.Snow, 14)).ToArray())));
            Assert.Contains("variable", e.Message);
            // An empty list gives no combinations instead of the permanent-case error.
            Assert.Empty(kombinator.Combinate(new List<ILoadCase>()));
        }

        [Fact]
        public void SimultaneityTableExcludesPairsWhenSwitchedOn()
        {
            var kombinator = Create(CoefficientsTableType.ULSConcreteEurocode2PersistentOrTransient);
            var cases = Cases(LoadCaseNature.DeadLoad, LoadCaseNature.Wind, LoadCaseNature.Wind);
            // A 0 at [i][j] keeps cases i and j apart. Here only the two wind cases exclude each
            // other, and the table is symmetric.
            kombinator.SimultaneityTable = new[] { new byte[] { 1, 1, 1 }, new byte[] { 1, 1, 0 }, new byte[] { 1, 0, 1 } };

            // While Simultaneous is false the table is ignored, so the two winds still act
            // together.
            Assert.Contains(kombinator.Combinate(cases), c => c.FinalFactors[1] != 0 && c.FinalFactors[2] != 0);

            kombinator.Simultaneous = true;
            var combinations = kombinator.Combinate(cases);
            Assert.DoesNotContain(combinations, c => c.FinalFactors[1] != 0 && c.FinalFactors[2] != 0);
            // With the pair excluded, each wind still appears alone as the main variable.
            Assert.Contains(combinations, c => c.FinalFactors[1] == 1.5);
            Assert.Contains(combinations, c => c.FinalFactors[2] == 1.5);
        }

        [Fact]
        public void FactoryBuildsEachTableWithItsLimitState()
        {
            // Every enum value must map to a table whose limit state matches the prefix of its
            // name.
            foreach (CoefficientsTableType type in Enum.GetValues(typeof(CoefficientsTableType)))
                Assert.Equal(type.ToString().StartsWith("ULS") ? LimitStateType.ULS : LimitStateType.SLS, CoefficientsTableFactory.Get(type).Type);
            // An undefined value gives null, not an exception.
            Assert.Null(CoefficientsTableFactory.Get((CoefficientsTableType)99));

            var frequent = CoefficientsTableFactory.Get(CoefficientsTableType.SLSDeflectionConcreteEurocode2Frequent).GetRow(LoadCaseNature.LiveLoadE);
            Assert.Equal(0.9, frequent.CombinationCoefficientsMain);
            Assert.Equal(0.8, frequent.CombinationCoefficientsAccompanying);
            Assert.Equal(0.0, CoefficientsTableFactory.Get(CoefficientsTableType.ULSConcreteEurocode2Accidental).GetRow(LoadCaseNature.Earthquake).SafetyFactorUnfavourable);
        }
    }
}
