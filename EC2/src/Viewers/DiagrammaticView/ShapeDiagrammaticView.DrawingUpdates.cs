using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using BraveRex.OldControls.Primitives;
using EC2.Data;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace EC2.Viewers.DiagrammaticView
{
    partial class ShapeDiagrammaticView
    {
        #region Dimensions

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDimensions(ShapeSettings section)
        {
            // With no section, every layer's geometries and labels are cleared, so nothing from a
            // previous section stays on screen.
            if (section == null)
            {
                outlineLayer.Geometries = null;
                outlineLayer.Labels = null;
                reinforcementLayer.Geometries = null;
                reinforcementLayer.Labels = null;
                shearLayer.Geometries = null;
                shearLayer.Labels = null;
                dimensionLayer.Geometries = null;
                dimensionLayer.Labels = null;
                return;
            }

            Rect contentBounds = GetContentBounds(section);
            // The two side columns and the row are each a third of the content size. For a 300 by
            // 600 pixel section, the columns get a minimum width of 100 and the row a minimum
            // height of 200.
            double column = contentBounds.Width / 3;
            centerColumn.MinWidth = column;
            leftColumn.MinWidth = column;
            double row = contentBounds.Height / 3;
            centerRow.MinHeight = row;
            csx(bottomRow, row);
            // The fit scale is computed before the drawer is configured, because the drawer's
            // pixel ratio is 1 / scale.
            double scale = GetFitScale(contentBounds);
            EGBMHMINDLINNJHFOLJKOCEBHNELKCGPHEMF(scale);
            SetZoomRange(scale);

            // The drawer is configured only when this check on the section passes. The sizing and
            // zoom range above are applied either way.
            if (!cpd(this, cqq(section)))
                return;

            var drawer = _currentDrawer as ShapeDrawer;
            cqr(drawer);
            // The drawer's settings are applied in this order before it draws: padding, pixel
            // ratio, section, calculation group, then rods.
            drawer.DimensionExPadding = 3;
            csy(drawer, 1 / scale);
            cpe(drawer, section);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(drawer, CalcGroup);
            cot(drawer, Rods);
            cqs(drawer);
            cqt(drawer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetFitScale(Rect contentBounds)
        {
            // The bounds are widened by the margin factor before fitting, so the section does not
            // touch the viewer's edges.
            contentBounds.Scale(DefaultScaleFactor, DefaultScaleFactor);
            return AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(crd(_zoomViewer) / contentBounds.Width, cre(_zoomViewer) / contentBounds.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rect GetContentBounds(ShapeSettings section)
        {
            // The content area is the union of three sizes anchored at the origin, so it covers
            // the widest and tallest of the section's parts.
            Rect contentBounds = new Rect(new Size(section.Width, cqz(section)));
            contentBounds.Union(new Rect(new Size(cra(section), crb(section))));
            contentBounds.Union(new Rect(new Size(crc(section), section.BottomFlangeHeight)));
            // Section sizes are converted to pixels here, before any fitting or column sizing.
            contentBounds.Scale(PixelScale, PixelScale);
            return contentBounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetZoomRange(double scale)
        {
            // All zoom limits are fractions of the fit scale. At a fit scale of 1, the viewer
            // receives 0.25, 0.1 and 0.04.
            cta(_zoomViewer, scale / 4);
            ctb(_zoomViewer, scale / 10);
            ctc(_zoomViewer, scale / 25);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScaleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            cqu(cpf(reinforcementLayer, ScalableLayer.LabelsScaleProperty));
            cqu(cpf(dimensionLayer, ScalableLayer.LabelsScaleProperty));

            // The flag is set by LayoutPropertyChanged. When it is set, this scale change is
            // consumed once: the flag is cleared and the drawer keeps its current pixel ratio
            // instead of being redrawn.
            if (BEDPEEHEDCGFNBKMKIOGFLFJIFPFBDBCOHED)
            {
                BEDPEEHEDCGFNBKMKIOGFLFJIFPFBDBCOHED = false;
                return;
            }

            var drawer = _currentDrawer as ShapeDrawer;
            // The drawer gets the inverse of the current zoom, so dimension strokes and text keep
            // a constant on-screen size. At zoom 2 it gets 0.5.
            csy(drawer, 1 / cqv(_zoomViewer));
            cqw(drawer);
        }
        #endregion

        #region DiagrammaticViewBase
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LayerInvalidated(object sender, BraveRex.OldControls.Primitives.LayerChangedEventArgs e)
        {
            // The key comes from the event arguments as an object; a null key names no layer, so
            // nothing is refreshed.
            string layerKey = (string)crf(e);
            if (layerKey == null)
                return;

            ILookup<string, Geometry> geoms;
            ILookup<string, LabelDescription> labels;

            // Each layer key picks the geometry and label groups to refresh. Groups the drawer did
            // not produce are skipped.
            if (cpg(layerKey, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33610)))
            {
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Contour, out geoms))
                {
                    PLPPDAIPDCJJMDEBMIGLLMFMDDDNEEGOIJIA(geoms);
                }
            }
            else if (layerKey == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33628))
            {
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Hatch, out geoms))
                {
                    KJKMFOFEENIMJPJNICINNMOEABHPJALGKEMG(geoms);
                }

                // The rod pens are passed before the rod geometries and labels in this branch.
                JLIGGGJCLLNEJAKCOIAMLKBKNKOILDAEKNFF((_currentDrawer as ShapeDrawer).RodPens);

                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Rod, out geoms))
                {
                    OCGLNEOPDHIGMOACGOJNDGAINGJLFBPLENOK(geoms);
                }

                if (_currentDrawer.Labels.TryGetValue(ShapeSkins.SkinName.Rod, out labels))
                {
                    JILPLJJDNCIIDAEMLLGEHJHOOMLAPILNCAJM(labels);
                }
            }
            else if (cpg(layerKey, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33658)))
            {
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Dimensions, out geoms))
                {
                    OOAFPOIIKDGEBNFEMNIJCHGJFLLKMLPLLOFB(geoms);
                }

                if (_currentDrawer.Labels.TryGetValue(ShapeSkins.SkinName.Dimensions, out labels))
                {
                    GDKJHNMFLKEMPHEMDLPDKKNPEAKNAPMIHBOF(labels);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LayerUpdated(object sender, BraveRex.OldControls.Primitives.LayerChangedEventArgs e)
        {
            
        }
        #endregion

        #region Layout
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The flag is toggled rather than set, so two layout changes before a scale change
            // cancel each other out.
            BEDPEEHEDCGFNBKMKIOGFLFJIFPFBDBCOHED = !BEDPEEHEDCGFNBKMKIOGFLFJIFPFBDBCOHED;

            double column = cqx(rightColumn) / 3;
            csz(centerColumn, column);
            csz(leftColumn, column);

            double row = cqy(topRow) / 3;
            csx(centerRow, row);
            csx(bottomRow, row);
        }
        #endregion


        #region Commands

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DiagrammaticView_OnLayerDrawing(object sender, LayerDrawingEventArgs e)
        {
            // The command parameter is set from the drawing event before the event is raised and
            // before the command runs, so both see the same parameter.
            coh(this, CommandParameterPropertyKey, crg(e));
            cph(this, e);

            if (Command == null)
                return;

            // A routed command is checked and run against CommandTarget. Any other command is
            // checked and run with the parameter alone.
            RoutedCommand routedCommand = Command as RoutedCommand;
            if (routedCommand != null)
            {
                if (coi(routedCommand, CommandParameter, CommandTarget))
                {
                    coj(routedCommand, CommandParameter, CommandTarget);
                }
            }
            else if (cpi(Command, CommandParameter))
            {
                cpj(Command, CommandParameter);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideDispatchingOnceInImage()
        {
            NJKBOAFJKKFMBFDFOBNGIBOAHMPAKBOBBDAO = true;
        }
    }
}
