/*
 * Holds the coefficients of a circular section as public fields on top of the inherited
 * coefficient set, and runs a static setup call on every construction.
 */
using System;
using System.Runtime.CompilerServices;

namespace EC2.Math {
    public class CircularCoefficient : Calculator.PhaseIICoeffs {
        /// <summary>
        /// Stays null until a caller assigns it, since the constructor never creates the array.
        /// </summary>
        public Double[] YCoordForBars;

        public double gamma;

        public double em;

        public double So;

        public double Y_0;

        public double wk;


        [MethodImpl ( MethodImplOptions.NoInlining )]
        public CircularCoefficient ( ) {
            // Runs again for each new instance, not once per type.
            Initialize ( );
        }


        [MethodImpl ( MethodImplOptions.NoInlining )]
        internal static void Initialize ( ) {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17 ( );
        }
    }
}
