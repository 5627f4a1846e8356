using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH;

namespace DecimaCalculator.Distribution
{
    /// <summary>
    /// Distributes a number of units over shares in proportion to their values.
    /// </summary>
    #pragma warning disable
    partial class ProportionalDistributor
    {
        /// <summary>
        /// Constructor hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void OnCreated(ProportionalDistributor distributor);

        private List<Share> shares;

        private double totalValue;

        /// <summary>
        /// Constructs an empty ProportionalDistributor.
        /// </summary>

        [MethodImpl(MethodImplOptions.NoInlining)]

		public ProportionalDistributor()
        {
            OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
            shares = new List<Share>();
            OnCreated(this);
        }

        /// <summary>
        /// Adds a share whose value is the absolute value of <paramref name="value"/>.
        /// </summary>
        /// <param name="value">
        /// Value of the share.
        /// </param>
        /// <returns>false if the value is too small to be taken into account.</returns>

        [MethodImpl(MethodImplOptions.NoInlining)]

		public bool AddShare(double value)
        {
            value = Math.Abs(value);
            // Values this small are rejected, so totalValue is positive once any share is added.
            if (value < 1e-07)
                return false;

            Share share = new Share();
            share.Value = value;
            shares.Add(share);

            totalValue += value;
            return true;
        }

        /// <summary>
        /// Distributes the units over the shares.
        /// </summary>
        /// <param name="units">Number of units to distribute.</param>
        /// <param name="weights">The resulting weight of each share.</param>
        /// <param name="minQuotient">The smallest quotient of value per unit over all shares.</param>
        /// <returns>The number of units distributed, or -1 if there are fewer than three shares or no value.</returns>

        [MethodImpl(MethodImplOptions.NoInlining)]

		public int Distribute(int units, out int[] weights, out double minQuotient)
        {
            // Fewer than three shares, or a near-zero total, gives -1 with null weights and a zero
            // quotient.
            if (shares.Count < 3 || totalValue < 1e-07)
            {
                weights = null;
                minQuotient = 0;
                return -1;
            }

            minQuotient = double.PositiveInfinity;
            weights = new int[shares.Count];

            // With no more units than shares, each share gets weight 2 and the share count is
            // returned, even when units is smaller.
            if (units <= shares.Count)
            {
                for (int i = shares.Count - 1; i >= 0; i--)
                {
                    weights[i] = 2;
                    if (shares[i].Quotient < minQuotient)
                        minQuotient = shares[i].Quotient;
                }
                return shares.Count;
            }

            // Units left after one per share. This is positive here because units exceeds the
            // share count.
            int extra = units - shares.Count;

            int bestDifference = int.MaxValue;
            double bestOffset = 0.5;
            // Tries rounding offsets 0, 0.05, …, 0.95 and keeps the one whose assigned total comes
            // closest to extra. Because of the strict comparison, ties go to the earliest offset.
            for (double offset = 0; offset < 1; offset += 0.05)
            {
                int difference = Math.Abs(AssignByQuota(extra, offset) - extra);
                if (difference < bestDifference)
                {
                    bestOffset = offset;
                    bestDifference = difference;
                }
            }

            // This repeats the chosen rounding, because the loop above left the counts from the
            // last offset tried rather than from the best one.
            int missing = extra - AssignByQuota(extra, bestOffset);
            // The sign stays fixed, so each pass moves missing one step toward zero and the loop
            // ends after |missing| passes.
            int step = Math.Sign(missing);
            while (Math.Abs(missing) > 0)
            {
                double best = double.NegativeInfinity;
                int chosen = -1;
                for (int i = shares.Count - 1; i >= 0; i--)
                {
                    // Highest-quotient rule: the unit goes to, or is taken from, the share whose
                    // value per unit would be highest after the change. Ties go to the highest
                    // index.
                    if (shares[i].Count + step < 0)
                        continue;
                    double quotient = shares[i].QuotientAfter(step);
                    if (quotient > best)
                    {
                        best = quotient;
                        chosen = i;
                    }
                }

                shares[chosen].Count += step;
                missing -= step;
            }

            for (int i = shares.Count - 1; i >= 0; i--)
            {
                Share share = shares[i];
                // The weight is the distributed count plus two, so it is always at least 2.
                weights[i] = share.Count + 2;
                if (shares[i].Quotient < minQuotient)
                    minQuotient = shares[i].Quotient;
            }
            return units;
        }

        /// <summary>
        /// Assigns units to every share by rounding its quota and returns the sum of the assigned units.
        /// </summary>
        /// <param name="extra">Number of units beyond one per share.</param>
        /// <param name="offset">Offset added to each quota before rounding down.</param>

        [MethodImpl(MethodImplOptions.NoInlining)]

		private int AssignByQuota(int extra, double offset)
        {
            int assigned = 0;
            int count = shares.Count;
            int units = count + extra;

            for (int i = count - 1; i >= 0; i--)
            {
                Share share = shares[i];
                share.Fraction = share.Value / totalValue;
                double quota = share.Fraction * units;
                // Count holds units beyond the one every share keeps, so it is never negative.
                // Example: fraction 0.25, units 10, offset 0.5 gives floor(2.5+0.5)=3, so Count is
                // 2.
                share.Count = Math.Max((int)Math.Floor(quota + offset), 1) - 1;
                assigned += share.Count;
            }
            return assigned;
        }

        private partial class Share
        {
            /// <summary>
            /// Constructor hook for another part of this class; none implements it, so the call does nothing.
            /// </summary>
            partial void OnCreated(Share share);

            public int Count;

            public double Value;

            public double Fraction;

            public double Quotient
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return Value / (Count + 1); }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]

            public double QuotientAfter(int added)
            {
                return Value / (Count + added + 1);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]

            public Share()
            {
                OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
                OnCreated(this);
            }
        }
    }

    #pragma warning restore
}
