/*
 * Extends DimensionBase with a single settable geometry, exposed as AvoidableGeometry and stored
 * in lineGeometry. It adds no logic of its own.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{

    public abstract class ExtendedDimension : DimensionBase
    {
        private Geometry lineGeometry;

        public Geometry AvoidableGeometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lineGeometry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { lineGeometry = value; }
        }

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ExtendedDimension()
        {
        }
        #endregion
    }
}
