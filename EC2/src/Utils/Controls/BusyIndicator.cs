/*
 * Animated busy indicator drawn on a Canvas, where a red dot circles a fixed point while 72
 * coloured balls drift and bounce inside the control's bounds. A DispatcherTimer ticks every 50 ms
 * and moves all shapes in StartAnimation. The timer runs from construction, restarts on Loaded and
 * stops on Unloaded. Ball positions and velocities sit in parallel arrays sharing the index of the
 * Ellipse array.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace EC2.Utils.Controls
{
    public class BusyIndicator : Canvas
    {
        private const int BALL_NUMBERS = 72;
        private readonly DispatcherTimer timer;
        private double angle;
        private Ellipse[] balls = new Ellipse[BALL_NUMBERS];
        private Point[] ballPositions = new Point[BALL_NUMBERS];
        private Vector[] ballVectors = new Vector[BALL_NUMBERS];
        private Ellipse dot = new Ellipse();
        private Random random = new Random();

        public BusyIndicator()
        {
            // ContextIdle is below input and render priority, so ticks wait until that dispatcher
            // work has run.
            timer = new DispatcherTimer(DispatcherPriority.ContextIdle, Dispatcher);
            timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            timer.Tick += StartAnimation;
            timer.Start();
            Loaded += (s, e) => timer.Start();
            Unloaded += (s, e) => timer.Stop();

            dot.Fill = Brushes.Red;
            dot.Width = 10.0;
            dot.Height = 10.0;
            Canvas.SetTop(dot, 16.0);
            Canvas.SetLeft(dot, 19.0);
            this.Children.Add(dot);

            for(int i = 0; i < BALL_NUMBERS; i++) {
                balls[i] = new Ellipse();
                balls[i].Fill = new SolidColorBrush(ColorGenerator.GetColor(i));
                balls[i].Width = 10.0;
                balls[i].Height = 10.0;
                // Start positions are 0–294 by 0–194, regardless of the control's actual size.
                ballPositions[i] = new Point(random.Next(295), random.Next(195));
                Canvas.SetTop(balls[i], ballPositions[i].Y);
                Canvas.SetLeft(balls[i], ballPositions[i].X);
                this.Children.Add(balls[i]);
                // Next(-7, 7) excludes 7, so each component is -7 to 6, and a zero component
                // leaves that ball still on that axis.
                ballVectors[i] = new Vector(random.Next(-7, 7), random.Next(-7, 7));
            }
        }

        private void StartAnimation(object sender, EventArgs e)
        {
            // 6 degrees per tick makes 60 ticks per turn (about 3 s at 50 ms), circling (50, 50)
            // at radius 20.
            angle = (angle + 6.0) % 360.0;
            Canvas.SetLeft(dot, 50.0 + System.Math.Cos(angle * System.Math.PI / 180.0) * 20.0);
            Canvas.SetTop(dot, 50.0 + System.Math.Sin(angle * System.Math.PI / 180.0) * 20.0);

            for(int i = 0; i < BALL_NUMBERS; i++) {
                ballPositions[i] = ballPositions[i] + ballVectors[i];
                Canvas.SetTop(balls[i], ballPositions[i].Y);
                Canvas.SetLeft(balls[i], ballPositions[i].X);

                // The bounce check runs after the move, so a ball can be drawn up to one step past
                // an edge before its velocity flips.
                if(ballPositions[i].X < 0.0 || ballPositions[i].X > ActualWidth - 5.0) {
                    ballVectors[i].X = -ballVectors[i].X;
                }
                if(ballPositions[i].Y < 0.0 || ballPositions[i].Y > ActualHeight - 5.0) {
                    ballVectors[i].Y = -ballVectors[i].Y;
                }
            }
        }

        private bool IsCollision(int firstX, int firstY, int firstDiameter, int secondX, int secondY, int secondDiameter)
        {
            int differenceX, differenceY, sumDiameters;
            differenceX = secondX - firstX;
            differenceY = secondY - firstY;
            sumDiameters = firstDiameter + secondDiameter;
            return differenceX * differenceX + differenceY * differenceY < sumDiameters * sumDiameters;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
        }
    }
}
