/*
 * Keeps the drawing geometry for one point on a track: a direction line through the point along an
 * adjoining segment's direction, and a marker line of length size centred on the point, turned by
 * that direction's angle against a fixed reference vector. Update sets the line ends at once,
 * while Animate moves them over a duration through a geometry edit extension. Both read the
 * Previous segment first and fall back to Next, and both do nothing when neither is linked.
 * Equality and hashing depend only on the linked segments, never on Position, and the static
 * helpers at the end each wrap one vector, point, transform or geometry operation.
 */
namespace BraveRex.GPS.Track2
{
        using System;
        using System.Windows;
        
        internal class TrackPoint
            : System.IEquatable<TrackPoint>
        {
                System.Windows.Point position;
                /// <summary>
                /// Segment on the incoming side; Update and Animate take their direction from it
                /// whenever it is set.
                /// </summary>
                TrackSegment previous;
                /// <summary>
                /// Segment on the outgoing side, read for direction only when Previous is null.
                /// </summary>
                TrackSegment next;
                System.Windows.Media.Geometry geometry;
                /// <summary>
                /// Shared rotation whose centre and angle are overwritten on every Update or
                /// Animate call before the marker ends are transformed, so it holds the state of
                /// the latest call.
                /// </summary>
                readonly System.Windows.Media.RotateTransform rotation;
                /// <summary>
                /// Line along the track direction through Position, reaching size times the
                /// direction vector to either side.
                /// </summary>
                readonly System.Windows.Media.LineGeometry directionLine;
                /// <summary>
                /// Line of length size through Position, drawn vertically and then turned by
                /// rotation.
                /// </summary>
                readonly System.Windows.Media.LineGeometry markerLine;
                /// <summary>
                /// Vector that each direction is measured against when computing the rotation
                /// angle.
                /// </summary>
                readonly System.Windows.Vector referenceDirection;

                public System.Windows.Point Position
                {
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        get { return position; }
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        set { position = value; }
                }

                internal TrackSegment Previous
                {
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        get { return previous; }
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        set { previous = value; }
                }

                internal TrackSegment Next
                {
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        get { return next; }
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        set { next = value; }
                }

                internal System.Windows.Media.Geometry Geometry
                {
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        get { return geometry; }
                        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                        private set { geometry = value; }
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public void Update(double size)
                {
                        // Runs only when runtime setting 40 is enabled; otherwise the geometry
                        // keeps its last state.
                        if (!RuntimeSettings.Current.IsEnabled(40))
                                return;

                        System.Windows.Vector orientation;
                        // A point with no segments at all has no direction, so nothing is drawn or
                        // changed for it.
                        if (Previous == null)
                        {
                                if (Next == null)
                                        return;
                                orientation = GetOrientation(Next);
                        }
                        else
                        {
                                orientation = GetOrientation(Previous);
                        }

                        // The direction line runs from Position minus orientation times size to
                        // Position plus it; with Position (0,0), orientation (0.6,0.8) and size 10
                        // it spans (-6,-8) to (6,8). Its length depends on the magnitude of
                        // Orientation, which is not normalised here.
                        SetStartPoint(directionLine, SubtractVector(Position, ScaleVector(orientation, size)));
                        SetEndPoint(directionLine, AddVector(Position, ScaleVector(orientation, size)));

                        // Centre and angle must be set before the transforms below, because the
                        // marker ends are mapped through this rotation and would otherwise use the
                        // previous call's values.
                        SetCenterX(rotation, Position.X);
                        rotation.CenterY = Position.Y;
                        // Vector.AngleBetween gives the signed angle in degrees from orientation
                        // to the reference vector, and that angle turns the marker.
                        SetAngle(rotation, AngleBetween(orientation, referenceDirection));

                        // The marker starts as a vertical segment from size/2 above to size/2
                        // below Position and is turned about Position, so its length stays size at
                        // any angle.
                        SetStartPoint(markerLine, TransformPoint(rotation, new System.Windows.Point(Position.X, Position.Y - size / 2d)));
                        SetEndPoint(markerLine, TransformPoint(rotation, new System.Windows.Point(Position.X, Position.Y + size / 2d)));
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public void Animate(System.Windows.Duration duration, double size)
                {
                        // Unlike Update, this returns when setting 44 is enabled, so the animation
                        // runs only while that setting is off.
                        if (RuntimeSettings.Current.IsEnabled(44))
                                return;

                        System.Windows.Vector direction;
                        if (Previous == null)
                        {
                                if (Next == null)
                                        return;
                                // Here the segment's raw Vector is normalised, so the direction
                                // line spans exactly size on each side of Position, unlike Update,
                                // which uses Orientation as given.
                                direction = NormaliseVector(GetVector(Next));
                        }
                        else
                        {
                                direction = NormaliseVector(GetVector(Previous));
                        }

                        // Both ends are animated over the duration with no easing function; the
                        // target points match those Update would set for a unit direction.
                        EditLine(directionLine, SubtractVector(Position, ScaleVector(direction, size)), Position + ScaleVector(direction, size), duration, null);

                        // As in Update, the rotation is set up before the marker's target points
                        // are transformed through it.
                        SetCenterX(rotation, Position.X);
                        rotation.CenterY = Position.Y;
                        SetAngle(rotation, AngleBetween(direction, referenceDirection));

                        EditLine(markerLine,
                                TransformPoint(rotation, new System.Windows.Point(Position.X, Position.Y - size / 2d)),
                                TransformPoint(rotation, new System.Windows.Point(Position.X, Position.Y + size / 2d)),
                                duration, null);
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public override bool Equals(object b)
                {
                        if (AreSame(b, null))
                                return false;
                        if (AreSame(this, b))
                                return true;
                        // Needs the exact same runtime type, so a derived instance never equals a
                        // base TrackPoint.
                        if (GetTypeOf(this) != b.GetType())
                                return false;
                        return Equals(b as TrackPoint);
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public static bool operator ==(TrackPoint b, TrackPoint c)
                {
                        // Also covers both operands being null, which counts as equal.
                        if (object.ReferenceEquals(b, c))
                                return true;
                        if (object.ReferenceEquals(b, null) || object.ReferenceEquals(c, null))
                                return false;
                        // Two distinct points count as equal when their segment hashes match, so
                        // two points with no segments (hash 0) compare equal whatever their
                        // positions.
                        return b.GetHashCode() == c.GetHashCode();
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public static bool operator !=(TrackPoint b, TrackPoint c)
                {
                        return !(b == c);
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public bool Equals(TrackPoint b)
                {
                        if (object.ReferenceEquals(b, null))
                                return false;
                        // Agrees with the operators: equality is decided by the combined segment
                        // hash alone.
                        return GetHashCode() == b.GetHashCode();
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public override int GetHashCode()
                {
                        // Previous and Next hashes are combined with XOR, so swapping the two
                        // segments gives the same value, a point whose Previous and Next are the
                        // same object hashes to 0, and a point with neither linked hashes to 0.
                        int hash = 0;
                        bool missing = Previous == null;
                        if (!missing)
                                hash ^= Previous.GetHashCode();
                        missing = Next == null;
                        if (!missing)
                                hash ^= Next.GetHashCode();
                        return hash;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Vector GetOrientation(object b) => ((TrackSegment)b).Orientation;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Vector ScaleVector(System.Windows.Vector b, double c) { return b * c; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Point SubtractVector(System.Windows.Point b, System.Windows.Vector c) { return b - c; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void SetStartPoint(object b, System.Windows.Point c) => ((System.Windows.Media.LineGeometry)b).StartPoint = c;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Point AddVector(System.Windows.Point b, System.Windows.Vector c) { return b + c; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void SetEndPoint(object b, System.Windows.Point c) => ((System.Windows.Media.LineGeometry)b).EndPoint = c;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void SetCenterX(object b, double c) => ((System.Windows.Media.RotateTransform)b).CenterX = c;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static double AngleBetween(System.Windows.Vector b, System.Windows.Vector c) { return System.Windows.Vector.AngleBetween(b, c); }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void SetAngle(object b, double c) => ((System.Windows.Media.RotateTransform)b).Angle = c;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Point TransformPoint(object b, System.Windows.Point c) => ((System.Windows.Media.GeneralTransform)b).Transform(c);
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Vector GetVector(object b) => ((TrackSegment)b).Vector;
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Windows.Vector NormaliseVector(System.Windows.Vector b) { return BraveRex.Extensions.VectorExtensions.Normalise(b); }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static void EditLine(object b, System.Windows.Point c, System.Windows.Point d, System.Windows.Duration e, object h) { BraveRex.Extensions.GeometryAnimationExtensions.Edit((System.Windows.Media.LineGeometry)b, c, d, e, (System.Windows.Media.Animation.IEasingFunction)h); }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static bool AreSame(object b, object c) { return object.ReferenceEquals(b, c); }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal static System.Type GetTypeOf(object b) => b.GetType();
        }
}
