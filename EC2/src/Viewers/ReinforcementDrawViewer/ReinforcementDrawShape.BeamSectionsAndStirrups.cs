/*
 * Lays out a beam's reinforcement drawing: the beam outline with its supports, the shear boundary
 * lines, the end axes and the overall length label, then the named section marks, then the stirrup
 * lines of each shear zone with count‑and‑spacing labels and dimension points. All three methods
 * read the shared reinforcementDrawContext and shift every X by leftOffset. The zone method draws
 * its stirrups between the Y values of the shear lines that InternalDrawMainShape sets, so the
 * main shape must be laid out before the zones are drawn.
 */
using BraveRex;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using EC2.Data;
using EC2.Data.MultispanBeam.Database.Rows;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using System;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape : DimensionableShape
    {
        /// <summary>
        /// Places the beam outline, DrawLength wide and Height tall, below a band of
        /// LeaderOffsetTopRod + LeaderOffsetBottomRod that is left free for the upper section
        /// marks.
        /// </summary>
        private void InternalDrawMainShape()
        {
            double containerTop = LeaderOffsetTopRod + LeaderOffsetBottomRod;
            double beamHeightDescription = reinforcementDrawContext.Height;
            double beamDrawLength = reinforcementDrawContext.DrawLength;
            beam.Rect = new Rect(leftOffset, containerTop, beamDrawLength, beamHeightDescription);
            beam.BaseHeight = LeaderOffsetTopRod;
            beam.LeftBaseWidth = reinforcementDrawContext.BThick;
            beam.RightBaseWidth = reinforcementDrawContext.WebThick;
            beam.Supports = Supports;

            // Both shear lines span the full draw length, and the zone stirrups are drawn between
            // their two Y values.
            measureDistanceShearTopLine.StartPoint = new Point(leftOffset, reinforcementDrawContext.TopLineY);
            measureDistanceShearTopLine.EndPoint = new Point(leftOffset + beamDrawLength, reinforcementDrawContext.TopLineY);
            measureDistanceShearBottomLine.StartPoint = new Point(leftOffset, beamHeightDescription - reinforcementDrawContext.BottomLineOffset);
            measureDistanceShearBottomLine.EndPoint = new Point(beamDrawLength + leftOffset, beamHeightDescription - reinforcementDrawContext.BottomLineOffset);

            // Reaches one extra LeaderOffsetTopRod below the outline bottom; the
            // length label is drawn at this depth.
            double containerBottom = reinforcementDrawContext.Height + 2d * LeaderOffsetTopRod + LeaderOffsetBottomRod;
            // The end axes start 10 above the origin and run down at the beam's left and right
            // ends to containerBottom.
            yAxis.StartPoint = new Point(leftOffset, -10d);
            yAxis.EndPoint = new Point(leftOffset, containerBottom);
            xAxis.StartPoint = new Point(measureDistanceShearTopLine.EndPoint.X, -10d);
            xAxis.EndPoint = new Point(measureDistanceShearTopLine.EndPoint.X, containerBottom);

            // The rounded BeamLength text is centred between the two ends at containerBottom, with
            // no vertical offset.
            ExtruderLabelsForImpResult(RoundLength(BeamLength).ToString(), measureDistanceShearTopLine.StartPoint.X, measureDistanceShearTopLine.EndPoint.X, containerBottom, 0d, null);
        }

        /// <summary>
        /// Returns before clearing when there are no sections, so any earlier marks stay in
        /// sectionLinesContainer. Once the container is cleared, the method always invalidates, so
        /// when IsBMCalculated is false the old marks disappear from the screen.
        /// </summary>
        private void ExtruderSections()
        {
            if (reinforcementDrawContext.Sections == null)
            {
                return;
            }
            if (reinforcementDrawContext.Sections.Count <= 0)
            {
                return;
            }
            sectionLinesContainer.Clear();
            if (IsBMCalculated)
            {
                LineGeometry geometry;
                Point leftPoint;
                Point rightPoint;
                // Each section gets one tick above and one below the beam at Position +
                // leftOffset. Both ticks share one geometry group keyed by the section name, and
                // their two labels share one container.
                foreach (ReinforcementSection section in reinforcementDrawContext.Sections)
                {
                    GeometryGroup sectionLinesGroup = new GeometryGroup();
                    // The upper mark spans from -(LeaderOffsetBottomRod + LeaderOffsetTopRod) to
                    // -LeaderOffsetBottomRod, above the beam.
                    leftPoint = new Point((double)section.Position + leftOffset, -LeaderOffsetBottomRod - LeaderOffsetTopRod);
                    rightPoint = new Point((double)section.Position + leftOffset, -LeaderOffsetBottomRod);
                    geometry = new LineGeometry(leftPoint, rightPoint);
                    sectionLinesGroup.Children.Add(geometry);

                    var sectionLinesContainer1 = new LabelContainerShapePart(section.Name);
                    labels.Add(sectionLinesContainer1);

                    var sectionLines = new LabelShapePart(section.Name);
                    // Each label sits 10 below its tick's midpoint and runs 20 to the right of the
                    // tick; for example, with LeaderOffsetBottomRod 10 and LeaderOffsetTopRod 20
                    // the tick runs from -30 to -10, its midpoint is -20 and the label line is at
                    // -10.
                    double containerCenter = (leftPoint.Y + rightPoint.Y) / 2;
                    sectionLines.StartPoint = new Point(leftPoint.X, containerCenter + 10d);
                    sectionLines.EndPoint = new Point(leftPoint.X + 20d, containerCenter + 10d);
                    sectionLines.TextAlignment = TextAlignment.Center;
                    sectionLines.AreaHeight = 20d;
                    sectionLinesContainer1.Children.Add(sectionLines);

                    // The lower mark spans one LeaderOffsetTopRod length, starting at
                    // Height + 2*LeaderOffsetBottomRod + LeaderOffsetTopRod.
                    leftPoint.Y = reinforcementDrawContext.Height + 2d * LeaderOffsetBottomRod + LeaderOffsetTopRod;
                    rightPoint.Y = reinforcementDrawContext.Height + 2d * (LeaderOffsetBottomRod + LeaderOffsetTopRod);
                    containerCenter = (leftPoint.Y + rightPoint.Y) / 2;
                    geometry = new LineGeometry(leftPoint, rightPoint);
                    sectionLinesGroup.Children.Add(geometry);

                    var labelSections = new LabelShapePart(section.Name + "");
                    labelSections.StartPoint = new Point(leftPoint.X, containerCenter + 10d);
                    labelSections.EndPoint = new Point(leftPoint.X + 20d, containerCenter + 10d);
                    labelSections.TextAlignment = TextAlignment.Center;
                    labelSections.AreaHeight = 20d;
                    sectionLinesContainer1.Children.Add(labelSections);
                    sectionLinesContainer1.Text = section.Name;

                    // Registers the grouped ticks, under the section name, in the container
                    // cleared above, using the section pen for both stroke and fill.
                    BraveRex.Controls.InputShape.AddShapePart(new KeyValuePair<string, Geometry>(section.Name, sectionLinesGroup), sectionLinesPen, sectionLinesPen.Brush, sectionLinesContainer);
                }
            }
            InvalidateVisual();
        }
        /// <summary>
        /// The first four guards return before the groups are cleared, so earlier stirrups stay on
        /// screen. The IsVFCalculated check comes after the clearing, so an uncalculated state
        /// leaves the groups empty.
        /// </summary>
        private void ExtruderReinforcementZonesLabels()
        {
            if (reinforcementDrawContext.Zones == null)
            {
                return;
            }
            if (reinforcementDrawContext.Zones.Count < 1)
            {
                return;
            }
            if (reinforcementDrawContext.Zones[0].Number == 0)
            {
                return;
            }
            if (ZoneList == null)
            {
                return;
            }
            shearGeometryGroup.Children.Clear();
            dimensionsAuxGeometryGroup.Children.Clear();
            if (!IsVFCalculated)
            {
                return;
            }

            // containerCenter holds the left edge of the current zone; it starts at leftOffset and
            // advances by each zoneLength.
            double containerCenter = leftOffset;
            double containerLeft = 0d;
            double containerTop = reinforcementDrawContext.Height + LeaderOffsetTopRod + LeaderOffsetBottomRod - 5d;
            int zoneCount = reinforcementDrawContext.Zones.Count;
            for (int i = 0; i < zoneCount; i++)
            {
                ReinforcementZone zone = reinforcementDrawContext.Zones[i];
                // The zone's length in drawing units, between its shifted Start and End.
                double zoneLength = (double)zone.End - (double)zone.Start;
                double spacing = (double)zone.Spacing;
                int number = zone.Number;
                if (i == 0)
                {
                    // The first zone has one interval fewer than it has lines.
                    number--;
                }
                double totalLength = (double)zone.Spacing * number;
                // EndOffset is kept free at the beam start in the first zone and at the beam end
                // in the last zone; a single zone reserves both.
                double startOffset = i == 0 ? reinforcementDrawContext.EndOffset : 0d;
                double endOffset = i == zoneCount - 1 ? reinforcementDrawContext.EndOffset : 0d;
                if (totalLength + startOffset + endOffset > zoneLength)
                {
                    // Spacing is compressed to fit the zone; for example, a zoneLength of 100,
                    // Spacing 35, three intervals and a start offset of 5 give 110 > 100, so
                    // spacing becomes (100 - 5) / 3 ≈ 31.67.
                    spacing = (zoneLength - startOffset - endOffset) / number;
                }

                for (int section = 1; section <= zone.Number; section++)
                {
                    double aux;
                    // In Index 1 zones the first line sits at EndOffset and later lines step from
                    // there; in other zones the first line sits one spacing past the zone start.
                    if (zone.Index != 1)
                    {
                        aux = section * spacing;
                    }
                    else
                    {
                        aux = (section - 1) * spacing + reinforcementDrawContext.EndOffset;
                    }
                    LineGeometry group = new LineGeometry(new Point(containerCenter + aux, measureDistanceShearTopLine.StartPoint.Y),
                                                          new Point(containerCenter + aux, measureDistanceShearBottomLine.StartPoint.Y));
                    shearGeometryGroup.Children.Add(group);
                    AddDimensionPoint(containerCenter + aux);
                }

                // The zone's left edge is also a dimension point, in addition to each stirrup X.
                AddDimensionPoint(containerCenter);
                containerLeft = containerCenter;
                containerCenter += zoneLength;

                // For Index 1 zones the label count drops one line. The spacing text comes from
                // ZoneList[i], the stored spacing, not the compressed one, so ZoneList needs at
                // least as many entries as Zones.
                int lastSectionJoints = zone.Index == 1 ? 1 : 0;
                string description = string.Concat(zone.Number - lastSectionJoints, "#", RoundLength((double)ZoneList[i].Spacing));
                ExtruderLabelsForImpResult(description, containerLeft, containerCenter, containerTop, 5d, string.Concat(description, zone.Index));
            }
            // Closes the dimension chain at the beam's right end.
            AddDimensionPoint(reinforcementDrawContext.DrawLength + leftOffset);
        }
    }
}
