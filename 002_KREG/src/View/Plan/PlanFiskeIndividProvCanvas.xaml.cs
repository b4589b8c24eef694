/*
 * A WPF page that binds its main grid to an injected fishing-plan view model and turns button
 * clicks into view-model calls, setting the busy cursor before each one. The delete handler finds
 * the clicked row's position in the chosen-arts list, and the wheel handler passes wheel scrolling
 * up to the parent element.
 */
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Plan.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Models;

namespace KREG.View.Plan
{
    public partial class PlanFiskeIndividProvCanvas : Page, ICanvas
    {
        private readonly IPlanFiskeIndividProvVm PlanFishingIndividualVm;
        public IBanner HomeBanner { get; set; }
        public PlanFiskeIndividProvCanvas(IBanner homeBanner, IPlanFiskeIndividProvVm planFishingIndividualVm)
        {
            HomeBanner = homeBanner;
            InitializeComponent();
            this.PlanFishingIndividualVm = planFishingIndividualVm;
            // MainGrid exists only after InitializeComponent, so the binding must follow it.
            this.MainGrid.DataContext = planFishingIndividualVm;
        }

        public bool CloseRoutine()
        {
            return true;
        }
        private void Btn_Art_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn)) return;
            HandleCursor.SetBusyState();
            // Any parameter that is not an AdwArtbestamning reaches the view model as null.
            PlanFishingIndividualVm.ShowAndGetIndProvParameters(btn.CommandParameter as AdwArtbestamning);
        }
        private void Btn_Artlista_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button n)) return;
            HandleCursor.SetBusyState();
            PlanFishingIndividualVm.ShowAllArts();
        }
        private void Btn_DeleteArt_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button n)) return;
            HandleCursor.SetBusyState();
            Button b = (Button)sender;
            // IndexOf yields -1 when the row's DataContext is not among the items, and that -1 is
            // still passed on.
            int index = ChoosenArtsListView.Items.IndexOf(b.DataContext);
            PlanFishingIndividualVm.DeleteChoosenArt(index);
        }
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled) return;
            // Marking the event handled stops the inner control from scrolling itself.
            e.Handled = true;

            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            { RoutedEvent = MouseWheelEvent, Source = sender };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }
    }
}
