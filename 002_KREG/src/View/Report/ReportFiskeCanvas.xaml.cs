/*
 * Code-behind for a WPF report view in which the user selects a fiske from a list and inspects it
 * through three switchable panels: Sammanstallning (rendered as JSON), Kvalitetsblankett and
 * Avvikelser. Data work is delegated to the injected IReportFiskeVm, while this class toggles
 * panel visibility, keeps three bool flags that the three panel buttons bind to, and refreshes the
 * comment status texts. Selecting a list item loads the Kvalitetsblankett, reloads whichever of
 * the other two panels is visible, and reapplies the session mode. In Visa mode that mode disables
 * the form and the export and delete buttons.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.UserControls;
using KREG.ViewModels.Common;
using KREG.ViewModels.Rapport.Interface;
using StructureMap;
using PropertyChanged;

namespace KREG.View.Report
{
    public partial class ReportFiskeCanvas : ICanvas, INotifyPropertyChanged
    {
        #region Constants and fields
        /// <summary>
        /// Written into the comment status text blocks when a comment of that subtype exists;
        /// otherwise they are set to an empty string.
        /// </summary>
        private const string KommentarFinns = "Kommentar finns";
        private readonly IBanner Banner;
        private readonly IReportFiskeVm ReportFiskeVm;


        /// <summary>
        /// DoNotNotify keeps the PropertyChanged weaver from adding its own notification, so the
        /// setter raises the event itself and only when the value actually changes. After each
        /// panel button handler or InitButtons, exactly one of the three State flags is true.
        /// </summary>
        [DoNotNotify]
        public bool StateSammanstallning
        {
            get { return _stateSammanstallning; }
            set
            {
                if (_stateSammanstallning == value)
                    return;
                _stateSammanstallning = value;
                OnPropertyChanged(nameof(StateSammanstallning));
            }
        }
        private bool _stateSammanstallning;
        [DoNotNotify]
        public bool StateKvalitetsblankett
        {
            get { return _stateKvalitetsblankett; }
            set
            {
                if (_stateKvalitetsblankett == value)
                    return;
                _stateKvalitetsblankett = value;
                OnPropertyChanged(nameof(StateKvalitetsblankett));
            }
        }
        private bool _stateKvalitetsblankett;
        [DoNotNotify]
        public bool StateAvvikelser
        {
            get { return _stateAvvikelser; }
            set
            {
                if (_stateAvvikelser == value)
                    return;
                _stateAvvikelser = value;
                OnPropertyChanged(nameof(StateAvvikelser));
            }
        }
        private bool _stateAvvikelser;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because the named elements are null before it.
        /// MainGrid binds to the view model, but the three panel buttons bind to this instance so
        /// their bindings can read the State flags.
        /// </summary>
        public ReportFiskeCanvas(IBanner banner, IReportFiskeVm reportFiskeVm)
        {
            this.InitializeComponent();
            Banner = banner;
            ReportFiskeVm = reportFiskeVm;
            MainGrid.DataContext = ReportFiskeVm;
            BtnSammanstallning.DataContext = this;
            BtnKvalitetsblankett.DataContext = this;
            BtnAvvikelser.DataContext = this;
            InitButtons();
            ApplySessionMode();
            // The form grid stays disabled until a fiske is picked in the list, which re-enables
            // it.
            KvalitetsbalnkettGrid.IsEnabled = false;
        }

        #region ICanvas
        /// <summary>
        /// Closing is never blocked and nothing is cleaned up here.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Event - ButtonClicks
        /// <summary>
        /// Each handler in this region stops early unless the sender is a Button and the view model
        /// confirms a fiske is selected.
        /// </summary>
        private void BtnIndividInsamlingar_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            if (!ReportFiskeVm.CheckIfFiskeIsSelected()) return;
            ReportFiskeVm.SelectIndividInsamlingar();
        }
        private void BtnKommentarIntern_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            if (!ReportFiskeVm.CheckIfFiskeIsSelected()) return;
            HandleCursor.SetBusyState();
            ReportFiskeVm.DisplayAndEditComment(KommentarSubTyp.Internkommentar_Rapportering);
            // Runs after DisplayAndEditComment returns, so the status text reflects any comment
            // added or removed in that step.
            SetKommentarInternStatus();
        }
        private void BtnKommentarPublic_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            if (!ReportFiskeVm.CheckIfFiskeIsSelected()) return;
            HandleCursor.SetBusyState();
            ReportFiskeVm.DisplayAndEditComment(KommentarSubTyp.Publik_kommentar);
            SetKommentarPublikStatus();
        }
        private void KavlitetsBlankettControl_OnUtforareChanged(object sender, RoutedEventArgs e)
        {
            // The raised event's sender must itself be the AdwPerson; any other sender is ignored.
            if (sender is not AdwPerson adwPerson) return;
            HandleCursor.SetBusyState();
            var person = adwPerson;
            ReportFiskeVm.ChangeUtforare(person);
        }
        private void KavlitetsBlankettControl_OnKvalitetItemSelectedChanged(object sender, RoutedEventArgs e)
        {
            if (sender is not CheckBox cb) return;
            HandleCursor.SetBusyState();
            // Tag must hold a boxed int or the cast throws. An indeterminate checkbox (IsChecked
            // null) is sent as false.
            ReportFiskeVm.CreateOrUpdateKvalitetBlankett((int)cb.Tag, cb.IsChecked ?? false);
        }
        #endregion

        #region Event - Mouse clicks

        private void FiskenListView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The empty property pattern matches only when SelectedItem is non-null, so clicks on
            // empty list space do nothing.
            if (sender is not ListView { SelectedItem: { } }) return;
            HandleCursor.SetBusyState();
            ReportFiskeVm.LoadKvalitetsBlankett(KavlitetsBlankettControl);
            KvalitetsbalnkettGrid.IsEnabled = true;
            // Only one of these two loads runs. The Kvalitetsblankett panel needs nothing beyond
            // the load above.
            if (SammanstallningGrid.Visibility == Visibility.Visible)
                LoadSammanStallning();
            else if (AvvikelserGrid.Visibility == Visibility.Visible)
                LoadAvvikelser();
            SetKommentarInternStatus();
            SetKommentarPublikStatus();
            // Reapplied because the list click re-enables the form grid, and the form control must
            // still be disabled in Visa mode.
            ApplySessionMode();
        }
        /// <summary>
        /// Each of the three panel handlers collapses the other two grids and borders and shows its
        /// own, then sets the matching State flag so the bound buttons show which panel is active.
        /// </summary>
        private void BtnSammanstallning_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            HandleCursor.SetBusyState();
            SammanstallningGrid.Visibility = Visibility.Visible;
            KvalitetsbalnkettGrid.Visibility = Visibility.Collapsed;
            SammanstallningBorder.Visibility = Visibility.Visible;
            KvalitetsbalnkettBorder.Visibility = Visibility.Collapsed;
            AvvikelserBorder.Visibility = Visibility.Collapsed;
            AvvikelserGrid.Visibility = Visibility.Collapsed;
            StateSammanstallning = true;
            StateKvalitetsblankett = false;
            StateAvvikelser = false;
            LoadSammanStallning();
        }
        private void BtnKvalitetsblankett_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            HandleCursor.SetBusyState();
            SammanstallningGrid.Visibility = Visibility.Collapsed;
            KvalitetsbalnkettGrid.Visibility = Visibility.Visible;
            SammanstallningBorder.Visibility = Visibility.Collapsed;
            KvalitetsbalnkettBorder.Visibility = Visibility.Visible;
            AvvikelserBorder.Visibility = Visibility.Collapsed;
            AvvikelserGrid.Visibility = Visibility.Collapsed;
            StateSammanstallning = false;
            StateKvalitetsblankett = true;
            StateAvvikelser = false;
        }
        private void BtnAvvikelser_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            HandleCursor.SetBusyState();
            SammanstallningGrid.Visibility = Visibility.Collapsed;
            KvalitetsbalnkettGrid.Visibility = Visibility.Collapsed;
            AvvikelserGrid.Visibility = Visibility.Visible;
            SammanstallningBorder.Visibility = Visibility.Collapsed;
            KvalitetsbalnkettBorder.Visibility = Visibility.Collapsed;
            AvvikelserBorder.Visibility = Visibility.Visible;
            StateSammanstallning = false;
            StateKvalitetsblankett = false;
            StateAvvikelser = true;
            // Calls the view model directly instead of the private LoadAvvikelser wrapper, which
            // adds only the busy cursor already set above.
            ReportFiskeVm.LoadAvvikelser();
        }
        /// <summary>
        /// Stops an inner control from consuming the wheel. The event is marked handled and a fresh
        /// MouseWheel event is raised on the sender's parent so an outer container scrolls. The
        /// Handled check keeps an already processed event from being forwarded twice.
        /// </summary>
        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled) return;
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = MouseWheelEvent, Source = sender };
            (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
        }
        #endregion

        #region Event - Submissions / Editions

        private void BtnLaddaTillKul_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            if (!ReportFiskeVm.CheckIfFiskeIsSelected()) return;
            // The compatibility check receives true only when the session role string equals the
            // display name of FangstmanMedKontaktperson.
            if (!CheckVersion.CheckIfVersionCompatibleWithKul(App.SessionHandler.Role == SessionRole.FangstmanMedKontaktperson.GetDisplayName()))
                return;
            HandleCursor.SetBusyState();
            ReportFiskeVm.ValidateAndExportFiskeToKul();
        }
        private void BtnRadera_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button) return;
            if (!ReportFiskeVm.CheckIfFiskeIsSelected()) return;
            HandleCursor.SetBusyState();
            // Views are cleared only when the view model reports a successful delete. The banner
            // is told to deselect only if it is a ReportBanner; otherwise that step is skipped.
            if (!ReportFiskeVm.DeleteSelectedFiske()) return;
            KavlitetsBlankettControl.Clear();
            JsonViewer.Clear();
            (Banner as ReportBanner)?.SelectFiske(null);
        }
        #endregion

        /// <summary>
        /// Scrolls the sender into view within its scrollable ancestor. Non-Control senders are
        /// ignored.
        /// </summary>
        private void ScrollTo(object sender, RoutedEventArgs e)
        {
            (sender as Control)?.BringIntoView();
        }

        /// <summary>
        /// Both status setters ask the view model for their own comment subtype, so each is
        /// refreshed independently after its edit and together on list selection.
        /// </summary>
        private void SetKommentarInternStatus()
        {
            TxtKommentarInternStatus.Text = ReportFiskeVm.CheckIfCommentExists(KommentarSubTyp.Internkommentar_Rapportering) ? KommentarFinns : string.Empty;
        }
        private void SetKommentarPublikStatus()
        {
            TxtKommentarPublikStatus.Text = ReportFiskeVm.CheckIfCommentExists(KommentarSubTyp.Publik_kommentar) ? KommentarFinns : string.Empty;
        }

        #region Load contents

        private void LoadAvvikelser()
        {
            HandleCursor.SetBusyState();
            ReportFiskeVm.LoadAvvikelser();
        }
        /// <summary>
        /// The selected fiske is serialized by the view model, loaded into the viewer and then
        /// expanded by one level.
        /// </summary>
        private void LoadSammanStallning()
        {  
            HandleCursor.SetBusyState();
            var jsonInput = ReportFiskeVm.GetSelectedFiskeAsJson();
            JsonViewer.Load(jsonInput);
            JsonViewer.ExpandOneLevel();
        }
        #endregion

        /// <summary>
        /// Starting state shows the Kvalitetsblankett panel. Border visibility is left as the
        /// markup sets it.
        /// </summary>
        private void InitButtons()
        {
            HandleCursor.SetBusyState();
            AvvikelserGrid.Visibility = Visibility.Collapsed;
            SammanstallningGrid.Visibility = Visibility.Collapsed;
            KvalitetsbalnkettGrid.Visibility = Visibility.Visible;

            StateSammanstallning = false;
            StateKvalitetsblankett = true;
            StateAvvikelser = false;
        }
        private void ApplySessionMode()
        {
            // The mode is compared as a display-name string, so any mode other than Visa enables
            // the editing controls.
            if (App.SessionHandler.Mode == SessionMode.Visa.GetDisplayName())
            {
                KavlitetsBlankettControl.IsEnabled = false;
                BtnLaddaTillKul.IsEnabled = false;
                BtnRadera.IsEnabled = false;
            }
            else
            {
                KavlitetsBlankettControl.IsEnabled = true;
                BtnLaddaTillKul.IsEnabled = true;
                BtnRadera.IsEnabled = true;
            }
        }
    }
}
