/*
 * Hosts the plan page for composite surveys: it binds MainGrid to the injected view model and
 * forwards clicks to it. Each button and checkbox handler reads the KregSammansattUndersokning
 * from the sender's Tag and passes it to one view-model action or to an info dialog. The wheel
 * handler passes scrolling over an inner control up to its parent, so the enclosing view can
 * scroll. CloseRoutine lets the page close with no check.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.ViewModels.Plan.Interfaces;

namespace KREG.View.Plan
{
    /// <summary>
    /// Interaction logic for PlanSammansattaCanvas.xaml
    /// </summary>
    public partial class PlanSammansattaCanvas : Page, ICanvas
    {
        /// <summary>
        /// Assigned once in the constructor and used by every click handler that changes linking or
        /// additive state.
        /// </summary>
        private readonly IPlanSammansattaVm PlanSammansattaVm;

        /// <summary>
        /// Standard set.
        /// </summary>
        public IBanner HomeBanner { get; set; }

        public PlanSammansattaCanvas(IBanner homeBanner, IPlanSammansattaVm planSammansattaVm)
        {
            HomeBanner = homeBanner;
            PlanSammansattaVm = planSammansattaVm;

            // MainGrid exists only after InitializeComponent, so the DataContext must be assigned
            // after it.
            InitializeComponent();
            MainGrid.DataContext = planSammansattaVm;
        }

        public bool CloseRoutine()
        {
            // Closing may always proceed; nothing is checked or saved first.
            return true;
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An event already marked handled by another handler is left alone, so it is not
            // raised a second time.
            if (e.Handled) return;
            // Marking the original handled keeps the inner control from consuming the wheel; a
            // fresh event is then raised on the parent so it bubbles to an outer scroller.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            // The sender must be a Control or the cast throws; a parent that is not a UIElement
            // silently drops the scroll.
            var parent = ((Control) sender).Parent as UIElement;
            parent?.RaiseEvent(eventArg);
        }


        private void BtnTillganglig_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null) return;
            // The button's Tag must hold the survey row; a Tag of another type makes the cast
            // throw.
            PlanSammansattaVm.LinkSammansattToFiske((KregSammansattUndersokning) btn.Tag);
        }

        private void BtnInfo_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null) return;
            var measurmentOverlay =
                new SammansattUndersökningInfoOverlay((KregSammansattUndersokning) btn.Tag) {ShowInTaskbar = false};
            measurmentOverlay.ShowDialog();
        }

        private void BtnLankade_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null) return;
            PlanSammansattaVm.RemoveLinkSammansattToFiske((KregSammansattUndersokning) btn.Tag);
        }

        private void CboxAdditive_OnChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var cbox = sender as CheckBox;
            if (cbox == null) return;
            // The status is toggled, not set from IsChecked, so the view model's state flips on
            // every call.
            PlanSammansattaVm.ToggleAdditivStatus((KregSammansattUndersokning) cbox.Tag);
        }
    }
}
