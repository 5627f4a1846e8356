/*
 * Draws a blue arc with an arrowhead as a fixed 70 by 35 chart element. Render picks a vertical
 * offset from the sweep direction, draws a filled arrowhead Width to the right of the given screen
 * point through GeometryFactory.CreateArrow, then strokes an arc of radius Width / 2 through
 * GeometryFactory.CreateArc. Both shapes share the same offset, so they move together. Render
 * draws at the screenPoint it is passed; Position, the alignment properties and Margin are only
 * stored here.
 */
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.Charts;
using EC2.Chart.Graph;
using EC2.Utils;

namespace EC2.Chart.Elements{
    /// <summary>
    /// 矢印付き円弧の図形要素
    /// </summary>
    public class ArcWithArrowElement : IStaticGraphElement{
        /// <summary>
        /// 矢印の大きさ
        /// </summary>
        public double Size { get; set; }

        /// <summary>
        /// 矢印の角度
        /// </summary>
        protected double ArrowAngle { get; set; }

        /// <summary>
        /// 矢印まわりの回転方向
        /// </summary>
        protected SweepDirection SweepDirection { get; set; }

        /// <summary>
        /// 矢印が描画される位置
        /// </summary>
        public Point Position { get; set; }

        /// <summary>
        /// 矢印の横方向の位置合わせ
        /// </summary>
        public HorizontalAlignment HorizontalAlignmentToPosition { get; set; }
        
        /// <summary>
        /// 矢印の縦方向の位置合わせ
        /// </summary>
        public VerticalAlignment VerticalAlignmentToPosition { get; set; }

        /// <summary>
        /// 矢印をスクリーン座標上にずらして位置合わせするためのマージン
        /// </summary>
        public double Margin { get; set; }

        /// <summary>
        /// 図形全体の幅
        /// </summary>
        public double Width
        {
            // Fixed width; Render uses it as the arrowhead's x offset and halves it for the arc
            // radius (70 / 2 = 35).
            get{ return 70; }
        }

        /// <summary>
        /// 図形全体の高さ
        /// </summary>
        public double Height
        {
            // Fixed height, equal to the arc radius; Render uses it as the downward shift for
            // clockwise arcs.
            get{ return 35; }
        }

        /// <summary>
        /// 矢印付き円弧を描画するコンストラクタ
        /// </summary>
        /// <param name="arrowAngle">矢印の角度</param>
        /// <param name="sweepDirection">円弧の回転方向</param>
        public ArcWithArrowElement(double arrowAngle, SweepDirection sweepDirection)
        {
            // Default arrowhead size passed to CreateArrow; only horizontal alignment also gets a
            // default here, while vertical alignment and Margin keep their type defaults.
            Size = 14;
            HorizontalAlignmentToPosition = HorizontalAlignment.Center;
            ArrowAngle = arrowAngle;
            SweepDirection = sweepDirection;
        }

        #region IStaticGraphElement implementation

        /// <summary>
        /// 矢印付き円弧の描画
        /// </summary>
        /// <param name="dc">DrawingContext</param>
        /// <param name="screenPoint">スクリーン上の点</param>
        /// <param name="ploter"></param>
        public void Render(DrawingContext dc, Point screenPoint, Plotter2D ploter)
        {
            double offset = 0;

            // Clockwise arcs shift both shapes down by Height (35); any other sweep direction
            // keeps offset 0.
            if (SweepDirection == SweepDirection.Clockwise)
            {
                offset = Height;
            }

            // The arrowhead sits Width to the right and offset down, e.g. screenPoint (10, 20)
            // with a clockwise sweep gives (80, 55); it is filled and outlined in blue.
            dc.DrawGeometry(Brushes.Blue, new Pen(Brushes.Blue, 1.0), GeometryFactory.CreateArrow(screenPoint + new Vector(Width, offset), ArrowAngle, Size));

            Pen pen = new Pen();
            pen.Thickness = 2.0;
            pen.Brush = Brushes.Blue;

            // Subtracting (0, -offset) adds offset to y, so the arc gets the same vertical shift
            // as the arrowhead; it is stroked with a 2-pixel blue pen and no fill.
            dc.DrawGeometry(null, pen, GeometryFactory.CreateArc(screenPoint - new Vector(0, -offset), Width / 2, 180, SweepDirection));
        }

        #endregion
    }
}
