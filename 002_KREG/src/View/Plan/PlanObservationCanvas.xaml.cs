/*
 * Shows a page of stations and planned observations and hands every action to an injected
 * IPlanObservationVm. The page registers itself with the view model through SetView, so the view
 * model can call back into the button-style methods. Each click handler sets the busy cursor, runs
 * one view-model action and then refreshes the observation list, and the station list too where
 * stations may have changed. Per-row buttons find their row through their own DataContext or Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Models;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Plan.Interfaces;
using KREG.XAML.Enums;
using GPSPrivobex.Extensions;

namespace KREG.View.Plan
{
    /// <summary>
    /// Interaction logic for PlanObservationCanvas.xaml
    /// </summary>
    public partial class PlanObservationCanvas : Page, ICanvas
    {

        private readonly IPlanObservationVm PlanObservationVm;
        public IBanner HomeBanner { get; set; }

        public PlanObservationCanvas(IBanner homeBanner, IPlanObservationVm planObservationVm)
        {
            HomeBanner = homeBanner;
            InitializeComponent();
            PlanObservationVm = planObservationVm;

            MainGrid.DataContext = planObservationVm;

            // Registration happens after InitializeComponent, so the named buttons already exist
            // if the view model calls back immediately.
            planObservationVm.SetView(this);
        }

        public bool CloseRoutine()
        {
            // Always allows closing; the page has no state of its own to release.
            return true;
        }

        public void EnableInfoButton()
        {
            // This lookup goes through application resources, unlike SetAllStnButtonStyle, which
            // searches from this page upward.
            BtnInfo.Style = Application.Current.TryFindResource("InfoButton") as Style;
        }

        public void DisableInfoButton()
        {
            BtnInfo.Style = Application.Current.TryFindResource("InactiveButton") as Style;
        }

        /// <summary>
        /// Restyles three buttons together: true applies the InfoButton style and false applies
        /// InactiveButton. If a resource is missing, the cast yields null and the style is cleared.
        /// </summary>
        public void SetAllStnButtonStyle(bool enable)
        {
            if (enable)
            {
                btnSelectAllStn.Style = TryFindResource(ButtonStyle.InfoButton.GetDisplayName()) as Style;
                btnRemoveAllStn.Style = TryFindResource(ButtonStyle.InfoButton.GetDisplayName()) as Style;
                BtnDefineObs.Style = TryFindResource(ButtonStyle.InfoButton.GetDisplayName()) as Style;
            }
            else
            {
                btnSelectAllStn.Style = TryFindResource(ButtonStyle.InactiveButton.GetDisplayName()) as Style;
                btnRemoveAllStn.Style = TryFindResource(ButtonStyle.InactiveButton.GetDisplayName()) as Style;
                BtnDefineObs.Style = TryFindResource(ButtonStyle.InactiveButton.GetDisplayName()) as Style;
            }
        }


        private void BtnDefineObs_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanObservationVm.DefineObservation();
            PlanObservationVm.RefreshObservationList();
        }

        private void BtnInfo_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanObservationVm.DisplayObservationInfo();
        }

        private void BtnDeleteObs_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            HandleCursor.SetBusyState();
            // The button sits inside a row template, so its DataContext is the row's item. IndexOf
            // returns -1 for an item that is not in the list, which clears the selection.
            var itemIndex = ChoosenObsListView.Items.IndexOf(button.DataContext);
            ChoosenObsListView.SelectedIndex = itemIndex;
            PlanObservationVm.DeleteObservation(true);
            PlanObservationVm.RefreshObservationList();
            // Stations are refreshed for the current area because deleting an observation can
            // change which stations are shown.
            PlanObservationVm.RefreshStationList(PlanObservationVm.SelectedFangstomrade);
        }

        #region scrollviewer through listview fix

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Skipping events that are already handled stops a wheel event this handler re-raised
            // from being processed again.
            if (e.Handled == true) return;

            e.Handled = true;
            // A copy of the wheel event is raised on the parent so an outer ScrollViewer scrolls
            // instead of the list swallowing the wheel.
            var evt = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };
            var parent = ((Control)sender).Parent as UIElement;
            parent?.RaiseEvent(evt);
        }

        #endregion

        private void BtnSelectAllStn_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanObservationVm.SelectAllStations();
            PlanObservationVm.RefreshObservationList();
        }

        private void BtnRemoveAllStn_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanObservationVm.RemoveAllStations();
            PlanObservationVm.RefreshObservationList();
            PlanObservationVm.RefreshStationList(PlanObservationVm.SelectedFangstomrade);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            HandleCursor.SetBusyState();
            // The row's station is carried in the button's Tag; any other Tag type makes this cast
            // throw.
            PlanObservationVm.SaveStation((AdwStation)button.Tag, true);
            PlanObservationVm.RefreshObservationList();
        }
    }
}
