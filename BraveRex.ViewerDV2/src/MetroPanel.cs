using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraveRex.ViewerDV2
{
    /// <summary>
    /// Flat bordered box that holds the viewer's settings over the drawing area.
    /// </summary>
    public class MetroPanel : Border
    {
        public MetroPanel()
        {
            Background = Brushes.White;
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
        }
    }
}
