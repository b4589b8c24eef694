/*
 * Shows a wait cursor and a loading strip while the main dispatcher is busy, and clears both once
 * it goes idle. Each strip is a window created on its own STA thread, so it keeps painting while
 * the main thread is blocked. The spawn threads and the idle timer share a stack of strips and a
 * count of strips still being created.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using KREG.View;

namespace KREG.ViewModels.Common
{
    public static class HandleCursor
    {
        /// <summary>
        /// Filled by the spawn threads and emptied by CloseAllLoadingWindows; each window belongs
        /// to the thread that created it.
        /// </summary>
        private static readonly ConcurrentStack<LoadingWindow> LoadWindowStack = new ConcurrentStack<LoadingWindow>();

        /// <summary>
        /// Strips started but not yet on the stack; the tick keeps waiting while this is above
        /// zero.
        /// </summary>
        private static int _pendingWindows;

        public static void SetBusyState()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SpawnLoadingWindow();
            // This constructor starts the timer at once. A zero interval at ApplicationIdle
            // priority means the first tick runs after pending work on the main dispatcher is
            // done. The tick stops the timer through sender, so the local is not needed
            // afterwards.
            var t = new DispatcherTimer(TimeSpan.FromSeconds(0), DispatcherPriority.ApplicationIdle, DispatcherTimer_Tick, 
        Application.Current.Dispatcher ?? throw new InvalidOperationException());
        }

        public static void CloseAllLoadingWindows()
        {
            while (!LoadWindowStack.IsEmpty)
            {
                LoadWindowStack.TryPop(out var w);
                // A window can only be closed from its own thread, hence the Invoke on its
                // dispatcher.
                w.Dispatcher.Invoke(() => w.Close());
            }
        }

        /// <summary>
        /// Stops the timer once every strip spawned so far is on the stack; with several
        /// SetBusyState calls, the first such idle tick closes every strip.
        /// </summary>
        private static void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (!(sender is DispatcherTimer dispatcherTimer))
            {
                return;
            }
            if (Volatile.Read(ref _pendingWindows) > 0)
            {
                return;
            }
            dispatcherTimer.Stop();
            CloseAllLoadingWindows();
            Mouse.OverrideCursor = null;
        }

        private static void SpawnLoadingWindow()
        {
            var t = new Thread(o =>
                {
                    var (left, height, width, width1, thread) = 
                    (Tuple<double, double, double, double, Thread>)o;
                    var lw = new LoadingWindow(left, height, width, width1, thread);
                    LoadWindowStack.Push(lw);
                    Interlocked.Decrement(ref _pendingWindows);
                    lw.Show();
                    // Runs this thread's message loop so the strip renders and can later receive
                    // the Close call.
                    Dispatcher.Run();
                })
            {
                IsBackground = true
            };
            // WPF windows need an STA thread.
            t.SetApartmentState(ApartmentState.STA);
            var args = GetLoadWinPosAndSize();
            // Counted before Start so an idle tick that comes before the push still waits.
            Interlocked.Increment(ref _pendingWindows);
            t.Start(args);
        }

        /// <summary>
        /// Returns the left position, vertical position, width, height and calling thread, in the
        /// order LoadingWindow's constructor takes them. Restored example: Height 850 gives a strip
        /// 850*0.45/8.5 = 45 high whose top is 850*0.55/8.5 = 55 above the bottom, leaving 10 below
        /// and an inset of 10 on each side.
        /// </summary>
        private static Tuple<double, double, double, double, Thread> GetLoadWinPosAndSize()
        {
            // when maximized 
            if (App.MainWindow.WindowState == WindowState.Maximized)
            {
                // Maximized example: a screen height of 1020 gives a 60-high, full-width strip
                // whose top sits 72 above the bottom edge.
                return new Tuple<double, double, double, double, Thread>(
                    0, 
                    SystemParameters.MaximizedPrimaryScreenHeight - (SystemParameters.MaximizedPrimaryScreenHeight * 0.6 / 8.5), 
                    SystemParameters.MaximizedPrimaryScreenWidth,
                    SystemParameters.MaximizedPrimaryScreenHeight * 0.5 / 8.5, 
                    Thread.CurrentThread);
            }
            
            // when restored
            return new Tuple<double, double, double, double, Thread>(
                App.MainWindow.Left + 10, 
                App.MainWindow.Top + App.MainWindow.Height - (App.MainWindow.Height * 0.55 / 8.5), 
                App.MainWindow.ActualWidth - 20, 
                App.MainWindow.Height * 0.45 / 8.5,
                Thread.CurrentThread);
        }
    }
}
