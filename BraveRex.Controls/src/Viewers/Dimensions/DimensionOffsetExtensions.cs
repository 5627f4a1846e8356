/*
 * Moves a dimension's extension line by a signed distance along a direction derived from its
 * orientation. Offset computes one displacement vector and adds it to both connection point
 * positions and to both ends of the line geometry, so the line keeps its length and direction and
 * stays aligned with its connection points. The small helpers take object and cast inside, so a
 * wrong type fails only at run time with an InvalidCastException, and the geometry must be a
 * LineGeometry.
 */
using IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK;

namespace BraveRex.Controls.Viewers.Dimensions {
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;

    internal static class DimensionOffsetExtensions {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Offset(this GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK e, Double o) {
            Vector p = GetExtensionLineVector(e.Orientation);
            // The move is o times the direction vector, so the sign of o picks the side; e.g. a
            // direction of (0,1) and o = 5 give x = (0,5), moving a point at (10,2) to (10,7).
            Vector x = p * o;

            object c1 = e.ConnectionPoint1;
            SetPosition(c1, Add(GetPosition(c1), x));

            object c2 = GetConnectionPoint2(e);
            SetPosition(c2, Add(GetPosition(c2), x));

            object g0 = GetGeometry(e);
            SetStartPoint(g0, Add(((LineGeometry)g0).StartPoint, x));

            object g1 = GetGeometry(e);
            SetEndPoint(g1, Add(GetEndPoint(g1), x));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Vector GetExtensionLineVector(Vector vector) { return global::BraveRex.Controls.OldPrimitives.DimensionBase.GetExtensionLineVector(vector); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetPosition(object e) { return ((global::IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK.KAKPJJEBDGMCHPNNBOKJDAJMJECOEFIOKMPC)e).PLADBBFPGIFPDDDONDINMLPAKCNDACGODMLH(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point Add(Point e, Vector o) { return e + o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPosition(object e, Point o) { ((global::IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK.KAKPJJEBDGMCHPNNBOKJDAJMJECOEFIOKMPC)e).EMIHKDJNKPDPACHHAFJFDPBHBJIIJCJOGELF(o); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConnectionPoint2(object e) { return ((global::IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK)e).ConnectionPoint2; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGeometry(object e) { return ((global::IMNIMMCAOGHFIFOPOAKKJNPFBGCHGIKNGMAK.GBCFPJKCEJLAPAMKJIAFOKEDMNCDKIIHKDKK)e).Geometry; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPoint(object e, Point o) { ((LineGeometry)e).StartPoint = o; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetEndPoint(object e) { return ((LineGeometry)e).EndPoint; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEndPoint(object e, Point o) { ((LineGeometry)e).EndPoint = o; }
    }
}
