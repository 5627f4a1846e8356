namespace EC2.Viewers.DiagrammaticView
{
    using BraveRex.OldControls;
    using BraveRex.OldControls.Primitives;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public partial class ShapeDiagrammaticView : DiagrammaticView, ICommandSource
    {
        /// <summary>
        /// Looks up the template parts, creating any that are missing, then binds every layer to
        /// this control or to _zoomViewer; safe to call again after a re-template because
        /// SetBinding replaces an earlier binding on the same property.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The layer setup is wrapped in BeginInit/EndInit on _panel, so a fallback panel and
            // its layers are added within a single init block; EndInit must stay as the last step.
            _panel.BeginInit();

            GIGBPNEKDGHMMIOAILGMEHEFCMFPOIMCLGFI = GetTemplateChild("passiveLabelRow") as RowDefinition;
            OGMPLAAGHFNPGBIHKNJGGBLDGFIDHLIJBBEH = GetTemplateChild("labelRow") as RowDefinition;
            GOOMAGDLEMGFPGPBDPKIFECDACMLNBNMJECN = GetTemplateChild("mainRow") as RowDefinition;
            HEPNMFKMKILLLEICHDNLNKGILAJFLBPBLPAP = GetTemplateChild("rightLabelCol") as ColumnDefinition;
            DGPOBEHBNNJAIILJPIKLBKEKGMKOIAMCOPGI = GetTemplateChild("portionSize") as ColumnDefinition;
            NDMGJNNJJFPACFKPFBILALCMIMGEJCIBOABK = GetTemplateChild("mainCol") as ColumnDefinition;

            // A template without PART_Panel still works: a LayerPanel is created and put at row 1,
            // column 1 of _panel.
            Panel panel = GetTemplateChild("PART_Panel") as Panel;
            if (panel == null)
            {
                panel = new LayerPanel();
                Grid.SetRow(panel, 1);
                Grid.SetColumn(panel, 1);
                _panel.Children.Add(panel);
            }

            UIElementCollection children = panel.Children;

            // Colour and width bindings are set only on layers created here, so a layer supplied
            // by the template keeps the values it was given there. Scale, geometry and label
            // bindings are set on found and created layers alike.
            EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD = GetTemplateChild("PART_ShearLayer") as ScalableLayer;
            if (EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD == null)
            {
                EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD = new ScalableLayer();
                children.Add(EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD);
                EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD.SetBinding(VisualLayer.FillProperty, new Binding("Fill") { Source = this });
            }
            // The shear layer takes its scale from this control, while the other layers take it
            // from _zoomViewer. Each layer acts as its own converter, so it must implement
            // IValueConverter or the cast throws.
            EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = this, Converter = (IValueConverter)EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD });
            EHIFNPJAIPOCKHLEABLBBAGAJPNPBMPCIGCD.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });

            CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD = GetTemplateChild("PART_OutlineLayer") as ScalableLayer;
            if (CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD == null)
            {
                CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD = new ScalableLayer();
                children.Add(CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD);
                CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LineWidth") { Source = this, });
                CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(
                    VisualLayer.FillProperty,
                    new Binding("Fill") { Source = this });
            }

            // Outline, reinforcement and dimensions take GeometryScale from _zoomViewer, which
            // must already be assigned at this point; with a null source the binding has nothing
            // to read.
            CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(
                ScalableLayer.GeometriesScaleProperty,
                new Binding("GeometryScale") { Source = _zoomViewer, Converter = (IValueConverter)CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD });
            CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(
                VisualLayer.GuideLinesProperty,
                new Binding("GuideLines") { Source = this });
            CMLBPFKHMPJFINHCFBFPINMPDJMHCOCKPIAD.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });

            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH = GetTemplateChild("PART_ReinforcementLayer") as ReinforcementLayer;
            if (PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH == null)
            {
                PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH = new ReinforcementLayer();
                children.Add(PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH);
                PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LabelLineWidth") { Source = this });
                // No Source is given, so LabelPadding resolves against the layer's inherited
                // DataContext and not against this control.
                PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.LabelPaddingProperty, new Binding("LabelPadding"));
                PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(ReinforcementLayer.SectionProperty, new Binding("Section") { Source = this });
            }
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = _zoomViewer, Converter = (IValueConverter)PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH });
            // UpdateSourceTrigger.Explicit only affects writes back to the source; reading
            // LabelScale from _zoomViewer is unchanged.
            Binding labelBinding = new Binding("LabelScale") { Source = _zoomViewer, Converter = (IValueConverter)PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH, UpdateSourceTrigger = UpdateSourceTrigger.Explicit };
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(ScalableLayer.LabelsScaleProperty, labelBinding);
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(ReinforcementLayer.RodPensProperty, new Binding("RodPens") { Source = this });
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.GuideLinesProperty, new Binding("GuideLines") { Source = this });
            // Bar geometry for this layer comes from TransverseReo, while the outline, shear and
            // dimension layers all draw Geometries.
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.GeometriesProperty, new Binding("TransverseReo") { Source = this });
            PNPJHKFHHHCOKOEGLEJEPHHNFGDFAIDMPNGH.SetBinding(VisualLayer.LabelsProperty, new Binding("Labels") { Source = this });

            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA = GetTemplateChild("PART_DimensionLayer") as DimensionsLayer;
            if (PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA == null)
            {
                PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA = new DimensionsLayer();
                children.Add(PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA);
                PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.StrokeProperty, new Binding("LineColor") { Source = this });
                PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.StrokeThicknessProperty, new Binding("LabelLineWidth") { Source = this, });
                PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.LabelPaddingProperty, new Binding("LabelPadding"));
            }

            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(ScalableLayer.GeometriesScaleProperty, new Binding("GeometryScale") { Source = _zoomViewer, Converter = (IValueConverter)PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA });
            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(ScalableLayer.LabelsScaleProperty, new Binding("LabelScale") { Source = _zoomViewer, Converter = (IValueConverter)PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA, UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.GuideLinesProperty, new Binding("GuideLines") { Source = this });
            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.GeometriesProperty, new Binding("Geometries") { Source = this });
            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.SetBinding(VisualLayer.LabelsProperty, new Binding("Labels") { Source = this });
            // The handler is attached on every template application, so a second application
            // registers it again on a layer found in the template.
            PEEPCGFDICMJAOJPHJLDAKPBDOLPFOEKHOJA.ElementClick += new EventHandler<LayerDrawingEventArgs>(DimensionLayer_ElementClick);

            _panel.EndInit();
        }
    }
}
