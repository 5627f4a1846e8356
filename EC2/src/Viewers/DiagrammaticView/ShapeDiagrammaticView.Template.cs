/*
 * Builds the drawing layers of the diagram view once its control template is applied: a shear
 * layer, an outline layer, a reinforcement layer and a dimension layer, placed in one panel. Each
 * layer is taken from the template by name when present, otherwise created, added to the panel and
 * given its fill, stroke and padding bindings in code. Bindings for geometry, guide lines, labels
 * and scale are then set on each layer whether or not it came from the template. Scale values
 * reach the layers through converters, and clicks on dimension elements go to
 * DiagrammaticView_OnLayerDrawing.
 */
namespace EC2.Viewers.DiagrammaticView
{
    using BraveRex.OldControls;
    using BraveRex.OldControls.Primitives;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public partial class ShapeDiagrammaticView : BraveRex.OldControls.DiagrammaticView, ICommandSource
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // BeginInit here and EndInit at the end put all layer creation and binding inside one
            // initialization bracket on _panel.
            _panel.BeginInit();

            // Each lookup uses as, so a missing part or one of another type leaves the field null
            // rather than throwing.
            topRow = GetTemplateChild("passiveLabelRow") as RowDefinition;
            bottomRow = GetTemplateChild("labelRow") as RowDefinition;
            centerRow = GetTemplateChild("mainRow") as RowDefinition;
            rightColumn = GetTemplateChild("rightLabelCol") as ColumnDefinition;
            leftColumn = GetTemplateChild("portionSize") as ColumnDefinition;
            centerColumn = GetTemplateChild("mainCol") as ColumnDefinition;

            Panel panel = GetTemplateChild("PART_Panel") as Panel;
            if (panel == null)
            {
                // Fallback for templates without PART_Panel; the row and column values of 1 only
                // take effect if _panel lays out its children as a Grid.
                panel = new LayerPanel();
                Grid.SetRow(panel, 1);
                Grid.SetColumn(panel, 1);
                _panel.Children.Add(panel);
            }

            UIElementCollection children = panel.Children;

            // Layers are added in this order (shear, outline, reinforcement, dimension), which
            // sets their order among the panel's children.
            shearLayer = GetTemplateChild(ElementShearLayer) as ScalableLayer;
            if (shearLayer == null)
            {
                shearLayer = new ScalableLayer();
                children.Add(shearLayer);
                shearLayer.SetBinding(VisualLayer.FillProperty, new Binding("Fill") { Source = this });
            }
            // The layer itself is the converter, so it turns the raw GeometryScale into the value
            // it stores. The shear layer reads GeometryScale from this view, while the other three
            // layers read it from _zoomViewer.
            shearLayer.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = this, Converter = shearLayer });
            shearLayer.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });

            outlineLayer = GetTemplateChild(ElementOutlineLayer) as ScalableLayer;
            if (outlineLayer == null)
            {
                outlineLayer = new ScalableLayer();
                children.Add(outlineLayer);
                outlineLayer.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                outlineLayer.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LineWidth") { Source = this, });
                outlineLayer.SetBinding(
                    VisualLayer.FillProperty,
                    new Binding("Fill") { Source = this });
            }

            outlineLayer.SetBinding(
                ScalableLayer.GeometriesScaleProperty,
                new Binding("GeometryScale") { Source = _zoomViewer, Converter = outlineLayer });
            outlineLayer.SetBinding(
                VisualLayer.GuideLinesProperty,
                new Binding("GuideLines") { Source = this });
            outlineLayer.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });

            reinforcementLayer = GetTemplateChild(ElementReinforcementLayer) as ReinforcementLayer;
            if (reinforcementLayer == null)
            {
                reinforcementLayer = new ReinforcementLayer();
                children.Add(reinforcementLayer);
                reinforcementLayer.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                reinforcementLayer.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LabelLineWidth") { Source = this });
                // No Source is given, so LabelPadding resolves against the layer's DataContext
                // rather than this view.
                reinforcementLayer.SetBinding(VisualLayer.LabelPaddingProperty, new Binding("LabelPadding"));
                reinforcementLayer.SetBinding(ReinforcementLayer.SectionProperty, new Binding("Section") { Source = this });
            }
            reinforcementLayer.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = _zoomViewer, Converter = reinforcementLayer });
            // With UpdateSourceTrigger.Explicit, a two-way binding writes back to LabelScale only
            // when UpdateSource is called on it.
            Binding labelBinding = new Binding("LabelScale") { Source = _zoomViewer, Converter = reinforcementLayer, UpdateSourceTrigger = UpdateSourceTrigger.Explicit };
            reinforcementLayer.SetBinding(ScalableLayer.LabelsScaleProperty, labelBinding);
            reinforcementLayer.SetBinding(ReinforcementLayer.RodPensProperty, new Binding("RodPens") { Source = this });
            reinforcementLayer.SetBinding(VisualLayer.GuideLinesProperty, new Binding("GuideLines") { Source = this });
            // Unlike the other layers, this one draws TransverseReo instead of Geometries.
            reinforcementLayer.SetBinding(VisualLayer.GeometriesProperty, new Binding("TransverseReo") { Source = this });
            reinforcementLayer.SetBinding(VisualLayer.LabelsProperty, new Binding("Labels") { Source = this });

            dimensionLayer = GetTemplateChild(ElementDimensionLayer) as DimensionsLayer;
            if (dimensionLayer == null)
            {
                dimensionLayer = new DimensionsLayer();
                children.Add(dimensionLayer);
                dimensionLayer.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                dimensionLayer.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LabelLineWidth") { Source = this, });
                dimensionLayer.SetBinding(VisualLayer.LabelPaddingProperty, new Binding("LabelPadding"));
            }

            dimensionLayer.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = _zoomViewer, Converter = dimensionLayer });
            dimensionLayer.SetBinding(ScalableLayer.LabelsScaleProperty, new Binding("LabelScale") { Source = _zoomViewer, Converter = dimensionLayer, UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
            dimensionLayer.SetBinding(VisualLayer.GuideLinesProperty, new Binding("GuideLines") { Source = this });
            dimensionLayer.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });
            dimensionLayer.SetBinding(VisualLayer.LabelsProperty, new Binding("Labels") { Source = this });
            // Element clicks on the dimension layer are handled by
            // DiagrammaticView_OnLayerDrawing.
            dimensionLayer.ElementClick += new EventHandler<LayerDrawingEventArgs>(DiagrammaticView_OnLayerDrawing);

            _panel.EndInit();
        }
    }
}
