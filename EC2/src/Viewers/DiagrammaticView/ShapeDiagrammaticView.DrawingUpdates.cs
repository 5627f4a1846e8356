/*
 * Drives a shape diagram viewer: when a section is assigned, it sizes the grid, fits and limits
 * the zoom, and configures a ShapeDrawer. When the drawer invalidates a layer, the matching
 * geometries, pens and labels are copied into the outline, shear, reinforcement or dimension
 * layer. Zoom changes feed the inverse viewer scale back to the drawer. This is skipped once after
 * a layout change, through the shared ignoreNextScaleChange flag. Clicking a drawn item sets
 * CommandParameter to its drawing name and runs the bound Command.
 */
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
            // A null section empties the geometries and labels of all four layers and leaves zoom
            // and grid sizes as they were.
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
            // The center and left columns, and the center and bottom rows, get at least a third of
            // the content size.
            double column = contentBounds.Width / 3;
            centerColumn.MinWidth = column;
            leftColumn.MinWidth = column;
            double row = contentBounds.Height / 3;
            centerRow.MinHeight = row;
            SetMinHeight(bottomRow, row);
            double scale = GetFitScale(contentBounds);
            SetZoom(scale);
            SetZoomRange(scale);

            // If no drawer matches the section type, only the sizing and zoom above take effect.
            if (!ChooseDrawerFor(this, GetSectionType(section)))
                return;

            var drawer = _currentDrawer as ShapeDrawer;
            // The drawer settings are applied between BeginDrawerSetUp and EndDrawerSetUp, and the
            // shape is invalidated only after EndDrawerSetUp.
            BeginDrawerSetUp(drawer);
            drawer.DimensionExPadding = 3;
            // The drawer zoom is the inverse of the viewer scale. At scale 2 the drawer gets 0.5.
            SetDrawerZoom(drawer, 1 / scale);
            SetDrawerSection(drawer, section);
            SetDrawerCalcGroup(drawer, CalcGroup);
            SetDrawerRods(drawer, Rods);
            EndDrawerSetUp(drawer);
            InvalidateDrawerShape(drawer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetFitScale(Rect contentBounds)
        {
            // The bounds are enlarged by DefaultScaleFactor before fitting, which leaves a margin.
            // The smaller ratio wins so both dimensions fit. For example, a 600x400 viewer and
            // 300x100 scaled bounds give min(2, 4) = 2.
            contentBounds.Scale(DefaultScaleFactor, DefaultScaleFactor);
            return Min(GetViewerWidth(_zoomViewer) / contentBounds.Width, GetViewerHeight(_zoomViewer) / contentBounds.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rect GetContentBounds(ShapeSettings section)
        {
            // All three rectangles start at the origin, so the union is the largest width by the
            // largest height. For example, a 300x500 body, a 600x100 top flange and a 200x50
            // bottom flange give 600x500, which is then multiplied by PixelScale.
            Rect contentBounds = new Rect(new Size(section.Width, GetHeight(section)));
            contentBounds.Union(new Rect(new Size(GetTopFlangeWidth(section), GetTopFlangeHeight(section))));
            contentBounds.Union(new Rect(new Size(GetBottomFlangeWidth(section), section.BottomFlangeHeight)));
            contentBounds.Scale(PixelScale, PixelScale);
            return contentBounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetZoomRange(double scale)
        {
            // The steps and the minimum are fractions of the fit scale. For scale 2, the large
            // change is 0.5, the small change is 0.2 and the minimum zoom is 0.08.
            SetLargeChange(_zoomViewer, scale / 4);
            SetSmallChange(_zoomViewer, scale / 10);
            SetMinimumZoom(_zoomViewer, scale / 25);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScaleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Label scale bindings are refreshed on every scale change, including one that is
            // otherwise ignored.
            UpdateTarget(GetBindingExpressionOf(reinforcementLayer, ScalableLayer.LabelsScaleProperty));
            UpdateTarget(GetBindingExpressionOf(dimensionLayer, ScalableLayer.LabelsScaleProperty));

            // The flag is consumed here, so only one scale change is skipped per setting.
            if (ignoreNextScaleChange)
            {
                ignoreNextScaleChange = false;
                return;
            }

            var drawer = _currentDrawer as ShapeDrawer;
            SetDrawerZoom(drawer, 1 / GetViewerScale(_zoomViewer));
            EditDrawerDimensionZoom(drawer);
        }
        #endregion

        #region DiagrammaticViewBase
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LayerInvalidated(object sender, BraveRex.OldControls.Primitives.LayerChangedEventArgs e)
        {
            // The reason text names the invalidated layer. With no reason, nothing is copied.
            string layerKey = (string)GetReasonText(e);
            if (layerKey == null)
                return;

            ILookup<string, Geometry> geoms;
            ILookup<string, LabelDescription> labels;

            if (AreEqual(layerKey, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33610)))
            {
                // A missing entry in the drawer's lookups leaves that layer's current content
                // unchanged.
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Contour, out geoms))
                {
                    SetOutlineGeometries(geoms);
                }
            }
            else if (layerKey == OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33628))
            {
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Hatch, out geoms))
                {
                    SetShearGeometries(geoms);
                }

                // Rod pens are passed on before the rod geometries and labels are assigned.
                SetRodPens((_currentDrawer as ShapeDrawer).RodPens);

                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Rod, out geoms))
                {
                    SetReinforcementGeometries(geoms);
                }

                if (_currentDrawer.Labels.TryGetValue(ShapeSkins.SkinName.Rod, out labels))
                {
                    SetReinforcementLabels(labels);
                }
            }
            else if (AreEqual(layerKey, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(33658)))
            {
                if (_currentDrawer.Geometries.TryGetValue(ShapeSkins.SkinName.Dimensions, out geoms))
                {
                    SetDimensionGeometries(geoms);
                }

                if (_currentDrawer.Labels.TryGetValue(ShapeSkins.SkinName.Dimensions, out labels))
                {
                    SetDimensionLabels(labels);
                }
            }
        }

        /// <summary>
        /// Does nothing; layer content is refreshed only in LayerInvalidated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void LayerUpdated(object sender, BraveRex.OldControls.Primitives.LayerChangedEventArgs e)
        {
            
        }
        #endregion

        #region Layout
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The flag is toggled rather than set, so two layout changes without a scale change in
            // between cancel each other out.
            ignoreNextScaleChange = !ignoreNextScaleChange;

            // Unlike UpdateDimensions, these minimums come from the actual width of the right
            // column and the actual height of the top row, not from the content bounds.
            double column = GetActualWidth(rightColumn) / 3;
            SetMinWidth(centerColumn, column);
            SetMinWidth(leftColumn, column);

            double row = GetActualHeight(topRow) / 3;
            SetMinHeight(centerRow, row);
            SetMinHeight(bottomRow, row);
        }
        #endregion


        #region Commands

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DiagrammaticView_OnLayerDrawing(object sender, LayerDrawingEventArgs e)
        {
            // CommandParameter is set before the click is raised, so click handlers and the
            // command both see the current drawing name.
            SetReadOnlyValue(this, CommandParameterPropertyKey, GetDrawingName(e));
            RaiseClick(this, e);

            if (Command == null)
                return;

            // A routed command is checked and executed against CommandTarget, and any other
            // command directly. Either runs only when it reports it can execute.
            RoutedCommand routedCommand = Command as RoutedCommand;
            if (routedCommand != null)
            {
                if (CanExecuteCommand(routedCommand, CommandParameter, CommandTarget))
                {
                    ExecuteCommand(routedCommand, CommandParameter, CommandTarget);
                }
            }
            else if (CanExecuteCommand(Command, CommandParameter))
            {
                ExecuteCommand(Command, CommandParameter);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideDispatchingOnceInImage()
        {
            // Only sets the flag. Repeated calls have no further effect.
            hideDispatchingOnce = true;
        }
    }
}
