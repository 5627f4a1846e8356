/*
 * Turns a dotted version string into an int by folding its numeric parts through a scale. Input
 * with no numeric part returns the current UTC tick count cast to int.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VersionHashing {
    internal static class VersionHasher {
        internal static bool IsPrimed;
        internal static int Multiplier;
        internal static int SwapIndex;
        
        internal static int ComputeVersionHash(string s, IList<int> scales, int tick, int idx) {
            var htTick = DateTime.UtcNow.Ticks;

            if (!string.IsNullOrWhiteSpace(s)) {
                var valid = false;
                // Parts that fail to parse become 0, but one valid part is enough to hash.
                int[] iResults = new int[s.Split('.').Length];
                for (var res = 0; res < iResults.Length; res++)
                {
                    if (int.TryParse(s.Split('.')[res], out iResults[res]))
                    {
                        valid = true;
                    }
                    else
                    {
                        iResults[res] = 0;
                    }
                }


                if (valid)
                {
                    htTick = 0;
                    // For "1.2" with tick 2 and scales[idx] 3, scale is 2*3*2 % 46340 = 12. The
                    // fold then gives (0+1)*12=12, then (12+2)*12=168.
                    var scale = tick*scales[idx]*iResults.Max()%(int) Math.Pow(int.MaxValue, 1d/iResults.Length);
                    for (var imp = 0; imp < iResults.Length; imp++)
                    {
                        htTick += iResults[imp];
                        htTick *= scale;
                    }
                }
            }

            return (int) htTick;
        }

        /// <summary>
        /// This swaps entries in the caller's list in place. With SwapIndex 0 the swap changes
        /// nothing.
        /// </summary>
        internal static int ComputeSwappedVersionHash(string s, IList<int> scales) {
            var tmp = scales[0];
            scales[0] = scales[SwapIndex];
            scales[SwapIndex] = tmp;
            IsPrimed = true;
            return ComputeVersionHash(s, scales, Multiplier, 0x0000);
        }

        static VersionHasher()
        {
            IsPrimed = false;
            Multiplier = 2;
            SwapIndex = 0;
        }
    }
}
