using EC2.Data;

namespace EC2.Math
{
    // Small holders the calculator's pieces use and no file declares, written from their uses.
    public static partial class Calculator
    {
        /// <summary>Shear state of the beam at one position (Calculator.MainBarAreas, .VerticalForceReinforcement).</summary>
        private struct ShearState
        {
            public double Length;
            public double Shear;
            public double Vrdc;
            public double Shear0;
            public double MaxCriticalShear;
            public double Boundary;
            public bool HasZone;
            public double Position;
            public bool IsStressTooBig;
        }

        /// <summary>One stirrup zone: its length, its spacing and its stirrup count (Calculator.ColumnStirrupZones).</summary>
        private class StirrupZone
        {
            public double Length;
            public double Spacing;
            public int Count;
        }

        /// <summary>One warning of the warnings collector: its text and the case it names.</summary>
        private class CalculationWarning
        {
            public string Text;
            public object CaseName;
        }
    
        /// <summary>The warnings collector's recording side (its list and ShowWarnings are in Calculator.StressAndCrack).
        /// Between Begin/Start/StartGroup and End/Stop/FinishGroup/Clear the inner calculations add to the
        /// outer list and their own clearing and showing are skipped, so the outermost run shows every warning once.</summary>
        private partial class WarningCollector
        {
            private System.Collections.Generic.List<CalculationWarning> warnings;
            private int depth;

            public void Begin() { depth++; }
            public void End() { if (depth > 0) depth--; }
            public void Start() { Begin(); }
            public void Stop() { End(); }
            public void StartGroup() { Begin(); }
            public void FinishGroup() { End(); }

            public void AddWarning(string text, object caseName)
            {
                warnings.Add(new CalculationWarning { Text = text, CaseName = caseName });
            }
            public void AddError(string text, object caseName) { AddWarning(text, caseName); }

            // Clears the collected warnings (after they were shown, or before a new run), except inside a group.
            public void ClearWarnings(bool shown) { if (depth == 0) warnings.Clear(); }
            // Ends the group Begin began (Calculator.VerticalForceReinforcement); its warnings stay for the outer run to show.
            public void Clear() { End(); }
            public int Depth { get { return depth; } }
            // Shows the warnings at the outermost calculation only (Calculator.Calculate); a nested one leaves them to it.
            // The calculation hands in the depth it began at, so a group that a throw left open ends here.
            public int ShowWarningsOnce(int startDepth) { depth = startDepth; return depth > 0 ? 0 : ShowWarnings(); }
            public void Reset() { ClearWarnings(false); }
        }

        public partial class ColumnAreaSet
        {
            // Position limit of the set; the constructor starts it at +infinity.
            private double FDHBKPPFGLPGLNCBFOFMFFAFDBMBCJIEHNBI;
        }

        /// <summary>Which buckling set a buckling context reads (Y or Z direction, shape or section).</summary>
        internal enum BucklingOptions { Y, Z, Shape, Section, Column }

        /// <summary>The direction an interaction point is computed in (Calculator.BucklingReinforcement, .CallHelpers.ShearAndMessages).</summary>
        internal enum CalculationDirection { First, Second, Third, Fourth, Fifth, Sixth, Seventh }

        /// <summary>How the biaxial design raises the reinforcement in each step (Calculator.BiaxialBending).</summary>
        internal enum ReinforcementIncrement { FirstDirection, SecondDirection, MomentUtilization, SectionProportion, MomentProportion, MomentAndSectionProportion }

        /// <summary>Length, stirrup count and largest spacing of one stirrup zone (Calculator.BeamStirrupZones).</summary>
        private class SpacingData
        {
            public double Length;
            public int Number;
            public double SpacingMax;
        }

        /// <summary>Forces of one direction with its buckling data (Calculator.SecondOrderEffects).</summary>
        private class ForcesData
        {
            public BucklingData Buckling;
            public BucklingOptions Direction;
            public LoadData Forces;
            public bool IsActive;
            public bool IsImperfectionConsidered;
            // What Calculator.SecondOrderEffects works out for the direction: the added force DD and the second-order eccentricity E2.
            public double DD, E2;
        }

        /// <summary>Results kept between the column calculations (Calculator.ColumnAndMultispanStatic).</summary>
        private class CalculationCache
        {
        }
    }
}
