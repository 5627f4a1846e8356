/*
 * Draws the reinforcement of the section held by an LGeometry as a WPF shape, whose defining
 * geometry is a GeometryGroup of rod segments or dispatched rod marks, with empty-text labels
 * alongside. LoadStyle picks the layout. AxialForce draws a closed outline, SimpleBending and
 * AxialForceWithBending draw two bars, AxialForceWithBiaxialBending draws four sides, and
 * ShearAndTorsion draws a rectangle with two hook strokes. Every rebuild takes one path: lg's
 * unscaled b, h, Bf and Hf are scaled into the data struct, InitializeRods clears and refills the
 * group from them and the edge distances, then InitializeLabels rebuilds the labels. Setting
 * LoadStyle or Rods, changing Scale, or calling a distance-change method starts that path, and in
 * the rod-based layouts Rods decides per side whether separate rods or one continuous rod is
 * drawn.
 */
using System;
using System.Linq;
using System.Windows.Media;
using BraveRex.Controls.Primitives;
using System.Windows;
using HelixToolkit.Wpf;
using BraveRex.Controls;
using EC2.Viewers.SectionDrawViewer.Geometries;
using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement
{
    public class LReinforcement:ScalableShapePartProvider,IReinforcementShape
    {
        #region Private Fields
        /// <summary>
        /// Used both as the height of every label's area and as the vertical offset that drops the
        /// top labels below the top rod line.
        /// </summary>
        private const double LblThickness = 20d;
        /// <summary>
        /// These four factors are only handed to the LGeometry constructor; how they shape the
        /// strokes is up to LGeometry.
        /// </summary>
        private const double NotScaledStrokeFactor = 0.5;
        private const double RodThicknessFactor = 0.9;
        private const double VerticalRodThicknessFactor = 0.7;
        private const double NegativeRodHatchThicknessFactor = 0.3;

        /// <summary>
        /// Scaled copies of lg's sizes, refreshed by GetReinforcement before each redraw. Because
        /// this is a field and not a property, assigning data.b and the others changes the stored
        /// struct directly.
        /// </summary>
        private Data data;

        /// <summary>
        /// Returned as DefiningGeometry and measured in MeasureOverride; InitializeRods empties and
        /// refills it on every rebuild.
        /// </summary>
        private GeometryGroup geoGroup = new GeometryGroup();

        /// <summary>
        /// Holds the unscaled b, h, Bf and Hf and the Center used as drawing origin; each DrawRod
        /// or DrawDispatchedRod call on it is followed by GetGeometry to fetch the shape to add to
        /// the group.
        /// </summary>
        public LGeometry lg;

        #endregion

        #region Properties

        private LoadsType loadStyle = LoadsType.SimpleBending;
        public LoadsType LoadStyle
        {
            get { return loadStyle; }
            set
            {
                // Reassigning the current style returns early, so no rebuild happens.
                if (loadStyle == value)
                    return;
                loadStyle = value;

                InvalidateReinforcement();
            }
        }

        protected RodsData rods;
        public RodsData Rods
        {
            get { return rods; }
            set
            {
                // There is no equality check, so assigning even the same RodsData instance redraws
                // and picks up counts changed inside it.
                rods = value;

                FreshRods();
            }
        }

        protected double notScaledStrokeThickness = 0;
        public double NotScaledStrokeThickness
        {
            get { return notScaledStrokeThickness; }
            set
            {
                // Only stores the value; StrokeThickness changes at the next
                // UpdateStrokeThickness, which runs on a scale change.
                notScaledStrokeThickness = value;
            }
        }
        #endregion

        /// <summary>
        /// Stored already scaled by OnDistanceToEdgeChanged; GetRods passes it as d1, with d2 = 0,
        /// for load styles other than the two bending ones.
        /// </summary>
        public double SectionDistanceToEdge { get; set; }

        public LReinforcement()
        {
            data = new Data();

            lg = new LGeometry(NotScaledStrokeFactor, RodThicknessFactor, VerticalRodThicknessFactor, NegativeRodHatchThicknessFactor, LoadStyle);

            // Draws with LoadStyle's default, SimpleBending, before the stroke thickness has been
            // scaled.
            GetRods();

            // Captures the current stroke as the unscaled base before UpdateStrokeThickness
            // overwrites StrokeThickness; without it the base would stay 0 and every scaled stroke
            // would be 0.
            NotScaledStrokeThickness = StrokeThickness;

            UpdateStrokeThickness();

            StrokeEndLineCap = StrokeStartLineCap = StrokeDashCap = PenLineCap.Round;

            // After this line the group holds the rods from GetRods plus lg itself; the next
            // InitializeRods call clears the group, and rebuilds add only geometries fetched
            // through lg.GetGeometry().
            geoGroup.Children.Add((Geometry)lg);
        }


        protected override Size ArrangeOverride(Size finalSize)
        {
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Size comes from the group's bounds, not from availableSize. A stroke spreads half
            // its thickness past each edge, so one full thickness is added per axis: 200 by 300
            // bounds with thickness 4 measure 204 by 304.
            var size = geoGroup.Bounds.Size;

            double thickness = StrokeThickness;

            size.Width += thickness;
            size.Height += thickness;

            return size;
        }

        protected override Geometry DefiningGeometry
        {
            get { return geoGroup; }
        }

        protected override void OnScaleChanged(double oldValue, double newValue)
        {
            base.OnScaleChanged(oldValue, newValue);

            // The stroke is rescaled before GetRods because the four-sided layout and the labels
            // place points using StrokeThickness.
            UpdateStrokeThickness();
            GetRods();
        }

        private void UpdateStrokeThickness()
        {
            // Scale is a percentage: a base of 2 at Scale 150 gives 2 * 150 / 100 = 3. lg gets the
            // same value so its rods match the shape's stroke.
            StrokeThickness = NotScaledStrokeThickness * Scale / 100d;

            lg.StrokeThickness = StrokeThickness;
        }

        private void GetReinforcement()
        {
            // ScaleValue maps lg's unscaled sizes into drawing units while lg itself stays
            // unscaled, so repeated rebuilds start from the same base values.
            data.b = ScaleValue(lg.b);
            data.h = ScaleValue(lg.h);
            data.Bf = ScaleValue(lg.Bf);
            data.Hf = ScaleValue(lg.Hf);
        }

        private void GetRods()
        {
            GetReinforcement();

            // The two bending styles pass the separate bottom and top distances as d1 and d2; all
            // other styles pass SectionDistanceToEdge and 0. Only DrawFourRods reads d1 and d2.
            switch (LoadStyle)
            {
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    InitializeRods(lg.Center, data.b, data.h, data.Bf, data.Hf, SectionBottomDistanceToEdge, SectionTopDistanceToEdge);
                    break;
                default:
                    InitializeRods(lg.Center, data.b, data.h, data.Bf, data.Hf, SectionDistanceToEdge, 0);
                    break;
            }

            // Labels are rebuilt after the rods, from the same data values and LoadStyle.
            InitializeLabels();
        }

        #region Initialize Rod
        public void InitializeRods(Point center, double b, double h, double Bf, double Hf, double d1 = 0, double d2 = 0)
        {
            // Clearing first means each call replaces the previous drawing; a LoadStyle not listed
            // below leaves the group empty.
            geoGroup.Children.Clear();

            switch (LoadStyle)
            {
                case LoadsType.AxialForce:
                    DrawMiddleRod(center, b, h, Bf, Hf);
                    break;
                case LoadsType.SimpleBending:
                    DrawFourRods(center, b, h, Bf, d1, d2);
                    break;
                case LoadsType.AxialForceWithBending:
                    DrawFourRods(center, b, h, Bf, d1, d2);
                    break;
                case LoadsType.ShearAndTorsion:
                    DrawTorsionEar(center, b, h, Bf);
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    DrawNineRods(center, b, h, Bf, Hf);
                    break;
                default:
                    break;
            }
        }

        private void DrawMiddleRod(Point center, double b, double h, double Bf, double Hf)
        {
            // sp is the top-left point of the drawing, Bf/2 left of center and h/2 above it, with
            // y growing downward.
            var sp = new Point(center.X - Bf / 2, center.Y - h / 2);

            // Missing, undispatched or too-dense rod data, or fewer than four counts, falls back
            // to one continuous rod around the outline; otherwise the four counts are read in
            // order as top, right, bottom and left.
            if (Rods == null || Rods.IsRodsDispatched == false || Rods.IsRodsTooDense || Rods.RodsNumbers.Length < 4)
            {
                // Relative to sp the six segments run through (0,0), (Bf,0), (Bf,Hf), (b,Hf),
                // (b,h), (0,h) and back to the start, closing the outline.
                lg.DrawRod(sp, new Point(sp.X + Bf, sp.Y));
                geoGroup.Children.Add(lg.GetGeometry());
                lg.DrawRod(new Point(sp.X + Bf, sp.Y), new Point(sp.X + Bf, sp.Y + Hf));
                geoGroup.Children.Add(lg.GetGeometry());
                lg.DrawRod(new Point(sp.X + Bf, sp.Y + Hf), new Point(sp.X + b, sp.Y + Hf));
                geoGroup.Children.Add(lg.GetGeometry());
                lg.DrawRod(new Point(sp.X + b, sp.Y + Hf), new Point(sp.X + b, sp.Y + h));
                geoGroup.Children.Add(lg.GetGeometry());
                lg.DrawRod(new Point(sp.X + b, sp.Y + h), new Point(sp.X, sp.Y + h));
                geoGroup.Children.Add(lg.GetGeometry());
                lg.DrawRod(new Point(sp.X, sp.Y + h), sp);
                geoGroup.Children.Add(lg.GetGeometry());

                return;
            }

            double dy = 0;
            int[] num = Rods.RodsNumbers;

            double dx = 0;

            #region Top Part

            dx = 0;
            // Rods are spaced length / (count - 1) apart from 0 up to the full length, so both
            // ends get a rod: Bf = 300 with count 4 steps by 100 and places rods at 0, 100, 200
            // and 300. With a positive length, a count of 1 divides by zero, the step becomes
            // infinite and only the rod at 0 is placed.
            while (dx <= Bf)
            {
                lg.DrawDispatchedRod(new Point(sp.X + dx, sp.Y));
                geoGroup.Children.Add(lg.GetGeometry());

                dx += Bf / (num[0] - 1);
            }
            #endregion

            #region Right Part

            dy = 0;
            while (dy <= Hf)
            {
                // Runs down x = Bf from the top to Hf, so the corner at (Bf,0) gets a rod from
                // both this run and the top run.
                lg.DrawDispatchedRod(new Point(sp.X + Bf, sp.Y + dy));
                geoGroup.Children.Add(lg.GetGeometry());

                dy += Hf / (num[1] - 1);
            }
            #endregion

            #region Bottom Part

            dx = 0;
            while (dx <= b)
            {
                // The bottom and left runs go backward, from (b,h) to (0,h) and then from (0,h) up
                // to sp, continuing the clockwise order of the outline.
                lg.DrawDispatchedRod(new Point(sp.X + b - dx, sp.Y + h));
                geoGroup.Children.Add(lg.GetGeometry());

                dx += b / (num[2] - 1);
            }
            #endregion

            #region Left Part

            dy = 0;
            while (dy <= h)
            {
                lg.DrawDispatchedRod(new Point(sp.X, sp.Y + h - dy));
                geoGroup.Children.Add(lg.GetGeometry());

                dy += h / (num[3] - 1);
            }
            #endregion
        }

        private void DrawFourRods(Point center, double b, double h, double Bf, double d1, double d2)
        {
            #region Top Part

            // The top bar sits at the section top moved by d2 - d1: with center (0,0), h = 400, d1
            // = 30 and d2 = 10, its y is -200 - 30 + 10 = -220.
            Point sp = new Point(center.X - Bf / 2, center.Y - h / 2 - d1 + d2);
            double dx = 0;

            // The guard reads RodsNumbers2, the same array that the loop below divides by
            // RodsNumbers2[0].
            if (Rods == null || Rods.IsRodsDispatched2 == false || Rods.IsRodsTooDense2 || Rods.RodsNumbers2.Length < 1)
            {
                lg.DrawRod(sp, new Point(sp.X + Bf, sp.Y));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                dx = 0;
                while (dx <= Bf)
                {
                    lg.DrawDispatchedRod(new Point(sp.X + dx, sp.Y));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dx += Bf / (Rods.RodsNumbers2[0] - 1);
                }
            }

            #endregion

            #region Bottom Part

            // The bottom bar is moved sideways by d1 - d2 instead: with the same numbers it starts
            // at x = -Bf/2 + 20, and it spans b rather than Bf.
            sp = new Point(center.X - Bf / 2 - d2 + d1, center.Y + h / 2);

            // The bottom side reads the set-1 fields of Rods, while the top side above reads the
            // set-2 fields.
            if (Rods == null || Rods.IsRodsDispatched1 == false || Rods.IsRodsTooDense1 || Rods.RodsNumbers1.Length < 1)
            {
                lg.DrawRod(sp, new Point(sp.X + b, sp.Y));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                dx = 0;
                while (dx <= b)
                {
                    lg.DrawDispatchedRod(new Point(sp.X + dx, sp.Y));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dx += b / (Rods.RodsNumbers1[0] - 1);
                }
            }

            #endregion
        }

        private void DrawNineRods(Point center, double b, double h, double Bf, double Hf)
        {
            // num is reused for each side in turn: set 1 for the bottom, set 2 for the top, set 3
            // for the left and set 4 for the right; each side falls back to its own continuous rod
            // independently.
            var sp = new Point(center.X - Bf / 2, center.Y - h / 2);
            int[] num;
            double dx = 0;
            double dy = 0;

            #region bottom cover
            if (Rods == null || Rods.IsRodsDispatched1 == false || Rods.IsRodsTooDense1 || Rods.RodsNumbers1.Length < 1)
            {
                lg.DrawRod(new Point(sp.X, sp.Y + h), new Point(sp.X + b, sp.Y + h));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                num = Rods.RodsNumbers1;

                dx = 0;
                while (dx <= b)
                {
                    // Bottom rods are placed from the right end (b,h) leftward.
                    lg.DrawDispatchedRod(new Point(sp.X + b - dx, sp.Y + h));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dx += b / (num[0] - 1);
                }
            }
            #endregion

            #region up cover
            if (Rods == null || Rods.IsRodsDispatched2 == false || Rods.IsRodsTooDense2 || Rods.RodsNumbers2.Length < 1)
            {
                lg.DrawRod(sp, new Point(sp.X + Bf, sp.Y));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                num = Rods.RodsNumbers2;

                dx = 0;
                while (dx <= Bf)
                {
                    lg.DrawDispatchedRod(new Point(sp.X + dx, sp.Y));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dx += Bf / (num[0] - 1);
                }
            }
            #endregion

            #region left cover
            if (Rods == null || Rods.IsRodsDispatched3 == false || Rods.IsRodsTooDense3 || Rods.RodsNumbers3.Length < 1)
            {
                // The fallback vertical rods stop 2 * StrokeThickness short of each end: h = 400
                // and stroke 3 give a segment from sp.Y + 6 to sp.Y + 394, keeping its ends clear
                // of the horizontal rods.
                lg.DrawRod(new Point(sp.X, sp.Y + StrokeThickness * 2), new Point(sp.X, sp.Y + h - StrokeThickness * 2));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                num = Rods.RodsNumbers3;

                dy = 0;
                while (dy <= h)
                {
                    // Left rods run from the bottom (0,h) up to sp; right rods run from the top
                    // down to Hf along x = Bf.
                    lg.DrawDispatchedRod(new Point(sp.X, sp.Y + h - dy));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dy += h / (num[0] - 1);
                }
            }
            #endregion

            #region right cover
            if (Rods == null || Rods.IsRodsDispatched4 == false || Rods.IsRodsTooDense4 || Rods.RodsNumbers4.Length < 1)
            {
                lg.DrawRod(new Point(sp.X + Bf, sp.Y + StrokeThickness * 2), new Point(sp.X + Bf, sp.Y + Hf - StrokeThickness * 2));
                geoGroup.Children.Add(lg.GetGeometry());
            }
            else
            {
                num = Rods.RodsNumbers4;

                dy = 0;
                while (dy <= Hf)
                {
                    lg.DrawDispatchedRod(new Point(sp.X + Bf, sp.Y + dy));
                    geoGroup.Children.Add(lg.GetGeometry());

                    dy += Hf / (num[0] - 1);
                }
            }
            #endregion
        }

        private void DrawTorsionEar(Point center, double b, double h, double Bf)
        {
            var sp = new Point(center.X - Bf / 2, center.Y - h / 2);
            var k = System.Math.Min(b, h);

            // The rectangle is b wide and h high, starting from the same sp as the other layouts;
            // this style does not read Rods.
            lg.DrawRod(sp, new Point(sp.X + b, sp.Y));
            geoGroup.Children.Add(lg.GetGeometry());
            lg.DrawRod(new Point(sp.X + b, sp.Y), new Point(sp.X + b, sp.Y + h));
            geoGroup.Children.Add(lg.GetGeometry());
            lg.DrawRod(new Point(sp.X + b, sp.Y + h), new Point(sp.X, sp.Y + h));
            geoGroup.Children.Add(lg.GetGeometry());
            lg.DrawRod(new Point(sp.X, sp.Y + h), sp);
            geoGroup.Children.Add(lg.GetGeometry());

            // The two hook strokes are built from -Bf/2 and -h/2 alone, not from sp, so they sit
            // at sp's corner only when center is (0,0). With k = min(b,h), b = 300 and h = 500
            // give k = 300, k/5 = 60 and k/3/1.4 ≈ 71.43, so the strokes run from (60,0) to
            // (131.43,71.43) and from (0,60) to (71.43,131.43) relative to that corner, both at 45
            // degrees.
            lg.DrawRod(new Point(k / 5 - Bf / 2, -h / 2), new Point(k / 5 + k / 3 / 1.4 - Bf / 2, k / 3 / 1.4 - h / 2));
            geoGroup.Children.Add(lg.GetGeometry());
            lg.DrawRod(new Point(-Bf / 2, k / 5 - h / 2), new Point(k / 3 / 1.4 - Bf / 2, k / 5 + k / 3 / 1.4 - h / 2));
            geoGroup.Children.Add(lg.GetGeometry());
        }
        #endregion

        #region Labels

        private void InitializeLabels()
        {
            // labels is inherited and cleared each time, so labels never accumulate across
            // rebuilds; every label is created with empty text.
            labels.Clear();

            var center = lg.Center;

            switch (LoadStyle)
            {
                case LoadsType.AxialForce:
                    // A single label spans the top width Bf, its reference line LblThickness plus
                    // one stroke below the section top.
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2, center.Y - data.h / 2 + LblThickness + StrokeThickness),
                        new Point(center.X + data.Bf / 2, center.Y - data.h / 2 + LblThickness + StrokeThickness),
                        HorizontalAlignment.Center));
                    break;
                case LoadsType.SimpleBending:
                case LoadsType.AxialForceWithBending:
                    // These offsets repeat DrawFourRods' shifts with d1 as the bottom and d2 as
                    // the top distance, so the bottom label moves sideways and the top label moves
                    // up or down with its bar.
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2 - SectionTopDistanceToEdge + SectionBottomDistanceToEdge, center.Y + data.h / 2 - StrokeThickness),
                        new Point(center.X - data.Bf / 2 - SectionTopDistanceToEdge + SectionBottomDistanceToEdge + data.b, center.Y + data.h / 2 - StrokeThickness),
                        HorizontalAlignment.Center));
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2, center.Y - data.h / 2 - SectionBottomDistanceToEdge + SectionTopDistanceToEdge + LblThickness + StrokeThickness),
                        new Point(center.X + data.Bf / 2, center.Y - data.h / 2 - SectionBottomDistanceToEdge + SectionTopDistanceToEdge + LblThickness + StrokeThickness),
                        HorizontalAlignment.Center));
                    break;
                case LoadsType.AxialForceWithBiaxialBending:
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2, center.Y + data.h / 2 - StrokeThickness),
                        new Point(center.X - data.Bf / 2 + data.b, center.Y + data.h / 2 - StrokeThickness),
                        HorizontalAlignment.Center));
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2, center.Y - data.h / 2 + LblThickness + StrokeThickness),
                        new Point(center.X + data.Bf / 2, center.Y - data.h / 2 + LblThickness + StrokeThickness),
                        HorizontalAlignment.Center));
                    // The two inner labels span Bf inset by one stroke on each side: one lies 10
                    // units below center and is aligned left, the other lies 10 units below the
                    // middle of Hf and is aligned right.
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2 + StrokeThickness, center.Y + 10),
                        new Point(center.X + data.Bf / 2 - StrokeThickness, center.Y + 10),
                        HorizontalAlignment.Left));
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2 + StrokeThickness, center.Y - data.h / 2 + data.Hf / 2 + 10),
                        new Point(center.X + data.Bf / 2 - StrokeThickness, center.Y - data.h / 2 + data.Hf / 2 + 10),
                        HorizontalAlignment.Right));
                    break;
                case LoadsType.ShearAndTorsion:
                    // Uses the same line as the left-aligned inner label of the biaxial layout.
                    labels.Add(CreateLabel("",
                        new Point(center.X - data.Bf / 2 + StrokeThickness, center.Y + 10),
                        new Point(center.X + data.Bf / 2 - StrokeThickness, center.Y + 10),
                        HorizontalAlignment.Left));
                    break;
                default:
                    break;
            }
        }

        private LabelShapePart CreateLabel(string text, Point startPoint, Point endPoint, HorizontalAlignment horizontalAlignment)
        {
            // Every label gets area height LblThickness and centered vertical and text alignment;
            // only the horizontal alignment varies.
            var label = new LabelShapePart(text);
            label.StartPoint = startPoint;
            label.EndPoint = endPoint;
            label.AreaHeight = LblThickness;
            label.HorizontalAlignment = horizontalAlignment;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.TextAlignment = TextAlignment.Center;
            return label;
        }

        #endregion

        #region Distance To Edge

        public void OnTopDistanceToEdgeChanged(double newBf, double newHf, double newd1,double newd2)
        {
            // Only Bf, Hf and the top distance change; the distance is stored scaled, while lg
            // keeps unscaled sizes that GetReinforcement scales.
            lg.Bf = newBf;
            lg.Hf = newHf;
            SectionTopDistanceToEdge = ScaleValue(newd2);

            GetReinforcement();

            // The bottom/top pair is passed whatever LoadStyle is, unlike GetRods, which uses
            // SectionDistanceToEdge for the non-bending styles.
            InitializeRods(lg.Center, data.b, data.h, data.Bf, data.Hf, SectionBottomDistanceToEdge, SectionTopDistanceToEdge);

            InitializeLabels();
        }

        public double SectionBottomDistanceToEdge { get; set; }
        public double SectionTopDistanceToEdge { get; set; }

        public void OnBottomDistanceToEdgeChanged(double newb, double newh, double newd1, double newd2)
        {
            // Counterpart of OnTopDistanceToEdgeChanged for b, h and the bottom distance, which is
            // taken from newd1.
            lg.b = newb;
            lg.h = newh;
            SectionBottomDistanceToEdge = ScaleValue(newd1);
            GetReinforcement();

            InitializeRods(lg.Center, data.b, data.h, data.Bf, data.Hf, SectionBottomDistanceToEdge, SectionTopDistanceToEdge);

            InitializeLabels();
        }
        #endregion

        public void OnDistanceToEdgeChanged(double newb, double newh, double newBf, double newHf, double newd1) 
        {
            // Sets all four sizes and the single distance used by the non-bending styles, then
            // rebuilds with d2 = 0.
            lg.b = newb;
            lg.h = newh;
            lg.Bf = newBf;
            lg.Hf = newHf;

            SectionDistanceToEdge = ScaleValue(newd1);

            GetReinforcement();

            InitializeRods(lg.Center, data.b, data.h, data.Bf, data.Hf, SectionDistanceToEdge, 0);

            InitializeLabels();
        }

        #region Measurement Override
        private void InvalidateReinforcement()
        {
            // lg receives the new style before GetRods redraws, so its drawing mode matches the
            // one the switch statements pick.
            lg.LoadStyle = LoadStyle;
            GetRods();
        }

        private void FreshRods()
        {
            // Same rebuild path as a scale change, except that the stroke is not rescaled.
            GetRods();
        }
        #endregion

        /// <summary>
        /// Value type holding the scaled sizes; GetReinforcement fills b, h, Bf and Hf.
        /// </summary>
        internal struct Data
        {
            public double b { get; set; }
            public double h { get; set; }
            public double Bf { get; set; }
            public double Hf { get; set; }
            public double d1 { get; set; }
            public double d2 { get; set; }
        }
    }
}
