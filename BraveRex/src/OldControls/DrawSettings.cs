/*
 * Holds one process-wide set of drawing defaults: line thicknesses, text sizes and brushes, all as
 * public static fields. The static constructor fills in every value once, and any code may then
 * overwrite a field; every later reader sees that change. Nothing here validates values, so a zero
 * or negative size stays as assigned.
 */
using System.Windows.Media;

namespace BraveRex.OldControls
{
    /// <summary>
    /// Every member is static, so a DrawSettings value carries no data. Read settings as
    /// DrawSettings.Name, not through an instance.
    /// </summary>
    public struct DrawSettings
    {
        //线宽
        public static double OtherThickness;
        public static double ProfileThickness;
        public static double PlateThickness;
        public static double DimLineThickness;
        public static double WeldPathThickness;
        public static double WeldMarkThickness;
        public static double DescriptionThickness;
        public static double GapLineThickness;
        public static double AxisLineThickness;
        public static double SecLineThickness;
        public static double StiffenerThickness;
        public static double BoltThickness;
        public static double ForceThickness;
        public static double HiddenThickness;
        //文字高度
        public static double OtherTextSize;
        public static double DimTextSize;
        public static double SecTextSize;
        public static double DescriptionTextSize;
        public static double ForceTextSize;
        public static double WeldTextSize;
        //颜色
        public static Brush OtherBrush;
        public static Brush ProfileBrush;
        public static Brush PlateBrush;
        public static Brush DimLineBrush;
        /// <summary>
        /// Red counterpart kept beside the gray DimLineBrush. Which of the two applies is left to
        /// the code that draws.
        /// </summary>
        public static Brush DimLineBrushActive;
        public static Brush WeldPathBrush;
        public static Brush WeldMarkBrush;
        public static Brush DescriptionBrush;
        public static Brush GapLineBrush;
        public static Brush AxisLineBrush;
        public static Brush SecLineBrush;
        public static Brush StiffenerBrush;
        public static Brush BoltBrush;
        public static Brush ForceBrush;
        public static Brush HiddenBrush;
        public static Brush DimTextBrush;
        public static Brush SecTextBrush;
        public static Brush DescriptionTextBrush;
        public static Brush ForceTextBrush;
        public static Brush WeldTextBrush;

        /// <summary>
        /// Runs once, before the first access to any static member, so readers never see the unset
        /// defaults of zero or null.
        /// </summary>
        static DrawSettings()
        {
            //线宽
            OtherThickness = 2.5;
            ProfileThickness = 0.5;
            PlateThickness = 0.5;
            DimLineThickness = 0.5;
            // At 1.5, weld paths are drawn heavier than the 0.5 used for most lines. Only
            // OtherThickness, at 2.5, is thicker.
            WeldPathThickness = 1.5;
            WeldMarkThickness = 0.5;
            DescriptionThickness = 0.5;
            GapLineThickness = 0.5;
            AxisLineThickness = 0.5;
            SecLineThickness = 1.0;
            StiffenerThickness = 0.5;
            BoltThickness = 0.5;
            ForceThickness = 1.0;
            HiddenThickness = 0.5;
            //文字高度
            OtherTextSize = 20.0;
            // Every text size is 8.0 except OtherTextSize, which is 20.0.
            DimTextSize = 8.0;
            SecTextSize = 8.0;
            DescriptionTextSize = 8.0;
            ForceTextSize = 8.0;
            WeldTextSize = 8.0;
            //颜色
            OtherBrush = Brushes.Yellow;
            // Brushes.* returns frozen, shared brushes. To change a colour, assign a new brush;
            // setting Color on one of these throws.
            ProfileBrush = Brushes.Black;
            PlateBrush = Brushes.Black;
            DimLineBrush = Brushes.Gray;
            DimLineBrushActive = Brushes.Red;
            WeldPathBrush = Brushes.Black;
            WeldMarkBrush = Brushes.Black;
            DescriptionBrush = Brushes.Black;
            GapLineBrush = Brushes.Black;
            AxisLineBrush = Brushes.Gray;
            SecLineBrush = Brushes.Black;
            StiffenerBrush = Brushes.Black;
            BoltBrush = Brushes.Black;
            ForceBrush = Brushes.Black;
            // LightGray sets hidden lines apart from the black and gray used elsewhere.
            HiddenBrush = Brushes.LightGray;
            DimTextBrush = Brushes.Black;
            SecTextBrush = Brushes.Black;
            DescriptionTextBrush = Brushes.Black;
            ForceTextBrush = Brushes.Black;
            WeldTextBrush = Brushes.Black;
        }
    }
}
