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
        /// Lays out the beam outline, its top and bottom edge lines, the two end lines and the
        /// overall length label, all measured from the same horizontal origin so they stay aligned.
        /// </summary>
        private void InternalDrawMainShape()
        {
            // The outline rectangle starts below the upper margin; the same two offsets reappear
            // in the section and zone drawings, so changing one shifts everything.
            double containerTop = MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK + IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK;
            double beamHeightDescription = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Height;
            double beamDrawLength = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.DrawLength;
            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG.Rect = new Rect(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, containerTop, beamDrawLength, beamHeightDescription);
            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG.HThick = MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK;
            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG.BThick = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BThick;
            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG.WebThick = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.WebThick;
            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG.Supports = Supports;

            FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.StartPoint = new Point(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.TopLineY);
            FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.EndPoint = new Point(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA + beamDrawLength, BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.TopLineY);
            // The bottom edge is placed from the beam height minus an offset, not from
            // containerTop, so it does not move with the upper margins.
            NCCDEMIFFPJFKJEKINIKHHIDEPCGLKFFDJCL.StartPoint = new Point(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, beamHeightDescription - BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomLineOffset);
            NCCDEMIFFPJFKJEKINIKHHIDEPCGLKFFDJCL.EndPoint = new Point(beamDrawLength + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, beamHeightDescription - BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomLineOffset);

            // Reaches one extra MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK below the outline bottom; the
            // length label is drawn at this depth.
            double containerBottom = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Height + 2d * MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK + IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK;
            // End lines start 10 units above zero so they overshoot the top of the drawing.
            FHAONICCBBBJHOCGOLCKEGBMMKAHDBHPLGOC.StartPoint = new Point(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, -10d);
            FHAONICCBBBJHOCGOLCKEGBMMKAHDBHPLGOC.EndPoint = new Point(FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, containerBottom);
            // The right end line reuses the top edge's end X, so it tracks beamDrawLength.
            JOCCOGIIKAGNMCHLIPAJHAOGMPGJEJNMLPHI.StartPoint = new Point(FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.EndPoint.X, -10d);
            JOCCOGIIKAGNMCHLIPAJHAOGMPGJEJNMLPHI.EndPoint = new Point(FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.EndPoint.X, containerBottom);

            ExtruderLabelsForImpResult(RoundLength(BeamLength).ToString(), FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.StartPoint.X, FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.EndPoint.X, containerBottom, 0d, null);
        }

        /// <summary>
        /// Draws a short cut line above and below the beam for each section, each with a label,
        /// only when IsBMCalculated is true; a null or empty section list leaves the previous lines
        /// untouched.
        /// </summary>
        private void ExtruderSections()
        {
            if (BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Sections == null)
            {
                return;
            }
            if (BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Sections.Count <= 0)
            {
                return;
            }
            // Cleared only after both guards pass, so an empty list keeps the old lines on screen.
            sectionLinesContainer.Clear();
            if (IsBMCalculated)
            {
                LineGeometry geometry;
                Point leftPoint;
                Point rightPoint;
                foreach (ReinforcementSection section in BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Sections)
                {
                    GeometryGroup sectionLinesGroup = new GeometryGroup();
                    // The upper mark spans from -(IKEH + MPCL) to -IKEH, above the beam.
                    leftPoint = new Point((double)section.X + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, -IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK - MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK);
                    rightPoint = new Point((double)section.X + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, -IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK);
                    geometry = new LineGeometry(leftPoint, rightPoint);
                    sectionLinesGroup.Children.Add(geometry);

                    var sectionLinesContainer1 = new LabelContainerShapePart(section.DescriptionRangeSectionList);
                    labels.Add(sectionLinesContainer1);

                    var sectionLines = new LabelShapePart(section.DescriptionRangeSectionList);
                    double containerCenter = (leftPoint.Y + rightPoint.Y) / 2;
                    sectionLines.StartPoint = new Point(leftPoint.X, containerCenter + 10d);
                    sectionLines.EndPoint = new Point(leftPoint.X + 20d, containerCenter + 10d);
                    sectionLines.TextAlignment = TextAlignment.Center;
                    sectionLines.Thickness = 20d;
                    sectionLinesContainer1.Children.Add(sectionLines);

                    // The lower mark spans one MPCL length, starting at Height + 2*IKEH + MPCL.
                    leftPoint.Y = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Height + 2d * IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK + MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK;
                    rightPoint.Y = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Height + 2d * (IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK + MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK);
                    containerCenter = (leftPoint.Y + rightPoint.Y) / 2;
                    geometry = new LineGeometry(leftPoint, rightPoint);
                    sectionLinesGroup.Children.Add(geometry);

                    var labelSections = new LabelShapePart(section.DescriptionRangeSectionList + "");
                    labelSections.StartPoint = new Point(leftPoint.X, containerCenter + 10d);
                    labelSections.EndPoint = new Point(leftPoint.X + 20d, containerCenter + 10d);
                    labelSections.TextAlignment = TextAlignment.Center;
                    labelSections.Thickness = 20d;
                    sectionLinesContainer1.Children.Add(labelSections);
                    // The container key is the section description, so sections with the same
                    // description share a key.
                    sectionLinesContainer1.Key = section.DescriptionRangeSectionList;

                    BraveRex.Controls.InputShape.AddShapePart(new KeyValuePair<string, Geometry>(section.DescriptionRangeSectionList, sectionLinesGroup), FNFJDCPHANOPJJGIINFGFCBHKKOMAANILCHH, FNFJDCPHANOPJJGIINFGFCBHKKOMAANILCHH.Brush, sectionLinesContainer);
                }
            }
            InvalidateVisual();
        }
        /// <summary>
        /// Draws the shear reinforcement lines per zone and a count#spacing label under each zone,
        /// adding dimension points at every line and zone boundary. Nothing is drawn unless zones
        /// exist, the first zone has sections, ZoneList is set and IsVFCalculated is true.
        /// </summary>
        private void ExtruderReinforcementZonesLabels()
        {
            if (BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Zones == null)
            {
                return;
            }
            if (BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Zones.Count < 1)
            {
                return;
            }
            if (BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Zones[0].NumberOfSections == 0)
            {
                return;
            }
            if (ZoneList == null)
            {
                return;
            }
            // Both groups are cleared before the IsVFCalculated check, so an uncalculated state
            // empties the drawing.
            FHPFLCEIAIHEJFAFAMMNBKBAIBCKNDCDPGAK.Children.Clear();
            DANPKAOPCMENCIPADLAJLGHKKPPMAKIFBMLM.Children.Clear();
            if (!IsVFCalculated)
            {
                return;
            }

            double containerCenter = FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA;
            double containerLeft = 0d;
            double containerTop = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Height + MPCLLFKLLKNAGBKIKBDOGJADIIOIIMOLOEAK + IKEHAEGOHDACIEOEBNBKGKPPEOGLEDBFDCOK - 5d;
            int zoneCount = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Zones.Count;
            for (int i = 0; i < zoneCount; i++)
            {
                ReinforcementZone zone = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.Zones[i];
                double spacing = (double)zone.Spacing;
                int number = zone.NumberOfSections;
                // The first zone counts one fewer gap than lines, since its first line sits at
                // EndOffset rather than one spacing in.
                if (i == 0)
                {
                    number--;
                }
                double totalLength = (double)zone.Spacing * number;
                double startOffset = i == 0 ? BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.EndOffset : 0d;
                // EndOffset is reserved at both beam ends. Example: length 100, offsets 5, 10 gaps
                // of 10 gives 110 > 100, so spacing becomes (100-10)/10 = 9.
                double endOffset = i == zoneCount - 1 ? BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.EndOffset : 0d;
                if (totalLength + startOffset + endOffset > (double)zone.CalculationLength)
                {
                    spacing = ((double)zone.CalculationLength - startOffset - endOffset) / number;
                }

                for (int section = 1; section <= zone.NumberOfSections; section++)
                {
                    double aux;
                    // Zone with Index 1 places its first line at EndOffset; other zones start one
                    // spacing past the zone start.
                    if (zone.Index != 1)
                    {
                        aux = section * spacing;
                    }
                    else
                    {
                        aux = (section - 1) * spacing + BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.EndOffset;
                    }
                    LineGeometry group = new LineGeometry(new Point(containerCenter + aux, FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK.StartPoint.Y),
                                                          new Point(containerCenter + aux, NCCDEMIFFPJFKJEKINIKHHIDEPCGLKFFDJCL.StartPoint.Y));
                    FHPFLCEIAIHEJFAFAMMNBKBAIBCKNDCDPGAK.Children.Add(group);
                    AddDimensionPoint(containerCenter + aux);
                }

                AddDimensionPoint(containerCenter);
                containerLeft = containerCenter;
                // Zones are laid end to end; each starts where the previous zone's
                // CalculationLength ended.
                containerCenter += (double)zone.CalculationLength;

                // Position 1 drops one from the displayed count.
                int lastSectionJoints = zone.Position == 1 ? 1 : 0;
                // The label shows ZoneList spacing, not the possibly shrunk drawing spacing.
                string description = string.Concat(zone.NumberOfSections - lastSectionJoints, "#", RoundLength((double)ZoneList[i].Spacing));
                ExtruderLabelsForImpResult(description, containerLeft, containerCenter, containerTop, 5d, string.Concat(description, zone.Position));
            }
            // Closing dimension point at the beam's right end.
            AddDimensionPoint(BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.DrawLength + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA);
        }
    }
}
