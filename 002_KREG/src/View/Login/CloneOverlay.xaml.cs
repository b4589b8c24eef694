/*
 * Lets the user type a server address, opens a new database context to it on a background thread,
 * and on success switches the application to the login banner. Btn_Connect shows the load shade
 * and starts a BackgroundWorker. MakeNewConnection runs off the UI thread and leaves either a
 * context in NewContext or the failure text in ErrorMessage. WorkerCompleted reads those two
 * fields back on the UI thread. The window is a borderless dialog owned by the main window, which
 * stays shaded while it is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.DataLayer.Context;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using Logger;

namespace KREG.View.Login
{
    /// <summary>
    /// Interaction logic for CloneOverlay.xaml
    /// </summary>
    public partial class CloneOverlay : Window
    {
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IEncryptionService EncryptionService;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        /// <summary>
        /// Written by MakeNewConnection on the worker thread and read by WorkerCompleted, where a
        /// non-null value is what counts as success.
        /// </summary>
        private KregDbContext NewContext;

        /// <summary>
        /// Holds the exception text from a failed connection attempt so that WorkerCompleted can
        /// show it to the user.
        /// </summary>
        private string ErrorMessage;

        public CloneOverlay(ISessionHandler sessionHandler, IKregSettings kregSettings, IEncryptionService encryptionService, IHandleApplicationShutdown handleApplicationShutdown)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            EncryptionService = encryptionService;
            HandleApplicationShutdown = handleApplicationShutdown;
            // Owner must be set before the window is shown so that CenterOwner can place it over
            // the main window. The Loaded and Closed hooks shade and unshade the main window for
            // the lifetime of this window.
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();
            WindowStyle = WindowStyle.None;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // DragMove lets the borderless window be moved by pressing anywhere on it, and it is
            // only valid while the left button is down, which this override ensures.
            DragMove();
        }

        private void Btn_Connect(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            LoadShade.Visibility = Visibility.Visible;
            LoadAnimation.Visibility = Visibility.Visible;
            var worker = new BackgroundWorker();
            worker.DoWork += MakeNewConnection;
            worker.RunWorkerCompleted += WorkerCompleted;
            // IpBox.Text is read here on the UI thread and handed over as the worker argument,
            // because the background thread cannot touch the text box.
            worker.RunWorkerAsync(IpBox.Text);
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MakeNewConnection(object o, DoWorkEventArgs e)
        {
            try
            {
                var ipString = e.Argument as string;
                NewContext = DbConnector.NewContext(SessionHandler, KregSettings, EncryptionService, ipString);
            }
            catch (Exception exception)
            {
                // Every exception is caught here, so the worker never reports an error through
                // RunWorkerCompleted, and failure is seen only as NewContext staying null.
                ErrorMessage = exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, ErrorMessage, currentClass, currentMethod);
            }
        }
        private static void LogError(Exception exception, string message, string currentClass, string currentMethod)
        {
            var loggerService = App.Contanier.GetInstance<LoggerService>();
            var post = new LogPost { Message = message };
            loggerService.LogError(new List<LogPost> { post }, currentClass, currentMethod, exception);
        }

        private void WorkerCompleted(object o, RunWorkerCompletedEventArgs e)
        {
            // This handler runs back on the UI thread, so it may touch IpBox and open overlays. On
            // success the connection is initialized with the typed address before the login banner
            // replaces the current one.
            if (NewContext != null)
            {
                DbConnector.InitializeDbConnection(NewContext, SessionHandler, IpBox.Text);
                ContentSwitcher.BannerTransition(new LoginBanner(SessionHandler, HandleApplicationShutdown, KregSettings));
                Close();
            }
            else
            {
                new MessageOverlay("Kunde inte ansluta till " + IpBox.Text + ":\n\n" + ErrorMessage, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            }
            LoadShade.Visibility = Visibility.Hidden;
            LoadAnimation.Visibility = Visibility.Hidden;
        }
    }
}
