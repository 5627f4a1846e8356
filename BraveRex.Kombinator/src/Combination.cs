/*
 * Holds one combination as a limit-state type plus an array of final factors that a grid binds to
 * by index, such as FinalFactors[0].
 */
using System;
using System.Linq;
using BraveRex.Kombinator.Interfaces;

namespace BraveRex.Kombinator
{
    public class Combination : ICombination
    {
        public Combination()
        {
        }

        /// <summary>
        /// Allocates a zero-filled factor array of the given length.
        /// </summary>
        public Combination(int factorsCount, LimitStateType type)
        {
            FinalFactors = new double[factorsCount];
            this.Type = type;
        }

        public Combination(double[] finalFactors, LimitStateType type)
        {
            // Keeps the caller's array itself, so later edits to it show here.
            this.FinalFactors = finalFactors;
            this.Type = type;
        }

        public LimitStateType Type { get; set; }
        public double[] FinalFactors { get; set; }

        public override string ToString()
        {
            return this.Type.ToString() + " " + string.Join(" ", this.FinalFactors);
        }

        public Combination DeepClone()
        {
            Combination newCombination = new Combination();
            newCombination.Type = this.Type;
            // Copies the array so the clone's factors change independently.
            newCombination.FinalFactors = (double[])this.FinalFactors.Clone();
            return newCombination;
        }

        /// <summary>
        /// Always empty, so a column bound to ExtendedName shows blank.
        /// </summary>
        public string ExtendedName { get { return string.Empty; } }
    }
}
