/*
 * Runs a supplied action on a background thread while this window sits centred over the main
 * window, and shows the log lines the action reports. The constructor starts two BackgroundWorkers
 * that share LogStack. The first passes the stack to the action, which pushes messages onto it.
 * The second polls the stack every 100 ms and appends what it pops to LogMessage, which the view
 * binds to. When the action ends, any exception is shown in a MessageOverlay and the loading
 * animation is hidden. Closing the window cancels the poller.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace KREG.View.Overlays
{
    public partial class LoadOverlay : INotifyPropertyChanged
    {
        /// <summary>
        /// The work action pushes onto this stack and the poller pops from it, each on its own
        /// worker thread, so a concurrent collection is needed.
        /// </summary>
        private readonly ConcurrentStack<string> LogStack;
        private readonly BackgroundWorker BgWorkerLogUpdater;
        /// <summary>
        /// Starts true so the log follows new lines from the start; only the scroll handler changes
        /// it afterwards.
        /// </summary>
        private bool AutoScroll;
        public string LogMessage
        {
            get => _logMessage;
            set
            {
                if (string.Equals(_logMessage, value, StringComparison.Ordinal)) return;
                _logMessage = value;
                NotifyOfPropertyChange();
            }
        }
        
        private string _logMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        public LoadOverlay(Action<ConcurrentStack<string>> work)
        {
            AutoScroll = true;
            LogStack = new ConcurrentStack<string>();
            // Owner is set before the window is shown, so the window can centre on the main
            // window, which is shaded from Loaded until Closed.
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            // Without this handler the polling loop would keep running after the window is gone.
            Closed += CancelUpdater;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();

            MainGrid.DataContext = this;
            WindowStyle = WindowStyle.None;

            var loadingBoard = new BackgroundWorker();
            loadingBoard.DoWork += LoaderWork;
            loadingBoard.RunWorkerCompleted += LoaderCompleted;
            // The action travels as the worker argument, and LoaderWork casts it back.
            loadingBoard.RunWorkerAsync(work);

            // CancelAsync throws InvalidOperationException unless WorkerSupportsCancellation is
            // true.
            BgWorkerLogUpdater = new BackgroundWorker { WorkerSupportsCancellation = true };
            BgWorkerLogUpdater.DoWork += LogUpdaterWork;
            BgWorkerLogUpdater.RunWorkerAsync();
        }

        protected void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        private void BtnOK_OnClick(object sender, RoutedEventArgs e)
        {
            KREG.ViewModels.Common.HandleCursor.SetBusyState();
            Close();
        }

        private void LogUpdaterWork(object o, DoWorkEventArgs e)
        {
            // The loop ends only when the window closes, so it keeps polling after the work has
            // finished.
            while (!BgWorkerLogUpdater.CancellationPending)
            {
                Thread.Sleep(100);
                // At most one message is taken per 100 ms tick. TryPop takes the newest entry, so
                // two messages pushed within one tick come out newest first.
                if (LogStack.Count > 0)
                {

                    LogStack.TryPop(out var logMessage);
                    // Each message ends with a newline. Popping "A" and then "B" leaves "A\nB\n".
                    LogMessage += logMessage + "\n";

                }
            }
        }

        /// <summary>
        /// If the argument is not this delegate type, nothing runs and completion follows at once.
        /// An exception thrown by the action reaches LoaderCompleted as e.Error.
        /// </summary>
        private void LoaderWork(object o, DoWorkEventArgs e)
        {
            (e.Argument as Action<ConcurrentStack<string>>)?.Invoke(LogStack);
        }

        private void LoaderCompleted(object o, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                new MessageOverlay($"Det uppstod ett fel:\n\n " +
                                   $"{e.Error} :\n{e.Error.Message}",
                        KREG.Common.Enums.MessageSeverity.Error)
                    { ShowInTaskbar = false }.ShowDialog();
            }

            // Restyling OK and hiding the animation mark the end of the work in the view. If the
            // resource is missing, TryFindResource returns null and the button loses its explicit
            // style.
            BtnOk.Style = Application.Current.TryFindResource("InfoButton") as Style;
            LoadAnimation.Visibility = Visibility.Hidden;
        }

        private void CancelUpdater(object sender, EventArgs eventArgs)
        {
            BgWorkerLogUpdater.CancelAsync();
        }

        /// <summary>
        /// Keeps the log scrolled to its end while new lines arrive. Scrolling up by hand stops
        /// that; scrolling back to the end starts it again.
        /// </summary>
        private void ScrollViewerLog_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // No change in extent height means the user scrolled, so AutoScroll is recomputed from
            // whether the view is at the bottom. Any change in extent height means content
            // arrived.
            if (e.ExtentHeightChange == 0)
                AutoScroll = ScrollViewerLog.VerticalOffset == ScrollViewerLog.ScrollableHeight;
            else if (AutoScroll)
                ScrollViewerLog.ScrollToEnd();
        }
    }
}
