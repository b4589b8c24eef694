/*
 * Admin banner page that builds one admin view model when it is constructed and hands it to each
 * canvas it creates, so every canvas from this banner shares that model's state. Its buttons
 * either ask to shut the application down or replace the banner with a new main menu banner. The
 * new banner gets the same session, settings and shutdown handler.
 */
using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Settings;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.ViewModels.Admin;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.Admin
{
    public partial class AdminBanner : Page, IBanner
    {
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private readonly AdminVm AdminVm; 

        public AdminBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            InitializeComponent();
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            // Before resolving, the container is given the settings, the session and the app-wide
            // unit of work, so the view model works against this session's data.
            AdminVm = App.Contanier
                .With(KregSettings)
                .With(SessionHandler)
                .With(App.UnitOfWork)
                .GetInstance<AdminVm>();
        }

        public ICanvas GetDefaultCanvasPage()
        {
            var measurementBoardsService = App.MeasurementBoardsService;
            return new AdminCanvas(this, AdminVm, measurementBoardsService);
        }

        private void Btn_ExitClick(object sender, RoutedEventArgs e)
        {
            if (HandleApplicationShutdown.ConfirmShutdown()) HandleApplicationShutdown.Shutdown();
        }

        private void Btn_MenuClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ContentSwitcher.BannerTransition(new MainMenu.MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }
    }
}
