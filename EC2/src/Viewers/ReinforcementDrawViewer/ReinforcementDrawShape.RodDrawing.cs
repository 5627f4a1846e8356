/*
 * Draws the bottom reinforcement bars as horizontal lines in numbered rows below the beam, each
 * with a text label and a numbered leader that points to the beam's top or bottom spacing line. It
 * also builds direct dimensions and small tick marks for the drawing. UpdateDimensionsPos fills
 * reinforcementDrawContext.BottomRodsData and LeaderPositions in absolute coordinates from
 * MainRods and the relative values in additionalGeometry. DrawBottomRods reads both lists by
 * index, so it draws from whatever UpdateDimensionsPos last stored. DrawRodLeader writes each
 * shifted leader position back to both lists.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using EC2.Data;
using PointWPF = System.Windows.Point;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        /// <summary>
        /// Builds a horizontal dimension from (x1, y) to (x2, y) and shows dir as its label unless
        /// displayText is given; the label padding is applied through the frm.Apply callback.
        /// </summary>
        private void CreateRodAlongAlignmentForDirectDimension(string dir, double x1, double x2,
            double y, double labelPadding, string displayText = null)
        {
            var dimensions = dimensionDrawer.Dimensions;
            if (displayText == null) displayText = dir;
            var frm = new LabelPaddingSetter()
            {
                labelPadding = labelPadding
            };

            var p1 = new PinPoint(new PointWPF(x1, y));
            var p2 = new PinPoint(new PointWPF(x2, y));
            CreateDimension<DirectDimension>(CreateDirectDimension, frm.Apply, dimensions,
                dimensionLabels, displayText, dir, p1, p2, null, false, true);
        }

        private void DrawAccessoryGrid(double val)
        {
            // The tick sits below the beam height plus both leader offsets. For example, with
            // height 200 and offsets 20 and 10, dy is 225 and the 10-unit tick spans 220 to 230 at
            // x = val.
            var dy = reinforcementDrawContext.BeamHeightScaled +
                     reinforcementDrawContext.LeaderOffsetTopRod +
                     reinforcementDrawContext.LeaderOffsetBottomRod - 5d;
            const double tickLen = 10d;
            var line = new LineGeometry(new PointWPF(val, dy - tickLen / 2),
                new PointWPF(val, dy + tickLen / 2));
            dimensionsAuxGeometryGroup.Children.Add(line);
        }

        private void DrawBottomRods()
        {
            var rods = reinforcementDrawContext.BottomRodsData;
            if (rods == null) return;
            if (MainRods == null) return;
            if (rods.Count == 0) return;
            if (MainRods.Count == 0) return;
            // The early returns above leave earlier rods and leaders on screen. Past them, both
            // groups are emptied even when IsRDCalculated is false.
            bottomMainRodGeometryGroup.Children.Clear();
            leadersGeometryGroup.Children.Clear();
            if (!IsRDCalculated) return;

            var count = rods.Count;
            // Only the last entry is checked: a trailing Stirrups entry is not drawn as a bar.
            if (count > 0 && rods[count - 1].Type == MainRodType.Stirrups)
            {
                count--;
            }
            for (var j = 0; j < count; j++)
            {
                // The index j also selects entries in MainRods and LeaderPositions, which
                // UpdateDimensionsPos builds in the same order.
                DrawBottomRod(rods[j], j);
            }
        }

        private void DrawBottomRod(MainRodData mr, int index)
        {
            var bounds = beam.Bounds;
            // Each bar gets its own row, 20 units per Number. For example, with height 200, top 0,
            // bottom offset 10, top offset 20 and Number 2, y = 200 + 20 + 20 + 40 = 280.
            var y = bounds.Height + beam.Rect.Top +
                    2d * reinforcementDrawContext.LeaderOffsetBottomRod +
                    reinforcementDrawContext.LeaderOffsetTopRod +
                    mr.Number * 20d;
            var p1 = new PointWPF(mr.StartXPosition + leftOffset, y);
            var p2 = new PointWPF(mr.EndXPosition + leftOffset, y);
            var line = new LineGeometry(p1, p2);
            bottomMainRodGeometryGroup.Children.Add(line);

            var lbl = new LabelShapePart(MainRods[index].Text);
            lbl.StartPoint = p1;
            lbl.EndPoint = p2;
            lbl.BaseLineOffset = 20d;
            lbl.HorizontalAlignment = HorizontalAlignment.Center;
            lbl.VerticalAlignment = VerticalAlignment.Bottom;
            labels.Add(lbl);

            DrawRodLeader(mr, index);
        }

        private void DrawRodLeader(MainRodData mr, int index)
        {
            if (mr == null) return;
            if (MainRods == null) return;

            var rd = reinforcementDrawContext;
            var radius = rd.LeaderOffsetTopRod / 2d;
            var leaderGroup = new GeometryGroup();
            var leaderX = rd.LeaderPositions[index];
            // Two leaders closer than minGap count as overlapping. With LeaderOffsetTopRod 10,
            // minGap is 15.
            var minGap = 1.5 * rd.LeaderOffsetTopRod;

            // An overlapping leader with the same alignment is moved past the earlier one, and k =
            // -1 restarts the scan. Every earlier leader is then checked again against the new x.
            // For example, leaderX 100 against 95 with BeamLength 1000 becomes 95 + 15 + 30 = 140.
            for (var k = 0; k < index; k++)
            {
                var other = rd.BottomRodsData[k];
                var leaderRight = leaderX + minGap;
                var otherX = rd.LeaderPositions[k];
                var overlaps = leaderX >= otherX && leaderX <= otherX + minGap ||
                               leaderRight >= otherX && leaderRight <= otherX + minGap;
                if (overlaps && mr.LeaderAlignment == other.LeaderAlignment)
                {
                    leaderX = otherX + minGap + 0.03 * BeamLength;
                    k = -1;
                }
            }

            rd.LeaderPositions[index] = leaderX;
            // The relative position is stored too, so the next UpdateDimensionsPos starts from the
            // shifted x.
            additionalGeometry[index] = leaderX / BeamLength;
            var x = leaderX + leftOffset;

            double y;
            PointWPF bp;
            switch (mr.LeaderAlignment)
            {
                case AlignmentY.Top:
                    y = rd.MinimalSpacingTopScaled;
                    bp = new PointWPF(x, y - rd.LeaderOffsetTopRod);
                    break;
                case AlignmentY.Bottom:
                    y = rd.BeamHeightScaled - rd.MinimalSpacingBottomScaled;
                    bp = new PointWPF(x, y + rd.LeaderOffsetTopRod);
                    break;
                // Other alignments draw no leader or number, although the position above is
                // already stored.
                default:
                    return;
            }

            // Draws a vertical leader from the spacing line, a short shelf, and then a circle
            // whose left edge touches the shelf end.
            var p2 = new PointWPF(bp.X + rd.LeaderOffsetTopRod / 2d, bp.Y);
            var leaderGeom = new LineGeometry(new PointWPF(x, y), bp);
            var shelfGeom = new LineGeometry(bp, p2);
            var circleLeaderGeom = new EllipseGeometry(new PointWPF(p2.X + radius, p2.Y), radius, radius);
            var leaderHalfVect = new Vector(0d, rd.LeaderOffsetTopRod / 2d);

            var lbl = new LabelShapePart(mr.Number.ToString());
            lbl.StartPoint = p2 + leaderHalfVect;
            // Vector is a struct, so changing X here does not affect StartPoint. The label spans
            // the circle's diameter.
            leaderHalfVect.X = 2d * radius;
            lbl.EndPoint = p2 + leaderHalfVect;
            lbl.BaseLineOffset = 2d * radius;
            lbl.HorizontalAlignment = HorizontalAlignment.Center;
            lbl.VerticalAlignment = VerticalAlignment.Center;
            lbl.TextAlignment = TextAlignment.Center;
            labels.Add(lbl);

            leaderGroup.Children.Add(leaderGeom);
            leaderGroup.Children.Add(shelfGeom);
            leaderGroup.Children.Add(circleLeaderGeom);
            leadersGeometryGroup.Children.Add(leaderGroup);
        }

        private void UpdateDimensionsPos()
        {
            if (MainRods == null) return;
            // Relative positions are converted in place after copying. additionalGeometry must
            // have at least one entry per main rod.
            reinforcementDrawContext.BottomRodsData =
                MainRods.Select(GetMainRodData).ToList();
            reinforcementDrawContext.LeaderPositions =
                additionalGeometry.ToList();
            for (var i = 0; i < reinforcementDrawContext.BottomRodsData.Count; i++)
            {
                var mr = reinforcementDrawContext.BottomRodsData[i];
                mr.StartXPosition = FromRelative(mr.StartXPosition);
                mr.EndXPosition = FromRelative(mr.EndXPosition);
                reinforcementDrawContext.LeaderPositions[i] =
                    FromRelative(additionalGeometry[i]);
            }
        }
    }
}
