/*
 * Freezes a Freezable only when it is non-null and able to freeze; otherwise it does nothing.
 */
using System.Windows;

namespace BraveRex.ViewerDV2.Utils
{
    static class FreezableExtensions
    {
        public static void TryFreeze(this Freezable freezableObject)
        {
            if ( freezableObject != null && freezableObject.CanFreeze )
            {
                freezableObject.Freeze();
            }
        }
    }
}
