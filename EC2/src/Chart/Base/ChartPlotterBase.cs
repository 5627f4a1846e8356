using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraveRex;
using Microsoft.Research.DynamicDataDisplay;

namespace EC2.Chart.Base
{
    /// <summary>
    /// A chart: a ChartPlotter framed by a header and two axis titles. The texts come from
    /// InitializeText, for the resources of the chart's culture type, when the chart is loaded and
    /// whenever the culture type is set.
    /// </summary>
    public abstract class ChartPlotterBase : UserControl
    {
        protected ChartPlotter plotter;

        private readonly TextBlock headerText;
        private readonly TextBlock horizontalAxisTitle;
        private readonly TextBlock verticalAxisTitle;

        private CultureType cultureType = CultureType.UICulture;

        protected ChartPlotterBase()
        {
            DoRefresh = true;
            plotter = new ChartPlotter();

            headerText = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, FontWeight = FontWeights.Bold, Margin = new Thickness(2) };
            horizontalAxisTitle = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, TextAlignment = TextAlignment.Center, Margin = new Thickness(2) };
            verticalAxisTitle = new TextBlock { VerticalAlignment = VerticalAlignment.Center, TextAlignment = TextAlignment.Center, Margin = new Thickness(2), LayoutTransform = new RotateTransform(-90) };
            plotter.TopPanel.Children.Add(headerText);
            plotter.BottomPanel.Children.Add(horizontalAxisTitle);
            plotter.LeftPanel.Children.Add(verticalAxisTitle);

            Content = plotter;
            Loaded += (sender, e) => ApplyCultureType();
        }

        /// <summary>
        /// False holds back the redraws, so several properties can be set in a row.
        /// </summary>
        public bool DoRefresh { get; set; }

        public string HeaderText
        {
            get { return headerText.Text; }
            set { headerText.Text = value; }
        }

        public string HorizontalAxisTitle
        {
            get { return horizontalAxisTitle.Text; }
            set { horizontalAxisTitle.Text = value; }
        }

        public string VerticalAxisTitle
        {
            get { return verticalAxisTitle.Text; }
            set { verticalAxisTitle.Text = value; }
        }

        /// <summary>
        /// The culture whose texts the chart shows: the interface's by default, the report's for
        /// charts drawn into a calculation note.
        /// </summary>
        public CultureType CultureType
        {
            get { return cultureType; }
            set
            {
                cultureType = value;
                ApplyCultureType();
            }
        }

        /// <summary>
        /// A message element that derived charts may show over the plot; the charts remove it
        /// before they redraw.
        /// </summary>
        protected UIElement DiagramCannotBeConstructed { get; set; }

        public abstract void InitializeText(ResourceSet resourcesSet);

        public abstract void Refresh();

        /// <summary>
        /// Redraws unless DoRefresh holds the redraws back.
        /// </summary>
        protected void RefreshIfYouNeed()
        {
            if (DoRefresh)
                Refresh();
        }

        /// <summary>
        /// Shows everything the chart holds.
        /// </summary>
        public void FitToView()
        {
            plotter.FitToView();
        }

        /// <summary>
        /// Lays the chart out at the given size, fits the view and returns it as a PNG picture.
        /// </summary>
        public byte[] CreateScreenshotPNG(double width, double height)
        {
            Measure(new Size(width, height));
            Arrange(new Rect(0, 0, width, height));
            UpdateLayout();
            plotter.FitToView();
            UpdateLayout();

            var bitmap = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        private void ApplyCultureType()
        {
            InitializeText(Culture.GetLocalizedResourcesSet(EC2.Properties.Resources.ResourceManager, cultureType));
        }
    }
}
