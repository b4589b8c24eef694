/*
 * Modal password prompt for a chosen AdwPerson. It checks the typed password through the
 * authenticator service, and on success it tells the login view model to complete the login and
 * then closes. A wrong password turns the box red until it gets focus again. An exception from the
 * check is logged and shown in an error overlay. Like the other overlays, it is owned by the main
 * window and shades it while open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Login;
using Logger;

namespace KREG.View.Login
{
    /// <summary>
    /// Interaction logic for LoginOverlay.xaml
    /// </summary>
    public partial class LoginOverlay : Window
    {
        public AdwPerson User { get; set; }
        private readonly IUserAuthenticatorService UserAuthenticatorService;
        private readonly ILoginVm LoginVm;
        private readonly IKregSettings KregSettings;

        public LoginOverlay(ILoginVm loginVm, IUserAuthenticatorService userAuthenticatorService, IKregSettings kregSettings, AdwPerson user)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            LoginVm = loginVm;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            User = user;
            InitializeComponent();
            // The grid binds against this window, so XAML bindings inside it can reach the User
            // property.
            MainGrid.DataContext = this;
            WindowStyle = WindowStyle.None;
            UserAuthenticatorService = userAuthenticatorService;
            KregSettings = kregSettings;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        private void PwdBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the red background that a rejected password leaves behind.
            PwdBox.Background = Brushes.White;
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Login(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // When the app-wide session handler is in debug mode, the password check is skipped
            // and the login is completed directly for User.
            if (App.SessionHandler.Debug)
            {
                HandleCursor.SetBusyState();
                LoginVm.CompleteLogin(User);
                Close();
                return;
            }

            try
            {
                // A false result only marks the box red and keeps the window open for another try,
                // while exceptions fall through to the catch below.
                if (UserAuthenticatorService.Login(KregSettings, User.PersAnvid, PwdBox.Password))
                {
                    HandleCursor.SetBusyState();
                    LoginVm.CompleteLogin(User);
                    Close();
                }
                else
                {
                    PwdBox.Background = Brushes.Red;
                }
            }
            catch (Exception exception)
            {
                // The same text, made of a fixed prefix and the exception's own message, is both
                // logged and shown to the user.
                var message = "Kunde inte ansluta till servern:\n\n" + exception.Message;
                var currentClass = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
                LogError(exception, message, currentClass, currentMethod);
                new MessageOverlay(message, KREG.Common.Enums.MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            }
            
        }
        /// <summary>
        /// Resolves the logger from the container on each call and logs the message as a single
        /// LogPost together with the exception and the caller's class and method names.
        /// </summary>
        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            var loggerService = App.Contanier.GetInstance<LoggerService>();
            var post = new LogPost { Message = message };
            loggerService.LogError(new List<LogPost> { post }, currentClass, currentMethod, ex);
        }
    }
}
