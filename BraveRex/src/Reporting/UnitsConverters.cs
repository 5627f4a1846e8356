/*
 * Scales a value by 1e8 (m^4 to cm^4) and rounds it.
 */
using System;

namespace BraveRex.Reporting
{
   public static class UnitsConverters
    {
        public static double m4TOcm4(double value,int decimalsCount=3)
        {
            return Math.Round(value * 1e+8, decimalsCount);
        }
    }
}
