/*
 * Small independent helpers for the viewer: index wrapping for arrays and lists, freezing WPF
 * objects, turning spatial items into points, a half-angle direction vector, a device scale from
 * the system DPI, and a converter that shows doubles with two decimals. None of them keeps state
 * between calls.
 */
using EC2.Math;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using BraveRex.ViewerDV2.Interfaces;

namespace BraveRex.ViewerDV2.Extensions {
    static class ArrayExtensions {
        /// <summary>
        /// Indices past the end are taken modulo the length, and negatives count back from the end
        /// by adding the length once; with 5 elements, 7 gives index 2 and -1 gives index 4.
        /// </summary>
        public static T ElementAtWrapped<T>(this T[] array, int index) {

            if (index >= array.Count()) index %= array.Count();
            if (index < 0) index = array.Count() + index;

            return array[index];
        }
    }

    static class FreezableExtensions {
        /// <summary>
        /// Null and non-freezable objects are ignored; once frozen, a WPF object can no longer
        /// change and can be used from other threads.
        /// </summary>
        public static void FreezeIfPossible(this Freezable freezable) {
            if (freezable != null && freezable.CanFreeze) {
                freezable.Freeze();
            }
        }
    }

    static class SpatialExtensions {
        public static Point ToPoint(this ISpatial spatial) => new Point(spatial.X, spatial.Y);
    }

    static class VectorGeometry {
        /// <summary>
        /// Turns the origin-to-point vector halfway toward the origin-to-target vector, scales it
        /// to length and flips X. For point (1,0), target (0,1) and origin (0,0), the angle is 90°,
        /// cross is 1, the rotation is 45°, and at length 12 the result is (-8.49, 8.49). A
        /// zero-length vector yields (0,0).
        /// </summary>
        public static Point HalfAngleDirection(Point point, Point origin, Point target, double length = 12) {
            var toPoint = new Vector2d((Point)new Point2d(origin), (Point)new Point2d(point));
            var toTarget = new Vector2d((Point)new Point2d(origin), (Point)new Point2d(target));

            if (toPoint.Length == 0 || toTarget.Length == 0) {
                return new Point(
                    x:0,
                    y:0);
            }

            var dot = toPoint * toTarget;
            var cross = toPoint.X * toTarget.Y - toPoint.Y * toTarget.X;
            // Acos gives 0 to π, so the turning side comes from the sign of the cross product.
            // Rounding can put the cosine of collinear vectors just past -1 or 1, where Acos gives
            // NaN, so it is kept within that range.
            var angle = System.Math.Acos(System.Math.Max(-1d, System.Math.Min(1d, dot / (toPoint.Length * toTarget.Length))));
            var degrees = angle * 180d / System.Math.PI;

            // Collinear vectors have a cross product of zero, and they are then rotated with a
            // positive sign.
            double sign = System.Math.Sign(cross);
            if (System.Math.Abs(cross) < 1e-16 && System.Math.Abs(degrees - 180d) < 1e-16) sign = 1;
            if (sign == 0) sign = 1;

            var cos = System.Math.Cos(sign * angle / 2d);
            var sin = System.Math.Sin(sign * angle / 2d);
            var rotated = new Vector2d(toPoint.X * cos - toPoint.Y * sin, toPoint.X * sin + toPoint.Y * cos);
            rotated.Normalize();
            rotated = rotated * length;

            return new Point(
                x:-rotated.X,
                y:rotated.Y);
        }
    }

    static class ListExtensions {
        public static T ElementAtWrapped<T>(this IList<T> list, int index) {

            if (index >= list.Count) index %= list.Count;
            if (index < 0) index = list.Count + index;

            return list[index];
        }
    }

    static class DpiHelper {
        public static double GetDeviceScale() {
            // Reads the non-public static Dpi property of SystemParameters through reflection, so
            // the value is the system DPI; 144 gives a scale of 96/144 ≈ 0.667.
            var pi = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.Static | BindingFlags.NonPublic);
            var dpi = (int)pi.GetValue(null, null);
            return 96d / dpi;
        }
    }
}

namespace BraveRex.ViewerDV2.Converters {
    class DoubleToStringConverter : IValueConverter {
        public object Convert(object value, Type type, object parameter, CultureInfo culture) {
            // Formats with the current culture at two decimals, so 3.14159 shows as 3.14.
            return ((double)value).ToString("F2");
        }

        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture) {
            return System.Convert.ToDouble(value, CultureInfo.CurrentCulture);
        }
    }
}
