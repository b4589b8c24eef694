/*
 * A WPF page holds the composite-survey planning form, with MainGrid bound to an
 * IPlanSammansattUndersokningVm. Each button handler forwards the click to one Select method on
 * that view model and does no work of its own. Every handler except BtnNamn_OnClick first ignores
 * senders that are not a Button and sets the busy cursor before it calls the view model.
 * CloseRoutine always returns true, so this canvas never blocks navigation away from it.
 */
using System.Windows;
using System.Windows.Controls;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.PlanSammansattUndersokning.Interfaces;

namespace KREG.View.PlanSammansattUndersokning
{
    public partial class PlanSammansattUndersokningCanavas : Page, ICanvas
    {
        /// <summary>
        /// The same instance becomes MainGrid's DataContext, so the bindings and the click handlers
        /// act on one view model.
        /// </summary>
        private readonly IPlanSammansattUndersokningVm PlanSammansattUndersokningVm;

        /// <summary>
        /// This is the banner that created the canvas, and it has a public setter.
        /// </summary>
        public IBanner HomeBanner { get; set; }

        public PlanSammansattUndersokningCanavas(IBanner homeBanner, IPlanSammansattUndersokningVm planSammansattUndersokningVm)
        {
            PlanSammansattUndersokningVm = planSammansattUndersokningVm;
            HomeBanner = homeBanner;

            InitializeComponent();
            // This must follow InitializeComponent, because MainGrid is only created there and
            // before that the field is null.
            MainGrid.DataContext = planSammansattUndersokningVm;
        }

        /// <summary>
        /// There is nothing to confirm or save, so closing is always allowed.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        /// <summary>
        /// Unlike the other handlers, this one has no sender check and no busy cursor.
        /// </summary>
        private void BtnNamn_OnClick(object sender, RoutedEventArgs e)
        {
            PlanSammansattUndersokningVm.SelectUndersokningsNamn();
        }

        private void BtnAr_OnClick(object sender, RoutedEventArgs e)
        {
            // Clicks whose sender is not a Button return without touching the view model.
            if (!(sender is Button))
                return;

            // The busy cursor is set before the view-model call, so it shows while the selection
            // runs.
            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectAr();
        }

        private void BtnMall_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectMall();
        }

        private void BtnKontrollant_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectKontrollant();
        }

        /// <summary>
        /// This handler calls SelectUpphovsrattsinnehavare, even though the button's name is
        /// shorter.
        /// </summary>
        private void BtnUpphov_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectUpphovsrattsinnehavare();
        }

        private void BtnSyfte_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectSyfte();
        }

        private void BtnProgram_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectProgram();
        }

        private void BtnMetodik_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectMetodik();
        }

        private void BtnAldersstruktur_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectAldersstruktur();
        }

        private void BtnGonadstatus_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectGonadstatus();
        }

        /// <summary>
        /// Like the other guarded handlers, this one checks the sender, sets the busy cursor, then
        /// delegates.
        /// </summary>
        private void BtnArt_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            HandleCursor.SetBusyState();

            PlanSammansattUndersokningVm.SelectArt();
        }
    }
}
