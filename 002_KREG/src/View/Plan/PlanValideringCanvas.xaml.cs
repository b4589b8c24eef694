/*
 * Hosts the plan validation page and forwards each button to the IPlanValideringVm it receives.
 * The constructor binds MainGrid to that view model and fills the comment status text. It enables
 * the save-as-template button only when the view model allows the logged-in user, then hands
 * ValidationControl to the view model, which gets the same control again on each save.
 */
using KREG.View.Interface;
using KREG.ViewModels.Common;
using System.Windows;
using System.Windows.Controls;
using KREG.ViewModels.Plan.Interfaces;

namespace KREG.View.Plan
{
    public partial class PlanValideringCanvas : Page, ICanvas
    {
        private const string KommentarFinns = "Kommentar finns";
        /// <summary>
        /// The save-as-template button passes this as the second Save argument; the plain save
        /// button calls Save without it.
        /// </summary>
        private const bool SaveAsMall = true;
        private readonly IPlanValideringVm PlanValideringVm;

        /// <summary>
        ///     Constructor
        /// </summary>
        public PlanValideringCanvas(IBanner homeBanner, IPlanValideringVm planValideringVm)
        {
            PlanValideringVm = planValideringVm;
            HomeBanner = homeBanner;

            InitializeComponent();

            MainGrid.DataContext = planValideringVm;

            SetKommentarStatus();

            BtnSparaAsMall.IsEnabled = PlanValideringVm.CheckIfLoggedInUserIsAllowedToSparaMall();

            PlanValideringVm.InitValidationControl(ValidationControl);
        }

        public IBanner HomeBanner { get; set; }

        public bool CloseRoutine() => true;

        private void BtnSparaAsMall_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanValideringVm.Save(ValidationControl, SaveAsMall);
        }

        private void BtnKasta_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanValideringVm.AskForDelete();
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanValideringVm.Save(ValidationControl);
        }

        private void BtnKommentar_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            PlanValideringVm.DisplayAndEditComment();
            // The status text is recomputed after the edit so it shows whether a comment exists
            // once the dialog is done.
            SetKommentarStatus();
        }

        private void SetKommentarStatus()
        {
            TxtKommentarStatus.Text = PlanValideringVm.CheckIfCommentExists() ? KommentarFinns : string.Empty;
        }
    }
}
