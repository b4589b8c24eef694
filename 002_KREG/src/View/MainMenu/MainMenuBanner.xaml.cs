/*
 * Top banner for the main menu. It keeps the session, settings and shutdown handler, and builds a
 * MainMenuCanvas from them as its default canvas. It also offers change-user, exit and about
 * actions.
 */
using KREG.ViewModels.Common;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.ViewModels.Common.Interfaces;

namespace KREG.View.MainMenu
{
    /// <summary>
    /// Interaction logic for MainMenuBanner.xaml
    /// </summary>
    public partial class MainMenuBanner : Page, IBanner
    {
        private readonly ISessionHandler SessionHandler;

        private readonly IKregSettings KregSettings;

        private readonly IHandleApplicationShutdown HandleApplicationShutdown;

        public MainMenuBanner(ISessionHandler sessionHandler, IKregSettings kregSettings,
                                IHandleApplicationShutdown handleApplicationShutdown)
        {
            InitializeComponent();
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
        }

        public ICanvas GetDefaultCanvasPage()
        {
            HandleCursor.SetBusyState();
            // A new canvas is created on each call with this banner passed in, and the canvas
            // stores it as its HomeBanner.
            return new MainMenuCanvas(SessionHandler, this, KregSettings);
        }

        private void ChangeUser_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Logging out is handed to ContentSwitcher with a person service built on the
            // AdwPerson data of the app-wide unit of work.
            ContentSwitcher.LogOut(new AdwPersonService(App.UnitOfWork.AdwPerson));
        }

        private void ExitButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes the application only after ConfirmShutdown returns true.
            if (HandleApplicationShutdown.ConfirmShutdown())
            {
                HandleApplicationShutdown.Shutdown();
            }
        }

        private void About_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var kregAboutService = App.Contanier.GetInstance<IKregAboutService>();
            var loggerService = App.Contanier.GetInstance<ILoggerService>();
            var aboutOverlay = new Overlays.AboutOverlay(kregAboutService, loggerService) { ShowInTaskbar = false };
            // Opened non-modally, the same way as the about overlay on the login banner.
            aboutOverlay.Show();
        }
    }
}
