/*
 * Shows a borderless window that does not take focus and cycles animation frames loaded from
 * embedded images while another thread works. A 50 ms System.Timers.Timer raises Elapsed on a pool
 * thread, and Run moves each frame update onto the window's dispatcher. Once the watched parent
 * thread is no longer alive, Run stops the timer and closes the window. Closing the window also
 * shuts down its dispatcher.
 */
using System;
using System.Timers;
using KREG.Common;
using System.Windows;

namespace KREG.View
{
    /// <summary>
    /// Interaction logic for LoadingWindow.xaml
    /// </summary>
    public partial class LoadingWindow : Window
    {
        /// <summary>
        /// The window's lifetime follows this thread: once it is no longer alive, the next tick
        /// closes the window.
        /// </summary>
        readonly System.Threading.Thread ParentThread;
        int ImgCounter;
        public System.Timers.Timer AnimationTimer;

        public LoadingWindow(double x, double y, double w, double h, System.Threading.Thread parentThread)
        {
            ImgCounter = 0;
            this.ParentThread = parentThread;
            AnimationTimer = new System.Timers.Timer(50);
            AnimationTimer.Elapsed += (s, e) => Run(s, this.ParentThread, this);
            AnimationTimer.AutoReset = true;
            AnimationTimer.Enabled = true;
            Closed += (s, e) =>
            {
                AnimationTimer.Stop();
                AnimationTimer.Close();
                // Ends the dispatcher loop this window runs on, so the thread hosting it can
                // finish.
                Dispatcher.InvokeShutdown();
            }; ;
            this.ShowActivated = false;
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.WindowStyle = WindowStyle.None;
            InitializeComponent();
            this.Left = x;
            this.Top = y;
            this.Width = w;
            this.Height = h;
        }

        public void UpdateAnimation()
        {
            // Frames 0 through 32 are shown. After frame 32 the counter reaches 33 and wraps to 0,
            // so one cycle is 33 ticks, about 1.65 s at 50 ms.
            if (ImgCounter > 32)
            {
                ImgCounter = 0;
            }
            this.LoadImage.Source = EmbeddedResourceHandler.GetImage("KREG.Icons.loadFish.loadFish_" + ImgCounter + ".png");
            ImgCounter++;
        }
        private static void Run(object source, System.Threading.Thread parent, LoadingWindow loadWindow)
        {
            var Timer = source as System.Timers.Timer;

            if (Timer == null)
            {
                return;
            }
            System.Action loadImgAction = loadWindow.UpdateAnimation;
            try
            {
                // Invoke blocks the timer thread until the update has run, and Send priority puts
                // the update ahead of other queued dispatcher work.
                loadWindow.Dispatcher.Invoke(loadImgAction, System.Windows.Threading.DispatcherPriority.Send);
            }
            catch (Exception)
            {
                // Invoke fails once the window's dispatcher is gone; the timer is stopped so later
                // ticks do not retry.
                Timer.Stop();
                Timer.Close();
            }
            if (parent.IsAlive == false)
            {
                Timer.Stop();
                Timer.Close();
                loadWindow.Dispatcher?.Invoke(loadWindow.Close);
            }
        }
    }

}
