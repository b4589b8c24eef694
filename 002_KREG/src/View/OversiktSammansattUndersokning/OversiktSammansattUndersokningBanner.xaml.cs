/*
 * A WPF page serves as the banner for the composite-survey overview and fills the content area
 * through ContentSwitcher. Each time it needs a canvas, it resolves a fresh
 * OversiktSammansattUndersokningVm from App.Contanier with the app's unit of work and session
 * handler, then builds a canvas that gets this banner as its home. The constructor stores the
 * three dependencies so that the exit and back-to-main-menu buttons can use them later.
 */
using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.OversiktSammansattUndersokning;

namespace KREG.View.OversiktSammansattUndersokning
{
    public partial class OversiktSammansattUndersokningBanner : Page, IBanner
    {
        /// <summary>
        /// Held so ToMainMenu_Click can build the main menu banner with the same session, settings
        /// and shutdown handler this banner received.
        /// </summary>
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;

        public OversiktSammansattUndersokningBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;

            InitializeComponent();
        }

        /// <summary>
        /// Each call resolves a new view model, so every canvas it returns starts with its own
        /// instance.
        /// </summary>
        public ICanvas GetDefaultCanvasPage()
        {
            var vm = App.Contanier
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<OversiktSammansattUndersokningVm>();

            return new OversiktSammansattUndersokningCanvas(this, vm);
        }

        private void BtnSammansattOversikt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            var vm = App.Contanier
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<OversiktSammansattUndersokningVm>();

            // The button is reset to the plain style first, then given the selected style.
            ResetButtonStyle();
            // If the "SelectedBannerButton" resource is not found or is not a Style, the `as` cast
            // gives null and the button's Style is cleared.
            BtnSammansattOversikt.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;

            ContentSwitcher.CanvasTransition(new OversiktSammansattUndersokningCanvas(this, vm));
        }

        private void ToMainMenu_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Navigation to the main menu is requested before App.ClearContext runs.
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            App.ClearContext();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown happens only when the confirmation returns true; otherwise the click does
            // nothing.
            if (HandleApplicationShutdown.ConfirmShutdownAndRemoveFisken())
                HandleApplicationShutdown.Shutdown();
        }

        #region HELPERS
        private void ResetButtonStyle()
        {
            BtnSammansattOversikt.Style = Application.Current.TryFindResource("BannerButton") as Style;
        }
        #endregion
    }
}
