using System.Collections.Generic;
using System.Linq;

using BraveRex.Controls;
using BraveRex.Controls.Primitives;
using System.Windows.Media;
using System.Windows;
using EC2.Data;

namespace EC2.Viewers.ReinforcementDrawViewer
{
    public partial class ReinforcementDrawShape: DimensionableShape
    {
        public ReinforcementDrawShape()
            : base()
        {
            // One shared transform is applied to the beam geometry group, so moving it shifts the
            // whole beam outline.
            CKBEBGCBBDOCJHAHNFIFOAGHLLAEAHDNIDEG = new TranslateTransform();

            EBNDMBIIAHOMCFPAFMPACDJPBIDOAFAGPFCN = new Pen();
            FNFJDCPHANOPJJGIINFGFCBHKKOMAANILCHH = new Pen();
            BDIPNJPILLKACNHLNNFBCLLGGDLIIOCDAIKI = new Pen
            {
                Thickness = 1
            };
            JBHHFADPPNDOMDCDAGLPMGKAKBJPEKFIPCEN = new Pen();
            BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA = new Pen(Brushes.Black, 2);
            // Axes are drawn as 2-unit black dash-dot lines.
            BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA.DashStyle = DashStyles.DashDot;

            // Style values are loaded before the parts below take their pens and brushes from
            // them.
            SetAllPropertiesFromStyle();

            #region Container creating

            zoneSectionsContainer = CreateContainer<GeometryShapePart>();
            sectionLinesContainer = CreateHitTestableContainer<GeometryShapePart>();
            leadersContainer = CreateContainer<GeometryShapePart>();
            axisContainer = CreateContainer<GeometryShapePart>();
            #endregion

            #region Local variables initializing

            CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG = new BeamBaseGeometry
            {
                Rect = new Rect(new Size(IOOLGCNKHDMPMPDKEECOPHMEJKOAIEAEHBFC, 10d))
            };
            HPIALGHPLNPNHBDLNFBDDABNMLDDHLABGPDJ = new GeometryGroup();
            HPIALGHPLNPNHBDLNFBDDABNMLDDHLABGPDJ.Children.Add((Geometry)CLLPOCOBKPLDCFGKNBLMNDILMKAIMMBLHLGG);
            HPIALGHPLNPNHBDLNFBDDABNMLDDHLABGPDJ.Transform = CKBEBGCBBDOCJHAHNFIFOAGHLLAEAHDNIDEG;

            FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK = new LineGeometry();
            NCCDEMIFFPJFKJEKINIKHHIDEPCGLKFFDJCL = new LineGeometry();
            #endregion

            #region Adding geometries to rendering

            AddShapePart(new KeyValuePair<string, Geometry>("ShearLineGeometry", FJFMLJGOKDKLEICNLABLILJEOOIKFLCOIHEK), ShearPen, EBNDMBIIAHOMCFPAFMPACDJPBIDOAFAGPFCN.Brush, geometries);
            AddShapePart(new KeyValuePair<string, Geometry>("SecondShearLineGeometry", NCCDEMIFFPJFKJEKINIKHHIDEPCGLKFFDJCL), ShearPen, EBNDMBIIAHOMCFPAFMPACDJPBIDOAFAGPFCN.Brush, geometries);
            FHPFLCEIAIHEJFAFAMMNBKBAIBCKNDCDPGAK = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("LegsGeometry", FHPFLCEIAIHEJFAFAMMNBKBAIBCKNDCDPGAK), StirrupsPen, StirrupsPen.Brush, zoneSectionsContainer);
            JGJIGKEFOIBLKAKAJOODAGKNIONJMHPGKFIG = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("AdditionalStirrupsGeometry", JGJIGKEFOIBLKAKAJOODAGKNIONJMHPGKFIG), ShearPen, ShearPen.Brush, geometries);
            EJBGNGPLPFALFIHFDDALNFPADBBGKDEJPILI = new GeometryGroup();
            AddShapePart(new KeyValuePair<string, Geometry>("LeadersGeometry", EJBGNGPLPFALFIHFDDALNFPADBBGKDEJPILI), LeadersPen, LeadersPen.Brush, leadersContainer);
            DANPKAOPCMENCIPADLAJLGHKKPPMAKIFBMLM = new GeometryGroup();

            FHAONICCBBBJHOCGOLCKEGBMMKAHDBHPLGOC = new LineGeometry();
            JOCCOGIIKAGNMCHLIPAJHAOGMPGJEJNMLPHI = new LineGeometry();
            AddShapePart(new KeyValuePair<string, Geometry>("VerticalAxisGeometry", FHAONICCBBBJHOCGOLCKEGBMMKAHDBHPLGOC), BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA, BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA.Brush, axisContainer);
            AddShapePart(new KeyValuePair<string, Geometry>("CentralAxisGeometry", JOCCOGIIKAGNMCHLIPAJHAOGMPGJEJNMLPHI), BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA, BKMNHPGJDBFNOCBGJEAMHNLPMPAICNFJCFFA.Brush, axisContainer);

            #endregion

