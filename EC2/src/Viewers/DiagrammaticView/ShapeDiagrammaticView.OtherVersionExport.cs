/*
 * Renders the section shape into a fixed-size bitmap and writes its outline, reinforcement and
 * dimension geometry to a DXF stream. ToImage clones the current drawer and, once per set flag,
 * strips selection and highlighting from a copy of its rod data. It then scales and draws that
 * drawer and stacks contour, hatch, reinforcement and dimension layers on a new panel, which it
 * renders into a 200 by 300 bitmap at 96 dpi. SaveToDxf fills one DXF document from the view's
 * layers, sending the contour and rod layers through WriteGeometryDrawing, which exports each
 * geometry drawing and then each label.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using EC2.Data;
using BraveRex.Data;
using BraveRex.OldControls.Primitives;
using netDxf;
using netDxf.Header;
using BraveRex.OldControls;
using Point = System.Windows.Point;

#endregion

namespace EC2.Viewers.DiagrammaticView {
	public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override ImageSource ToImage() {
			// Scaling, drawing and label placement below run on this clone rather than on the
			// view's current drawer.
			var currentDrawer = (ShapeDrawer) (_currentDrawer as ShapeDrawer).Clone();
			if (hideDispatchingOnce) {
				var rodData = DeepCloner.XMLClone<RodsData>((RodsData) currentDrawer.Rods);
				// If the XML clone fails, the image keeps the rods' selection state, yet the flag
				// is still cleared below, so the hiding is not retried on a later call.
				if (DeepCloner.LastError == null) {
					rodData.ShowSelection = false;
					var emptyArray = new int[0];
					rodData.SelectedRods = emptyArray;
					rodData.SelectedLinks = emptyArray;
					rodData.HighlightedRods = emptyArray;
					rodData.SelectedRods = emptyArray;
					rodData.HighlightedLinks = emptyArray;
					currentDrawer.Rods = rodData;
				}
				hideDispatchingOnce = false;
			}

			PresentationSource.FromVisual(Application.Current.MainWindow);

			double dpix = 96;
			double dpiy = 96;
			double width = 200;
			double height = 300;
			// The smaller ratio fits the panel inside the target; for a 400 by 300 panel, scale is
			// min(0.5, 1.0) = 0.5, giving a dimension offset of 1.5.
			double scale = Math.Min(width / _panel.ActualWidth, height / _panel.ActualHeight);
			double dimensionOffset = 3 * scale;

			currentDrawer.Scale(PixelScale * scale);
			currentDrawer.Draw();

			var panel = new LayerPanel();
			panel.ClipToBounds = false;
			UIElementCollection items = panel.Children;
			items.Clear();

			var contourLayer = new ScalableLayer();
			items.Add(contourLayer);
			contourLayer.Stroke = SectionStroke;
			contourLayer.StrokeThickness = SectionStrokeThikness;
			contourLayer.Fill = SectionFill;
			contourLayer.Geometries = currentDrawer.Geometries[ShapeSkins.SkinName.Contour];

			var shearLayer = new ScalableLayer();
			items.Add(shearLayer);
			shearLayer.HatchBrush = ShearHatch;
			shearLayer.RodsOffset = dimensionOffset;
			shearLayer.Geometries = currentDrawer.Geometries[ShapeSkins.SkinName.Hatch];

			var rodLayer = new ReinforcementLayer();
			items.Add(rodLayer);
			rodLayer.Stroke = ReinforcementStroke;
			rodLayer.StrokeThickness = Rods.StrokeThickness * scale;
			rodLayer.LabelGap = LabelPadding;
			rodLayer.RodsOffset = dimensionOffset;
			rodLayer.DimensionOffset = dimensionOffset;
			if (currentDrawer.RodPens != null) {
				var pens = currentDrawer.RodPens;
				// Each pen group is flattened into key and pen pairs and regrouped into a new
				// lookup under the same keys.
				rodLayer.RodPens = pens.SelectMany(g => g.Select(p => new KeyValuePair<string, Pen>(g.Key, p))).ToLookup(p => p.Key, p => p.Value);
			}
			else {
				rodLayer.RodPens = currentDrawer.RodPens;
			}
			rodLayer.Geometries = currentDrawer.Geometries[ShapeSkins.SkinName.Rod];
			rodLayer.Labels = currentDrawer.Labels[ShapeSkins.SkinName.Rod];

			var dimensionLayer = new DimensionsLayer();
			items.Add(dimensionLayer);
			dimensionLayer.Stroke = DimensionStroke;
			dimensionLayer.StrokeThickness = DimensionStrokeThikness;
			dimensionLayer.LabelGap = LabelPadding;
			dimensionLayer.RodsOffset = dimensionOffset;
			dimensionLayer.DimensionOffset = dimensionOffset;
			dimensionLayer.Geometries = currentDrawer.Geometries[ShapeSkins.SkinName.Dimensions];
			dimensionLayer.Labels = currentDrawer.Labels[ShapeSkins.SkinName.Dimensions];

			// The offset is set before labels are placed, so labels use the same offset the layers
			// were given.
			currentDrawer.Offset = dimensionOffset;
			currentDrawer.DrawLabels();

			// The panel is measured and arranged; it is rendered through a visual brush that does not
			// stretch it.
			panel.Measure(new Size(width, height));
			panel.Arrange(new Rect(new Point(0, 0), new Size(width, height)));

			// The size is truncated to whole pixels, here 200 by 300, with premultiplied-alpha
			// pixels.
			var target = new RenderTargetBitmap((int) width, (int) height, dpix, dpiy, PixelFormats.Pbgra32);
			var visual = new DrawingVisual();
			var dc = visual.RenderOpen();
			var brush = new VisualBrush(panel);
			brush.Stretch = Stretch.None;
			dc.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(width, height)));
			dc.Close();
			target.Render(visual);
			return BitmapFrame.Create(target);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SaveToDxf(Stream fileName) {
			var dxf = new DxfDocument();
			WriteGeometryDrawing(outlineLayer, dxf, ShapeSkins.SkinName.Contour);
			WriteGeometryDrawing(reinforcementLayer, dxf, ShapeSkins.SkinName.Rod);
			CreateFragmentFromLayer(dimensionLayer, dxf, ShapeSkins.SkinName.Dimensions);
			// The dimension layer goes through CreateFragmentFromLayer instead, and the finished
			// document is written to the given stream in the AutoCad2000 DXF format.
			dxf.Save(fileName, DxfVersion.AutoCad2000);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WriteGeometryDrawing(ScalableLayer shaperlayer, DxfDocument dxf, string contour) {
			// With no geometry drawings the method returns at once, so the layer's labels are not
			// written either.
			if (shaperlayer.GeometryDrawings == null)
				return;

			foreach (var drawingItem in shaperlayer.GeometryDrawings) {
				foreach (var gemeotryDrawing in drawingItem.Value.Children) {
					// Every child is cast to GeometryDrawing, so a child of any other type throws
					// an InvalidCastException.
					var geometryDrawing = (GeometryDrawing) gemeotryDrawing;
					CreateFragmentFromGeometryDrawing(geometryDrawing, dxf, contour, null);
				}
			}

			if (shaperlayer.Labels == null)
				return;

			foreach (var labels in shaperlayer.Labels) {
				foreach (var label in labels) {
					// Labels are written under the same skin name as the geometry, using the
					// layer's font size.
					LabelRotation(label, dxf, contour, shaperlayer.FontSize);
				}
			}
		}
	}
}
