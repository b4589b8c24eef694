/*
 * Code-behind for a page that records length-class counts for one biological sample, with most
 * data work delegated to the injected view model. Lengths arrive from the page's length keyboard,
 * from an extended keyboard overlay, or from measurement-board events. Each source ends in
 * RegisterLangdklass, which validates the value, records it through the view model, bumps the bar
 * chart and refreshes. ActiveKeyboard is state shared by all these paths and decides which
 * keyboard gets its button colours updated. Refresh switches between the bar-chart view and the
 * target-image (Målbild) view depending on which border is visible.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GPSPrivobex.Extensions;
using KREG.Common.Enums;
using KREG.Models;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.UserControls;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;
using KREG.XAML.Enums;
using MeasurementBoards;
using KREG.Services.Interfaces;

namespace KREG.View.Register
{
    public partial class RegisterBiologisktLängdklasserCanvas : Page, ICanvas
    {
        /// <summary>
        /// Shown in TxtMode while the target-image overview is visible; ResetDisplayMode writes the
        /// other mode text.
        /// </summary>
        private const string Översikt = "Översikt";
        private const string Målbild = "Målbild";
        private const string TotalviktTitle = "Ange Totaltvikt";
        private const string DotDelimiter = ".";
        private const string CommaDelimiter = ",";
        private const string KommentarFinns = "Kommentar finns";
        /// <summary>
        /// Shown when a weight box loses focus holding a value that parses to exactly zero.
        /// </summary>
        private const string WeightCantBeeZero = "Totalvikt/Stickprovsvikt får inte sättas till 0!";
        /// <summary>
        /// Local mirror of the view model's save-disease toggle. It starts false here and flips
        /// together with ToggleSparaSjukdom, so the two stay in step only if each click goes
        /// through BtnSparaSjukdom_OnClick.
        /// </summary>
        private bool SparaSjukdom;
        /// <summary>
        /// The keyboard currently receiving input: the page's own control, or the overlay's while
        /// one is open. It is passed to the view model on update and remove so that keyboard's
        /// button colours follow the counts.
        /// </summary>
        private LkKeyboardControl? ActiveKeyboard;
        /// <summary>
        /// Holds only the most recently opened overlay; leaving, removing or validating the sample
        /// closes it.
        /// </summary>
        private ExtendedKeyboardOverlay? ExtendedKeyboardOverlay;
        private readonly IRegisterBiologiskLängdklasserVm RegisterBiologiskLängdklasserVm;
        private readonly IMeasurementBoardsService MeasurementBoardsService;
        
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public RegisterBiologisktLängdklasserCanvas(IRegisterBiologiskLängdklasserVm registerBiologiskLängdklasserVm, IMeasurementBoardsService measurementBoardsService)
        {
            // Named XAML elements exist only after InitializeComponent, so every step below that
            // touches them must come after it.
            InitializeComponent();
            RegisterBiologiskLängdklasserVm = registerBiologiskLängdklasserVm;
            MainGrid.DataContext = RegisterBiologiskLängdklasserVm;
            ResetDisplayMode();
            ChkStickprov.IsChecked = true;
            // Must run before Refresh(true), because Refresh passes ActiveKeyboard to
            // UpdateAllButtonColors and InitieraLangdklasser is what first sets it.
            InitieraLangdklasser();
            GrdSenaste.Visibility = Visibility.Hidden;
            SparaSjukdom = false;
            // The bar chart is given the unit of the selected length standard before anything is
            // drawn, so later increments are labelled consistently.
            LangdklassBarChart.SetLengthClassUnit(RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard().LgrstdEnhet);
            Refresh(true);
            GridSjukdom.IsEnabled = RegisterBiologiskLängdklasserVm.GetStatusForGridSjukdom();

            MeasurementBoardsService = measurementBoardsService;
            // These subscriptions keep the page reachable from the service; CloseRoutine must
            // detach all three. Until the service is there (App.IsMeasurementboardConnected) the
            // page takes lengths from the keyboard only, as RegisterIndividVm does.
            if (MeasurementBoardsService != null)
            {
                MeasurementBoardsService.AquaMeasBoardLengthClickRouted += AquaMeasBoardLengthClick;
                MeasurementBoardsService.BigFinMeasBoardLengthMmClickRouted += BigFinMeasBoardLengthMmClick;
                MeasurementBoardsService.BigFinMeasBoardLengthHalfCmClickRouted += BigFinMeasBoardLengthHalfCmClick;
            }
            SetBtnSkadorStyle();
            SetKommentarStatus();
            SetViktStatus();
            MalbildOverwiewControl.Visningslage = KREG.Common.Enums.MalbildVisningsLage.Individ;
            BtnMode.Visibility = RegisterBiologiskLängdklasserVm.EnableMalbilder() ? Visibility.Visible : Visibility.Hidden;
            BtnSkada.Visibility = RegisterBiologiskLängdklasserVm.FiskeHasPlannedSkadekontroll() ? Visibility.Visible : Visibility.Hidden;
        }

        public bool CloseRoutine()
        {
            if (MeasurementBoardsService != null)
            {
                MeasurementBoardsService.AquaMeasBoardLengthClickRouted -= AquaMeasBoardLengthClick;
                MeasurementBoardsService.BigFinMeasBoardLengthMmClickRouted -= BigFinMeasBoardLengthMmClick;
                MeasurementBoardsService.BigFinMeasBoardLengthHalfCmClickRouted -= BigFinMeasBoardLengthHalfCmClick;
            }
            ExtendedKeyboardOverlay?.Close();
            return true;
        }

        #region Event handlers
      
        /// <summary>
        /// Loads the sample through the view model, then reports at most one existing value: a
        /// total count wins over a total weight, and the text is cleared when neither is set.
        /// </summary>
        private void BtnStickprov_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button)
            {
                return;
            }
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.GetStickprov();
            if (RegisterBiologiskLängdklasserVm.SelectedBiologisktProv.Totalantal.HasValue)
            {
                StickprovExistsText.Text = "Totalantal finns";
                return;
            }
            if (RegisterBiologiskLängdklasserVm.SelectedBiologisktProv.Totalvikt.HasValue)
            {
                StickprovExistsText.Text = "Totalvikt finns";
                return;
            }
            StickprovExistsText.Text = string.Empty;
        }

        /// <summary>
        /// Only rejects an exact zero. Comma is turned into dot and parsed with the invariant
        /// culture, so "0,00" becomes 0, shows the error and clears the box. Text that does not
        /// parse, or any non-zero value, is left untouched.
        /// </summary>
        private void Vikt_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var txtBox = sender as TextBox;
            if (txtBox == null || string.IsNullOrEmpty(txtBox.Text))
            {
                return;
            }
            if (!decimal.TryParse(txtBox.Text.Replace(CommaDelimiter, DotDelimiter), NumberStyles.Number, CultureInfo.InvariantCulture, out var vikt) || vikt != 0)
            {
                return;
            }

            var msg = new MessageOverlay(WeightCantBeeZero, KREG.Common.Enums.MessageSeverity.Error)
            {
                ShowInTaskbar = false
            };
            msg.ShowDialog();
            txtBox.Text = string.Empty;
        }

        /// <summary>
        /// Half-centimetre board readings are used only while the selected standard is Pism_Halfcm;
        /// under any other standard the reading is dropped. A zero reading is ignored before the
        /// busy cursor is set.
        /// </summary>
        private void BigFinMeasBoardLengthHalfCmClick(object? sender, BigFinMeasBoardEventArgs e)
        {
            if (e.LengthAsDecimal == decimal.Zero)
            {
                return;
            }
            HandleCursor.SetBusyState();
            // Dispatcher.Invoke runs the body synchronously on the page's UI thread, so it is safe
            // to touch controls and the view model even if the service raises the event on another
            // thread.
            Dispatcher?.Invoke(() =>
            {
                // The cast truncates toward zero, so a reading of 23.7 registers class 23.
                var tempLanClassValue = (int)e.LengthAsDecimal;
                if (RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard().LgrstdId == (int)AdwLangdstandards.Pism_Halfcm)
                {
                    RegisterLangdklass(tempLanClassValue);
                }
            });
        }

        /// <summary>
        /// Millimetre board readings are mapped to the selected standard. Fl_Mm takes the value as
        /// is. Pism_Mm and Lt_Mm divide by ten with banker's rounding first. Any other standard
        /// ignores the reading.
        /// </summary>
        private void BigFinMeasBoardLengthMmClick(object? sender, BigFinMeasBoardEventArgs e)
        {
            if (e.LengthAsDecimal == decimal.Zero)
            {
                return;
            }
            HandleCursor.SetBusyState();
            Dispatcher?.Invoke(() =>
            {
                var tempLanClassValue = e.LengthAsDecimal;
                var currentLangdStandard = RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard();
                if (currentLangdStandard.LgrstdId == (int)AdwLangdstandards.Fl_Mm)
                {
                    RegisterLangdklass((int)tempLanClassValue);
                    return;
                }
                if (currentLangdStandard.LgrstdId == (int)AdwLangdstandards.Pism_Mm)
                {
                    // For example, 235 gives 23.5, which rounds to 24, while 245 gives 24.5, which
                    // also rounds to 24 because midpoints go to the even neighbour.
                    tempLanClassValue = ConvertMmToCm(tempLanClassValue);
                    RegisterLangdklass((int)tempLanClassValue);
                    return;
                }
                if (currentLangdStandard.LgrstdId == (int)AdwLangdstandards.Lt_Mm)
                {
                    tempLanClassValue = ConvertMmToCm(tempLanClassValue);
                    RegisterLangdklass((int)tempLanClassValue);
                    return;
                }
            });
        }

        /// <summary>
        /// This board's readings are multiplied by ten for Fl_Mm and passed unchanged for Pism_Mm;
        /// every other standard, including Lt_Mm, ignores them.
        /// </summary>
        private void AquaMeasBoardLengthClick(object? sender, AquaMeasBoardEventArgs e)
        {
            if (e.LengthAsDecimal == decimal.Zero)
            {
                return;
            }
            HandleCursor.SetBusyState();
            Dispatcher?.Invoke(() =>
            {
                var tempLanClassValue = e.LengthAsDecimal;
                var currentLangdStandard = RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard();
                if (currentLangdStandard.LgrstdId == (int)AdwLangdstandards.Fl_Mm)
                {
                    // For example, a reading of 23.5 becomes 235.0 and registers class 235; a
                    // fractional part left after scaling is truncated by the int cast.
                    tempLanClassValue = ConvertCmToMm(tempLanClassValue);
                    RegisterLangdklass((int)tempLanClassValue);
                    return;
                }
                if (currentLangdStandard.LgrstdId == (int)AdwLangdstandards.Pism_Mm)
                {
                    RegisterLangdklass((int)tempLanClassValue);
                    return;
                }
                
            });
        }

        /// <summary>
        /// Detaches the board handlers and closes the overlay before switching back to the
        /// biological sample page.
        /// </summary>
        private void Btn_Tillbaka_Click(object sender, RoutedEventArgs e)
        {
            if (!CloseRoutine())
            {
							return;
            }
            HandleCursor.SetBusyState();
            ExtendedKeyboardOverlay?.Close();
            RegisterBiologiskLängdklasserVm.SwitchToBiologisk();
        }

        #endregion

        #region control events

        /// <summary>
        /// Checked and Unchecked share ToggleStickprov, which reads the new IsChecked itself, so
        /// both handlers do the same work.
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender is not CheckBox)
            {
                return;
            }

            HandleCursor.SetBusyState();
            ToggleStickprov(sender);
        }

        private void ToggleButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (sender is not CheckBox)
            {
                return;
            }

            HandleCursor.SetBusyState();
            ToggleStickprov(sender);
        }

        private void BtnKommentar_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button)
            {
                return;
            }
            
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.DisplayAndEditComment();
            // Re-read after the comment dialog so the status text reflects whether a comment now
            // exists.
            SetKommentarStatus();
        }

        private void BtnTotalvikt_OnClick(object sender, RoutedEventArgs e)
        {
            var vikttyp = RegisterBiologiskLängdklasserVm.GetVikttyp();
            // The prompt's input type comes from the view model's weight type. The result goes to
            // AddProvvikt unchecked here, so any validation of it is left to the view model.
            var totalViktArg = NumpadParameter.GetValue(TotalviktTitle, vikttyp);
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.AddProvvikt(totalViktArg);
        }

        private void BtnMode_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not Button)
            {
                return;
            }

            HandleCursor.SetBusyState();
            MalbildOverwiewControl.RefreshLkBarChart();
            // RefreshLkBarChart runs before the switch, and ToggelBorders refreshes again for
            // whichever view becomes visible.
            ToggelBorders();
        }

        /// <summary>
        /// Undoes the last registration. Both the latest class and its disease flag are read before
        /// RemoveLatest, so the chart is decremented in the same disease series the increment used.
        /// With no latest entry, only the panel is hidden.
        /// </summary>
        private void BtnTabortSenaste_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            GrdSenaste.Visibility = Visibility.Hidden;
            var latestFromDb = RegisterBiologiskLängdklasserVm.LatestLangdklass;
            var hadSjukdom = RegisterBiologiskLängdklasserVm.LatestHasSjukdom;
            if (latestFromDb == null)
            {
                return;
            }
            var langdklass = latestFromDb.Langdklass;
            LangdklassBarChart.DecrementLengthClass(langdklass, hadSjukdom);
            RegisterBiologiskLängdklasserVm.RemoveLatest(ActiveKeyboard);
            Refresh(false);
        }

        private void BtnSjukdom_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            RegisterBiologiskLängdklasserVm.SelectSymptom();
        }

        private void BtnRensaprovet_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.ClearBiologisktProv();
            GrdSenaste.Visibility = Visibility.Hidden;
            // A full reset with refreshFromButton reloads comment status, info data and the
            // target-image list, and redraws the chart from the view model, because clearing
            // removes every count at once.
            Refresh(true, true);
            SetBtnSkadorStyle();
            SetKommentarStatus();
        }

        private void BtnTabortprov_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ExtendedKeyboardOverlay?.Close();
            RegisterBiologiskLängdklasserVm.RemoveBiologisktProv();
        }

        private void BtnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The only caller that sets includeContextRefresh, so only this button makes the view
            // model Reload before the rest of the refresh.
            Refresh(true, true, true);
        }

        private void BtnValidera_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.ValideraBioProv();
            ExtendedKeyboardOverlay?.Close();
        }

        private void BtnSkada_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.SelectSkador();
            SetBtnSkadorStyle();
        }

        #endregion control events

        /// <summary>
        /// Turning the toggle on shows SjukdomBorder and gives the button the warning style;
        /// turning it off hides the border and restores the info style.
        /// </summary>
        private void BtnSparaSjukdom_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            SparaSjukdom = !SparaSjukdom;
            SjukdomBorder.Visibility = SparaSjukdom ? Visibility.Visible : Visibility.Hidden;
            BtnSparaSjukdom.Style = SparaSjukdom ? TryFindResource(ButtonStyle.VarningButton.ToString()) as Style : TryFindResource(ButtonStyle.InfoButton.ToString()) as Style;
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.ToggleSparaSjukdom();
        }
        
        private void BtnTabortLängdklass_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // The latest-entry panel is hidden only when the view model reports a removal, but the
            // chart is always fully redrawn.
            if (RegisterBiologiskLängdklasserVm.RemoveLangdklasser())
            {
                GrdSenaste.Visibility = Visibility.Hidden;
            }
            Refresh(true, true);
        }

        private void BtnCalcWeight_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.CalculateWeight();
        }

        private void BtnClearWeight_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RegisterBiologiskLängdklasserVm.ClearWeight();
        }

        /// <summary>
        /// Each click builds a new overlay that shares RegisterLangdklass with the page keyboard,
        /// so overlay input follows the same path. The callback given to the overlay switches
        /// ActiveKeyboard back to the page keyboard, repaints its colours and refocuses the main
        /// window. Until then the overlay's keyboard is active and is the one coloured.
        /// </summary>
        private void BtnUtokatKB_OnClick(object sender, RoutedEventArgs e)
        {
            ExtendedKeyboardOverlay = new ExtendedKeyboardOverlay(RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard(), RegisterLangdklass, () =>
            {
                ActiveKeyboard = LangdklassKeyboardControl;
                RegisterBiologiskLängdklasserVm.UpdateAllButtonColors(ActiveKeyboard);
                App.MainWindow.Focus();
            })
            {
                ShowInTaskbar = false
            };
            ActiveKeyboard = ExtendedKeyboardOverlay.LkKeyboardControl;
            RegisterBiologiskLängdklasserVm.UpdateAllButtonColors(ActiveKeyboard);
            ExtendedKeyboardOverlay.Show();
        }

        #region private methods

        /// <summary>
        /// When the view model reports true, all three weight grids are hidden; otherwise all three
        /// are shown.
        /// </summary>
        private void SetViktStatus()
        {
	        if (RegisterBiologiskLängdklasserVm.GetStatusForGridVikt())
	        {
		        GrdTotalvikt.Visibility = Visibility.Hidden;
		        GrdViktButtons.Visibility = Visibility.Hidden;
		        GrdStickprovsvikt.Visibility = Visibility.Hidden;
	        }
	        else
	        {
		        GrdTotalvikt.Visibility = Visibility.Visible;
		        GrdViktButtons.Visibility = Visibility.Visible;
		        GrdStickprovsvikt.Visibility = Visibility.Visible;
	        }
        }

        /// <summary>
        /// Setting Handled rejects the typed text. A dot or comma is accepted unless the box
        /// already holds both a dot and a comma; any other input must end in a digit.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var containsDot = false;

            if (e.Text == DotDelimiter || e.Text == CommaDelimiter)
            {
                if (!((TextBox)sender).Text.Contains(DotDelimiter) ||
                   !((TextBox)sender).Text.Contains(CommaDelimiter))
                {
                    containsDot = true;
                }
            }

            if (!(char.IsDigit(e.Text, e.Text.Length - 1) | containsDot))
            {
                e.Handled = true;
            }
        }

        private void SetKommentarStatus()
        {
            TxtKommentarStatus.Text = RegisterBiologiskLängdklasserVm.CheckIfBiologisktprovCommentExists() ? KommentarFinns : string.Empty;
        }

        private static decimal ConvertCmToMm(decimal langd)
        {
            langd = langd * 10;
            return langd;
        }

        /// <summary>
        /// Divides by ten and rounds midpoints to even, so 225 gives 22 and 235 gives 24.
        /// </summary>
        private static decimal ConvertMmToCm(decimal langd)
        {
            langd = Math.Round(langd / 10, MidpointRounding.ToEven);
            return langd;
        }

        /// <summary>
        /// Without arguments it registers class 0 once; keyboard, overlay and board paths pass the
        /// class. With selectedNumberOf 3 and a valid class, UpdateLangdklass and the chart
        /// increment each run three times, each using its own disease result. The latest-entry
        /// panel is shown and Refresh(false) runs even if validation fails.
        /// </summary>
        private void RegisterLangdklass(int selectedLangdklass = 0, int selectedNumberOf = 1)
        {
            HandleCursor.SetBusyState();
            GrdSenaste.Visibility = Visibility.Visible;
            var langdklass = selectedLangdklass;
            var numberOf = selectedNumberOf;
            if (RegisterBiologiskLängdklasserVm.ValidateLangdklass(langdklass))
            {
                for (var i = 0; i < numberOf; i++)
                {
                    var hasSjukdom = RegisterBiologiskLängdklasserVm.UpdateLangdklass(langdklass, ActiveKeyboard);
                    // Updating the chart here keeps Refresh(false) cheap: in graph view it returns
                    // early without redrawing.
                    LangdklassBarChart.IncrementLenghtClass(langdklass, hasSjukdom);
                }
            }
            
            Refresh(false);
        }

        private static bool IsInputFromMeasurmentBoard(object? sender)
        {
            return sender == null;
        }

        private void InitieraLangdklasser()
        {
            // The page keyboard becomes active and is initialised with the species' start class
            // and the selected standard, with RegisterLangdklass as its input callback.
            ActiveKeyboard = LangdklassKeyboardControl;
            var startLangdklass = RegisterBiologiskLängdklasserVm.GetStartLangdklassForArt();
            var selectedLangdstandard = RegisterBiologiskLängdklasserVm.GetSelectedLangdstandard();
            LangdklassKeyboardControl.InitLkKeyControl(selectedLangdstandard, RegisterLangdklass, startLangdklass);
            RegisterBiologiskLängdklasserVm.UpdateAllButtonColors(ActiveKeyboard);
        }

        private void ToggleStickprov(object sender)
        {
            var selected = ((CheckBox)sender).IsChecked;
            // A null IsChecked (indeterminate) counts as not selected, hiding the sample-weight
            // grid.
            var visibility = selected != null && (bool)selected;
            GrdStickprovsvikt.Visibility = visibility ? Visibility.Visible : Visibility.Hidden;
            RegisterBiologiskLängdklasserVm.UpdateStickprovSelected(visibility);
        }

        /// <summary>
        /// Puts the page in bar-chart mode; ToggelBorders relies on BorderMålbild being hidden here
        /// to know which mode is current.
        /// </summary>
        private void ResetDisplayMode()
        {
            BorderMålbild.Visibility = Visibility.Hidden;
            BorderGrapf.Visibility = Visibility.Visible;
            BorderInfo.Visibility = Visibility.Visible;
            TxtMode.Text = "Målbild individprovtagning";
        }

        /// <summary>
        /// BorderMålbild's visibility is the mode flag. Showing the overview uses Refresh(false),
        /// which redraws the target images; going back uses Refresh(true) so the chart is rebuilt
        /// from the view model.
        /// </summary>
        private void ToggelBorders()
        {
            if (BorderMålbild.Visibility == Visibility.Hidden)
            {
                BorderMålbild.Visibility = Visibility.Visible;
                BorderGrapf.Visibility = Visibility.Hidden;
                BorderInfo.Visibility = Visibility.Hidden;
                TxtMode.Text = Översikt;
                Refresh(false);
                return;
            }

            ResetDisplayMode();
            Refresh(true);
        }

        /// <summary>
        /// In graph view, a non-full refresh only does the button-driven reloads and returns
        /// without redrawing the chart, because RegisterLangdklass and BtnTabortSenaste already
        /// adjusted it. A full refresh also repaints keyboard colours, clears the chart and
        /// rebuilds it. In target-image view, fullReset does not matter: the target images are
        /// always recomputed and redrawn.
        /// </summary>
        private void Refresh(bool fullReset, bool refreshFromButton = false, bool includeContextRefresh = false)
        {
            if (refreshFromButton)
            {
                if (includeContextRefresh)
                {
                    RegisterBiologiskLängdklasserVm.Reload();
                }
                SetKommentarStatus();
                RegisterBiologiskLängdklasserVm.RefreshInfoData(RegisterBiologiskLängdklasserVm.SelectedBiologisktProv);
                RegisterBiologiskLängdklasserVm.InitMalbildsLista();
            }
            if (fullReset)
            {
                RegisterBiologiskLängdklasserVm.UpdateAllButtonColors(ActiveKeyboard);
            }
           
            if (BorderGrapf.Visibility == Visibility.Visible)
            {
                if (!fullReset)
                {
                    return;
                }

                LangdklassBarChart.Clear();
                RegisterBiologiskLängdklasserVm.RefreshBarchart(LangdklassBarChart);
                return;
            }
            RegisterBiologiskLängdklasserVm.RefreshMalbilderLocal();
            MalbildOverwiewControl.RefreshLkBarChart();
        }

        /// <summary>
        /// Styles are looked up by the enum's display name; if TryFindResource finds nothing, the
        /// button's Style becomes null.
        /// </summary>
        private void SetBtnSkadorStyle()
        {
            if (RegisterBiologiskLängdklasserVm.SkadorExists())
            {
                
                BtnSkada.Style = TryFindResource(ButtonStyle.VarningButton.GetDisplayName()) as Style;
                SkadaFangstText.Visibility = Visibility.Visible;

            }
            else
            {
                BtnSkada.Style = TryFindResource(ButtonStyle.InfoButton.GetDisplayName()) as Style;
                SkadaFangstText.Visibility = Visibility.Collapsed;
            }
        }

        #endregion private methods
    }
}
