/*
 * Provides the code-behind for the validation page of a composite plan, binding MainGrid to the
 * view model. On construction it shows whether a comment exists, enables BtnSparaAsMall only if
 * the view model allows the logged-in user to save a mall, and hands ValidationControl to the view
 * model. The button handlers set a busy cursor and then delegate to the view model. Both save
 * buttons call the same Save method and differ only in the flag they pass.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.View.Interface;
using KREG.View.UserControls;
using KREG.ViewModels.Common;
using KREG.ViewModels.PlanSammansattUndersokning.Interfaces;

namespace KREG.View.PlanSammansattUndersokning
{
    public partial class PlanSammansattValideringCanvas : Page, ICanvas
    {
        private const string KommentarFinns = "Kommentar finns";
        /// <summary>
        /// Passed as Save's flag, so BtnSpara_OnClick passes false and BtnSparaAsMall_OnClick
        /// passes true.
        /// </summary>
        private const bool SaveAsMall = true;
        public IBanner HomeBanner { get; set; }

        private readonly IPlanSammansattValideringVm PlanSammansattValideringVm;

        public PlanSammansattValideringCanvas(IBanner homeBanner, IPlanSammansattValideringVm planSammansattValideringVm)
        {
            PlanSammansattValideringVm = planSammansattValideringVm;
            HomeBanner = homeBanner;
            InitializeComponent();
            MainGrid.DataContext = planSammansattValideringVm;
            // These steps must follow InitializeComponent, because TxtKommentarStatus,
            // BtnSparaAsMall and ValidationControl are created there.
            SetKommentarStatus(); 
            BtnSparaAsMall.IsEnabled = PlanSammansattValideringVm.CheckIfLoggedInUserIsAllowedToSparaMall();
            // The view model receives the same ValidationControl instance that both save handlers
            // later pass to Save.
            PlanSammansattValideringVm.InitValidationControl(ValidationControl);
        }

        public bool CloseRoutine()
        {
            return true;
        }

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
                return;
            // Handling the event and re-raising it on the parent lets the outer container scroll.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = UIElement.MouseWheelEvent, Source = sender };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }

        private void BtnKommentar_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanSammansattValideringVm.DisplayAndEditComment();
            // The status is refreshed after editing because the comment may have been added or
            // removed.
            SetKommentarStatus();
        }

        private void BtnKasta_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanSammansattValideringVm.AskForDelete();
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanSammansattValideringVm.Save(ValidationControl, false);
        }
        private void BtnSparaAsMall_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanSammansattValideringVm.Save(ValidationControl, SaveAsMall);
        }

        private void SetKommentarStatus()
        {
            // The status text is left empty when no comment exists.
            TxtKommentarStatus.Text = PlanSammansattValideringVm.CheckIfCommentExists() ? KommentarFinns : string.Empty;
        }
    }
}
