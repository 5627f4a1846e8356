/*
 * Turns the label shape parts into text outline geometry and adds them as one filled shape part in
 * the section-lines container, then clears the label list. It also holds small static helpers that
 * compute midpoints from a MainRodData's X positions and return cloned rod, zone and section data.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using EC2.Data;
using BraveRex.Controls;
using BraveRex.Controls.Primitives;

namespace EC2.Viewers.ReinforcementDrawViewer {
    public partial class ReinforcementDrawShape : DimensionableShape {

        /// <summary>
        /// Only one level of container nesting is expanded: a child that is itself a container is
        /// passed as null by the `as` cast and is skipped by ChangeLabelGeometry.
        /// </summary>
        public void ChangeTextGeometry() {
            GeometryGroup geometryGroup = new GeometryGroup();
            foreach (ILabelShapePart iLabelShapePart in this.labels) {
                if (iLabelShapePart is LabelContainerShapePart) {
                    foreach (ILabelShapePart labelShapePart in (iLabelShapePart as LabelContainerShapePart).Children) {
                        this.ChangeLabelGeometry(labelShapePart as LabelShapePart, geometryGroup);
                    }
                }
                else if (iLabelShapePart is LabelShapePart)
                    this.ChangeLabelGeometry(iLabelShapePart as LabelShapePart, geometryGroup);
            }
            // Because the list is cleared here, a second call finds no labels and adds an empty
            // group.
            this.labels.Clear();
            // The whole group goes in as one part with a null key, stroked with the section-lines
            // pen and filled with that pen's brush.
            InputShape.AddShapePart(new KeyValuePair<string, System.Windows.Media.Geometry>(null, geometryGroup), this.sectionLinesPen, this.sectionLinesPen.Brush, this.sectionLinesContainer);
        }

        private void ChangeLabelGeometry(LabelShapePart label, GeometryGroup desc) {
            if (label == null)
                return;
            double textX;
            // The baseline sits 5 units above the vertical midpoint, e.g. start Y 10 and end Y 30
            // give 20 - 5 = 15.
            double textY = (label.StartPoint.Y + label.EndPoint.Y) / 2.0 - 5.0;
            ShiftDirection shift = label.ShiftDirection;
            // Left centres the text half the label width before StartPoint, e.g. X 100 with width
            // 40 gives 80; Right mirrors this past EndPoint, and any other value centres it
            // between the two points.
            if (shift == ShiftDirection.Left) {
                textX = label.StartPoint.X - label.Bounds.Width / 2.0;
            } else if (shift == ShiftDirection.Right) {
                textX = label.EndPoint.X + label.Bounds.Width / 2.0;
            } else {
                textX = (label.StartPoint.X + label.EndPoint.X) / 2.0;
            }
            // The size is fixed at 10 whatever the label's own settings. Only the outline is kept,
            // so the brush is overridden by the one used when the group is added.
            FormattedText formattedText = new FormattedText(label.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch), 10.0, Brushes.Black);
            formattedText.TextAlignment = TextAlignment.Center;
            // BuildGeometry places the text's top-left at the given point, so subtracting Baseline
            // puts the baseline on textY; with centre alignment the text is centred on textX.
            desc.Children.Add(formattedText.BuildGeometry(new Point(textX, textY - formattedText.Baseline)));
        }

        private static double GetUpMiddleStart(MainRodData rod) {
            return (rod.StartXPosition + rod.EndXPosition) / 2.0;
        }

        private static double GetMiddleHorizontalCoordinate(MainRodData rod) {
            // Gives the point a quarter of the way from start to end, e.g. start 0 and end 8 give
            // (0 + 4) / 2 = 2.
            return (rod.StartXPosition + GetUpMiddleStart(rod)) / 2.0;
        }

        private static bool IsStartBeforeEnd(MainRodData rod) {
            // Only the sign of StartXPosition is checked; EndXPosition plays no part.
            return (double) rod.StartXPosition < 0.0;
        }

        private static double GetXStart(MainRodData rod) {
            return rod.StartXPosition;
        }

        private static double GetXEnd(MainRodData rod) {
            return rod.EndXPosition;
        }

        /// <summary>
        /// Each getter returns the argument's Clone() result cast back to its type. GetRodData and
        /// GetMainRodData do the same thing.
        /// </summary>
        private static MainRodData GetRodData(MainRodData rodDataPart) {
            return (MainRodData) rodDataPart.Clone();
        }

        private static ReinforcementZone GetReinforcementZone(ReinforcementZone reinforcementZone) {
            return (ReinforcementZone) reinforcementZone.Clone();
        }

        private static ReinforcementSection GetReinforcementSection(ReinforcementSection reinforcementSection) {
            return (ReinforcementSection) reinforcementSection.Clone();
        }

        private static MainRodData GetMainRodData(MainRodData rod) {
            return (MainRodData) rod.Clone();
        }
    }
}
