/*
 * Models a rectangular gap by its lower-left and upper-right corners, plus a width, a height and a
 * point count, and trims it against straight lines. Intersect and TwoVertexIntersect both test the
 * corners with InLine, cut the corner diagonal at the line, move one corner onto the cut, and
 * scale width by how much the diagonal shrank. The methods change the struct itself, so a trim
 * only sticks when called on a variable, not on a copy.
 */
using System;

using EC2.Math;

namespace EC2RC
{
    internal struct HoleRect //空白盒孔位
    {
        private Point2d startPoint; //空白盒最左下角
        private Point2d endPoint;//空白盒最右上角

        private double width;//空白盒长度
        private double height;//空白盒宽度
        private int pointCount;//多段线点数
        public Point2d GetStartPoint() { return this.startPoint; }
        public void SetStartPoint(Point2d value) { this.startPoint = value; }
        public Point2d GetEndPoint() { return this.endPoint; }
        public void SetEndPoint(Point2d value) { this.endPoint = value; }
        public double GetWidth() { return this.width; }
        public void SetWidth(double value) { this.width = value; }
        public double GetHeight() { return this.height; }
        public void SetHeight(double value) { this.height = value; }
        public int GetPointCount() { return this.pointCount; }
        public void SetPointCount(int value) { this.pointCount = value; }
        public HoleRect(Point2d start, Point2d end, double width, double height)
        {//创建空白盒孔位  参数(空白盒最左下角,空白盒最右上角,空白盒长度,空白盒宽度)
            // Zeroes every field first, so pointCount starts at 0, and the setters can be called
            // before each field has been assigned.
            this = default(HoleRect);
            this.SetStartPoint(start);
            this.SetEndPoint(end);
            this.SetWidth(width);
            this.SetHeight(height);
        }
        public double Distance()
        {//空白盒对角线长度
            double a = (GetEndPoint().X - GetStartPoint().X);
            double b = (GetEndPoint().Y - GetStartPoint().Y);
            return Math.Sqrt(a * a + b * b);
        }

        public Point2d Center()
        {//空白盒几何中心点
            return new Point2d((GetEndPoint().X + GetStartPoint().X) / 2, (GetEndPoint().Y + GetStartPoint().Y) / 2);
        }

        public bool InLine(Line2d line)
        {//空白盒两角点是否位于直线两侧或直线上
            // The corners count as straddling when the product of the line's Function values at
            // them is zero or negative, that is, the values differ in sign or one of them is zero.
            if (line.Function(this.GetStartPoint()) * line.Function(this.GetEndPoint()) <= 0)
                return true;
            return false;
        }

        public bool Intersect(Line2d line, Point2d ring)
        { //与直线交点
            LineSeg2d left = new LineSeg2d(GetStartPoint(), GetEndPoint());
            LineSeg2d top = new LineSeg2d(ring, GetStartPoint());
            if (!InLine(line))
            {
                // With both corners on one side, the gap is emptied only when the segment from
                // ring to the start corner also misses the line.
                if (!top.IsIntersect(line))
                {
                    SetWidth(0);
                    SetPointCount(0);
                }
                return false;
            }
            double dis = Distance();
            Point2d point = left.LineIntersect(line);
            // Which corner moves depends on whether the line also crosses the ring-to-start
            // segment; TwoVertexIntersect makes the opposite choice.
            if (top.IsIntersect(line))
                SetEndPoint(point);
            else
                SetStartPoint(point);
            // Width shrinks in proportion to the diagonal: width 10 with a diagonal of 5 cut to 2
            // gives width 4.
            SetWidth(GetWidth() * (Distance() / dis));
            return true;
        }

        public bool TwoVertexIntersect(Line2d line2d, Point2d pt)
        {//判断直线与空白盒是否相交并裁剪空白盒
            LineSeg2d left, top;//left对角线  top给定点到左下角的线段
            left = new LineSeg2d(GetStartPoint(), GetEndPoint());
            top = new LineSeg2d(pt, GetStartPoint());
            if (!InLine(line2d))
            {
                // Unlike in Intersect, width is zeroed here when the line does cross the
                // pt-to-start segment, and pointCount is left unchanged.
                if (top.IsIntersect(line2d))
                    SetWidth(0);
                return false;
            }
            double dis = Distance();//空白盒对角长度
            Point2d pt1 = left.LineIntersect(line2d);
            if (top.IsIntersect(line2d))
                SetStartPoint(pt1);
            else
                SetEndPoint(pt1);
            double dis2 = Distance();
            SetWidth(GetWidth() * (dis2 / dis));
            return true;
        }
        public override string ToString()
        {
            // Reports width, current diagonal and point count; height is not included.
            return String.Format("HoleRect({0}, {1}, {2})", GetWidth(), Distance(), GetPointCount());
        }
    }
}
