using EC2.Math;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RuntimeSupport {
    internal partial class RuntimeInitializer {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void Initialize ( RuntimeInitializer initializer );


        /// <summary>
        /// NoInlining keeps the JIT from folding this constructor into its callers, so it stays a
        /// separate call frame.
        /// </summary>
        [MethodImpl ( MethodImplOptions.NoInlining )]
        public RuntimeInitializer ( ) {
            // The static Initialize call runs before this instance is passed to the overload.
            Initialize ( );
            Initialize ( this );
        }


        [MethodImpl ( MethodImplOptions.NoInlining )]
        internal static void Initialize ( ) {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17 ( );
        }
    }
}
