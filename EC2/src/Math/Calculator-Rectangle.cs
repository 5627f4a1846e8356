#pragma warning disable 1591,618
using System;

using BraveRex.Data;

using Point = System.Windows.Point;

namespace EC2.Math
{
    using Data;

    

    using Vector = System.Windows.Vector;

    /// <summary>
    /// Contains mathematical methods for stress-strain diagram.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Gets mu value considering the designated table.
        /// </summary>
        public static double Rectangle_μsFromXUlt(double ξ, bool use62a)
        {
            // Delegates to the same table-6.2 interpolation as the circular section, so both
            // shapes share one μ curve.
            return TableDataInterpolation.OmegaFromTable62(ξ, use62a);
        }
    }
}
