/*
 * Shows a borderless password prompt, centered over and owned by the main window, which is shaded
 * while the prompt is open. The password, submitted by button or the Return key, is checked
 * through the authenticator service against the given person's PersAnvid and the settings. On
 * success the prompt closes and then runs the supplied callback; on failure the password box turns
 * red until it regains focus. Exceptions from the check or the callback are logged and shown in an
 * error MessageOverlay.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.ViewModels.Common;
using Logger;

namespace KREG.View.Overlays
{
    /// <summary> Authentication Window </summary>
    public partial class AuthOverlay : Window
    {
        public AdwPerson User { get; set; }  // Get User

        /// <summary> Custom Message </summary>
        public string Message  { get ; set; } 


        private readonly IUserAuthenticatorService UserAuthenticatorService; // Local Service For Authentication
        private readonly IKregSettings KregSettings;                         // KregSettings
        /// <summary>
        /// Runs only after Login returns true; it is not run on cancel or on a failed check.
        /// </summary>
        private readonly Action Func;                                        // Func to Be Perform Once Successfully Authenticated                                                                               
                                                                           
        /// <summary> Authentication Window Constructor </summary>
        public AuthOverlay(IUserAuthenticatorService userAuthenticatorService, IKregSettings kregSettings, AdwPerson user, string message, Action func)
        {


            // App.MainWindow is dereferenced here, so it must exist before this prompt is built;
            // Loaded and Closed keep the shade on only while this window is up, cancel included.
            Owner = App.MainWindow; // Set Owner & Add Events To Shade MainWindow
            Loaded += App.MainWindow.ShadeOn;       
            Closed += App.MainWindow.ShadeOff; 

            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            User = user;     // Pass User 
            Func = func;     // Pass Func 
            Message = message; // Pass Message

            InitializeComponent();
            // Bindings inside MainGrid resolve against this window, so they can read User and
            // Message.
            MainGrid.DataContext = this;


            WindowStyle = WindowStyle.None;

            UserAuthenticatorService = userAuthenticatorService; //Save Service
            KregSettings = kregSettings;
        }

        // - Set Window To Draggable -
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // DragMove needs the left button held, which this handler guarantees, and lets the
            // borderless window be moved from any spot that doesn't handle the click itself.
            DragMove();
        }

        // - Eventhandler On Enter -
        private void PwdBox_OnKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key != Key.Return)
                return;

            HandleCursor.SetBusyState();
            // Passing null args works because the click handler reads neither sender nor e.
            BtnAuth_OnClick(this, null);
        }

        // - Erase Old Validation Background On Focus -
        private void PwdBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Clears the red background left by a failed attempt.
            PwdBox.Background = Brushes.White;
        }

        // - Button Cancel On Click -
        private void BtnAvbryt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            Close();
        }


        private void BtnAuth_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            try
            {
                if (UserAuthenticatorService.Login(KregSettings, User.PersAnvid, PwdBox.Password)) // Authenticate
                {
                    UpdateLayout();

                    // Close runs first, so Closed lifts the shade before the callback starts.
                    Close();
                    Func();
                }
                else
                    PwdBox.Background = Brushes.Red;

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                // Inside this handler these give AuthOverlay and BtnAuth_OnClick.
                string currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                string currentMethod = MethodBase.GetCurrentMethod().Name;

                LogError(ex, message, currentClass, currentMethod);
                MessageOverlay mesOver = new MessageOverlay(ex.Message, MessageSeverity.Error) { ShowInTaskbar = false };
                mesOver.ShowDialog();
            }
        }

        private static void LogError(Exception ex, string message,string currentClass, string currentMethod)
        {
            LoggerService loggerService = App.Contanier.GetInstance<LoggerService>();
            var logPost = new LogPost
            {
                Message = message,
            };
            // The single entry is wrapped in a list for the logger's signature.
            loggerService.LogError(new List<LogPost>() { logPost }, currentClass, currentMethod, ex);
        }
    }
}
