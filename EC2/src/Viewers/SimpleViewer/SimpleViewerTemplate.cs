using System.Windows;
using System.Windows.Controls;
using EC2.Viewers.ViewerDV.Ruler.VisualHost;

namespace EC2.Viewers.SimpleViewer
{
    public partial class SimpleViewer
    {
        /// <summary>
        /// Gives the viewer its parts before the constructor uses them: the content presenter
        /// framed by the four rulers (PART_Presenter, PART_LeftPanel …), as OnApplyTemplate reads
        /// them. No style in the program supplies them.
        /// </summary>
        private void BlokovaniPosunuvSm()
        {
            var grid = new FrameworkElementFactory(typeof(Grid));
            // The same three lengths serve rows and columns, giving a 3x3 grid. The edge cells are
            // sized by the rulers and the star-sized centre takes what is left. The corner cells
            // stay empty.
            foreach (var length in new[] { GridLength.Auto, new GridLength(1, GridUnitType.Star), GridLength.Auto })
            {
                var row = new FrameworkElementFactory(typeof(RowDefinition));
                row.SetValue(RowDefinition.HeightProperty, length);
                grid.AppendChild(row);
                var column = new FrameworkElementFactory(typeof(ColumnDefinition));
                column.SetValue(ColumnDefinition.WidthProperty, length);
                grid.AppendChild(column);
            }
            // TemplateBinding makes the grid background follow the viewer's own Background.
            grid.SetValue(Panel.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));

            var presenter = new FrameworkElementFactory(typeof(SimpleContentPresenter), PartPresenter);
            presenter.SetValue(Grid.RowProperty, 1);
            presenter.SetValue(Grid.ColumnProperty, 1);
            presenter.SetValue(UIElement.ClipToBoundsProperty, true);
            grid.AppendChild(presenter);

            grid.AppendChild(CreateRulerPart("PART_LeftPanel", Ruler.Position.Left, 1, 0));
            grid.AppendChild(CreateRulerPart("PART_RightPanel", Ruler.Position.Right, 1, 2));
            grid.AppendChild(CreateRulerPart("PART_TopPanel", Ruler.Position.Top, 0, 1));
            grid.AppendChild(CreateRulerPart("PART_BottomPanel", Ruler.Position.Bottom, 2, 1));

            Template = new ControlTemplate(typeof(SimpleViewer)) { VisualTree = grid };
            // ApplyTemplate builds the tree at once. Without it the parts would exist only after
            // the first layout pass, too late for the constructor.
            ApplyTemplate();
        }

        /// <summary>
        /// Each ruler sits in an auto-sized edge cell next to the centre, so its own size sets that
        /// row height or column width.
        /// </summary>
        private static FrameworkElementFactory CreateRulerPart(string name, Ruler.Position position, int row, int column)
        {
            var ruler = new FrameworkElementFactory(typeof(Ruler), name);
            ruler.SetValue(Ruler.RulerPositionProperty, position);
            ruler.SetValue(Grid.RowProperty, row);
            ruler.SetValue(Grid.ColumnProperty, column);
            return ruler;
        }
    }
}
