/*
 * Draws the bending-moment diagram along a multispan beam and marks one selected section on it.
 * Setting SelectedSection to a non-null value, or calling Refresh, runs RenderSection.
 * RenderSection replaces the contents of sgSelected with a vertical line and the section's label,
 * then refits the view. Moments are negated when plotted and negated back by the vertical axis
 * converter, so the axis labels keep each moment's own sign.
 */
using EC2.Chart.Base;
using EC2.Chart.Elements;
using EC2.Data;
using BraveRex.Converters;
using Microsoft.Research.DynamicDataDisplay;
using System.Collections;
using System.Resources;
using System.Windows;
using System.Windows.Media;

namespace EC2.Chart
{
    public class ChartPlotterForMultispanBeamBendingMoment : ChartPlotterForMultispanBeam
    {
        #region Dependency properties
        /// <summary>
        /// SectionList shares the change callback, but that callback acts only on SelectedSection,
        /// so changing this list alone draws nothing.
        /// </summary>
        public static readonly DependencyProperty SectionListProperty = DependencyProperty.Register("SectionList", typeof(IList), typeof(ChartPlotterForMultispanBeamBendingMoment), new PropertyMetadata(null, DependencyPropertyChanged));
        public static readonly DependencyProperty SelectedSectionProperty = DependencyProperty.Register("SelectedSection", typeof(ReinforcementSection), typeof(ChartPlotterForMultispanBeamBendingMoment), new PropertyMetadata(null, DependencyPropertyChanged));

        public IList SectionList { get => (IList)GetValue(SectionListProperty); set => SetValue(SectionListProperty, value); }
        public ReinforcementSection SelectedSection { get => (ReinforcementSection)GetValue(SelectedSectionProperty); set => SetValue(SelectedSectionProperty, value); }
        #endregion

        /// <summary>
        /// XAML needs a true parameterless constructor, and a constructor whose only parameter is
        /// optional does not count as one.
        /// </summary>
        public ChartPlotterForMultispanBeamBendingMoment() : this(false) { } // constructor for XAML
        public ChartPlotterForMultispanBeamBendingMoment(bool forScreenshot = false) : base(forScreenshot)
        {
        }

        protected static void DependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            ChartPlotterForMultispanBeamBendingMoment panel;

            panel = element as ChartPlotterForMultispanBeamBendingMoment;
            // A null new value is skipped, so clearing the selection leaves the last marker drawn.
            if (e.Property == SelectedSectionProperty && e.NewValue != null)
            {
                panel.RenderSection();
            }
        }

        protected void RenderSection()
        {
            Point pointOfAxisX;

            if (SelectedSection != null)
            {
                // Clearing first means only the current section's line and label remain in this
                // group.
                sgSelected.Elements.Clear();
                // Position.Value is read directly, so a rendered section must have a position.
                VerticalLineElement vle = new VerticalLineElement(SelectedSection.Position.Value);
                vle.Pen = PlotPenSelected;
                sgSelected.Elements.Add(vle);
                // The label sits at the section's x coordinate on the bottom edge of the visible
                // area, aligned right and bottom.
                pointOfAxisX = new Point(SelectedSection.Position.Value, plotter.Viewport.Visible.Bottom);
                sgSelected.AddTextElement(SelectedSection.Section, null, pointOfAxisX, PlotBrushSelected, 3.0, HorizontalAlignment.Right, VerticalAlignment.Bottom);
                plotter.FitToView();
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // This runs after the base refresh and does nothing when no section is selected.
            RenderSection();
        }

        public override void InitializeText(ResourceSet resourcesSet)
        {
            HeaderText = resourcesSet.GetString("BendingMomentDistributionDiagramAlongTheBeamModule");
            HorizontalAxisTitle = resourcesSet.GetString("CoordinateLengthTitle");
            VerticalAxisTitle = resourcesSet.GetString("BendingMomentTitle");
        }

        // sign of the moment is changed for correct presentation
        protected override Point XYMapping(Point point) => new Point(point.X, -Units.ValueToKilo(point.Y));
        /// <summary>
        /// A point plotted at -15 is labelled 15, which undoes the sign flip in XYMapping.
        /// </summary>
        protected override double VerticalAxisConverter(double y) => -y;
    }
}
