/*
 * Draws the reinforcement layout of a rectangular cross-section as a WPF shape whose rendered
 * geometry is a GeometryGroup rebuilt from scratch on each change. The section dimensions live in
 * the RectangularGeometry field rg. Changes to those dimensions, to the load style, to the rod
 * data or to the scale all lead to the parameterless OnBottomDistanceToEdgeChanged, which converts
 * rg's dimensions into the scaled Data struct, refills the group through InitializeRods and
 * rebuilds the text labels. rg also serves as a drawing helper: each DrawRod or DrawDispatchedRod
 * call is followed by GetGeometry, and that result is appended to the group.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using EC2.Viewers.SectionDrawViewer.Geometries;

using BraveRex.Controls.Primitives;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement
{
    /// <summary>
    /// Класс фигуры арматурных стержней прямоугольного сечения.
    /// </summary>
    public partial class RectangularReinforcement : ScalableShapePartProvider, IReinforcementShape
    {
        #region Private constants
        /// <summary>
        /// Used as the AreaHeight of every label and as the vertical offset that places the labels
        /// of the lower edge inside the section.
        /// </summary>
        private const double ReinforcementTextAreaHeight = 20.0;

        private const double RectangldThicknessK = 0.5;
        private const double RectangldHeightK = 0.9;
        #endregion

        #region Private struct Data

        /// <summary>
        /// Хранить данные о геометрии прямоугольного сечения.
        /// </summary>
        internal struct Data
        {
            /// <summary>
            /// Filled by UpdateData from rg's raw dimensions passed through ScaleValue; rods and
            /// labels are positioned from these values, not from rg directly.
            /// </summary>
            public double B1 { get; set; }
            public double H1 { get; set; }
            public double B2 { get; set; }
            public double H2 { get; set; }
        }
        /// <summary>
        /// A mutable struct field, so UpdateData's property assignments change this stored copy in
        /// place.
        /// </summary>
        private Data data;

        #endregion

        #region Private fields
        /// <summary>
        /// Поля прямоугольных стрежней.
        /// </summary>
        private GeometryGroup geometryGroup;

        /// <summary>
        /// Прямоугольник сечения
        /// </summary>
        public RectangularGeometry rg;
        /// <summary>
        /// Backing field of LoadStyle; the constructor sets it to SimpleBending directly, which
        /// bypasses the setter and so does not trigger a rebuild.
        /// </summary>
        private EC2.Data.LoadsType loadsType1;
        #endregion Private fields

        #region Public properties

        #region LoadStyle
        /// <summary>
        /// Setting a different value passes it to rg and rebuilds rods and labels; assigning the
        /// current value does nothing.
        /// </summary>
        public EC2.Data.LoadsType LoadStyle
        {
            get { return this.loadsType1; }
            set
            {
                if (this.loadsType1 != value)
                {
                    this.loadsType1 = value;
                    OnLoadsTypeChanged();
                }
            }
        }
        #endregion LoadsType

        #region Rods
        protected EC2.Data.RodsData rods;
        /// <summary>
        /// Every assignment triggers a full rebuild, even when the same object is assigned again.
        /// </summary>
        public EC2.Data.RodsData Rods
        {
            get { return this.rods; }
            set { this.rods = value; OnRodsChanged(); }
        }
        #endregion Rods

        #region NotScaledStrokeThickness
        protected double notScaledStrokeThickness;
        /// <summary>
        /// Base stroke width before scaling; changing it has no effect until the next scale change,
        /// when OnDrawingIsPosibleChanged multiplies it by Scale / 100.
        /// </summary>
        public double NotScaledStrokeThickness
        {
            get { return notScaledStrokeThickness; }
            set { notScaledStrokeThickness = value; }
        } 
        #endregion

        #endregion Public properties

        #region Constructor
        public RectangularReinforcement()
        {
            // Инициализируем поля
            this.geometryGroup = new GeometryGroup();
            this.loadsType1 = EC2.Data.LoadsType.SimpleBending;
            InitializeShape(this);
            this.data = new Data();

            // rg must exist before the rebuild on the next line, because UpdateData and
            // InitializeRods read its dimensions and draw through it.
            rg = new RectangularGeometry(0.5, 0.45, 0.5, RectangldHeightK, LoadStyle);
            OnBottomDistanceToEdgeChanged();

            // Captures the stroke width before OnDrawingIsPosibleChanged overwrites
            // StrokeThickness with the scaled value.
            NotScaledStrokeThickness = StrokeThickness;
            OnDrawingIsPosibleChanged();

            StrokeDashCap = PenLineCap.Round;
            StrokeStartLineCap = PenLineCap.Round;
            StrokeEndLineCap = PenLineCap.Round;

            // rg itself is appended after the first rebuild, so it stays in the group only until
            // the next InitializeRods call clears the children.
            this.geometryGroup.Children.Add((Geometry)rg);
        }
        #endregion Constructor

        #region Reinforcement

        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// возвращает желаемый размер этого элемента в теле макета.
        /// </summary>
        /// <param name="availableSize">Предоставленный размер, который этот элемент может задать в детях. Возможно бесконечное: (double.PositiveInfinity, double.PositiveInfinity).</param>
        /// <returns>Желаемый размер этого элемента.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Desired size is the group's bounds plus one stroke width on each axis, regardless of
            // availableSize; for example, 100 by 80 bounds with a stroke of 2 give 102 by 82.
            Rect bounds = geometryGroup.Bounds;

            Size measuredSize = bounds.Size;

            // Определяем ширину толщину штриха
            double strokeThickness = this.StrokeThickness;

            // Добавляем к ширине толщину штриха
            measuredSize.Width += strokeThickness;

            // Добавляем к высоте толщину штриха
            measuredSize.Height += strokeThickness;
            return measuredSize;
        }

        /// <summary>
        /// Возвращать геометрию для рендеринга.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            // WPF renders and measures whatever the rebuild routines last put into this group.
            get { return geometryGroup; }
        }

        /// <summary>
        /// Вызывается виртуальным методом OnScaleChanged().
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);
            // Stroke width is rescaled before the rebuild, because FourSidesReinforcement and the
            // label positions read StrokeThickness.
            OnDrawingIsPosibleChanged();
            OnBottomDistanceToEdgeChanged();
        }

        /// <summary>
        /// Пересчитывает расположение и размер рисующих стрежни линий.
        /// </summary>
        private void OnBottomDistanceToEdgeChanged()
        {
            // UpdateData must run first, so that the rods and the labels both use the freshly
            // scaled dimensions in data.
            UpdateData();
            InitializeRods(
                center: rg.Center,
                b1: data.B1,
                h1: data.H1,
                b2: data.B2,
                h2: data.H2);
            PrepareTexts();
        }

        /// <summary>
        /// Rebuilds the group for the current LoadStyle. SimpleBending and AxialForceWithBending
        /// share the two-sided layout.
        /// </summary>
        public void InitializeRods(System.Windows.Point center,
            double b1, double h1, double b2, double h2,
            double d1 = 0.0)
        {
            // The group is cleared first, so each call replaces the previous drawing rather than
            // adding to it.
            geometryGroup.Children.Clear();

            switch (this.LoadStyle)
            {
                case EC2.Data.LoadsType.SimpleBending:
                case EC2.Data.LoadsType.AxialForceWithBending:
                    TwoSidesReinforcement(center, b1, h1, b2, h2);
                    break;

                case EC2.Data.LoadsType.ShearAndTorsion:
                    Ring(center, b1, h1, b2, h2);
                    break;

                case EC2.Data.LoadsType.AxialForce:
                    AxialReinforcement(center, b1, h1, b2, h2);
                    break;
            
                case EC2.Data.LoadsType.AxialForceWithBiaxialBending:
                    FourSidesReinforcement(center, b1, h1, b2, h2);
                    break;

                // Any other load style leaves the group empty.
                default:
                    break;
            }
        }

        #endregion  Reinforcement
        #region Rods Implementations
        
        /// <summary>
        /// The frame spans x from center.X - b1/2 to center.X + b1/2, and y from center.Y - h1 to
        /// center.Y + h2, so its height is h1 + h2.
        /// </summary>
        private void AxialReinforcement(Point center, double b1, double h1, double b2, double h2)
        {
            Point startRect = new Point(center.X - b1 / 2, center.Y - h1);

            // Individual rods are drawn only when the rod data is present, dispatched, not too
            // dense and gives a count for each of the four sides; otherwise the outline of four
            // lines below is drawn.
            if (Rods != null && this.Rods.IsRodsDispatched && !this.Rods.IsRodsTooDense
                && this.Rods.RodsNumbers.Length >= 4)
            {
                int[] rodsNumbers = this.Rods.RodsNumbers;
                double step;

                // Стержни внизу
                step = 0.0;
                // Rods are spaced count - 1 gaps apart, including both ends; for example, b2 = 200
                // with rodsNumbers[0] = 5 gives a step of 50 and rods at offsets 0, 50, 100, 150
                // and 200. A count of 1 makes the step infinite, so one rod is drawn.
                while (step <= b2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + step, startRect.Y));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    step += b2 / (rodsNumbers[0] - 1);
                }

                // Стержни справа
                step = 0.0;
                // The sides are walked around the perimeter in order (the startRect.Y edge, then
                // the right side upward, the opposite edge right to left, then the left side
                // back), with counts taken from indices 0 to 3.
                while (step <= h1 + h2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + b1, startRect.Y + step));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    step += (h1 + h2) / (rodsNumbers[1] - 1);
                }

                // Стержни вверху
                step = 0.0;
                // This edge spans b1 and is walked from its right end, while the first edge spans
                // b2 from startRect.X; when b1 equals b2, each corner receives a rod from both
                // adjoining sides.
                while (step <= b1)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + b1 - step, startRect.Y + h1 + h2));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    step += b1 / (rodsNumbers[2] - 1);
                }

                // Стержни слева
                step = 0.0;
                while (step <= h1 + h2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X, startRect.Y + h1 + h2 - step));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    step += (h1 + h2) / (rodsNumbers[3] - 1);
                }
            }
            else
            {
                // Отрисовываем прямоугольник
                rg.DrawRod(startRect, new Point(startRect.X + b1, startRect.Y));
                // Fallback outline: four separate segments tracing the same perimeter in the same
                // order as the rod loops.
                this.geometryGroup.Children.Add(rg.GetGeometry());

                rg.DrawRod(new Point(startRect.X + b1, startRect.Y),
                           new Point(startRect.X + b1, startRect.Y + h1 + h2));
                this.geometryGroup.Children.Add(rg.GetGeometry());

                rg.DrawRod(new Point(startRect.X + b1, startRect.Y + h1 + h2),
                           new Point(startRect.X, startRect.Y + h1 + h2));
                this.geometryGroup.Children.Add(rg.GetGeometry());

                rg.DrawRod(new Point(startRect.X, startRect.Y + h1 + h2), startRect);
                this.geometryGroup.Children.Add(rg.GetGeometry());
            }
        }

        /// <summary>
        /// Двух Сторонние арматурные стержни
        /// </summary>
        private void TwoSidesReinforcement(Point center, double b1, double h1, double b2, double h2)
        {
            // Only the two horizontal edges are reinforced here; each edge independently chooses
            // rods or a continuous line from its own rod set.
            double step = 0;

            // Unlike the other routines, this frame is anchored on b2 and h2, so the lower edge
            // lies at center.Y - h2 and spans b2, and the upper edge lies at center.Y + h1.
            Point startRect = new Point(center.X - b2 / 2, center.Y - h2);

            // Стержни внизу
            if (Rods != null && this.Rods.IsRodsDispatched2 && !this.Rods.IsRodsTooDense2
                && this.Rods.RodsNumbers2.Length >= 1)
            {
                step = 0.0;
                while (step <= b2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + step, startRect.Y));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    // Count comes from RodsNumbers2[0]; b2 = 240 with 4 rods gives a step of 80
                    // and rods at offsets 0, 80, 160 and 240.
                    step += b2 / (this.Rods.RodsNumbers2[0] - 1);
                }
            }
            else
            {
                rg.DrawRod(startRect, new Point(startRect.X + b2, startRect.Y));
                this.geometryGroup.Children.Add(rg.GetGeometry());
            }

            // Стержни вверху
            if (Rods != null && this.Rods.IsRodsDispatched1 && !this.Rods.IsRodsTooDense1
                && this.Rods.RodsNumbers1.Length >= 1)
            {
                step = 0.0;
                while (step <= b1)
                {
                    // The upper row is centred on its own width b1 and placed right to left; b1 =
                    // 300 with RodsNumbers1[0] = 4 puts rods at center.X + 150, +50, -50 and -150.
                    rg.DrawDispatchedRod(new Point(center.X - b1 / 2 + b1 - step, startRect.Y + h1 + h2));
                    this.geometryGroup.Children.Add(rg.GetGeometry());
                    step += b1 / (this.Rods.RodsNumbers1[0] - 1);
                }
            }
            else
            {
                // Fallback is a single line across the full upper width b1, drawn from right to
                // left.
                rg.DrawRod(new Point(center.X - b1 / 2 + b1, startRect.Y + h1 + h2),
                           new Point(center.X - b1 / 2, startRect.Y + h1 + h2));
                this.geometryGroup.Children.Add(rg.GetGeometry());
            }
        }

        /// <summary>
        /// Арматурные стрежни кольцом
        /// </summary>
        private void Ring(Point center, double b1, double h1, double b2, double h2)
        {
            // The closed loop is always drawn as lines; this routine does not consult Rods at all.
            Point startRect = new Point(center.X - b1 / 2, center.Y - h1);

            // Hook dimensions scale with the shorter side: b1 = 300 and h1 + h2 = 420 give size
            // 300, hookLength of about 71.4 and hookOffset 60.
            double size = System.Math.Min(b1, h1 + h2);
            double hookLength = size / 3.0 / 1.4;
            double hookOffset = size / 5.0;

            // Отрисовываем стороны кольца
            rg.DrawRod(startRect, new Point(startRect.X + b1, startRect.Y));
            geometryGroup.Children.Add(rg.GetGeometry());

            rg.DrawRod(new Point(startRect.X + b1, startRect.Y),
                       new Point(startRect.X + b1, startRect.Y + h1 + h2));
            geometryGroup.Children.Add(rg.GetGeometry());

            rg.DrawRod(new Point(startRect.X + b1, startRect.Y + h1 + h2),
                       new Point(startRect.X, startRect.Y + h1 + h2));
            geometryGroup.Children.Add(rg.GetGeometry());

            rg.DrawRod(new Point(startRect.X, startRect.Y + h1 + h2), startRect);
            geometryGroup.Children.Add(rg.GetGeometry());

            // Отрисовываем загибы
            rg.DrawRod(new Point(hookOffset - b1 / 2.0, -h1),
                       new Point(hookOffset + hookLength - b1 / 2.0, hookLength - h1));
            // Hook points use -b1/2 and -h1 without adding center, so they start on the frame
            // corner only when center is at the origin. Each hook moves hookLength in both x and
            // y, so it runs at 45 degrees into the section.
            geometryGroup.Children.Add(rg.GetGeometry());

            // The second hook starts hookOffset along the vertical side instead of the horizontal
            // edge, which mirrors the first hook about the corner.
            rg.DrawRod(new Point(-b1 / 2.0, hookOffset - h1),
                       new Point(hookLength - b1 / 2.0, hookOffset + hookLength - h1));
            geometryGroup.Children.Add(rg.GetGeometry());
        }

        /// <summary>
        /// Стрежни со всех сторон прямоугольника - квадратное кольцо
        /// </summary>
        private void FourSidesReinforcement(Point center, double b1, double h1, double b2, double h2)
        {
            double step = 0;

            // Horizontal edges use RodsNumbers1 (index 0 for the startRect.Y edge, index 1 for the
            // opposite edge). Vertical sides use RodsNumbers2, so each pair falls back to lines on
            // its own.
            Point startRect = new Point(center.X - b1 / 2, center.Y - h1);

            // Стержни внизу и вверху
            if (Rods != null && this.Rods.IsRodsDispatched1 && !this.Rods.IsRodsTooDense1
                && this.Rods.RodsNumbers1.Length >= 2)
            {
                int[] rodsNumbers1 = Rods.RodsNumbers1;

                step = 0.0;
                // The startRect.Y edge spans b2 from startRect.X, although the frame width and the
                // fallback line use b1.
                while (step <= b2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + step, startRect.Y));
                    geometryGroup.Children.Add(rg.GetGeometry());
                    step += b2 / (rodsNumbers1[0] - 1);
                }

                step = 0.0;
                while (step <= b1)
                {
                    rg.DrawDispatchedRod(new Point(center.X - b1 / 2 + b1 - step, startRect.Y + h1 + h2));
                    geometryGroup.Children.Add(rg.GetGeometry());
                    step += b1 / (rodsNumbers1[1] - 1);
                }
            }
            else
            {
                rg.DrawRod(startRect, new Point(startRect.X + b1, startRect.Y));
                geometryGroup.Children.Add(rg.GetGeometry());

                rg.DrawRod(new Point(startRect.X + b1, startRect.Y + h1 + h2),
                           new Point(startRect.X, startRect.Y + h1 + h2));
                geometryGroup.Children.Add(rg.GetGeometry());
            }

            // Стержни справа и слева
            if (Rods != null && this.Rods.IsRodsDispatched2 && !this.Rods.IsRodsTooDense2
                && this.Rods.RodsNumbers2.Length >= 2)
            {
                int[] rodsNumbers2 = Rods.RodsNumbers2;

                step = 0.0;
                // Right side goes upward from startRect.Y using RodsNumbers2[0]; the left side
                // below goes back down using RodsNumbers2[1].
                while (step <= h1 + h2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X + b1, startRect.Y + step));
                    geometryGroup.Children.Add(rg.GetGeometry());
                    step += (h1 + h2) / (rodsNumbers2[0] - 1);
                }

                step = 0.0;
                while (step <= h1 + h2)
                {
                    rg.DrawDispatchedRod(new Point(startRect.X, startRect.Y + h1 + h2 - step));
                    geometryGroup.Children.Add(rg.GetGeometry());
                    step += (h1 + h2) / (rodsNumbers2[1] - 1);
                }
            }
            else
            {
                // Fallback side lines are shortened by twice the stroke width at each end, so a
                // stroke of 1.5 leaves a gap of 3 before each horizontal line.
                rg.DrawRod(new Point(startRect.X + b1, startRect.Y + StrokeThickness * 2.0),
                           new Point(startRect.X + b1, startRect.Y + h1 + h2 - StrokeThickness * 2.0));
                geometryGroup.Children.Add(rg.GetGeometry());

                rg.DrawRod(new Point(startRect.X, startRect.Y + h1 + h2 - StrokeThickness * 2.0),
                           new Point(startRect.X, startRect.Y + StrokeThickness * 2.0));
                geometryGroup.Children.Add(rg.GetGeometry());
            }
        }

        #endregion Rods Implementations

        #region 

        private void OnDrawingIsPosibleChanged()
        {
            // Scale is treated as a percentage: a base stroke of 2 at Scale 150 becomes 3. The
            // value is copied to rg so that the rods drawn through it use the same width.
            StrokeThickness = NotScaledStrokeThickness * Scale / 100.0;
            rg.StrokeThickness = StrokeThickness;

        }

        private void UpdateData()
        {
            // rg keeps the raw, unscaled dimensions set by the public handlers; only these
            // converted copies reach the drawing code.
            data.B1 = ScaleValue(rg.b1);
            data.H1 = ScaleValue(rg.h1);
            data.B2 = ScaleValue(rg.b2);
            data.H2 = ScaleValue(rg.h2);
        }

        #endregion

        #region Texts
        private void PrepareTexts()
        {
            // Labels are rebuilt from scratch for the current LoadStyle; a style not listed below
            // ends up with no labels.
            labels.Clear();

            switch (this.LoadStyle)
            {
                case EC2.Data.LoadsType.AxialForce:
                    {
                        LabelShapePart labelB = new LabelShapePart(AllText.GetText(65402));
                        // Each label is laid along a horizontal baseline from StartPoint to
                        // EndPoint. This one spans the width B2 and sits one text-area height plus
                        // a stroke width above center.Y - H2, which keeps it inside the section.
                        labelB.StartPoint = new Point(
                            rg.Center.X - data.B2 / 2.0,
                            rg.Center.Y - data.H2 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.EndPoint = new Point(
                            rg.Center.X + data.B2 / 2.0,
                            rg.Center.Y - data.H2 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.AreaHeight = ReinforcementTextAreaHeight;
                        labelB.HorizontalAlignment = HorizontalAlignment.Center;
                        labelB.VerticalAlignment = VerticalAlignment.Center;
                        labelB.TextAlignment = TextAlignment.Center;

                        labels.Add(labelB);
                    }
                    break;

                case EC2.Data.LoadsType.SimpleBending:
                case EC2.Data.LoadsType.AxialForceWithBending:
                    {
                        LabelShapePart labelT = new LabelShapePart(AllText.GetText(65410));
                        // Upper label sits one stroke width inside the edge at center.Y + H1 and
                        // spans B1, matching the upper row drawn by TwoSidesReinforcement.
                        labelT.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0,
                            rg.Center.Y + data.H1 - this.StrokeThickness);
                        labelT.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0,
                            rg.Center.Y + data.H1 - this.StrokeThickness);
                        labelT.AreaHeight = ReinforcementTextAreaHeight;
                        labelT.HorizontalAlignment = HorizontalAlignment.Center;
                        labelT.VerticalAlignment = VerticalAlignment.Center;
                        labelT.TextAlignment = TextAlignment.Center;

                        labels.Add(labelT);

                        LabelShapePart labelB = new LabelShapePart(AllText.GetText(65420));
                        // Lower label spans B2 at center.Y - H2, which is the lower edge that
                        // TwoSidesReinforcement anchors on b2 and h2.
                        labelB.StartPoint = new Point(
                            rg.Center.X - data.B2 / 2.0,
                            rg.Center.Y - data.H2 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.EndPoint = new Point(
                            rg.Center.X + data.B2 / 2.0,
                            rg.Center.Y - data.H2 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.AreaHeight = ReinforcementTextAreaHeight;
                        labelB.HorizontalAlignment = HorizontalAlignment.Center;
                        labelB.VerticalAlignment = VerticalAlignment.Center;
                        labelB.TextAlignment = TextAlignment.Center;

                        labels.Add(labelB);
                    }
                    break;

                case EC2.Data.LoadsType.ShearAndTorsion:
                    {
                        LabelShapePart label = new LabelShapePart(AllText.GetText(65470));
                        // Placed 10 units from the centre line and inset by a stroke width from
                        // both sides; alignment is Left within that span.
                        label.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0 + this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        label.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0 - this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        label.AreaHeight = ReinforcementTextAreaHeight;
                        label.HorizontalAlignment = HorizontalAlignment.Left;
                        label.VerticalAlignment = VerticalAlignment.Center;
                        label.TextAlignment = TextAlignment.Center;

                        labels.Add(label);
                    }
                    break;

                case EC2.Data.LoadsType.AxialForceWithBiaxialBending:
                    {
                        LabelShapePart labelT = new LabelShapePart(AllText.GetText(65430));
                        labelT.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0,
                            rg.Center.Y + data.H1 - this.StrokeThickness);
                        labelT.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0,
                            rg.Center.Y + data.H1 - this.StrokeThickness);
                        labelT.AreaHeight = ReinforcementTextAreaHeight;
                        labelT.HorizontalAlignment = HorizontalAlignment.Center;
                        labelT.VerticalAlignment = VerticalAlignment.Center;
                        labelT.TextAlignment = TextAlignment.Center;

                        labels.Add(labelT);

                        LabelShapePart labelB = new LabelShapePart(AllText.GetText(65440));
                        // This lower label uses B1 and H1, which matches FourSidesReinforcement,
                        // whose frame starts at center.Y - H1.
                        labelB.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0,
                            rg.Center.Y - data.H1 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0,
                            rg.Center.Y - data.H1 + ReinforcementTextAreaHeight + this.StrokeThickness);
                        labelB.AreaHeight = ReinforcementTextAreaHeight;
                        labelB.HorizontalAlignment = HorizontalAlignment.Center;
                        labelB.VerticalAlignment = VerticalAlignment.Center;
                        labelB.TextAlignment = TextAlignment.Center;

                        labels.Add(labelB);

                        LabelShapePart labelL = new LabelShapePart(AllText.GetText(65450));
                        // Left and right labels share the same baseline across the section at
                        // center.Y + 10 and differ only in horizontal alignment, which pushes one
                        // text to each side.
                        labelL.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0 + this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        labelL.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0 - this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        labelL.AreaHeight = ReinforcementTextAreaHeight;
                        labelL.HorizontalAlignment = HorizontalAlignment.Left;
                        labelL.VerticalAlignment = VerticalAlignment.Center;
                        labelL.TextAlignment = TextAlignment.Center;

                        labels.Add(labelL);

                        LabelShapePart labelR = new LabelShapePart(AllText.GetText(65460));
                        labelR.StartPoint = new Point(
                            rg.Center.X - data.B1 / 2.0 + this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        labelR.EndPoint = new Point(
                            rg.Center.X + data.B1 / 2.0 - this.StrokeThickness,
                            rg.Center.Y + 10.0);
                        labelR.AreaHeight = ReinforcementTextAreaHeight;
                        labelR.HorizontalAlignment = HorizontalAlignment.Right;
                        labelR.VerticalAlignment = VerticalAlignment.Center;
                        labelR.TextAlignment = TextAlignment.Center;

                        labels.Add(labelR);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region Shape members
        public void OnBottomDistanceToEdgeChanged
            (double newb1, double newh1, double newd1, double newd2)
        {
            // Sets only width and height of one edge pair (b1, h1); b2 and h2 keep their values
            // before the common rebuild.
            rg.b1 = newb1;
            rg.h1 = newh1;
            OnBottomDistanceToEdgeChanged();
        }

        public void OnTopDistanceToEdgeChanged
            (double newb2, double newh2, double newd1, double newd2)
        {
            // Counterpart for the other pair: updates b2 and h2, then runs the same rebuild as the
            // other handlers.
            rg.b2 = newb2;
            rg.h2 = newh2;
            OnBottomDistanceToEdgeChanged();
        }

        public void OnDistanceToEdgeChanged
            (double newb1, double newh1, double newb2, double newh2, double newd1)
        {
            // Replaces all four dimensions at once, so there is one rebuild instead of two.
            rg.b1 = newb1;
            rg.h1 = newh1;
            rg.b2 = newb2;
            rg.h2 = newh2;
            OnBottomDistanceToEdgeChanged();
        }
        #endregion Shape members


        #region OnChanged Handlers

        private void OnLoadsTypeChanged()
        {
            // rg receives the new style before the rebuild, so its own state agrees with the
            // layout that InitializeRods picks.
            rg.LoadStyle = LoadStyle;
            OnBottomDistanceToEdgeChanged();
        }

        private void OnRodsChanged()
        {
            // Rod counts and flags are read only while drawing, so a rebuild is the only step
            // needed to show new rod data.
            OnBottomDistanceToEdgeChanged();
        }
        #endregion
    }
}
