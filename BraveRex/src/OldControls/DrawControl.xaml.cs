/*
 * Hosts the drawing view and lets the user pan it by dragging, zoom it around the pointer with the
 * wheel, and reset it with a double-click, all by changing the Margin of viewDraw. A press records
 * a start point that the move handler reads, and a double-click clears it. Resizing reruns the
 * restyling pass so line widths follow the new size.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Annotations.Storage;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Xml.Serialization;
using BraveRex.Common;
using BraveRex.Drawing;
using BraveRex.ObjectModel.CanvasDraw;

namespace BraveRex.OldControls
{
    public partial class DrawControl : UserControl, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, e);
        }
        #endregion

        public DrawControl()
        {
            InitializeComponent();
        }

        Visibility shovaxis = Visibility.Hidden;
        /// <summary>
        /// The setter pushes the value to cvsAxis; the Hidden initial value reaches cvsAxis only
        /// once the setter runs.
        /// </summary>
        public Visibility ShovAxis
        {
            get { return shovaxis; }
            set
            {
                cvsAxis.Visibility = value;
                shovaxis = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShovAxis"));
            }
        }

        #region Manipulation whith image

        private void ViewImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            p1 = Mouse.GetPosition(viewDraw);
        }

        Point p1;

        private void ViewImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            // A start coordinate of zero or less disables dragging. Opposite margins shift by
            // opposite amounts, so the view slides without resizing, by a fifth of the pointer's
            // offset from the start point on each move event.
            if (p1.X > 0 && p1.Y > 0)
                viewDraw.Margin = new Thickness(viewDraw.Margin.Left - (p1.X - Mouse.GetPosition(viewDraw).X) / 5,
                    viewDraw.Margin.Top - (p1.Y - Mouse.GetPosition(viewDraw).Y) / 5,
                    viewDraw.Margin.Right + (p1.X - Mouse.GetPosition(viewDraw).X) / 5,
                    viewDraw.Margin.Bottom + (p1.Y - Mouse.GetPosition(viewDraw).Y) / 5);
        }

        private void ViewImage_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Delta is an int, so this is integer division: a notch of 120 gives -24. Positive
            // values shrink the view by raising margins; the checks stop shrinking below a third
            // of the control width and growing past three times it.
            double scale = -e.Delta / 5;
            if (Math.Sign(scale) == 1 && viewDraw.ActualWidth + scale * 2 < Width / 3)
                return;
            if (Math.Sign(scale) == -1 && viewDraw.ActualWidth + scale * 2 > Width * 3)
                return;

            Point point = Mouse.GetPosition(this);
            // Each edge moves in proportion to the pointer's distance from it, and the two sides
            // sum to twice scale; at x = 100 in a 400-wide control with scale -24, left moves by
            // -12 and right by -36, so the pointer keeps its relative place in the view.
            double offset_Left = scale * point.X / (Width / 2);
            double offset_Right = scale * (Width - point.X) / (Width / 2);
            double offset_Top = scale * point.Y / (Height / 2);
            double offset_Bottom = scale * (Height - point.Y) / (Height / 2);
            viewDraw.Margin = new Thickness(viewDraw.Margin.Left + offset_Left,
                viewDraw.Margin.Top + offset_Top,
                viewDraw.Margin.Right + offset_Right,
                viewDraw.Margin.Bottom + offset_Bottom);
        }

        private void ViewImage_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The origin fails the positive check in the move handler, so dragging stays off until
            // the next press.
            p1 = new Point(0, 0);
            viewDraw.Margin = new Thickness(0, 0, 0, 0);
        }
        #endregion Manipulation whith image

        public System.Windows.Controls.Canvas GetCanvas()
        {
            return ContentCanvas;
        }

        #region UserControl logic
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ContentCanvas_DrawDataUpdated(sender, e);
        }
        #endregion UserControl logic
    }
}
