/*
 * Code-behind for a WPF entry canvas that records sample values per individ through an
 * IRegisterIndividVm, switching between an individ entry grid and a table grid. Choosing a batch
 * with the observation button hides the start prompt; the sex and new-individ buttons then create
 * an individ, and each provtyp button click routes through RegisterIndividProvtyperVm and
 * ManageProvtypButtons to store a value and update button states. Saving or discarding resets the
 * buttons and re-enables navigation, while double-clicking a table row reopens an existing individ
 * for editing. The visibility of TextStartaProv doubles as the shared "no batch selected yet" flag
 * that the view-switching methods check.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register;
using KREG.ViewModels.Register.Interfaces;

namespace KREG.View.Register
{
    public partial class RegisterIndividprovInmatningCanvas : ICanvas, INotifyPropertyChanged
    {
        /// <summary>
        /// ShowMalbilder writes these strings to BtnMalbilder.Tag and compares against them to tell
        /// which view is showing, so the Tag holds the label of the view the next click leads to.
        /// </summary>
        private const string BtnTextMalbilder = "Målbilder";
        private const string BtnTextIndividProv = "Individprov";

        /// <summary>
        /// Shown in TxtKommentarStatus when the view model reports an existing individprov comment,
        /// otherwise the text is cleared.
        /// </summary>
        private const string KommentarFinns = "Kommentar finns";

        /// <summary>
        /// Assigned first in the constructor; every handler and the MainGrid bindings work through
        /// this one view model.
        /// </summary>
        private readonly IRegisterIndividVm RegisterIndividVm;
        /// <summary>
        /// Built after InitializeComponent because it needs the ProvtyperItems control from the
        /// XAML.
        /// </summary>
        private readonly IManageProvtypButtons ManageProvtypButtons;
        private readonly RegisterIndividProvtyperVm registerIndividProvtyperVm;

        /// <summary>
        /// Backing fields for which view is selected; HideAll clears both, and the click methods
        /// then set exactly one of them.
        /// </summary>
        private bool stateIndivid;
        private bool stateTabell;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so repeated assignments
        /// from InitialState do not re-notify.
        /// </summary>
        public bool StateIndivid
        {
            get { return stateIndivid; }
            set
            {
                if (stateIndivid == value) return;
                stateIndivid = value;
                OnPropertyChanged(nameof(StateIndivid));
            }
        }

        public bool StateTabell
        {
            get { return stateTabell; }
            set
            {
                if (stateTabell == value) return;
                stateTabell = value;
                OnPropertyChanged(nameof(StateTabell));
            }
        }


        public RegisterIndividprovInmatningCanvas(IRegisterIndividVm registerIndividVm)
        {
            RegisterIndividVm = registerIndividVm;

            // Must run before any named control is touched below.
            InitializeComponent();

            ManageProvtypButtons = new ManageProvtypButtons(RegisterIndividVm, ProvtyperItems);

            MainGrid.DataContext = RegisterIndividVm;

            // Start with the prompt visible and both grids hidden; IndividClicked and
            // TabellClicked show a grid only once this prompt has been hidden by selecting a
            // batch.
            TextStartaProv.Visibility = Visibility.Visible;
            IndividGrid.Visibility = Visibility.Hidden;
            TabellGrid.Visibility = Visibility.Hidden;
            BorderMålbildBorder.Visibility = Visibility.Hidden;

            IndividTabellControl.ShowObservationChangeButton = true;

            InitButtons();
            // Selects the individ view without showing its grid, because TextStartaProv is still
            // visible at this point.
            InitialState();

            KonBarChartControl.SetLengthClassUnit("cm");
            // The weight-length chart is initialised before the first RefreshGraphs call uses it.
            RegisterIndividVm.InitGraph(WeightLengthChart);
            RegisterIndividVm.RefreshGraphs(WeightLengthChart, KonBarChartControl);

            SetKommentarStatus();

            registerIndividProvtyperVm = new RegisterIndividProvtyperVm();

            // Both table callbacks ignore a null row, so a click outside a data row does nothing.
            IndividTabellControl.DoubleClick = (individ) =>
            {
                if(individ == null) return;
                EditIndivid(individ);
            };

            IndividTabellControl.StationNrClick = (individ) =>
            {
                if (individ == null) return;
                ChangeStationNr(individ);
            };

            // Whether the individ control is in kön-distribution mode follows the selected method.
            NewIndividControl.IsKonsfordelad = RegisterIndividVm.HasSelectedMetodikKonsfordelning();
        }

        /// <summary>
        /// Returns true, so Btn_Tillbaka_Click always continues to the selection view.
        /// </summary>
        public bool CloseRoutine()
        {
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reloads data, målbilder and somatic weight, then the table and comment status; the chart
        /// is hidden while graphs are refreshed before and after ReloadKregIndividProv and shown
        /// again at the end.
        /// </summary>
        private void BtnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterIndividVm.Reload();
            RegisterIndividVm.RefreshMålbilder();
            RegisterIndividVm.RefreshSomatiskVikt();
            WeightLengthChart.Visibility = Visibility.Hidden;
            RegisterIndividVm.RefreshGraphs(WeightLengthChart, KonBarChartControl);
            DisplayIndividerInTableForIncludedProvtyper();
            SetKommentarStatus();
            RegisterIndividVm.ReloadKregIndividProv();
            RegisterIndividVm.RefreshGraphs(WeightLengthChart, KonBarChartControl);
            WeightLengthChart.Visibility = Visibility.Visible;
        }

        private void DisplayIndividerInTableForIncludedProvtyper()
        {
            // The table columns are set from the included provtyper before the rows are displayed,
            // so rows render with the current column set.
            IndividTabellControl.ProvtyperToDisplay = RegisterIndividVm.GetProvtyperToDisplayInTable().ToList();
            RegisterIndividVm.DisplayIndividerInTable();
        }

        private void BtnIndivid_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            IndividClicked();
        }

        private void BtnTabell_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            TabellClicked();
        }

        private void BtnObservation_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            // When no batch could be selected the prompt stays visible and the active grid is
            // hidden, while Malbilder and Kommentar are enabled either way.
            var canSelectBatch = RegisterIndividVm.SelectBatch();
            TextStartaProv.Visibility = canSelectBatch ? Visibility.Hidden : Visibility.Visible;
            BtnMalbilder.IsEnabled = true;
            BtnKommentar.IsEnabled = true;

            if (StateTabell)
            {
                DisplayIndividerInTableForIncludedProvtyper();
                TabellGrid.Visibility = canSelectBatch ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                IndividGrid.Visibility = canSelectBatch ? Visibility.Visible : Visibility.Hidden;
            }
            RegisterIndividVm.RefreshSomatiskVikt();
        }

        /// <summary>
        /// Handles a click on any provtyp button: the button's Tag names the provtyp, the value is
        /// registered through registerIndividProvtyperVm, and the button text, kön, målbild locks
        /// and löpnummer values are then refreshed.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            HandleCursor.SetBusyState();

            var dtoCurrentIndivid = RegisterIndividVm.CurrentIndivid;
            var individ = dtoCurrentIndivid.Individ;

            // Clone taken before registering the value, so the previous kön can be compared
            // afterwards; it is null if Clone does not yield a KregIndivid, which skips the kön
            // check.
            var oldIndivid = individ.Clone() as KregIndivid;

            // A Tag of another type gives null here, and both provtyp checks then return false.
            var clickedProv = button.Tag as DtoProvtypForIndividProver;

            var provVardeString = registerIndividProvtyperVm.RegisterAndGetIndividProvValues(RegisterIndividVm, WeightLengthChart, clickedProv, RegisterIndividVm.CurrentIndivid);

            // An empty value leaves the button text unchanged, except for the comment button,
            // which is updated even when empty.
            if (!string.IsNullOrEmpty(provVardeString) || ProvtypIsKommentar(clickedProv?.AdwProvTyp))
            {
                ManageProvtypButtons.SetParamterValueOnButton(button, provVardeString);
            }

            // Example: an individ registered as Hona whose kön button returns Hane's display name
            // triggers ChangeKon; returning the same name does not.
            if (ProvtypIsKon(clickedProv?.AdwProvTyp) && oldIndivid != null && oldIndivid.Kon.GetDisplayName() != provVardeString)
            {
                ManageProvtypButtons.ChangeKon(provVardeString);
            }
            
            ManageProvtypButtons.DisableButtonsWithUppfylldMalbildExceptLenght(individ);

            // The main individ is processed first, followed by each of its additive individs.
            foreach (var innerIndivid in new List<KregIndivid> { dtoCurrentIndivid.Individ }.Concat(dtoCurrentIndivid.AdditivaIndivier))
            {
                ManageProvtypButtons.SetLopnummerButtonValue(innerIndivid);
            }

            // Save stays disabled until the view model reports that the entered values allow
            // saving.
            BtnSpara.IsEnabled = RegisterIndividVm.EnableSaveButton();
        }

        private static bool ProvtypIsKon(AdwIndProvtyp provTyp)
        {
            // Matches on the provtyp's name against the enum display name, so a renamed provtyp
            // would no longer match.
            return provTyp != null && provTyp.Namn == IndividProvTyp.Kon.GetDisplayName();
        }

        private static bool ProvtypIsKommentar(AdwIndProvtyp provTyp)
        {
            return provTyp != null && provTyp.Namn == IndividProvTyp.Kommentar.GetDisplayName();
        }

        private void BtnKasta_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            // If the view model does not delete the individ, nothing on the canvas changes; the
            // braced block below runs only after a successful delete.
            if (!RegisterIndividVm.DeleteIndivd(WeightLengthChart)) return;
            {
                HandleCursor.SetBusyState();
                BtnKasta.IsEnabled = false;
                BtnSpara.IsEnabled = false;
                BtnTillbaka.IsEnabled = true;
                BtnTabell.IsEnabled = true;
                ManageProvtypButtons.DisableAllProvtyperButtons();
                EnableAllIndividButtons();
                ManageProvtypButtons.ClearAllParameterData();
                // Leaves edit mode so the next individ is treated as new.
                RegisterIndividVm.IndividInEditMode = false;
                RegisterIndividVm.RefreshSomatiskVikt();
            }
        }


        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            // On failed validation the buttons keep their state so the user can correct the
            // values.
            if (!RegisterIndividVm.ValidateAndSaveIndivid()) return;
            BtnKasta.IsEnabled = false;
            BtnSpara.IsEnabled = false;
            BtnTillbaka.IsEnabled = true;
            BtnTabell.IsEnabled = true;
            ManageProvtypButtons.DisableAllProvtyperButtons();
            ManageProvtypButtons.ClearAllParameterData();
            RegisterIndividVm.RefreshSomatiskVikt();
            EnableAllIndividButtons();

            // Updates the kön bar chart for the saved individ with the flag set to true, whereas
            // EditIndivid passes false.
            RegisterIndividVm.UpdateKonBarChart(KonBarChartControl, RegisterIndividVm.CurrentIndivid.Individ, true);
        }

        private void BtnHona_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Each sex button creates an individ of that kön and passes true so the kön button is
            // enabled and pre-filled.
            var dtoInd = RegisterIndividVm.CreateIndivd(Kon.Hona);
            SetProvtypButtonsInitialState(dtoInd, true);
        }

        private void BtnHane_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var dtoInd = RegisterIndividVm.CreateIndivd(Kon.Hane);
            SetProvtypButtonsInitialState(dtoInd, true);
        }

        private void BtnObestamnd_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var dtoInd = RegisterIndividVm.CreateIndivd(Kon.Obestamnd);
            SetProvtypButtonsInitialState(dtoInd, true);
        }

        private void BtnNyIndivid_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // A new individ without a chosen sex passes false, leaving the kön button untouched.
            var dtoInd = RegisterIndividVm.CreateIndivd(Kon.NyIndivid);
            SetProvtypButtonsInitialState(dtoInd, false);
        }

        private void Btn_Malbilder_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            HandleCursor.SetBusyState();
            ShowMalbilder();
        }

        private void Btn_Tillbaka_Click(object sender, RoutedEventArgs e)
        {
            // Checked before leaving; the busy cursor is set only when navigation proceeds.
            if (!CloseRoutine()) return;
            HandleCursor.SetBusyState();
            RegisterIndividVm.SwitchToIndividSelectProvInmatning();
        }

        private void Btn_Kommentar_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The comment status text is refreshed after the dialog so it reflects any added or
            // removed comment.
            RegisterIndividVm.DisplayAndEditIndividProvComment();
            SetKommentarStatus();
        }

        private void BtnVisningsläge_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterIndividVm.ToggleIndGraphMode();
        }

        private void ChangeStationNr(DtoIndivid dtoCurrentIndivid)
        {
            HandleCursor.SetBusyState();
            RegisterIndividVm.ChangeObservationForIndivid(dtoCurrentIndivid);
        }

        /// <summary>
        /// Reopens an existing individ from the table: switches to the individ view, loads its
        /// values onto the buttons, locks all but length and comment, and updates målbilder and the
        /// kön chart for it.
        /// </summary>
        private void EditIndivid(DtoIndivid dtoCurrentIndivid)
        {
            HandleCursor.SetBusyState();
            RegisterIndividVm.IndividInEditMode = true;
            if (RegisterIndividVm.CurrentIndivid == null)
            {
                RegisterIndividVm.CurrentIndivid = new DtoIndivid();
            }

            RegisterIndividVm.CurrentIndivid = dtoCurrentIndivid;
            // Shows the individ grid, which stays hidden if no batch has been selected yet.
            IndividClicked();
            NewIndividControl.IsEnabledAllButtons = false;
            ManageProvtypButtons.SetButtonInitialValues(dtoCurrentIndivid);
            ManageProvtypButtons.DisableAllExeptLengthProvtyperButtons();
            ManageProvtypButtons.EnableButtonKommentar();

            // Called with the edited individ before the kön chart is updated for it.
            RegisterIndividVm.DecrementMalbilderForLangdklass(dtoCurrentIndivid);
            RegisterIndividVm.UpdateKonBarChart(KonBarChartControl, dtoCurrentIndivid.Individ, false);

            // The view model receives this method's MethodBase as the argument of SaveUnitOfWork.
            RegisterIndividVm.SaveUnitOfWork(MethodBase.GetCurrentMethod());

            SetNavigationButtonsStatus();
            ManageProvtypButtons.DisableButtonsWithUppfylldMalbildExceptLenght(dtoCurrentIndivid.Individ);

            // The kön button is reopened only when the selected method uses kön distribution.
            if (RegisterIndividVm.HasSelectedMetodikKonsfordelning())
                ManageProvtypButtons.EnableButtonKon();
        }

        private void SetKommentarStatus()
        {
            // An empty string clears the status when no comment exists.
            TxtKommentarStatus.Text = RegisterIndividVm.CheckIfIndividprovCommentExists() ? KommentarFinns : string.Empty;
        }

        /// <summary>
        /// Only the length and comment buttons start enabled. The rest are unlocked by
        /// ManageProvtypButtons as values are entered. New-individ buttons stay disabled until the
        /// individ is saved or discarded, as when editing.
        /// </summary>
        private void SetProvtypButtonsInitialState(KregIndivid individ, bool konsBeroende)
        {
            // Disabling the new-individ buttons and navigation first keeps the user on this
            // individ until save or discard.
            NewIndividControl.IsEnabledAllButtons = false;
            SetNavigationButtonsStatus();
            ManageProvtypButtons.DisableAllExeptLengthProvtyperButtons();
            ManageProvtypButtons.EnableButtonKommentar();
            // The Id and age buttons are pre-filled before any value is entered.
            ManageProvtypButtons.SetIdButtonValue(individ.Id);
            ManageProvtypButtons.SetDefaultValueForProvtypAlderButtons();
            if (konsBeroende)
            {
                ManageProvtypButtons.EnableButtonKon();
                ManageProvtypButtons.SetKonButtonValue(individ.Kon.GetDisplayName());
            }
        }

        private void ShowMalbilder()
        {
            HandleCursor.SetBusyState();
            // A null Tag, as on the first click, counts as the Målbilder state, so the first click
            // shows målbilder and the next one returns to the individprov view.
            if (BtnMalbilder.Tag == null || BtnMalbilder.Tag.ToString() == BtnTextMalbilder)
            {
                RegisterIndividVm.RefreshMålbilder();
                BorderMålbildBorder.Visibility = Visibility.Visible;
                IndividprovBorder.Visibility = Visibility.Hidden;
                TabGrid.Visibility = Visibility.Hidden;
                InfoGrid.Visibility = Visibility.Hidden;
                BtnMalbilder.Tag = BtnTextIndividProv;
                TextBlockMalbilder.Text = BtnTextIndividProv;
            }
            else
            {
                BorderMålbildBorder.Visibility = Visibility.Hidden;
                IndividprovBorder.Visibility = Visibility.Visible;
                TabGrid.Visibility = Visibility.Visible;
                InfoGrid.Visibility = Visibility.Visible;
                BtnMalbilder.Tag = BtnTextMalbilder;
                TextBlockMalbilder.Text = BtnTextMalbilder;
            }
            // The length-class bar chart is refreshed after either switch.
            MalbildOverwiewControl.RefreshLkBarChart();
        }

        /// <summary>
        /// Used while an individ is open: discard is allowed, back and table are locked, and save
        /// depends on the view model; save and discard later undo this.
        /// </summary>
        private void SetNavigationButtonsStatus()
        {
            BtnKasta.IsEnabled = true;
            BtnSpara.IsEnabled = RegisterIndividVm.EnableSaveButton();
            BtnTillbaka.IsEnabled = false;
            BtnTabell.IsEnabled = false;
        }

        private void InitialState()
        {
            // HideAll clears StateTabell, so only StateIndivid ends up true.
            HideAll();
            StateIndivid = true;
        }

        private void HideAll()
        {
            // Both flags and both grids are reset before a caller selects one view.
            StateIndivid = false; 
            StateTabell = false;
            IndividGrid.Visibility = Visibility.Hidden;
            TabellGrid.Visibility = Visibility.Hidden;
        }

        private void EnableAllIndividButtons()
        {
            NewIndividControl.IsEnabledAllButtons = true;
        }

        private void InitButtons()
        {
            // These two buttons get the canvas as DataContext, whose StateIndivid and StateTabell
            // raise PropertyChanged.
            BtnIndivid.DataContext = this;
            BtnTabell.DataContext = this;
            // Discard, save, målbilder and comment stay disabled until a batch is selected or an
            // individ is opened.
            BtnKasta.IsEnabled = false;
            BtnSpara.IsEnabled = false;
            BtnMalbilder.IsEnabled = false;
            BtnKommentar.IsEnabled = false;
        }

        private void TabellClicked()
        {
            HideAll();
            StateTabell = true;
            // Without a selected batch only the state flag changes and the table stays hidden and
            // unloaded.
            if (TextStartaProv.Visibility != Visibility.Hidden) return;
            TabellGrid.Visibility = Visibility.Visible;
            DisplayIndividerInTableForIncludedProvtyper();
        }

        private void IndividClicked()
        {
            InitialState();
            // Same rule as in TabellClicked: the grid appears only after a batch has been
            // selected.
            if (TextStartaProv.Visibility == Visibility.Hidden)
            {
                IndividGrid.Visibility = Visibility.Visible;
            }
        }
    }
}
