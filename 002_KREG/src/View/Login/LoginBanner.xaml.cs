/*
 * Top banner page for the login state. It gathers the session, settings and shutdown handler, and
 * resolves the authentication and encryption services and the login view model from the container.
 * It hands all of them to a fresh LoginCanvas whenever it is asked for its default canvas. Its
 * buttons close the application after confirmation or open the about overlay.
 */
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Settings;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Login;

namespace KREG.View.Login
{
    /// <summary>
    /// Interaction logic for LoginBanner.xaml
    /// </summary>
    public partial class LoginBanner : Page, IBanner
    {
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IUserAuthenticatorService UserAuthenticatorService;
        private readonly IEncryptionService EncryptionService;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        /// <summary>
        /// Shared with every canvas that GetDefaultCanvasPage builds, so they all work on the same
        /// view model instance.
        /// </summary>
        internal ILoginVm LoginVm;

        /// <summary>
        /// Built with the session, shutdown handler and settings it hands on to the login canvas.
        /// The login view model comes from the container with the same three, like the view models
        /// of the other banners.
        /// </summary>
        public LoginBanner(ISessionHandler sessionHandler, IHandleApplicationShutdown handleApplicationShutdown, IKregSettings kregSettings)
        {
            InitializeComponent();
            SessionHandler = sessionHandler;
            HandleApplicationShutdown = handleApplicationShutdown;
            KregSettings = kregSettings;
            UserAuthenticatorService = App.Contanier.GetInstance<IUserAuthenticatorService>();
            EncryptionService = App.Contanier.GetInstance<IEncryptionService>();
            LoginVm = App.Contanier
                .With(KregSettings)
                .With(SessionHandler)
                .With(HandleApplicationShutdown)
                .With(UserAuthenticatorService)
                .GetInstance<LoginVm>();
        }

        /// <summary>
        /// Builds a new LoginCanvas on each call, passing this banner along with every stored
        /// service and the shared view model.
        /// </summary>
        public ICanvas GetDefaultCanvasPage()
        {
            return new LoginCanvas(SessionHandler, this, LoginVm, KregSettings, UserAuthenticatorService, EncryptionService, HandleApplicationShutdown);
        }
        private void ExitButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Shutdown happens only when ConfirmShutdown returns true; otherwise the click does
            // nothing.
            if (HandleApplicationShutdown.ConfirmShutdown())
            {
                HandleApplicationShutdown.Shutdown();
            }
        }
        private void About_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var kregAboutService = App.Contanier.GetInstance<IKregAboutService>();
            var loggerService = App.Contanier.GetInstance<ILoggerService>();
            var aboutOverlay = new AboutOverlay(kregAboutService, loggerService) {ShowInTaskbar = false};
            // Show is used rather than ShowDialog, so the about overlay does not block the banner
            // behind it.
            aboutOverlay.Show();
        }
    }
}