            // Defaults use empty lists rather than null and zero distances, so drawing works
            // before real data arrives.
            BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ = new ReinforcementDrawingParameters
            {
                RodOffset = 10.0,
                SavedDrawingWidth = IOOLGCNKHDMPMPDKEECOPHMEJKOAIEAEHBFC,
                BeamLength = SupportRight = DistanceToTopRod = DistanceToBottomRod = ExtremeStirrupsPosition = 0,
                BottomRodsData = new List<MainRodData>(),
                Zones = new List<ReinforcementZone>(),
                Sections = new List<ReinforcementSection>()
            };
        }

        internal void Redraw()
        {
            // Labels, dimensions and dimension geometry are cleared first because every Redraw
            // adds them again; without this they would pile up on each call.
            labels.Clear();
            dimensions.Clear();
            dimensionLabels.Clear();
            dimensionDrawer.Geometries.Clear();

            // Rod dimensions are computed before drawing so the overhang values are current when
            // the dimensions are added.
            CalculateRodsDimensions();
            DrawBeam();
            DrawStirrups();
            DrawRods();
            DrawSections();
            DrawLeaders();

            // The margin has to be set before DrawDimensionLines builds the geometries that are
            // added below.
            dimensionDrawer.margin = 7d;
            dimensionDrawer.DrawDimensionLines();

            AddShapeParts(dimensionDrawer.Geometries, DimensionsPen, DimensionsPen.Brush, dimensions);
            AddShapePart(new KeyValuePair<string, Geometry>("DimensionsAuxGeometry", DANPKAOPCMENCIPADLAJLGHKKPPMAKIFBMLM), DimensionsPen, DimensionsPen.Brush, dimensions);
        }

        internal void FitToViewer(bool fit)
        {
            ZoomScrollViewer zoomScrollViewer = VisualTreeHelper.GetParent(this) as ZoomScrollViewer;
            if (zoomScrollViewer == null || !fit)
                return;

            // When the viewer has not been laid out yet its width is 0, so the shape's own width
            // stands in for it.
            double ratio = zoomScrollViewer.ActualWidth * 0.9;
            if (ratio == 0)
                ratio = ActualWidth * 0.9;

            // Scales so the beam length plus both rod overhangs, with the overhangs divided by
            // ActualHeight, fills 90% of the viewer width. Example: ratio 900, BeamLength 3000 and
            // overhang sum 0 give Scale 0.3. BeamLength at zero with no overhangs divides by zero.
            Scale = ratio / (BeamLength + (FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA + IGINCPEKIDHPKJPKPLFMEAEJACHGELFANBDJ) / ActualHeight);

            // Layout is updated before scrolling so the offsets apply to the extent at the new
            // scale rather than the old one.
            zoomScrollViewer.UpdateLayout();
            zoomScrollViewer.ScrollToHorizontalOffset(0);
            zoomScrollViewer.ScrollToVerticalOffset(0);
        }

        private void CalculateRodsDimensions()
        {
            if (IsRDCalculated &&
                BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomRodsData != null &&
                BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomRodsData.Count > 0)
            {
                // Rod dimensions sit below the rods: the rod offset, two chamfer spacings, then
                // the leading offset.
                double dimensionY = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.RodOffset + 2 * BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.ChamfersAppartment + BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.DimensionLeadingOffset;
                double width = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.SavedDrawingWidth;

                var leftOffsets = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomRodsData.Where(IsLeftRod).Select(GetLeftOffset);
                if (leftOffsets.Any())
                {
                    double maxLeftOffset = leftOffsets.Max();
                    // The left overhang is the largest left offset plus a small scaled gap. The
                    // right dimension and FitToViewer both add this value, so it must be set
                    // before the right branch runs.
                    FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA = maxLeftOffset + GetScaledOffset(0.1);
                    // Start and end differ by exactly maxLeftOffset, so the dimension spans the
                    // rod offset and ends at the padded overhang.
                    AddDimension("LeftRodsDimension", -maxLeftOffset + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, dimensionY, 0d, "LeftRodsLabelStyle");
                }

                var rightOffsets = BCFKGEGKIDEAEHDKJMMGHAILDJPBJFMHMMBJ.BottomRodsData.Where(rod => IsRightRod(rod, width)).Select(GetRightOffset);
                if (rightOffsets.Any())
                {
                    // The right side keeps the raw largest offset with no extra gap, unlike the
                    // left side.
                    IGINCPEKIDHPKJPKPLFMEAEJACHGELFANBDJ = rightOffsets.Max();
                    AddDimension("RightRodsDimension", width + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, width + IGINCPEKIDHPKJPKPLFMEAEJACHGELFANBDJ + FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA, dimensionY, 0d, "RightRodsLabelStyle");
                }
            }
            else
            {
                // Without calculated rod data both overhangs are reset to zero, so FitToViewer
                // scales to the beam length alone and stale values from an earlier drawing are
                // dropped.
                IGINCPEKIDHPKJPKPLFMEAEJACHGELFANBDJ = 0;
                FPBNBMPMJIAJBNAKPNHEJAPICIAPJELMCJNA = 0;
            }
        }
    }
}
