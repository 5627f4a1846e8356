using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BraveRex.Media.Animation;

namespace BraveRex.Extensions
{
    /// <summary>
    /// Each Edit either snaps a property to its target or animates it there, based on whether the
    /// Duration carries a time span. Duration.Automatic and Duration.Forever both lack one, so both
    /// snap immediately.
    /// </summary>
    public static class GeometryAnimationExtensions
    {
        // RectangleGeometry extensions

        /// <summary>
        /// Animates this rectangle to the specified size over the specified duration.
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this RectangleGeometry rectangle, double x, double y, double width, double height, Duration duration, IEasingFunction easingFunction = null)
        {
            // A running animation overrides the local value, so assigning Rect alone would have no
            // visible effect until the animation is removed.
            if (!duration.HasTimeSpan)
            {
                // Passing null clears the clock on RectProperty so the assignment below becomes
                // the effective value.
                rectangle.BeginAnimation(RectangleGeometry.RectProperty, null);
                rectangle.Rect = new Rect(x, y, width, height);
            }
            else
            {
                // Only a To value is given, so the animation starts from the current effective
                // Rect, including one mid-way through an earlier animation, which avoids a jump.
                rectangle.BeginAnimation(RectangleGeometry.RectProperty, new RectAnimation(new Rect(x, y, width, height), duration)
                {
                    EasingFunction = easingFunction
                });
            }
        }
        /// <summary>
        /// Animates this rectangle to the specified size over the specified duration.
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this RectangleGeometry rectangle, Size size, Duration duration, IEasingFunction easingFunction = null)
        {
            // Unlike the overload taking x and y, this one always places the rectangle at the
            // origin. For example, a Size of 40 by 20 yields a Rect from (0,0) to (40,20).
            if (!duration.HasTimeSpan)
            {
                rectangle.BeginAnimation(RectangleGeometry.RectProperty, null);
                rectangle.Rect = new Rect(size);
            }
            else
            {
                // The target is built from an explicit origin so it matches the Rect produced by
                // the snap branch.
                rectangle.BeginAnimation(RectangleGeometry.RectProperty, new RectAnimation(new Rect(new Point(0, 0), size), duration)
                {
                    EasingFunction = easingFunction
                });
            }
        }
        /// <summary>
        /// Animates the corners of this rectangle to the specified radius over the specified duration.
        /// </summary>
        /// <param name="r">The desired corner radius in both directions.</param>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EditCorners(this RectangleGeometry rectangle, double r, Duration duration, IEasingFunction easingFunction = null)
        {
            // RadiusX and RadiusY are separate dependency properties, so each one needs its own
            // animation cleared before its value is set.
            if (!duration.HasTimeSpan)
            {
                rectangle.BeginAnimation(RectangleGeometry.RadiusXProperty, null);
                rectangle.RadiusX = r;
                rectangle.BeginAnimation(RectangleGeometry.RadiusYProperty, null);
                rectangle.RadiusY = r;
            }
            else
            {
                // Both radii receive the same target, duration and easing, so they stay equal
                // throughout the animation.
                rectangle.BeginAnimation
                (
                    RectangleGeometry.RadiusXProperty,
                    new DoubleAnimation(r, duration)
                    {
                        EasingFunction = easingFunction
                    }
                );
                rectangle.BeginAnimation
                (
                    RectangleGeometry.RadiusYProperty,
                    new DoubleAnimation(r, duration)
                    {
                        EasingFunction = easingFunction
                    }
                );
            }
        }
        // LineGeometry extensions

        /// <summary>
        /// Animates this line to the specified points over the specified duration. 
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this LineGeometry line, double x1, double y1, double x2, double y2, Duration duration, IEasingFunction easingFunction = null)
        {
            // Each endpoint is a separate dependency property, so each is cleared and set
            // independently.
            if (!duration.HasTimeSpan)
            {
                line.BeginAnimation(LineGeometry.StartPointProperty, null);
                line.StartPoint = new Point(x1, y1);
                line.BeginAnimation(LineGeometry.EndPointProperty, null);
                line.EndPoint = new Point(x2, y2);
            }
            else
            {
                // The two endpoint animations are started one after the other with the same
                // duration, so they run together as a single motion.
                line.BeginAnimation(LineGeometry.StartPointProperty, new PointAnimation(new Point(x1, y1), duration)
                {
                    EasingFunction = easingFunction
                });
                line.BeginAnimation(LineGeometry.EndPointProperty, new PointAnimation(new Point(x2, y2), duration)
                {
                    EasingFunction = easingFunction
                });
            }
        }
        /// <summary>
        /// Animates this line to the specified points over the specified duration. 
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this LineGeometry line, Point startPoint, Point endPoint, Duration duration, IEasingFunction easingFunction = null)
        {
            // This behaves the same as the coordinate overload, but takes Point values directly.
            if (!duration.HasTimeSpan)
            {
                line.BeginAnimation(LineGeometry.StartPointProperty, null);
                line.StartPoint = startPoint;
                line.BeginAnimation(LineGeometry.EndPointProperty, null);
                line.EndPoint = endPoint;
            }
            else
            {
                line.BeginAnimation(LineGeometry.StartPointProperty, new PointAnimation(startPoint, duration)
                {
                    EasingFunction = easingFunction
                });
                line.BeginAnimation(LineGeometry.EndPointProperty, new PointAnimation(endPoint, duration)
                {
                    EasingFunction = easingFunction
                });
            }
        }
        // EllipseGeometry

        /// <summary>
        /// Animates this ellipse to the specified radii and center over the specified duration.
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this EllipseGeometry ellipse, double radiusX, double radiusY, Point center, Duration duration, IEasingFunction easingFunction = null)
        {
            // When this call returns true, the method returns without changing the ellipse,
            // whatever duration is passed.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(28))
                return;

            // The radii and the center are three separate animated properties, and each one is
            // cleared before being assigned.
            if (!duration.HasTimeSpan)
            {
                ellipse.BeginAnimation(EllipseGeometry.RadiusXProperty, null);
                ellipse.RadiusX = radiusX;
                ellipse.BeginAnimation(EllipseGeometry.RadiusYProperty, null);
                ellipse.RadiusY = radiusY;
                ellipse.BeginAnimation(EllipseGeometry.CenterProperty, null);
                ellipse.Center = center;
            }
            else
            {
                // All three animations share one duration and easing, so the size and position
                // change in step.
                ellipse.BeginAnimation(EllipseGeometry.RadiusXProperty, new DoubleAnimation(radiusX, duration)
                {
                    EasingFunction = easingFunction
                });
                ellipse.BeginAnimation(EllipseGeometry.RadiusYProperty, new DoubleAnimation(radiusY, duration)
                {
                    EasingFunction = easingFunction
                });
                ellipse.BeginAnimation(EllipseGeometry.CenterProperty, new PointAnimation(center, duration)
                {
                    EasingFunction = easingFunction
                });
            }
        }
        // PathFigure

        /// <summary>
        /// Animates the start point and first PolyLineSegment of this PathFigure simultaneously. 
        /// </summary>
        /// <param name="duration">
        /// Duration of the animation. If no time span is specified, the animation is not performed.
        /// </param>
        /// <param name="easingFunction">An optional easing function for the animation.</param>
        /// <remarks>
        /// Throws NullReferenceException if the first PathSegment is not a PolyLineSegment.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Edit(this PathFigure figure, Point startPoint, PointCollection points, Duration duration, IEasingFunction easingFunction = null)
        {
            // Neither branch replaces Segments[0]; both act on the existing first segment. An
            // empty Segments collection makes the index throw.
            if (!duration.HasTimeSpan)
            {
                // As in the other Edit overloads, each animation is cleared before assigning.
                figure.BeginAnimation(PathFigure.StartPointProperty, null);
                figure.StartPoint = startPoint;
                (figure.Segments[0] as PolyLineSegment).BeginAnimation(PolyLineSegment.PointsProperty, null);
                (figure.Segments[0] as PolyLineSegment).Points = points;
            }
            else
            {
                // No easing is applied to either animation in this branch, so easingFunction has
                // no effect for PathFigure.
                figure.BeginAnimation(PathFigure.StartPointProperty, new PointAnimation(startPoint, duration));
                (figure.Segments[0] as PolyLineSegment).BeginAnimation(PolyLineSegment.PointsProperty, new PointCollectionAnimation(points, duration));
            }
        }
    }
}
