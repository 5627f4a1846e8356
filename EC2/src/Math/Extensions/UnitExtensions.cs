using System.Windows;

using BraveRex.Converters;

namespace EC2.Math {
    /// <summary>The unit conversions the calculator calls as extension methods; each hands on to BraveRex.Converters.Units.</summary>
    internal static class UnitExtensions {
        public static double PromilToValue(this double value) => Units.PromilToValue(value);
        public static double ValueToPromil(this double value) => Units.ValueToPromil(value);
        public static double FromPromil(this double value) => Units.PromilToValue(value);
        public static double MilliToValue(this double value) => Units.MilliToValue(value);
        public static double ValueToMilli(this double value) => Units.ValueToMilli(value);
        public static double ValueToMega(this double value) => Units.ValueToMega(value);
        public static double MPaToValue(this double value) => Units.MegaToValue(value);
        public static double MPaToValue(this int value) => Units.MegaToValue(value);
        public static double FromGPa(this double value) => Units.GigaToValue(value);
        public static BraveRex.Data.DataCell ToCell(this double value) => (BraveRex.Data.DataCell)value;
        public static double ToDouble(this BraveRex.Data.DataCell cell) => (double)cell;
        // Table points hold the strain, in per mille, as their Y value.
        public static Point FromPromil(this Point point) => new Point(point.X, Units.PromilToValue(point.Y));
    }
}
