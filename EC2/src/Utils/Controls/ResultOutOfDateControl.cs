/*
 * Wraps the content it is given in a grid and lays a large, semi-transparent red text stamp over
 * it, tilted by 20 degrees. The stamp is hidden while IsNotResultOutOfDate is true and shown while
 * it is false. The constructor creates the text block. OnInitialized then builds the grid around
 * the existing Content and styles the stamp. The Loaded and SizeChanged handlers rescale the
 * stamp's font to the control's current size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EC2.Data;
using EC2.Properties;

namespace EC2.Utils.Controls
{
    /// <summary>
    /// Represents the result Stamp user control for the item name
    /// </summary>
    public class ResultOutOfDateControl : ContentControl
    {
        #region Static Fields

        /// <summary>
        /// Identifies the IsNotResultOutOfDate dependency property
        /// </summary>
        public static readonly DependencyProperty IsNotResultOutOfDateProperty = DependencyProperty.Register("IsNotResultOutOfDate",
            typeof(bool), typeof(ResultOutOfDateControl), new PropertyMetadata(false, IsNotResultOutOfDatePropertyChanged));

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Created in the constructor, so it exists before OnInitialized or any property-changed
        /// callback uses it.
        /// </summary>
        TextBlock textResultsInvalid;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// returns true if the results are good to be displayed
        /// </summary>
        public bool IsNotResultOutOfDate
        {
            get { return (bool)GetValue(IsNotResultOutOfDateProperty); }
            set { SetValue(IsNotResultOutOfDateProperty, value); }
        }

        #endregion Public Properties

        #region Public Methods

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            Loaded += OnLoaded;

            SizeChanged += OnSizeChanged;

            // The existing Content is read into the presenter before Content is replaced by the
            // grid. The stamp is added second, so it draws on top of the content.
            Grid grid = new Grid();
            ContentPresenter presenter = new ContentPresenter();
            presenter.Content = Content;
            grid.Children.Add(presenter);
            grid.Children.Add(textResultsInvalid);

            this.Content = grid;

            textResultsInvalid.HorizontalAlignment = HorizontalAlignment.Center;
            textResultsInvalid.VerticalAlignment = VerticalAlignment.Center;
            textResultsInvalid.Text = EC2.Properties.Resources.ResultsAreInvalid;
            textResultsInvalid.FontWeight = FontWeights.Bold;
            textResultsInvalid.FontStretch = FontStretches.UltraExpanded;
            textResultsInvalid.Foreground = Brushes.Red;

            textResultsInvalid.Opacity = 0.6;

            // Rotating about the text's own centre keeps the tilted stamp centred in the grid.
            textResultsInvalid.RenderTransformOrigin = new Point(0.5, 0.5);
            textResultsInvalid.RenderTransform = new RotateTransform(-20);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResizeString();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResizeString();
        }

        /// <summary>
        /// Resets font size so that the stamp is well displayed at given resolution
        /// </summary>
        protected void ResizeString()
        {
            // Height counts double, so wide, short areas still get a readable size. For example,
            // 600x200 gives min(400, 600) = 400 and a font size of about 26.7. Any width under 150
            // or height under 75 falls back to the 10-point floor.
            double maxSize = System.Math.Min(ActualHeight * 2, ActualWidth);
            textResultsInvalid.FontSize = System.Math.Max(10, maxSize / 15);
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Show or hides the result Stamp based on the boolean value assigned to IsNotResultOutOfDate
        /// </summary>
        protected static void IsNotResultOutOfDatePropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            ResultOutOfDateControl pc = element as ResultOutOfDateControl;

            if (pc != null)
            {
                // True means the results are current, so the stamp is hidden while keeping its
                // layout space. The callback runs only on changes, so the default of false leaves
                // the stamp Visible from the start.
                if ((bool)e.NewValue)
                    pc.textResultsInvalid.Visibility = Visibility.Hidden;
                else pc.textResultsInvalid.Visibility = Visibility.Visible;
            }
        }

        #endregion Private Methods
        /// <summary>
        /// Creates a result stamp.
        /// </summary>
        public ResultOutOfDateControl()
        {
            textResultsInvalid = new TextBlock();
        }
    }
}
