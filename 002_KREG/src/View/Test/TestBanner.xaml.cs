/*
 * A test-screen banner that supplies its canvas page and handles two buttons: returning to the
 * main menu and exiting the application. GetDefaultCanvasPage creates the canvas and remembers it,
 * and both button handlers first ask that remembered canvas to close, so the canvas must exist
 * before either button is clicked.
 */
using System.Windows;
using KREG.Common;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using PropertyChanged;

namespace KREG.View.Test
{
    [AddINotifyPropertyChangedInterface]
    public partial class TestBanner : IBanner
    {
        private const string DefaultName = "---";
        private readonly IBanner banner;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private ICanvas CurrentCanvas;

        public TestBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            banner = this;
            this.SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            InitializeComponent();
        }

        public ICanvas GetDefaultCanvasPage()
        {
            var canvas = new TestCanvas(this);
            // Kept so the button handlers can ask this canvas to close before leaving the screen.
            CurrentCanvas = canvas;
            return canvas;
        }

        private void BtnToMainMenu_OnClick(object sender, RoutedEventArgs e)
        {
            // A false result from CloseRoutine cancels the navigation and leaves this screen as it
            // is.
            if (!CurrentCanvas.CloseRoutine()) return;
            HandleCursor.SetBusyState();
            // The new banner gets the same session, settings and shutdown handlers that this one
            // was built with.
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }

        private void BtnExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine()) return;
            if (HandleApplicationShutdown.ConfirmShutdown())
                HandleApplicationShutdown.Shutdown();
        }
    }
}
