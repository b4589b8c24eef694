/*
 * Banner page for the composite-survey report that swaps the content area between a survey canvas
 * and an individual-sample canvas. State records the active tab and SelectedSammansatt the chosen
 * survey. Selection arrives through SelectSammansatt, and that choice decides whether the Individ
 * tab has anything to open. This banner is handed both to the survey canvas and, through the
 * container, to its view model. The main-menu and exit buttons first ask the current canvas's
 * CloseRoutine and stop if it refuses. CurrentCanvas is set only by GetDefaultCanvasPage or a tab
 * click, so one of those must run before the navigation buttons are used.
 */
using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.ViewModels;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.ReportSammansattUndersokning;
using KREG.XAML.Enums;
using PropertyChanged;

namespace KREG.View.ReportSammansattUndersokning
{
    /// <summary>
    /// Interaction logic for ReportSammansattBanner.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class ReportSammansattBanner : Page, IBanner
    {
        /// <summary>
        /// Placeholder text shown when no survey is selected.
        /// </summary>
        private const string DefaultName = "---";

        /// <summary>
        /// Survey whose individual sample the Individ tab opens; null means nothing is selected.
        /// Assigning an equal value returns without storing it.
        /// </summary>
        public KregSammansattUndersokning SelectedSammansatt
        {
            get { return _selectedSammansatt; }
            set
            {
                if (Equals(_selectedSammansatt, value))
                {
                    return;
                }

                _selectedSammansatt = value;
            }
        }

        /// <summary>
        /// Holds this page as IBanner so it can be injected into the view models built below.
        /// </summary>
        private readonly IBanner banner;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        /// <summary>
        /// Null until GetDefaultCanvasPage or a tab click sets it; the main-menu and exit handlers
        /// dereference it.
        /// </summary>
        private ICanvas CurrentCanvas;
        private BannerState State;
        private KregSammansattUndersokning _selectedSammansatt;

        public ReportSammansattBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            banner = this;
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            InitializeComponent();
            InitialState();
        }

        /// <summary>
        /// Builds the survey view model with the unit of work, the session handler and this banner,
        /// then wraps it in a new survey canvas. That canvas becomes the current one.
        /// </summary>
        public ICanvas GetDefaultCanvasPage()
        {
            var reportSammansattVm = App.Contanier
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .With(banner).GetInstance<ReportSammansattVm>();
            CurrentCanvas = new ReportSammansattCanvas(this, reportSammansattVm);
            return CurrentCanvas;
        }

        /// <summary>
        /// Null disables the look of the Individ button and shows the placeholder. Otherwise it
        /// restores the normal style and shows the survey's identification.
        /// </summary>
        public void SelectSammansatt(KregSammansattUndersokning sammansattUndersokning)
        {
            if (sammansattUndersokning == null)
            {
                BtnIndivid.Style = TryFindResource(SpecialButtonStyle.DisabledBannerButton.GetDisplayName()) as Style;
                TbSelectedFiske.Text = DefaultName;
            }
            else
            {
                BtnIndivid.Style = TryFindResource(SpecialButtonStyle.BannerButton.GetDisplayName()) as Style;
                TbSelectedFiske.Text = sammansattUndersokning.SammansattIdentifiering;
            }

            SelectedSammansatt = sammansattUndersokning;
        }

        private void BtnSammansatt_OnClick(object sender, RoutedEventArgs e)
        {
            // Clicking the tab that is already active does nothing, so the canvas is not rebuilt.
            if (State == BannerState.Sammansatt)
            {
                return;
            }
            HandleCursor.SetBusyState();
            // State is set before SetButtonStyles, which reads it to pick the styles.
            State = BannerState.Sammansatt;
            // Each switch back creates a new view model and canvas, built with the unit of work
            // and this banner only.
            var reportSammansattVm = App.Contanier
                .With(App.UnitOfWork)
                .With(banner).GetInstance<ReportSammansattVm>();
            CurrentCanvas = new ReportSammansattCanvas(this, reportSammansattVm);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
            SetButtonStyles();
        }

        private void BtnIndivid_OnClick(object sender, RoutedEventArgs e)
        {
            // The disabled style does not disable the button, so no survey selected means no
            // individual sample to show.
            if (State == BannerState.Individ || SelectedSammansatt == null)
            {
                return;
            }
            HandleCursor.SetBusyState();
            State = BannerState.Individ;

            // The selected survey's individual sample seeds the view model.
            var individProv = SelectedSammansatt.KregIndividProv;
            // The container is given only the individual sample; the survey itself is not passed
            // on.
            var reportSammansattIndividVm = App.Contanier
                .With(individProv).GetInstance<ReportSammansattIndividVm>();
            CurrentCanvas = new ReportSammansattIndividCanvas(reportSammansattIndividVm);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
            SetButtonStyles();
        }

        private void BtnToMainMenu_OnClick(object sender, RoutedEventArgs e)
        {
            // A false CloseRoutine cancels navigation before the busy cursor is shown.
            if (!CurrentCanvas.CloseRoutine())
            {
                return;
            }
            HandleCursor.SetBusyState();
            // The main-menu banner is built with the same session, settings and shutdown
            // dependencies this banner received.
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }

        private void BtnExitButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine())
            {
                return;
            }
            // Shutdown needs both the canvas and the user's confirmation; either one can stop it.
            if (!HandleApplicationShutdown.ConfirmShutdown())
                return;
            HandleApplicationShutdown.Shutdown();
        }

        /// <summary>
        /// Starts on the survey tab with the Individ button styled as disabled, since no survey is
        /// chosen yet.
        /// </summary>
        private void InitialState()
        {
            SelectedSammansatt = null;
            State = BannerState.Sammansatt;
            BtnSammansatt.Style = TryFindResource(SpecialButtonStyle.SelectedBannerButton.GetDisplayName()) as Style;
            BtnIndivid.Style = TryFindResource(SpecialButtonStyle.DisabledBannerButton.GetDisplayName()) as Style;
        }

        /// <summary>
        /// Gives the active tab the selected style and the other tab the plain banner style.
        /// </summary>
        private void SetButtonStyles()
        {
            switch (State)
            {
                case BannerState.Sammansatt:
                    BtnSammansatt.Style = TryFindResource(SpecialButtonStyle.SelectedBannerButton.GetDisplayName()) as Style;
                    BtnIndivid.Style = TryFindResource(SpecialButtonStyle.BannerButton.GetDisplayName()) as Style;
                    break;
                case BannerState.Individ:
                    BtnSammansatt.Style = TryFindResource(SpecialButtonStyle.BannerButton.GetDisplayName()) as Style;
                    BtnIndivid.Style = TryFindResource(SpecialButtonStyle.SelectedBannerButton.GetDisplayName()) as Style;
                    break;
            }
        }
        
        private enum BannerState
        {
            Sammansatt,
            Individ,
        }
    }
}
