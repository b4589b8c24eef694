using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Settings;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Rapport;

namespace KREG.View.Report
{
    /// <summary>
    /// Interaction logic for ReportBanner.xaml
    /// </summary>
    public partial class ReportBanner : Page, IBanner
    {
        /// <summary>
        /// Placeholder shown in TbSelectedFiske while no fishing is selected.
        /// </summary>
        private const string DefaultName = "---";

        /// <summary>
        /// Holds this page typed as IBanner so the container hands the view model this banner.
        /// </summary>
        private readonly IBanner banner;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private ICanvas CurrentCanvas;

        public ReportBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            banner = this;
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            InitializeComponent();
            SelectFiske(null);
        }

        /// <summary>
        /// Builds the fishing report canvas. CurrentCanvas must be set here because the menu and
        /// exit handlers call CloseRoutine on it.
        /// </summary>
        public ICanvas GetDefaultCanvasPage()
        {
            var reportFiskeVm = App.Contanier
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .With(banner).GetInstance<ReportFiskeVm>();
            CurrentCanvas = new ReportFiskeCanvas(this, reportFiskeVm);
            return CurrentCanvas;
        }

        /// <summary>
        /// Shows the selected fishing's identifier, or the placeholder for null.
        /// </summary>
        public void SelectFiske(KregFiske fiske)
        {
            TbSelectedFiske.Text = fiske == null ? DefaultName : fiske.FiskeIdentifiering;
        }

        private void BtnToMainMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine())
            {
                return;
            }
            HandleCursor.SetBusyState();
            // The main menu gets the same session, settings and shutdown handler.
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }

        private void BtnExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine())
            {
                return;
            }
            // Shutdown needs both the canvas and the user to agree.
            if (!HandleApplicationShutdown.ConfirmShutdown())
                return;
            HandleApplicationShutdown.Shutdown();
        }
    }
}
