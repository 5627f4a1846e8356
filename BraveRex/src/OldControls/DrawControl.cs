/*
 * Restyles every element on the drawing canvas so that stroke widths, font sizes and text padding
 * stay in proportion to the current zoom. It derives one scale factor from the control's size, the
 * size of the viewDraw element and the canvas size. It then matches each child by element type,
 * and for paths and text blocks also by the ShapeNames value in its Tag. Each match gets a brush
 * and a base size from DrawSettings, and the base size is multiplied by the factor. The handler
 * also runs from the size-change handler in the other part of this class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using BraveRex.Common;
using BraveRex.Common.Shapes3D;
using BraveRex.Drawing;
using BraveRex.ObjectModel.CanvasDraw;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;

namespace BraveRex.OldControls
{
    public partial class DrawControl
    {
        /// <summary>
        /// The factor is recomputed for each child but does not depend on it, so every element in
        /// one pass uses the same value; an empty canvas is left untouched.
        /// </summary>
        private void ContentCanvas_DrawDataUpdated(object sender, EventArgs e)
        {
            foreach (UIElement item in ContentCanvas.Children)
            {
                // A zero control or view dimension would divide by zero in the ratios below, so
                // children keep their previous styling until layout gives real sizes.
                if (Width == 0 || viewDraw.ActualWidth == 0 || Height == 0 || viewDraw.ActualHeight == 0)
                    continue;
                double controlSize = Width;
                double viewSize = viewDraw.ActualWidth;
                double viewSide = viewDraw.ActualWidth;
                double canvasSide = ContentCanvas.ActualWidth;
                // Uses the axis with the smaller control-to-view ratio, so zoom is min(Width /
                // view width, Height / view height); a 400 x 300 control over an 800 x 400 view
                // gives ratios 0.5 and 0.75, so zoom is 0.5.
                if (Width / viewDraw.ActualWidth > Height / viewDraw.ActualHeight)
                {
                    controlSize = Height;
                    viewSize = viewDraw.ActualHeight;
                }
                // Same choice for view against canvas, so scal is canvas side over view side on
                // the tighter axis; an 800 x 400 view over a 200 x 200 canvas gives ratios 4 and
                // 2, and scal is 200 / 400 = 0.5.
                if (viewDraw.ActualWidth / ContentCanvas.ActualWidth > viewDraw.ActualHeight / ContentCanvas.ActualHeight)
                {
                    viewSide = viewDraw.ActualHeight;
                    canvasSide = ContentCanvas.ActualHeight;
                }
                double scal = 1 / (viewSide / canvasSide);
                double zoom = controlSize / viewSize;
                // The two ratios are added, not multiplied; with the numbers above scale is 0.5 +
                // 0.5 = 1.0, so base thicknesses and text sizes are used unchanged.
                double scale = zoom + scal;
                Path path = item as Path;
                if (path != null)
                {
                    // The unboxing cast requires each Path child to carry a ShapeNames value in
                    // Tag; any other Tag, including null, throws. Names without a case fall back
                    // to the Other settings.
                    ShapeNames sn = (ShapeNames)path.Tag;
                    switch (sn)
                    {
                        case ShapeNames.WeldMark:
                            path.Stroke = DrawSettings.WeldMarkBrush;
                            path.StrokeThickness = scale * DrawSettings.WeldMarkThickness;
                            break;
                        case ShapeNames.Dimmension:
                            path.Stroke = DrawSettings.DimLineBrush;
                            path.StrokeThickness = scale * DrawSettings.DimLineThickness;
                            break;
                        case ShapeNames.Profile:
                            path.Stroke = DrawSettings.ProfileBrush;
                            path.StrokeThickness = scale * DrawSettings.ProfileThickness;
                            break;
                        case ShapeNames.HiddenShape:
                            path.Stroke = DrawSettings.HiddenBrush;
                            path.StrokeThickness = scale * DrawSettings.HiddenThickness;
                            break;
                        case ShapeNames.SecLine:
                            path.Stroke = DrawSettings.SecLineBrush;
                            path.StrokeThickness = scale * DrawSettings.SecLineThickness;
                            break;
                        case ShapeNames.BoltMap:
                            path.Stroke = DrawSettings.BoltBrush;
                            path.StrokeThickness = scale * DrawSettings.BoltThickness;
                            break;
                        case ShapeNames.Forces:
                            path.Stroke = DrawSettings.ForceBrush;
                            path.StrokeThickness = scale * DrawSettings.ForceThickness;
                            break;
                        case ShapeNames.Stiffeners:
                            path.Stroke = DrawSettings.StiffenerBrush;
                            path.StrokeThickness = scale * DrawSettings.StiffenerThickness;
                            break;
                        case ShapeNames.Plate:
                            path.Stroke = DrawSettings.PlateBrush;
                            path.StrokeThickness = scale * DrawSettings.PlateThickness;
                            break;
                        default:
                            path.Stroke = DrawSettings.OtherBrush;
                            path.StrokeThickness = scale * DrawSettings.OtherThickness;
                            break;
                    }
                }
                if (item is TextBlock)
                {
                    TextBlock txt = item as TextBlock;
                    ShapeNames t = (ShapeNames)((FrameworkElement)item).Tag;
                    switch (t)
                    {
                        case ShapeNames.DimText:
                            txt.Foreground = DrawSettings.DimTextBrush;
                            txt.FontSize = scale * DrawSettings.DimTextSize;
                            // Padding for the tagged text kinds is five times the weld mark
                            // thickness, scaled, not a text setting; the default case leaves
                            // padding as it was.
                            txt.Padding = new Thickness(DrawSettings.WeldMarkThickness * 5 * scale);
                            break;
                        case ShapeNames.SecText:
                            txt.Foreground = DrawSettings.SecTextBrush;
                            txt.FontSize = scale * DrawSettings.SecTextSize;
                            txt.Padding = new Thickness(DrawSettings.WeldMarkThickness * 5 * scale);
                            break;
                        case ShapeNames.DescText:
                            txt.Foreground = DrawSettings.DescriptionTextBrush;
                            txt.FontSize = scale * DrawSettings.DescriptionTextSize;
                            txt.Padding = new Thickness(DrawSettings.WeldMarkThickness * 5 * scale);
                            break;
                        case ShapeNames.WeldText:
                            txt.Foreground = DrawSettings.WeldTextBrush;
                            txt.FontSize = scale * DrawSettings.WeldTextSize;
                            txt.Padding = new Thickness(DrawSettings.WeldMarkThickness * 5 * scale);
                            break;
                        case ShapeNames.ForcesText:
                            txt.Foreground = DrawSettings.ForceTextBrush;
                            txt.FontSize = scale * DrawSettings.ForceTextSize;
                            txt.Padding = new Thickness(DrawSettings.WeldMarkThickness * 5 * scale);
                            break;
                        default:
                            txt.Foreground = DrawSettings.OtherBrush;
                            txt.FontSize = scale * DrawSettings.OtherTextSize;
                            break;
                    }
                }
                // These are separate ifs, not an else chain, so an element matching several checks
                // is styled by each in turn and the last assignment wins.
                if (item is GapLine)
                {
                    GapLine gap = item as GapLine;
                    gap.Stroke = DrawSettings.GapLineBrush;
                    gap.StrokeThickness = scale * DrawSettings.GapLineThickness;
                }
                if (item is System.Windows.Shapes.Line)
                {
                    System.Windows.Shapes.Line weldline = item as System.Windows.Shapes.Line;
                    weldline.Stroke = DrawSettings.WeldPathBrush;
                    weldline.StrokeThickness = scale * DrawSettings.WeldPathThickness;
                }
                if (item is DashedLine)
                {
                    DashedLine axisline = item as DashedLine;
                    axisline.Stroke = DrawSettings.AxisLineBrush;
                    axisline.StrokeThickness = scale * DrawSettings.AxisLineThickness;
                    // Z-index 1000 draws axis lines above canvas children with a lower z-index,
                    // such as the default of 0.
                    Panel.SetZIndex(axisline, 1000);
                }
            }
        }
    }
}
