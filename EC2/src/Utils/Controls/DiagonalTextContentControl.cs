/*
 * Overlays whatever content the control was given with a centred, tilted, semi-transparent red
 * caption, like a watermark. On initialization the original content moves into a ContentPresenter
 * inside a new Grid, with the TextBlock stacked above it. The Text and IsTextVisible dependency
 * properties push their values straight into that TextBlock. ResizeString scales the font to the
 * control's diagonal and runs again on load, on every size change and whenever Text changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EC2.Utils.Controls
{
    public class DiagonalTextContentControl : ContentControl
    {
        private TextBlock textBlock = new TextBlock();

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(DiagonalTextContentControl),
            new PropertyMetadata(string.Empty, TextPropertyChanged));

        protected static void TextPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            DiagonalTextContentControl owner = element as DiagonalTextContentControl;

            // Text changes also resize, because the font size depends on the character count.
            if (owner != null) owner.textBlock.Text = (string)e.NewValue;

            if (owner != null) owner.ResizeString();
        }

        public bool IsTextVisible
        {
            get { return (bool)GetValue(IsTextVisibleProperty); }
            set { SetValue(IsTextVisibleProperty, value); }
        }

        public static readonly DependencyProperty IsTextVisibleProperty =
            DependencyProperty.Register("IsTextVisible", typeof(bool), typeof(DiagonalTextContentControl),
            new PropertyMetadata(true, IsTextVisiblePropertyChanged));

        protected static void IsTextVisiblePropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            DiagonalTextContentControl owner = element as DiagonalTextContentControl;

            if (owner != null)
            {
                // Hidden rather than Collapsed keeps the caption's layout slot, so toggling does
                // not change the Grid's measured size.
                if((bool)e.NewValue == false)
                    owner.textBlock.Visibility = Visibility.Hidden;
                else
                    owner.textBlock.Visibility = Visibility.Visible;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;

            // Content is read here before the Grid replaces it, so the original content survives;
            // any later assignment to Content replaces the whole overlay.
            ContentPresenter presenter = new ContentPresenter();

            presenter.Content = Content;

            Grid grid = new Grid();

            grid.Children.Add(presenter);

            grid.Children.Add(textBlock);

            Content = grid;

            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            textBlock.FontStretch = FontStretches.UltraExpanded;
            textBlock.FontWeight = FontWeights.Bold;

            textBlock.Foreground = Brushes.Red;

            textBlock.Opacity = 0.6;

            textBlock.RenderTransformOrigin = new Point(0.5, 0.5);
            // Rotating about the centre (origin 0.5, 0.5) keeps the tilted caption centred over
            // the content.
            textBlock.RenderTransform = new RotateTransform(-20);

            textBlock.Visibility = Visibility.Visible;

            // Before layout ActualWidth and ActualHeight are zero, so this mostly applies the 10
            // minimum; OnLoaded and OnSizeChanged bring the real dimensions.
            ResizeString();
        }

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResizeString();
        }

        protected void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResizeString();
        }

        protected void ResizeString()
        {
            double maxLength = System.Math.Sqrt(ActualHeight * ActualHeight + ActualWidth * ActualWidth);

            // Empty text leaves the previous font size in place.
            if (textBlock.Text.Length <= 0) return;

            // For a 300x400 control the diagonal is 500; ten characters give 500 / 12 ≈ 41.7,
            // which is above the floor of 10.
            double fontSize = maxLength / (textBlock.Text.Length * 1.2);

            fontSize = System.Math.Max(10, fontSize);

            textBlock.FontSize = fontSize;
        }
    }
}
