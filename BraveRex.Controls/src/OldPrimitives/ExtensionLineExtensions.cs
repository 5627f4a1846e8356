/*
 * Shifts an extension line along its orientation's vector, scaled by the given length, moving both
 * connection points and both geometry endpoints by the same offset so they stay aligned.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace BraveRex.Controls.OldPrimitives
{
    internal static class ExtensionLineExtensions
    {
        internal static void ChangeLength(this ExtensionLine extensionLine, double length)
        {
            Vector extensionlineVector = DimensionBase.GetExtensionLineVector(extensionLine.Orientation) * length;

            extensionLine.ConnectionPoint1.Location += extensionlineVector;
            extensionLine.ConnectionPoint2.Location += extensionlineVector;
            // This cast throws if the geometry is not a LineGeometry, and the geometry is then
            // changed in place.
            LineGeometry geo = (LineGeometry)extensionLine.Geometry;
            geo.StartPoint += extensionlineVector;
            geo.EndPoint += extensionlineVector;
        }
    }
}
