/*
 * Builds a text description of a beam's main rods and labels in a StringBuilder, and handles the
 * shape's WPF measure, arrange, transform and scale handling. CreateGeometry places each rod's
 * label so that labels on the same side do not overlap, then hands each rod and its label position
 * to MakeRod. OnTotalScaleChanged writes scaled sizes into reinforcementDrawContext, which
 * MeasureOverride and CalculateZeroOffset read back. ArrangeOverride sets translateTransform,
 * which GeometryTransform puts ahead of the base transform.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using EC2.Data;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    using Math = System.Math;

    /// <summary>
    /// Rod drawing shape
    /// </summary>
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateGeometry(StringBuilder geometryBuilder)
        {
            // Rod output is written only once the drawing is calculated and at least one main rod
            // exists; otherwise only the else branch's text and the closing append run.
            if (IsRDCalculated && MainRods != null && MainRods.Count > 0)
            {
                var max = MainRods.Count;
                // A trailing Stirrups rod is left out of label placement, so with five rods ending
                // in stirrups, max is 4.
                if (max > 0 && MainRods[max - 1].Type == MainRodType.Stirrups)
                {
                    max--;
                }

                var mainLabelSize = 0.75;
                var rods = MainRods.Select(x => x).ToList();
                // Placed label positions overwrite this copy of additionalGeometry by index, so it
                // must hold at least max entries or the indexing throws.
                var lenghts = additionalGeometry.ToList();

                for (var i = 0; i < max; i++)
                {
                    var main = rods[i];
                    var y = main.StartXPosition;

                    // Checks the candidate label against every label already placed for earlier
                    // rods.
                    for (var index = 0; index < i; index++)
                    {
                        var rod = rods[index];
                        var endPoint = y + mainLabelSize;
                        var startPoint = lenghts[index];

                        // Two labels collide when either end of the new 0.75-wide span lies inside
                        // a placed span and both leaders use the same alignment; labels on
                        // opposite sides never collide.
                        if ((y >= startPoint && y <= startPoint + mainLabelSize && main.LeaderAlignment == rod.LeaderAlignment)
                            || (endPoint >= startPoint && endPoint <= startPoint + mainLabelSize && main.LeaderAlignment == rod.LeaderAlignment))
                        {
                            // Moves the label just past the colliding one with a 0.03 gap.
                            // Resetting index to -1 restarts the scan at 0, because the moved
                            // label may now hit one checked earlier. Example: y = 2.0 against a
                            // label at 1.6 gives 2.38, then rescans.
                            y = startPoint + mainLabelSize + 0.03;
                            index = -1;
                        }
                    }

                    // The rounded final position is stored so later rods test against where this
                    // label actually went.
                    lenghts[i] = Math.Round(y, 4);
                    MakeRod(main, lenghts[i], geometryBuilder);
                }

                geometryBuilder.Append("");
                // The values are formatted with the invariant culture, so decimals always use a
                // period.
                var length = BeamLength / 2 - 2;
                var top = -2d;
                geometryBuilder.Append("");
                geometryBuilder.AppendFormat("", length.ToString(CultureInfo.InvariantCulture), top.ToString(CultureInfo.InvariantCulture));
                // When the last rod is stirrups, its index (Count - 1) is passed as the format
                // argument.
                if (MainRods.Last().Type == MainRodType.Stirrups)
                {
                    geometryBuilder.AppendFormat("", MainRods.Count - 1);
                }
                geometryBuilder.Append("");
            }
            else
            {
                geometryBuilder.Append("");
            }
            geometryBuilder.Append("");
        }

        /// <summary>
        /// Makes the rod denoted by rods parameter.
        /// </summary>
        /// <param name="rod">The rod.</param>
        /// <param name="position">The label position.</param>
        /// <param name="geometryBuilder"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeRod(MainRodData rod, double position, StringBuilder geometryBuilder)
        {
            double y;
            double labelY;
            double left;
            double right;
            double distance;
            // Top-aligned rods sit at y = 0 with their label raised by LeaderOffsetTopRod and
            // start and end swapped as left and right. Other rods sit at -BeamHeight with the
            // label lowered by the same offset.
            if (rod.LeaderAlignment == AlignmentY.Top)
            {
                y = 0.0;
                labelY = y + LeaderOffsetTopRod;
                left = rod.EndXPosition;
                right = rod.StartXPosition;
                distance = DistanceToTopRod;
            }
            else
            {
                y = -BeamHeight;
                labelY = y - LeaderOffsetTopRod;
                left = rod.StartXPosition;
                right = rod.EndXPosition;
                distance = DistanceToBottomRod;
            }

            // The diameter, rod number, index and chosen rod distance are passed as format
            // arguments; the doubles use invariant formatting.
            geometryBuilder.AppendFormat("",
                Convert.ToDouble(rod.Diameter).ToString(CultureInfo.InvariantCulture),
                rod.Number.ToString(),
                rod.Index.ToString(),
                distance.ToString(CultureInfo.InvariantCulture));
            geometryBuilder.AppendFormat("",
                left.ToString(CultureInfo.InvariantCulture),
                y.ToString(CultureInfo.InvariantCulture),
                right.ToString(CultureInfo.InvariantCulture),
                y.ToString(CultureInfo.InvariantCulture));
            geometryBuilder.Append("");
            // Passes the leader's coordinates: position at y, position at labelY, and position
            // plus three times LeaderOffsetTopRod (rounded to 4 places) at labelY.
            geometryBuilder.AppendFormat("",
                position.ToString(CultureInfo.InvariantCulture),
                y.ToString(CultureInfo.InvariantCulture),
                position.ToString(CultureInfo.InvariantCulture),
                labelY.ToString(CultureInfo.InvariantCulture),
                Math.Round(position + LeaderOffsetTopRod * 3, 4).ToString(CultureInfo.InvariantCulture),
                labelY.ToString(CultureInfo.InvariantCulture));
            geometryBuilder.Append("");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShapePartContainerPenChanged(ShapePartContainer<GeometryShapePart> list, Pen pen)
        {
            // Every part in the container gets the same pen instance.
            foreach (var item in list)
            {
                item.Pen = pen;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override Geometry DefiningGeometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return beamSupports; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Size ArrangeOverride(Size finalSize)
        {
            var strokeThickness = StrokeThickness;
            // Centres the desired size inside the final size and adds half the stroke thickness.
            // Example: width 500, desired 400, stroke 2 gives x = 51.
            var x = (finalSize.Width - DesiredSize.Width + strokeThickness) / 2;
            var y = (finalSize.Height - DesiredSize.Height + strokeThickness) / 2;
            translateTransform.X = x;
            translateTransform.Y = y;
            return base.ArrangeOverride(finalSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Size MeasureOverride(Size availableSize)
        {
            var size = new Size();
            // With no bottom rod geometry, height is just the two scaled leader offsets. Otherwise
            // it is replaced by the last child's top edge plus those offsets plus 10, and the side
            // offsets are added to the width.
            size.Height += reinforcementDrawContext.LeaderOffsetTopRod + reinforcementDrawContext.LeaderOffsetBottomRod;
            var count = bottomMainRodGeometryGroup.Children.Count;
            size.Width = reinforcementDrawContext.BeamLengthScaled;
            if (count > 0)
            {
                var rect = bottomMainRodGeometryGroup.Children[count - 1].Bounds;
                size.Height = rect.Y + reinforcementDrawContext.LeaderOffsetTopRod + reinforcementDrawContext.LeaderOffsetBottomRod + 10;
                size.Width += leftOffset + rightOffset;
            }
            var strokeThickness = StrokeThickness;
            size.Width += strokeThickness;
            size.Height += strokeThickness;
            return size;
        }

        public override Transform GeometryTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new group is built on each get, with the translation applied before the base
                // transform.
                var transformGroup = new TransformGroup();
                transformGroup.Children.Add(translateTransform);
                transformGroup.Children.Add(base.GeometryTransform);
                return transformGroup;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Vector CalculateZeroOffset(Size finalSize)
        {
            var strokeThickness = StrokeThickness;
            // Same centring as ArrangeOverride, but Y is pushed down by both leader offsets.
            return new Vector((finalSize.Width - DesiredSize.Width + strokeThickness) / 2,
                (finalSize.Height - DesiredSize.Height + strokeThickness) / 2 + reinforcementDrawContext.LeaderOffsetTopRod + reinforcementDrawContext.LeaderOffsetBottomRod);
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnTotalScaleChanged(double oldValue, double newValue)
        {
            // The base handler runs first, then the context's scaled values are refreshed, and
            // only then are the position, zone, section and redraw calls made.
            base.OnTotalScaleChanged(oldValue, newValue);
            reinforcementDrawContext.MeasureDistanceShearOffset = base.ScaleValue(MeasureDistanceShearOffset);
            reinforcementDrawContext.LeadersDistanceStraightStirrups = base.ScaleValue(LeadersDistanceStraightStirrups);
            reinforcementDrawContext.LeaderOffsetTopRod = base.ScaleValue(LeaderOffsetTopRod);
            reinforcementDrawContext.LeaderOffsetBottomRod = base.ScaleValue(LeaderOffsetBottomRod);
            reinforcementDrawContext.BeamHeightScaled = base.ScaleValue(BeamHeight);
            // Unlike the other lines, this one calls the overridden ScaleValue, so beam length
            // gets the short-beam adjustment; base.ScaleValue bypasses it.
            reinforcementDrawContext.BeamLengthScaled = ScaleValue(BeamLength);
            reinforcementDrawContext.SupportLeftScaled = base.ScaleValue(SupportLeft);
            reinforcementDrawContext.SupportRightScaled = base.ScaleValue(SupportRight);
            reinforcementDrawContext.MinimalSpacingTopScaled = base.ScaleValue(DistanceToTopRod);
            reinforcementDrawContext.MinimalSpacingBottomScaled = base.ScaleValue(DistanceToBottomRod);
            reinforcementDrawContext.ExtremeStirrupsPositionScaled = base.ScaleValue(ExtremeStirrupsPosition);
            UpdateDimensionsPos();
            TransformZoneList();
            TransformBeamSections();
            Redraw();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override double ScaleValue(double value)
        {
            double scale = TotalScale;
            // For beams shorter than 5, a polynomial is subtracted from the scale; the term is
            // zero at 5. Example: length 4 with TotalScale 10 gives 10 - 3*1.7*1.7*1 = 1.33.
            if (BeamLength < 5)
            {
                scale = TotalScale - (7 - BeamLength) * (5.7 - BeamLength) * (5.7 - BeamLength) * (5 - BeamLength);
            }
            // The scale never drops below 1; for length 1 the term is about 530, so the result
            // clamps to 1.
            scale = Math.Max(1, scale);
            return value * scale;
        }
    }
}
