/*
 * Shows a busy window on a separate STA thread that runs its own dispatcher loop. Run starts that
 * thread and blocks until the window is shown, and Stop marshals Done onto that thread. Closing is
 * cancelled unless Done set the flag first. Closed ends the loop and clears the static instance so
 * Run can work again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;

namespace EC2.Utils
{
  /// <summary>
  /// Interaction logic for BusyIndicatorWindow.xaml
  /// </summary>
  public partial class BusyIndicatorWindow : Window
  {
    protected bool isDone;

    public static void Run()
    {
      if (instance != null)
      {
        return;
      }
      var point = new Point();
      // The top-left corner is the main window's centre moved 200 left and 100 up; for example,
      // Left 0 and Width 1000 give X 300.
      point.X = App.mainWindow.Left + (App.mainWindow.Width / 2) - 200;
      point.Y = App.mainWindow.Top + (App.mainWindow.Height / 2) - 100;
      var t = new Thread(new ParameterizedThreadStart(ShowBusyIndicatorWindow));
      t.IsBackground = true;
      // WPF windows require an STA thread.
      t.SetApartmentState(ApartmentState.STA);
      t.Start(point);
      // Wait until the window exists so that a following Stop can find and close it.
      shown.WaitOne();
    }

    protected static BusyIndicatorWindow instance;

    private static readonly AutoResetEvent shown = new AutoResetEvent(false);

    public static void Stop()
    {
      if (instance != null)
      {
        if (instance.Dispatcher.CheckAccess())
        {
          instance.Done();
        }
        else
        {
          instance.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(instance.Done));
        }
      }
    }

    private static void ShowBusyIndicatorWindow(object point)
    {
      instance = new BusyIndicatorWindow();
      instance.Left = ((Point)point).X;
      instance.Top = ((Point)point).Y;
      // build the window and then show it
      instance.Show();
      shown.Set();
      // Pumps messages until Window_Closed calls InvokeShutdown, which lets the thread finish.
      Dispatcher.Run();
    }

    protected BusyIndicatorWindow()
    {
      this.InitializeComponent();
    }

    public void Done()
    {
      isDone = true;
      this.Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
      this.Dispatcher.InvokeShutdown();
      instance = null;
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // Any close not started by Done is refused.
      e.Cancel = !isDone;
    }
  }
}
