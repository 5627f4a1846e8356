/*
 * Builds the images for a calculation note and registers them with a StringReplacer under
 * placeholder keys. The beam and section methods hand a live WPF viewer to replacer.AddScreenshot
 * at a fixed pixel size. The two diagram methods render a chart to bytes through BitmapGenerator
 * and store them in ImageStore. They wrap the image in a dynamic block, so the key is registered,
 * with an empty block, even when show is false. Neither diagram method registers anything when its
 * data source is null or holds no points.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using EC2.Chart.Base;
using EC2.Data;
using EC2.Data.Expertise;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Utils;
using EC2.Utils.Extensions;
using EC2.Viewers.ViewerDV.Base;
using EC2.Viewers.ViewerDV.Beam.VisualHost;
using EC2RC.Helper;
using BraveRex;
using BraveRex.Reporting;
using BraveRex.ViewerDV2;
using BraveRex.ViewerDV2.Layers;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace EC2.CalculationNote
{
    public static partial class Generator
    {
        /// <summary>
        /// Renders the elevation of the whole beam but shows only the loads whose case id is spanIndex, as a
        /// 640 x 220 report image; runs only when Protection.Runtime.Check(2972) returns false.
        /// </summary>
        private static void AddBeamScreenshot(BraveRex.Reporting.StringReplacer replacer, BeamDesignData beam, ElementData element, Int32 spanIndex)
        {
            Viewers.SimpleViewer.SimpleViewer viewer;
            BeamControl beamControl;
            Binding zoomBinding;
            if (!Protection.Runtime.Check(2972))
            {
                viewer = new Viewers.SimpleViewer.SimpleViewer();
                // ColorConverter.ConvertFromString returns object, so the cast to Color is needed
                // before building the brush.
                viewer.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Protection.Runtime.GetString(103054)));
                viewer.Margin = new Thickness(0);
                beamControl = new BeamControl();
                viewer.Content = beamControl;
                // The control's ZoomProperty is bound to a property of the viewer itself, so the
                // beam drawing follows the viewer's zoom rather than keeping its own.
                zoomBinding = new Binding(Protection.Runtime.GetString(103072));
                zoomBinding.Source = viewer;
                beamControl.SetBinding(VisualHostBase.ZoomProperty, zoomBinding);
                // The visibility and selection flags are written onto the beam's own LoadRow and
                // BarRow objects, so they remain changed on beam after the screenshot is taken.
                foreach (LoadRow load in beam.Loads)
                {
                    // A load is shown only when its case id equals spanIndex; every other load
                    // is hidden.
                    load.IsVisible = spanIndex == load.CaseId;
                    // Clearing selection on every load and span keeps selection highlighting out
                    // of the report image.
                    load.IsSelected = false;
                }
                foreach (BarRow span in beam.Spans)
                {
                    span.IsSelected = false;
                }
                beamControl.Margin = new Thickness(0.4, 0, 0.4, 0);
                beamControl.BeamData = beam;
                beamControl.ShapeData = element.ShapeData;
                beamControl.AreColorizedCases = false;
                // The viewer, not beamControl, is captured, so the background and margins set on
                // the viewer appear in the 640 x 220 image.
                replacer.AddScreenshot(Protection.Runtime.GetString(103084), viewer, 640.0, 220.0, false);
            }
        }

        /// <summary>
        /// Draws the cross-section at 640 x 400 under key: a section outline, an optional zone
        /// layer, then the rods with their cover. It runs only when Protection.Runtime.Check(2976)
        /// returns false.
        /// </summary>
        private static void AddExpertiseImage(BraveRex.Reporting.StringReplacer replacer, ExpertiseDesignData section, string key, List<System.Collections.Generic.List<Point>> zone = null)
        {
            if (!Protection.Runtime.Check(2976))
            {
                    // 断面図形状の画像を作成
            ViewerDV2 viewer = new ViewerDV2();
            viewer.Mode = ViewerDV2.ViewerMode.FitToView;
            viewer.ScaleVisibility = Visibility.Visible;
            viewer.GridSpacing = 0.1;
            viewer.SnapToGrid = false;
            viewer.ValueConverter = new BraveRex.Converters.DoubleDataToStringConverter(Protection.Runtime.GetString(103106), 1);
            Point min, max;
            // VerticesDiagonal yields the bounding-box corners, and the content area is fitted to
            // them. For example, min (0, 0) and max (0.3, 0.5) give a content width of 0.3 and a
            // height of 0.5.
            section.VerticesDiagonal(out min, out max);
            viewer.ContentX = min.X;
            viewer.ContentY = min.Y;
            viewer.ContentWidth = max.X - min.X;
            viewer.ContentHeight = max.Y - min.Y;
            SectionLayer layer1 = new SectionLayer();
            layer1.Vertices = section.Vertices;
            layer1.AreVerticesValid = section.AreVerticesValid;
            layer1.ShowVertex = true;
            layer1.ShowVertexLabel = true;
            layer1.IsInteractive = false;
            viewer.Layers.Add(layer1);
            // ゾーンレイヤー
            ZoneLayer layerZone = null;
            // When zones are supplied, vertex markers and labels are switched off so that only the
            // zone outlines mark the section.
            if (zone != null)
            {
                layer1.ShowVertex = false;
                layer1.ShowVertexLabel = false;
                layerZone = new ZoneLayer();
                layerZone.ZoneList = zone;
                viewer.Layers.Add(layerZone);
            }

            RodLayer layer2 = new RodLayer();
            layer2.Rods = section.Rods;
            layer2.Cover = section.Cover;
            // Rods are flagged valid according to whether the section reports them lying within
            // the cover.
            layer2.AreRodsValid = section.AreRodsInCover;
            layer2.IsInteractive = false;
            viewer.Layers.Add(layer2);

            replacer.AddScreenshot(key, viewer, 640, 400, false);
            }
        }

        private static void AddInteractionDiagram(BraveRex.Reporting.StringReplacer replacer, System.String key, System.Boolean isMyMz, System.Boolean show, BitmapGenerator renderer, ObservableDataSource<Point> diagram, ObservableDataSource<Point> points)
        {
            // Unlike the other gated methods, this body runs when Check(2980) returns true, and
            // only for a diagram with at least one point.
            if (Protection.Runtime.Check(2980) && diagram != null && diagram.Collection.Count > 0)
            {
                // 曲げモーメント計算ダイアグラム
                var block = new BraveRex.Reporting.StringReplacer();
                if (show)
                {
                    ChartPlotterForInteractionDiagram chart;
                    // isMyMz picks the My-Mz chart; otherwise the section interaction chart is
                    // used. Both are drawn in the report culture.
                    if (isMyMz)
                    {
                        var chartMyMz = new EC2.Chart.ChartPlotterForInteractionDiagramForSectionMyMz();
                        chartMyMz.CultureType = BraveRex.CultureType.ReportCulture;
                        chart = chartMyMz;
                    }
                    else
                    {
                        var chartSection = new EC2.Chart.ChartPlotterForInteractionDiagramForSection();
                        chartSection.CultureType = BraveRex.CultureType.ReportCulture;
                        chart = chartSection;
                    }

                    // 外部参照用のデータ
                    chart.Diagram = diagram;
                    // Points is assigned alongside the diagram, so the chart receives both data
                    // sources.
                    chart.Points = points;

                    // The bitmap is 600 x 400 at 96 dpi on both axes.
                    Byte[] image = renderer.GenerateBitmap(chart, 600, 400, 96, 96);

                    block.AddReplacementImage(key, ImageStore.PutImage(image));
                }

                // The block is added even when show is false. The key still resolves, just without
                // an image.
                replacer.AddDynamicBlock(key, block);
            }
        }

        /// <summary>
        /// Follows the same block-and-bitmap pattern as AddInteractionDiagram, but with the torsion
        /// and shear-force chart. It has no Protection check and sets no points.
        /// </summary>
        private static void AddTorsionShearDiagram(BraveRex.Reporting.StringReplacer replacer, System.String key, System.Boolean show, BitmapGenerator renderer, ObservableDataSource<Point> diagram)
        {
            if (diagram != null && diagram.Collection.Count > 0)
            {
                var block = new BraveRex.Reporting.StringReplacer();
                if (show)
                {
                    var chart = new EC2.Chart.ChartPlotterForInteractionDiagramTorsionAndShearForce();
                    chart.CultureType = BraveRex.CultureType.ReportCulture;

                    // 外部参照用のデータ
                    chart.Diagram = diagram;

                    Byte[] image = renderer.GenerateBitmap(chart, 600, 400, 96, 96);

                    block.AddReplacementImage(key, ImageStore.PutImage(image));
                }

                replacer.AddDynamicBlock(key, block);
            }
        }
    }
}
