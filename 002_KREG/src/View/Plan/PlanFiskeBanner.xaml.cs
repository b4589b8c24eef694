/*
 * Plans a new fishing record. The constructor creates a KregFiske, fills it with placeholder
 * lookups and commits it through App.UnitOfWork before the XAML is built. Every view model is
 * resolved from App.Contanier with that same Fiske instance, the unit of work and the session
 * handler. Each banner button first asks the current canvas to close, and only if CloseRoutine
 * returns true does it build the next view model and canvas, restyle the buttons and switch
 * content. GetDefaultCanvasPage has to supply the first canvas before any handler runs, because
 * every handler calls CurrentCanvas.CloseRoutine() directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Plan;

namespace KREG.View.Plan
{
    public partial class PlanFiskeBanner : Page, IBanner
    {

        /// <summary>
        /// Name given to every newly planned record until the user changes it.
        /// </summary>
        private const string FiskeDefaultName = "-";
        /// <summary>
        /// Confirmation text for ToMainMenu_Click. That path removes all non-saved records, which
        /// matches what this text tells the user.
        /// </summary>
        private const string MainMenuMessage = "Är du säker på att du vill gå till huvudmenyn? \nDet planerade fisket kommer att tas bort.";
        /// <summary>
        /// Id passed to the Get method of each lookup service that has no user-specific value, so
        /// every such reference starts out on the record with this id.
        /// </summary>
        private const int DefaultValue = -1;

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        /// <summary>
        /// The page's own reference, typed as IBanner. Only PlanParametrarVm receives it, through
        /// With(banner).
        /// </summary>
        private readonly IBanner banner;
        /// <summary>
        /// Null until GetDefaultCanvasPage runs. After that, it is replaced only when a button
        /// handler's CloseRoutine check has passed.
        /// </summary>
        private ICanvas CurrentCanvas;
        /// <summary>
        /// Created once per banner. All tabs edit this same instance, so changes made in one canvas
        /// are visible in the next.
        /// </summary>
        private KregFiske Fiske { get; }

        public PlanFiskeBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            banner = this;
            Fiske = new KregFiske();
            // InitFiske adds and commits the record at once, so it exists in the store before the
            // user saves anything. The main-menu path later removes non-saved records.
            InitFiske(Fiske);
            InitializeComponent();
        }
        /// <summary>
        /// Builds the first canvas (the Fiske tab) without a CloseRoutine check, since there is no
        /// earlier canvas to close.
        /// </summary>
        public ICanvas GetDefaultCanvasPage()
        {
            var ViewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanFiskeVm>();
            CurrentCanvas = new PlanFiskeCanvas(this, ViewModel);
            return CurrentCanvas;
        }

        private void Btn_Fiske_OnClick(object sender, RoutedEventArgs e)
        {
            // The busy cursor is set before CloseRoutine, so it also covers the view model
            // resolution and canvas construction that follow.
            HandleCursor.SetBusyState();
            // When the open canvas refuses to close, the handler returns here. The current canvas,
            // its view model and the button highlight stay unchanged.
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanFiskeVm>();
            // All buttons are reset first so that only the pressed button keeps the
            // SelectedBannerButton style set on the next line.
            ResetButtonStyle();
            BtnFiske.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanFiskeCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void Btn_Parametrar_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .With(banner)
                .GetInstance<PlanParametrarVm>();
            ResetButtonStyle();
            BtnParametrar.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanParametrarCanavas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void Btn_Observation_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanObservationVm>();
            // With no catch areas (Fangstomraden) loaded, the station list is emptied before the
            // canvas is shown.
            if (viewModel.Fangstomraden.Count == 0) viewModel.Stationer.Clear();
            ResetButtonStyle();
            BtnObservation.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanObservationCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void Btn_Omgivning_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanFiskeOmgivningsDataVm>();
            ResetButtonStyle();
            BtnOmgivning.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanOmgivningCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);

        }

        private void Btn_Individ_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanFiskeIndividProvVm>();
            ResetButtonStyle();
            BtnIndivid.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanFiskeIndividProvCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void BtnSammansatt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .With(App.KregSettings)
                .GetInstance<PlanSammansattaVm>();
            ResetButtonStyle();
            BtnSammansatt.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanSammansattaCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void Btn_Validering_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            var viewModel = App.Contanier
                .With(Fiske)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .With(App.KregSettings)
                .GetInstance<PlanValideringVm>();
            ResetButtonStyle();
            BtnValidering.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            CurrentCanvas = new PlanValideringCanvas(this, viewModel);
            ContentSwitcher.CanvasTransition(CurrentCanvas);
        }

        private void ToMainMenu_Click(object sender, RoutedEventArgs e)
        {
            // The open canvas must agree to close before the confirmation dialog is shown.
            if (!CurrentCanvas.CloseRoutine()) return;
            var userConfirmation = new YesNoOverlay(MainMenuMessage, false) { ShowInTaskbar = false }.ShowDialog();
            // ShowDialog returns a nullable bool. A null result is not equal to false, so only an
            // explicit false stops the navigation.
            if (userConfirmation == false) return; //Don't remove the false comparison! It turns into a nullable and compiler will say otherwise!
            // The busy cursor starts only after the user has confirmed.
            HandleCursor.SetBusyState();
            // Non-saved records are removed and the removal is committed before the banner is
            // swapped. The context is cleared last, after the new MainMenuBanner has been built
            // with the same session, settings and shutdown handler.
            App.Contanier.GetInstance<KregFiskeService>().RemoveAllNonSaved();
            App.UnitOfWork.Complete();
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            App.ClearContext();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other buttons, this skips the canvas CloseRoutine. The confirmation and
            // the record removal are left to the shutdown handler, and Shutdown runs only when
            // that call returns true.
            if (HandleApplicationShutdown.ConfirmShutdownAndRemoveFisken())
            {
                HandleApplicationShutdown.Shutdown();
            }
        }

        /// <summary>
        /// Fills in defaults, adds the record through KregFiskeService and commits it immediately.
        /// This runs from the constructor, before InitializeComponent.
        /// </summary>
        private static void InitFiske(KregFiske fiske)
        {
            SetDefaultValuesForPlanningParameters(fiske);
            App.Contanier.GetInstance<KregFiskeService>().Add(fiske);
            App.UnitOfWork.Complete();
        }

        private static void SetDefaultValuesForPlanningParameters(KregFiske fiske)
        {
            fiske.Namn = FiskeDefaultName;
            // The plan year comes from the local clock at construction time.
            fiske.Ar = DateTime.Now.Year;
            fiske.AdwArea = App.Contanier.GetInstance<AdwAreaService>().Get(DefaultValue);
            fiske.AdwSyfte = App.Contanier.GetInstance<AdwSyfteService>().Get(DefaultValue);
            fiske.AdwRedskapsgrundtyp = App.Contanier.GetInstance<AdwRedskapGrundTypService>().Get(DefaultValue);
            fiske.AdwRedskap = App.Contanier.GetInstance<AdwRedskapService>().Get(DefaultValue);
            fiske.AdwRedskapsdetaljniva = App.Contanier.GetInstance<AdwRedskapDetaljnivaService>().Get(DefaultValue);
            fiske.AdwLangdstandard = App.Contanier.GetInstance<AdwLangdStandardService>().Get(DefaultValue);
            fiske.Sjukkontroll = false;
            fiske.Redskapsskada = false;
            fiske.Storning = false;
            fiske.UpprepadeProv = false;
            fiske.Vegetation = false;
            fiske.Substrat = false;
            fiske.FangstUtanVikt = false;
            fiske.AdwProgram = App.Contanier.GetInstance<AdwProgramService>().Get(DefaultValue);
            fiske.AdwTidtyp = App.Contanier.GetInstance<AdwTidTypService>().Get(DefaultValue);
            fiske.AdwFisketyp = App.Contanier.GetInstance<AdwFiskeTypService>().Get(DefaultValue);
            fiske.AdwPersonUpphovsrätt = App.Contanier.GetInstance<AdwPersonService>().Get(DefaultValue);
            fiske.AdwUndersokplan = App.Contanier.GetInstance<AdwUndersokPlanService>().Get(DefaultValue);
            fiske.AdwFiskeMall = App.Contanier.GetInstance<AdwFiskeMallService>().Get(DefaultValue);
            fiske.AdwPlaneratAvPerson = App.Contanier.GetInstance<AdwPersonService>().Get(App.SessionHandler.User.PersId);
            // New plans start as Provfiske, so ResetButtonStyle styles Sammansatt as a normal
            // button unless Undersokningstyp is changed later.
            fiske.Undersokningstyp = Undersokningstyp.Provfiske;
            // The application version from the session is recorded with the plan.
            fiske.PlaneradMedVersion = App.SessionHandler.KregVersion;
            fiske.AdwArsUndersokning = App.Contanier.GetInstance<AdwArsUndersokningService>().Get(DefaultValue);
        }

        /// <summary>
        /// Restyles every banner button to its unselected look. Individ and Sammansatt can get
        /// DisabledBannerButton depending on the current Fiske, and only the Style is changed here.
        /// Callers then mark the pressed button as selected.
        /// </summary>
        private void ResetButtonStyle()
        {
            BtnFiske.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnOmgivning.Style = Application.Current.TryFindResource("BannerButton") as Style;
            // For example, with InsamlingsFiske false and Undersokningstyp Provfiske, Individ gets
            // BannerButton. If either InsamlingsFiske is true or the type is Miljoovervakning, it
            // gets DisabledBannerButton.
            if (Fiske.InsamlingsFiske || Fiske.Undersokningstyp == Undersokningstyp.Miljoovervakning)
            {
                BtnIndivid.Style = Application.Current.TryFindResource("DisabledBannerButton") as Style;
            }
            else
            {
                BtnIndivid.Style = Application.Current.TryFindResource("BannerButton") as Style;
            }

            BtnObservation.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnValidering.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnParametrar.Style = Application.Current.TryFindResource("BannerButton") as Style;

            // Sammansatt depends only on the type. For a Miljoovervakning plan it is styled as
            // disabled whatever InsamlingsFiske is.
            if (Fiske.Undersokningstyp == Undersokningstyp.Miljoovervakning)
            {
                BtnSammansatt.Style = Application.Current.TryFindResource("DisabledBannerButton") as Style;

            }
            else
            {
                BtnSammansatt.Style = Application.Current.TryFindResource("BannerButton") as Style;
            }
        }
    }
}
