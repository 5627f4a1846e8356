/*
 * Shifts a GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK dimension along its extension-line direction. Both
 * connection points and the start and end of its line geometry move by the same offset, so the
 * drawn line stays attached to its points. MoveAlongExtensionLine drives the work. The other
 * methods are small wrappers that cast an object argument to the dimension, connection-point or
 * LineGeometry type and read or write one value. A non-null argument of another type makes the
 * cast throw InvalidCastException.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Windows;
using BraveRex.Controls.Primitives;

namespace BraveRex.Controls.Viewers
{
    static class DimensionExtensions
    {
        /// <summary>
        /// The offset is the extension-line vector from DimensionBase.GetExtensionLineVector for
        /// the dimension's orientation, multiplied by scaleFactor. For example, if that vector is
        /// (0,1) and scaleFactor is 5, every point moves by (0,5). A negative factor moves the
        /// points the opposite way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveAlongExtensionLine(this FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK theValue, double scaleFactor)
        {
            Vector vector = theValue.Orientation;
            vector = GetExtensionLineVector(vector);
            Vector shift = Multiply(vector, scaleFactor);
            // Each point is read, shifted and written back through its setter. Point is a value
            // type, so changing a returned copy would leave the object unchanged.
            object connectionPoint1 = theValue.ConnectionPoint1;
            SetPosition(connectionPoint1, Add(GetPosition(connectionPoint1), shift));
            object connectionPoint2 = GetConnectionPoint2(theValue);
            SetPosition(connectionPoint2, Add(GetPosition(connectionPoint2), shift));
            // Geometry is fetched again before the end point is moved. Both casts need a
            // LineGeometry; any other geometry throws only after both connection points have
            // already moved.
            object geometry = GetGeometry(theValue);
            SetStartPoint(geometry, Add(GetStartPoint(geometry), shift));
            geometry = GetGeometry(theValue);
            ((LineGeometry)geometry).EndPoint = Add(GetEndPoint(geometry), shift);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Vector GetOrientation(object e)
        {
            return ((FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK)e).Orientation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Vector GetExtensionLineVector(Vector vector)
        {
            return BraveRex.Controls.Primitives.DimensionBase.GetExtensionLineVector(vector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Vector Multiply(Vector vector, double factor)
        {
            // Scales both components, so (0.6,0.8) with factor 10 gives (6,8).
            return vector * factor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetPosition(object connectionPoint)
        {
            // A position is read through PLADBBFPGIFPDDDONDINMLPAKCNDACGODMLH and written back
            // through EMIHKDJNKPDPACHHAFJFDPBHBJIIJCJOGELF in SetPosition.
            return ((FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.KAKPJJEBDGMCHPNNBOKJDAJMJECOEFIOKMPC)connectionPoint).PLADBBFPGIFPDDDONDINMLPAKCNDACGODMLH();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point Add(Point point, Vector vector)
        {
            // Point plus Vector gives a new offset Point, so (2,3) plus (0,5) gives (2,8).
            return point + vector;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPosition(object connectionPoint, Point position)
        {
            ((FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.KAKPJJEBDGMCHPNNBOKJDAJMJECOEFIOKMPC)connectionPoint).EMIHKDJNKPDPACHHAFJFDPBHBJIIJCJOGELF(position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConnectionPoint2(object dimension)
        {
            return ((FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK)dimension).ConnectionPoint2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGeometry(object dimension)
        {
            return ((FMOMHCNGHOKEBMDBFEGCEKEJCLFFCOCINEBB.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK)dimension).Geometry;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetStartPoint(object geometry)
        {
            return ((LineGeometry)geometry).StartPoint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPoint(object geometry, Point point)
        {
            ((LineGeometry)geometry).StartPoint = point;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetEndPoint(object geometry)
        {
            return ((LineGeometry)geometry).EndPoint;
        }
    }
}
