/*
 * Code-behind for a WPF page that binds its main grid to an IPlanFiskeVm and passes each selection
 * button click on to the matching Select method of that view model. When the page is built, it
 * asks the view model whether a KulId exists. That answer enables or disables the page and, when
 * the host banner is a PlanFiskeBanner, seven of that banner's navigation buttons. If no KulId is
 * found, a modal warning is shown before the default year is set.
 */
namespace KREG.View.Plan
{
    using System.Windows;
    using System.Windows.Controls;
    using KREG.Common.Enums;
    using Interface;
    using Overlays;
    using ViewModels.Common;
    using ViewModels.Plan.Interfaces;

    public partial class PlanFiskeCanvas : Page, ICanvas
    {
        /// <summary>
        /// User-facing Swedish text, shown in a modal warning when the view model reports that no
        /// KulId is available.
        /// </summary>
        private const string KulIdMisssingMessage =
            "Det var inte möjligt att hämta ett KulId för Undersökningen. Kontakta systemadministratören.";

        /// <summary>
        /// Assigned once in the constructor; the same instance serves as the grid's data context
        /// and as the target of every click handler.
        /// </summary>
        private readonly IPlanFiskeVm PlanFiske;

        /// <summary>
        /// Host banner; SetPageAndBannerStatus reads it, so the constructor assigns it before that
        /// call.
        /// </summary>
        public IBanner HomeBanner { get; set; }

        public PlanFiskeCanvas(IBanner homeBanner, IPlanFiskeVm planFiske)
        {
            PlanFiske = planFiske;
            HomeBanner = homeBanner;

            // InitializeComponent creates the named XAML elements MainGrid and PlanPage, so the
            // DataContext assignment and the status check below must come after it.
            InitializeComponent();

            MainGrid.DataContext = planFiske;

            // The warning dialog blocks here, so SetDefaultYear runs only after it is closed, and
            // it runs whether or not the page was enabled.
            SetPageAndBannerStatus();
            PlanFiske.SetDefaultYear();
        }

        public bool CloseRoutine()
        {
            // Always returns true; the page holds no state of its own that would need to be
            // confirmed or released.
            return true;
        }

        /// <summary>
        /// Every Btn*_OnClick handler below follows this pattern: it ignores events whose sender is
        /// not a Button, sets the busy cursor, then calls one Select method on the view model,
        /// which does the actual work.
        /// </summary>
        private void BtnMall_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            // The busy cursor is set before the view-model call, so it is already in place while
            // that call runs.
            HandleCursor.SetBusyState();
            PlanFiske.SelectMall();
        }

        private void BtnArea_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectArea();
        }

        private void BtnSyfte_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectSyfte();
        }

        private void BtnRedskapstyp_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectRedskapstyp();
        }

        private void BtnRedskap_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectRedskap();
        }

        private void BtnRedskapsdetaljniva_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectRedskapsdetaljniva();
        }

        private void BtnLangdgruppskala_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectLangdgruppsskala();
        }

        private void BtnProgram_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectProgram();
        }

        private void BtnTidtyp_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectTidtyp();
        }

        private void BtnFisketyp_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectFisketyp();
        }

        private void BtnUpphov_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectUpphovsrattsinnehavare();
        }

        private void BtnNamn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectNamn();
        }

        private void BtnUplan_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectUndersokningsplan();
        }

        private void BtnAr_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectAr();
        }

        private void BtnKontrollant_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectKontrollant();
        }

        private void BtnYrkesfiskare_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectYrkesfiskare();
        }

        private void BtnArsundersokning_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            HandleCursor.SetBusyState();
            PlanFiske.SelectArsundersokning();
        }

        /// <summary>
        /// A single flag from DoesKulIdExists drives the page and the banner buttons, so without a
        /// KulId neither this page nor the other planning sections can be used.
        /// </summary>
        private void SetPageAndBannerStatus()
        {
            PlanPage.IsEnabled = PlanFiske.DoesKulIdExists();

            // Only a PlanFiskeBanner exposes these buttons; with any other IBanner, only the page
            // itself is toggled.
            if (HomeBanner is PlanFiskeBanner planFiskeBanner)
            {
                planFiskeBanner.BtnFiske.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnParametrar.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnObservation.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnOmgivning.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnIndivid.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnSammansatt.IsEnabled = PlanPage.IsEnabled;
                planFiskeBanner.BtnValidering.IsEnabled = PlanPage.IsEnabled;
            }

            // With a KulId present, the method ends here; otherwise the user must dismiss the
            // warning before construction continues.
            if (PlanPage.IsEnabled) return;

            new MessageOverlay(KulIdMisssingMessage, MessageSeverity.Warning)
            {
                // Keeps the modal overlay from appearing as its own taskbar entry.
                ShowInTaskbar = false
            }.ShowDialog();
        }
    }
}
