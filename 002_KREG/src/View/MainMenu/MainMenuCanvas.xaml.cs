/*
 * Main menu page that routes the user to each work area by replacing the current banner through
 * ContentSwitcher, and that can back up the database to a chosen file. The constructor shows the
 * three planning buttons only to the Administrator role and hides the admin button in debug mode.
 * Every navigation handler follows the same shape: set the busy cursor, build the target banner
 * with the shared session, settings and shutdown handler, and on any exception log it through
 * LogError and show the same text in a modal error overlay. Only the fishing-plan handler checks
 * version compatibility first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Settings;
using KREG.ViewModels.Common;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.DataLayer.Context;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.Register;
using KREG.View.ReportSammansattUndersokning;
using KREG.ViewModels.Common.Interfaces;
using Logger;
using Microsoft.Win32;

namespace KREG.View.MainMenu
{
    /// <summary>
    /// Interaction logic for MainMenuCanvas.xaml
    /// </summary>
    public partial class MainMenuCanvas : Page, ICanvas
    {
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        /// <summary>
        /// Texts for the backup dialog title and the result message; the failure text is followed
        /// by whatever Backup returned.
        /// </summary>
        const string TitleForBackup = "Backup av Databas KREG";
        const string BackupOk = "Backup av KREG:s databas klar";
        const string BackupNotOk = "Fel vid backup av KREG:s databas \n";
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;

        public MainMenuCanvas(ISessionHandler sessionhandler, IBanner homeBanner, IKregSettings kregSettings)
        {
            HomeBanner = homeBanner;
            SessionHandler = sessionhandler;
            KregSettings = kregSettings;
            InitializeComponent();

            //Set button visibility by role
            BtnPlanera.Visibility = SessionHandler.Role == SessionRole.Administrator.GetDisplayName()
                ? Visibility.Visible
                : Visibility.Hidden;

            // Like BtnPlanera above, this button and the next are Visible only when the role
            // string equals the Administrator display name. Every other role gets Hidden, which
            // keeps the buttons' space in the layout, unlike Collapsed.
            BtnPlaneraSammansatt.Visibility = SessionHandler.Role == SessionRole.Administrator.GetDisplayName()
                ? Visibility.Visible
                : Visibility.Hidden;
            
            BtnPlaneraSammansattOversikt.Visibility = SessionHandler.Role == SessionRole.Administrator.GetDisplayName()
                ? Visibility.Visible
                : Visibility.Hidden;

            //Hide Admin button if session mode Debug
            if (SessionHandler.Mode == SessionMode.Debug.GetDisplayName())
            {
                BtnAdmin.Visibility = Visibility.Hidden;
            }
            // Resolved from the container here rather than passed in, and then handed on to every
            // banner this menu opens.
            HandleApplicationShutdown = App.Contanier.GetInstance<IHandleApplicationShutdown>();
        }

        public bool CloseRoutine()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Set once in the constructor from the banner that built this canvas.
        /// </summary>
        public IBanner HomeBanner { get; set; }

        private void PlanFishing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The false argument is passed straight to CheckIfVersionCompatibleWithKul. A
                // false result leaves the user on the menu with no transition and no busy cursor.
                if (!CheckVersion.CheckIfVersionCompatibleWithKul(false))
                {
                    return;
                }
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new Plan.PlanFiskeBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                // Exceptions from the version check and from building the banner both end up here.
                var message = "Kunde inte skapa fisket:\n\n" + exception.Message;
                // GetCurrentMethod names this handler itself, and the null-conditional operators
                // keep a missing method or declaring type from throwing inside the catch block.
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                // ShowDialog blocks until the user dismisses the error, and setting ShowInTaskbar
                // to false keeps the overlay off the taskbar.
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void RegisterFishing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new RegisterBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till Register läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void Report_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new Report.ReportBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till Report läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void RapportSammansat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new ReportSammansattBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till Rapport Sammansatt läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void Btn_AdminClick(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                // The admin banner opens for any role; the only rule applied to its button is the
                // debug-mode hiding in the constructor.
                ContentSwitcher.BannerTransition(new Admin.AdminBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till Admin läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) {ShowInTaskbar = false};
                overlay.ShowDialog();
            }
        }
        /// <summary>
        /// Gets the logger from the container on every call and wraps the message in a one-item
        /// LogPost list. The caller's class and method names, read through reflection by the
        /// handlers, may be null.
        /// </summary>
        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            var loggerService = App.Contanier.GetInstance<LoggerService>();
            var post = new LogPost { Message = message };
            loggerService.LogError(new List<LogPost> { post }, currentClass, currentMethod, ex);
        }

        private void BtnTest_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new Test.TestBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till Test läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            } 
        }

        private void PlanFishingSammansattOversikt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new OversiktSammansattUndersokning.OversiktSammansattUndersokningBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till planera Sammansatt undersökning läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void PlanFishingSammansatt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HandleCursor.SetBusyState();
                ContentSwitcher.BannerTransition(new PlanSammansattUndersokning.PlanSammansattUndersokningBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            }
            catch (Exception exception)
            {
                var message = "Kunde inte växla till sammansatt Översikt läget:\n\n" + exception.Message;
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception, message, currentClass, currentMethod);
                var overlay = new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
            }
        }

        private void BtnBackup_OnClick(object sender, RoutedEventArgs e)
        {
            // Resolved per click. The same service instance supplies the dialog's extension,
            // filter and default file name, and then performs the backup.
            var kregBackupDatabaseService = App.Contanier.GetInstance<KregBackupDatabaseService>();

            // OverwritePrompt asks before replacing an existing file, and setting CreatePrompt to
            // false means no question is asked when the file is new.
            var dlg = new SaveFileDialog
            {
                Title = TitleForBackup,
                DefaultExt = kregBackupDatabaseService.GetFilenameExtension(),
                Filter = kregBackupDatabaseService.GetFileNameFilter(),
                FileName = kregBackupDatabaseService.CreateDefaultFilename(),
                OverwritePrompt = true,
                CreatePrompt = false

            };
            var result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null count as cancel and end
            // the handler before any busy cursor or backup.
            if (result != true) return;
            HandleCursor.SetBusyState();
            var filename = dlg.FileName;
            // The connection string comes from the app-wide session handler rather than the
            // SessionHandler field. The call runs on the UI thread, so the page waits until Backup
            // returns.
            var backupMessage = kregBackupDatabaseService.Backup(filename, App.SessionHandler.KregCurrentConnectionString);
            // A result equal to string.Empty gives BackupOk at Information severity. Any other
            // returned text is appended to BackupNotOk and shown at Error severity.
            var outMessage = (backupMessage == string.Empty) ? BackupOk : BackupNotOk + backupMessage;
            var messageSeverity = (backupMessage == string.Empty)
                ? MessageSeverity.Information
                : MessageSeverity.Error;
            var overlay = new MessageOverlay(outMessage, messageSeverity) { ShowInTaskbar = false };
            overlay.ShowDialog();

        }
    }
}
