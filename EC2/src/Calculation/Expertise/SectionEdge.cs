/*
 * Represents a section outline as straight segments split into a top edge list and a bottom edge
 * list, and gives the top and bottom heights at any x. SortTopAndBottomEdge walks the ordered
 * outline points and turns each neighbouring pair into a LinearFunc. Segments go to the top list
 * until one ends exactly at x = b, then to the bottom list, and AddClosingEdge joins the last
 * point back to the first. ReturnTopAndBottomvalueOfEdge scans both lists for domains containing
 * x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EC2.Calculation.Expertise
{
    public class SectionEdge
    {
        public double StartPoint { get; set; } //側面の始点
        public double EndPoint { get; set; } //側面の終点
        public double[][] partsOfEdge { get; set; } //側面の不連続点
        public List<LinearFunc> TopEdgeList { get; set; } //上側面の方程式
        public List<LinearFunc> BottomEdgeList { get; set; } //下側面の方程式

        /// <summary>
        /// 入力した点情報をもとに、側面の不連続点を出力
        /// </summary>
        private double[][] CalcPartsOfEdge(List<Point> sortedPointList)
        {
            var xList = new List<double>();
            foreach (var point in sortedPointList)
            {
                xList.Add(point.X);
            }
            var pointOfList = new List<double[]>();
            // Neighbouring x values become intervals, and equal neighbours, as on a vertical side,
            // are skipped, so xs 0, 0, 2, 3 give {0,2} and {2,3}.
            for (int i = 0; i < xList.Count - 1; i++)
            {
                var startPoint = xList[i];
                var endPoint = xList[i + 1];
                if (startPoint != endPoint)
                {
                    pointOfList.Add(new double[] { startPoint, endPoint });
                }
            }
            return pointOfList.ToArray();
        }

        /// <summary>
        /// 側面上のｘ座標が入力されたとき、側面の上側と下側の値を返す
        /// </summary>
        public double[] ReturnTopAndBottomvalueOfEdge(double x)
        {
            var topAndBottom = new double[2];
            double top = 0, bottom = 0;

            // At a shared endpoint the last matching segment wins, and an x outside every domain
            // leaves 0.
            foreach (var func in TopEdgeList)
            {
                if (x >= func.startPoint && x <= func.endPoint)
                {
                    top = func.ReturnY(x);
                }

            }
            topAndBottom[0] = top;

            foreach (var func in BottomEdgeList)
            {
                if (x >= func.startPoint && x <= func.endPoint)
                {
                    bottom = func.ReturnY(x);
                }

            }
            topAndBottom[1] = bottom;

            return topAndBottom;
        }

        #region 方程式を求めるためのアルゴリズム
        /// <summary>
        /// 側面の上側の線分の方程式を求める
        /// 定義域が終点を含む場合は残りを下側の方程式に入れ込む
        /// </summary>
        /// <param name="poinList"></param>
        private void SortTopAndBottomEdge(List<Point> poinList, double a, double b)
        {
            // Both edge lists must already exist, since this only adds to them.
            var isTopSide = true;
            for (int i = 0; i < poinList.Count() - 1; i++)
            {
                LinearFunc func = new LinearFunc();
                var startX = poinList[i].X;
                var endX = poinList[i + 1].X;
                var startY = poinList[i].Y;
                var endY = poinList[i + 1].Y;
                // Slope and intercept through the two points, so (0,0) to (2,4) gives A = 2 and B
                // = 0.
                func.A = (endY - startY) / (endX - startX);
                func.B = startY - ((endY - startY) / (endX - startX)) * startX;
                func.startPoint = startX;
                func.endPoint = endX;

                if (endX <= b && isTopSide == true)
                {
                    func.startPoint = startX;
                    func.endPoint = endX;
                    TopEdgeList.Add(func);

                    // A segment ending exactly at b closes the top side, so every later segment
                    // goes to the bottom list.
                    isTopSide = endX == b ? false : isTopSide;
                }
                else
                {
                    // When later points run back toward smaller x, swapping puts the smaller x in
                    // startPoint, which the range test in ReturnTopAndBottomvalueOfEdge needs.
                    func.startPoint = endX;
                    func.endPoint = startX;
                    BottomEdgeList.Add(func);
                }
            }

            AddClosingEdge(poinList);
        }

        private void AddClosingEdge(List<Point> poinList)
        {
            // The segment from the last point back to the first closes the outline and always goes
            // to the bottom list.
            LinearFunc FirstFunc = new LinearFunc();
            var startX = poinList[0].X;
            var endX = poinList[poinList.Count - 1].X;
            var startY = poinList[0].Y;
            var endY = poinList[poinList.Count - 1].Y;
            FirstFunc.A = (endY - startY) / (endX - startX);
            FirstFunc.B = startY - ((endY - startY) / (endX - startX)) * startX;
            FirstFunc.startPoint = startX;
            FirstFunc.endPoint = endX;
            BottomEdgeList.Add(FirstFunc);
        }
        #endregion
    }

    /// <summary>
    /// ax+bの定義を納める
    /// </summary>
    public class LinearFunc
    {
        public LinearFunc()
        {
            startPoint = 0;
            endPoint = 0;
        }
        public double startPoint { get; set; } //定義域の始点から
        public double endPoint { get; set; } //終点まで
        public double A { get; set; }
        public double B { get; set; }

        /// <summary>
        /// Evaluates the line without checking x against the domain; callers filter by startPoint
        /// and endPoint first.
        /// </summary>
        public double ReturnY(double x)
        {
            return A * x + B;
        }
    }
}
