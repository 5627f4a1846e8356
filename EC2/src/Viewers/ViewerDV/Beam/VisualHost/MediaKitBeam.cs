/*
 * Computes the vertical layout lines and pens used to draw a beam diagram at a given zoom.
 * Recalculate sets every property from a zoom multiplier and a height. Support lines scale with
 * the height, while the fixed offsets and pen widths are divided by the zoom so they keep a
 * constant on-screen size. All properties keep their defaults until Recalculate runs, so it must
 * be called before drawing.
 */
using System;
using System.Windows.Media;

namespace EC2.Viewers.ViewerDV.Beam.VisualHost
{
    public class MediaKitBeam : EC2.Viewers.ViewerDV.Base.MediaKitBase
    {
        public double TopSupportUpperLine { get; set; }
        public double TopSupportLowerLine { get; set; }
        public double ButtomSupportUpperLine { get; set; }
        public double ButtomSupportLowerLine { get; set; }
        public double RulerUpperLine { get; set; }
        public double RulerLowerLine { get; set; }
        public double TopTextUpperLine { get; set; }
        public double ForceUpperLine { get; set; }
        public double ForceMinLine { get; set; }
        public double ButtomTextUpperLine { get; set; }
        public Pen SupportBorderPen { get; set; }
        public Pen RulerBorderPen { get; set; }
        public Pen RulerBorderPenSelected { get; set; }
        public Pen SpanBorderPen { get; set; }
        public Pen SpanBorderPenSelected { get; set; }
        public Pen LoadBorderPenSelected { get; set; }

        /// <summary>
        /// A zoomMultiplier of zero gives infinite offsets and pen widths.
        /// </summary>
        public void Recalculate(double zoomMultiplier, double Height)
        {
            // Negative values lie above the beam axis, because WPF's y axis grows downward.
            TopSupportUpperLine = -Height * 1.2;
            TopSupportLowerLine = -Height * 0.5;
            ButtomSupportUpperLine = Height * 0.5;
            ButtomSupportLowerLine = Height * 1.2;

            ForceUpperLine = -88 / zoomMultiplier;
            ForceMinLine = -40 / zoomMultiplier;

            TopTextUpperLine = -106 / zoomMultiplier;
            // The bottom text and the ruler stack below the bottom support. For example, with
            // Height 10 and zoom 2, the support ends at 12, the text starts at 14, and the ruler
            // spans 21 to 30.
            ButtomTextUpperLine = ButtomSupportLowerLine + 4 / zoomMultiplier;
            RulerUpperLine = ButtomTextUpperLine + 14 / zoomMultiplier;
            RulerLowerLine = RulerUpperLine + 18 / zoomMultiplier;
            // This keeps the force minimum at least 12 units above the top support's lower edge.
            // For example, Height 100 and zoom 1 give min(-40, -62) = -62.
            ForceMinLine = System.Math.Min(ForceMinLine, TopSupportLowerLine - 12 / zoomMultiplier);

            // Dividing by zoom keeps each stroke about one screen unit wide.
            SupportBorderPen = new Pen(Brushes.DimGray, 1d / zoomMultiplier);
            RulerBorderPen = new Pen(Brushes.Black, 1d / zoomMultiplier);
            RulerBorderPenSelected = new Pen(Brushes.Firebrick, 1 / zoomMultiplier)
            {
                DashStyle = DashStyles.Dash
            };

            SpanBorderPen = new Pen(Brushes.DimGray, 1 / zoomMultiplier);
            SpanBorderPenSelected = new Pen(Brushes.DimGray, 1 / zoomMultiplier);
            LoadBorderPenSelected = new Pen(Brushes.Firebrick, 0.9 / zoomMultiplier) { DashStyle = DashStyles.Dash };
        }

        public MediaKitBeam()
        {

        }
    }
}
