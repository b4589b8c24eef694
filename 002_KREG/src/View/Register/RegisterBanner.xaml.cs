using System.Windows;
using System.Windows.Controls;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.View.Interface;
using KREG.View.MainMenu;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Register;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.View.Register
{
    /// <summary>
    /// Banner for registering field work. The Fiske/Resor tab chooses the survey and trip that the
    /// other tabs register against.
    /// </summary>
    public partial class RegisterBanner : Page, IBanner
    {
        private const string ValjFiskeOchResa = "Välj ett fiske och en resa först.";

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;

        /// <summary>
        /// Kept for the whole visit, so the chosen survey and trip stay selected between tabs.
        /// </summary>
        private RegisterFiskeVm RegisterFiskeVm;

        /// <summary>
        /// The canvas shown now. The view models switch canvases themselves (biologiskt prov ⇄
        /// längdklasser), so it is read from the frame rather than kept in a field.
        /// </summary>
        private static ICanvas CurrentCanvas => App.MainWindow.CanvasFrame.Content as ICanvas;

        public RegisterBanner(ISessionHandler sessionHandler, IKregSettings kregSettings, IHandleApplicationShutdown handleApplicationShutdown)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            HandleApplicationShutdown = handleApplicationShutdown;
            InitializeComponent();
        }

        public ICanvas GetDefaultCanvasPage()
        {
            RegisterFiskeVm = App.Contanier
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<RegisterFiskeVm>();
            return new RegisterFiskeCanvas(this, RegisterFiskeVm);
        }

        private void Btn_Fiske_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!CurrentCanvas.CloseRoutine()) return;
            SelectButton(BtnFiske);
            ContentSwitcher.CanvasTransition(new RegisterFiskeCanvas(this, RegisterFiskeVm));
        }

        private void Btn_Omgivning_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!FiskeAndResaSelected() || !CurrentCanvas.CloseRoutine()) return;
            var viewModel = GetRegisterVm<RegisterOmgivningVm>();
            SelectButton(BtnOmgivning);
            ContentSwitcher.CanvasTransition(new RegisterOmgivningCanvas(viewModel));
        }

        private void Btn_Biologiskt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!FiskeAndResaSelected() || !CurrentCanvas.CloseRoutine()) return;
            var viewModel = GetRegisterVm<RegisterBiologiskVm>();
            SelectButton(BtnBiologiskt);
            ContentSwitcher.CanvasTransition(new RegisterBiologiskCanvas(viewModel));
        }

        private void Btn_Individ_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            if (!FiskeAndResaSelected() || !CurrentCanvas.CloseRoutine()) return;
            var viewModel = GetRegisterVm<IRegisterIndividVm>();
            SelectButton(BtnIndivid);
            ContentSwitcher.CanvasTransition(new RegisterIndividCanvas(viewModel));
        }

        /// <summary>
        /// The register VMs work on the survey and trip chosen on the Fiske/Resor tab.
        /// </summary>
        private T GetRegisterVm<T>()
        {
            return App.Contanier
                .With(RegisterFiskeVm.SelectedFiske)
                .With(RegisterFiskeVm.SelectedResa)
                .With(App.UnitOfWork)
                .With(App.SessionHandler)
                .GetInstance<T>();
        }

        private void ToMainMenu_Click(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine()) return;
            HandleCursor.SetBusyState();
            // Everything registered is saved as it is entered, so nothing is discarded here.
            ContentSwitcher.BannerTransition(new MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CurrentCanvas.CloseRoutine()) return;
            if (!HandleApplicationShutdown.ConfirmShutdown()) return;
            HandleApplicationShutdown.Shutdown();
        }

        /// <summary>
        /// The other tabs register against one trip of one survey; without both the tab is not
        /// opened.
        /// </summary>
        private bool FiskeAndResaSelected()
        {
            if (RegisterFiskeVm.SelectedFiske != null && RegisterFiskeVm.SelectedResa != null) return true;
            new MessageOverlay(ValjFiskeOchResa, MessageSeverity.Information) { ShowInTaskbar = false }.ShowDialog();
            return false;
        }

        private void SelectButton(Button selected)
        {
            BtnFiske.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnOmgivning.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnBiologiskt.Style = Application.Current.TryFindResource("BannerButton") as Style;
            BtnIndivid.Style = Application.Current.TryFindResource("BannerButton") as Style;
            selected.Style = Application.Current.TryFindResource("SelectedBannerButton") as Style;
        }
    }
}
