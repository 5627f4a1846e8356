/*
 * Holds a cross-section's geometric properties (area, centroid, second moments, principal-axis
 * angle). Also holds MyPoint, which carries coordinates plus a flag and converts to and from
 * System.Windows.Point.
 */
using System.Windows;

namespace EC2.Calculation
{
    public struct SectionCharacteristics
    {
        /// <summary>
        /// 断面積
        /// </summary>
        public double Area { get; set; }

        /// <summary>
        /// 図心座標
        /// </summary>
        public Point COGcoordinates { get; set; }

        /// <summary>
        /// 断面二次モーメント
        /// </summary>
        public double MomentOfIntertiaInCentral_X { get; set; }

        /// <summary>
        /// 断面二次モーメント
        /// </summary>
        public double MomentOfIntertiaInCentral_Y { get; set; }

        /// <summary>
        /// 断面二次モーメント
        /// </summary>
        public double MomentOfIntertiaInCentral_XY { get; set; }

        /// <summary>
        /// 主軸方向の回転角(両端部補正用)
        /// </summary>
        public double RotationAngleOfCoordinate { get; set; }
    }

    /// <summary>
    /// A mutable value type with public fields, so each copy made by assignment or by passing can
    /// be changed independently of the original.
    /// </summary>
    public struct MyPoint
    {
        public double X;
        public double Y;

        /// <summary>
        /// 幅狭断面の追加点であればtrue
        /// </summary>
        public bool IsAdditional;
        
        public MyPoint(double x, double y,bool isAdditional=false)
        {
            X = x;
            Y = y;
            IsAdditional = isAdditional;
        }

        /// <summary>
        /// Unlike the other constructor, this one gives the flag no default, so callers must supply
        /// it.
        /// </summary>
        public MyPoint(Point point,bool isAdditional)
        {
            X = point.X;
            Y = point.Y;
            IsAdditional = isAdditional;
        }

        /// <summary>
        /// The IsAdditional flag is dropped; only X and Y carry over to the returned point.
        /// </summary>
        public Point CnvToWinPoint()
        {
            return new Point(X,Y);
        }
    }
}
