/*
 * Banner page for planning a composite survey. Its constructor creates a new
 * KregSammansattUndersokning for the logged-in user, adds it through the service and commits the
 * unit of work. That single instance is then passed to every view model the banner builds for its
 * two canvases, the survey canvas and the validation canvas. Switching canvas resets both button
 * styles before marking the chosen one. Leaving for the main menu, once confirmed, removes all
 * non-saved composite surveys, commits, swaps the banner and clears the application context.
 */
namespace KREG.View.PlanSammansattUndersokning
{
    using System.Windows;
    using System.Windows.Controls;
    using KREG.Common;
    using KREG.Common.Settings;
    using MainMenu;
    using Models;
    using Overlays;
    using Repository.Interfaces;
    using Services.Interfaces;
    using ViewModels.Common;
    using ViewModels.Common.Interfaces;
    using ViewModels.PlanSammansattUndersokning;

    public partial class PlanSammansattUndersokningBanner : Page, Interface.IBanner
    {
        /// <summary>
        /// The warning matches DeleteNonSavedSammansattaUndersokningar, which runs once the user
        /// confirms.
        /// </summary>
        private const string MainMenuMessage =
            "Är du säker på att du vill gå till huvudmenyn? \nDet planerade sammansatta fisket kommer att tas bort.";

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        /// <summary>
        /// Set once in CreateSammansattUndersokning and shared by every view model this banner
        /// builds, so both canvases work on the same record.
        /// </summary>
        private KregSammansattUndersokning SammansattUndersokning { get; set; }

        public PlanSammansattUndersokningBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;

            InitializeComponent();

            // Resolved from the container rather than passed in, and it must be assigned before
            // CreateSammansattUndersokning, which uses it.
            KregSammansattUndersokningService = App.Contanier.GetInstance<IKregSammansattUndersokningService>();

            // Runs during construction, so each new banner stores a new record even if no canvas
            // is ever opened.
            CreateSammansattUndersokning();
        }

        public Interface.ICanvas GetDefaultCanvasPage()
        {
            // Builds the same view model as BtnSammansattUndersokning_OnClick, around
            // SammansattUndersokning, App.UnitOfWork and App.SessionHandler.
            var planSammansattUndersokningVm = App.Contanier
                .With(SammansattUndersokning)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanSammansattUndersokningVm>();

            return new PlanSammansattUndersokningCanavas(this, planSammansattUndersokningVm);
        }

        private void ToMainMenu_Click(object sender, RoutedEventArgs e)
        {
            var confirmed = new YesNoOverlay(MainMenuMessage, false)
            {
                ShowInTaskbar = false
            }.ShowDialog();

            // When the user declines, both the banner and the stored records stay unchanged.
            if (confirmed == false) return;

            HandleCursor.SetBusyState();

            // Removes every non-saved composite survey, not only the one this banner created, and
            // commits before the banner switches.
            DeleteNonSavedSammansattaUndersokningar();
            
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            App.ClearContext();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // The shutdown handler performs the confirmation and removal; Shutdown is called only
            // when it returns true.
            if (HandleApplicationShutdown.ConfirmShutdownAndRemoveFisken())
            {
                HandleApplicationShutdown.Shutdown();
            }
        }
        private void BtnSammansattUndersokning_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            var planSammansattUndersokningVm = App.Contanier
                .With(SammansattUndersokning)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanSammansattUndersokningVm>();

            // Both buttons are reset to BannerButton before the clicked one is marked, so only one
            // of them appears selected.
            ResetButtonStyle();

            // If the resource is missing, TryFindResource returns null and the button gets no
            // explicit style.
            BtnSammansattUndersokning.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            ContentSwitcher.CanvasTransition(new PlanSammansattUndersokningCanavas(this, planSammansattUndersokningVm));
        }

        private void BtnValidering_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            var planSammansattValideringVm = App.Contanier
                .With(SammansattUndersokning)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<PlanSammansattValideringVm>();

            ResetButtonStyle();

            BtnValidering.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
            ContentSwitcher.CanvasTransition(new PlanSammansattValideringCanvas(this, planSammansattValideringVm));
        }

        private void CreateSammansattUndersokning()
        {
            // Looks up the logged-in user's person record by PersId; the new record is created
            // with this person as kontrollant.
            var kontrollant = App.Contanier.GetInstance<IAdwPersonService>().Get(SessionHandler.User.PersId);

            SammansattUndersokning = KregSammansattUndersokningService.Create(kontrollant);
            KregSammansattUndersokningService.Add(SammansattUndersokning);
            // Commits so the new record is stored before any canvas view model uses it.
            App.UnitOfWork.Complete();
        }

        private void DeleteNonSavedSammansattaUndersokningar()
        {
            KregSammansattUndersokningService.RemoveAllNonSaved();
            App.UnitOfWork.Complete();
        }

        private void ResetButtonStyle()
        {
            BtnSammansattUndersokning.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnValidering.Style = Application.Current.TryFindResource("BannerButton") as Style;
        }
    }
}
