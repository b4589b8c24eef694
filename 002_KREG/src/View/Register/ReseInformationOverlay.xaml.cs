/*
 * Collects a new trip (KregResa) for one fishing (KregFiske) in a modal, borderless dialog that
 * shades the main window while open. The constructor creates the trip with a default date and
 * binds the form to it. It also copies the selected fishing's planned gear and locks the gear
 * button, unless that gear is the "-" placeholder. Buttons open choice dialogs for field manager,
 * catch area and gear and store each pick on the trip. The catch-area list is narrowed to areas
 * that already have observations in this fishing. Save validates through the view model, asks for
 * confirmation when the date is not today, and records Submit. Cancel discards the trip and
 * records Cancel. Callers read GetLastAction and GetResult after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register.Interfaces;
using KREG.View.Overlays;


namespace KREG.View.Register
{
    /// <summary>
    ///     Interaction logic for ReseInformationOverlay.xaml
    /// </summary>
    public partial class ReseInformationOverlay : Window, IOverlayGenericResult<KregResa>
    {
        /// <summary>
        /// The gear value "-" means no fixed gear is planned, so the user must choose the gear.
        /// </summary>
        private const string DefaultRedskap = "-";
        private readonly IRegisterFiskeVm RegisterFiskeVm;
        private readonly IAdwFangstomradeService AdwFangstomradeService;
        private readonly IKregObservationService KregObservationService;

        private readonly KregFiske Fiske;
        private AdwPerson selectedFältansvarig;
        private AdwFangstomrade selectedFångstområde;
        private AdwRedskap selectedRedskap;
        /// <summary>
        /// Stays at its default if the window closes without Save or Cancel.
        /// </summary>
        private OverlayLastAction lastAction;
        public KregResa KregResa { get; set; }
        public ReseInformationOverlay(IRegisterFiskeVm registerFiskeVm, IAdwFangstomradeService adwFangstomradeService, IKregObservationService kregObservationService,
            KregFiske kregFiske)
        {
            // Owner must be set before showing, because CenterOwner positioning and the shading
            // handlers both rely on the main window.
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;

            InitializeComponent();
            RegisterFiskeVm = registerFiskeVm;
            AdwFangstomradeService = adwFangstomradeService;
            KregObservationService = kregObservationService;
            Fiske = kregFiske;
            // CreateNewResa reads DatePickerReseDatum.SelectedDate, so the picker must be
            // configured first; with no selection the trip date becomes DateTime.Now.
            InitDatepicker();
            //Initiera ny resa
            CreateNewResa(registerFiskeVm);
            // Bound after the trip exists so the form's bindings resolve against it.
            GridReseinformation.DataContext = KregResa;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        public KregResa GetResult()
        {
            return KregResa;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // With WindowStyle.None there is no title bar, so pressing the left button anywhere on
            // the window drags it.
            DragMove();
        }

        private void BtnFältansvarig_OnClick(object sender, RoutedEventArgs e)
        {
            // Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is Button btn)) return;

            HandleCursor.SetBusyState();
            selectedFältansvarig = SelectFältansvarig();
            // The previous pick is passed into the chooser, and whatever it returns is written
            // straight onto the trip.
            KregResa.FaltAnsvarig = selectedFältansvarig;
        }

        private void Redskap_OnTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is TextBlock txt)) return;
            HandleCursor.SetBusyState();
            // Re-evaluates the gear button each time the bound gear text updates.
            BtnRedskap.IsEnabled = SetButtonRedskapStatus();
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            // Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is Button btn)) return;

            HandleCursor.SetBusyState();

            // Materialized once so that All and BuildValidationMessage see the same results.
            var validationResult = RegisterFiskeVm.ValidateResa(KregResa).ToList();
            if (validationResult.All(v => v.Succeeded))
            {
                // Only the date part is compared; for example 09:00 and 15:00 on today's date
                // match and skip the question.
                if (KregResa.Datum.ToShortDateString() != DateTime.Now.ToShortDateString())
                {
                    var yesnoOverlay = new YesNoOverlay("Är du säker på att du inte vill använda dagens datum?")
                    { ShowInTaskbar = false };
                    yesnoOverlay.ShowDialog();
                    // Closes only on an explicit yes; no or dismiss returns to the form. A yes
                    // sets lastAction to Submit.
                    if (yesnoOverlay.DialogResult.HasValue)
                        if (yesnoOverlay.DialogResult.Value)
                        {
                            lastAction = OverlayLastAction.Submit;
                            Close();
                        }
                    return;
                }
                // A valid trip dated today closes immediately as Submit.
                lastAction = OverlayLastAction.Submit;
                Close();
                return;
            }

            // Any failed rule keeps the dialog open and shows the combined message.
            new MessageOverlay(RegisterFiskeVm.BuildValidationMessage(validationResult)
                .ToString(), MessageSeverity.Error)
            { ShowInTaskbar = false }.ShowDialog();
        }

        private void BtnAvbryt_OnClick(object sender, RoutedEventArgs e)
        {
            // Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is Button btn)) return;

            HandleCursor.SetBusyState();
            // Cleared so that GetResult returns null after a cancel.
            KregResa = null;
            lastAction = OverlayLastAction.Cancel;
            Close();
        }

        private void BtnFångstområde_OnClick(object sender, RoutedEventArgs e)
        {
            //Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is Button btn)) return;

            HandleCursor.SetBusyState();
            selectedFångstområde = SelectFangstomrade();
            // A dismissed chooser returns null, which clears the trip's catch area.
            KregResa.AdwFangstomrade = selectedFångstområde;
        }

        private void BtnRedskap_OnClick(object sender, RoutedEventArgs e)
        {
            //Cast sender till knappen för att lyssna på rätt event.
            if (!(sender is Button btn)) return;

            HandleCursor.SetBusyState();
            selectedRedskap = SelectRedskap();
            KregResa.AdwRedskap = selectedRedskap;
        }

        private AdwRedskap SelectRedskap()
        {
            HandleCursor.SetBusyState();
            // The fishing's planned gear and gear base type are passed to constrain the gear
            // choices.
            return
                AdwRedskapParameter.SelectRedskap(Fiske.AdwRedskap,
                    Fiske.AdwRedskapsgrundtyp);
        }

        private AdwPerson SelectFältansvarig()
        {
            HandleCursor.SetBusyState();
            // Only users in the FÄLTANSVARIG role are offered, with the current pick passed as the
            // preselection.
            return AdwpersonParameter.SelectUserByRole(selectedFältansvarig, SessionRole.FÄLTANSVARIG,
                ChoiceOverlayNames.ValjFaltansvarig.GetDisplayName());
        }

        private AdwFangstomrade SelectFangstomrade()
        {
            HandleCursor.SetBusyState();
            // Area ids seen in this fishing's observations, deduplicated; observations in areas 3,
            // 3 and 7 give [3, 7].
            var avaliableFangom =
                KregObservationService.GetAllFromFiske(Fiske.Id)
                    .Select(o => o.AdwFangstomrade.FangomrId)
                    .Distinct()
                    .ToList();

            // Areas are looked up for the fishing's AreaId, or 0 when it is null, and kept only if
            // observed. Each becomes a tuple of name, id text and the object itself, so the pick
            // can be recovered from Item3.
            IEnumerable<Tuple<string, string, object>> formattedFangstomrade =
                AdwFangstomradeService.GetAllFromArea(Fiske.AreaId.GetValueOrDefault())
                    .Where(f => avaliableFangom.Contains(f.FangomrId))
                    .ToList()
                    .Select(fangstomrade => new Tuple<string, string, object>(fangstomrade.FangomrNamn,
                        fangstomrade.FangomrId.ToString(), fangstomrade));

            // With nothing picked yet, all three tuple items are null.
            var currentlySelected = new Tuple<string, string, object>(selectedFångstområde?.FangomrNamn,
                selectedFångstområde?.FangomrId.ToString(), selectedFångstområde);

            var data = new ChoiceOverlayData(ChoiceOverlayNames.ValjFangstomrade.GetDisplayName(),
                formattedFangstomrade.ToList(), currentlySelected);
            var choiceOverlay = new ChoiceOverlay(data) { ShowInTaskbar = false };
            choiceOverlay.ShowDialog();
            if (choiceOverlay.GetResult() == null) return null;

            // The `as` cast yields null if Item3 is not an AdwFangstomrade.
            return choiceOverlay.GetResult().Item3 as AdwFangstomrade;
        }

        private void InitDatepicker()
        {
            // Limits the dates the calendar displays to the range 1980-01-01 to 2100-01-01.
            DatePickerReseDatum.DisplayDateStart = new DateTime(1980, 1, 1);
            DatePickerReseDatum.DisplayDateEnd = new DateTime(2100, 1, 1);
        }


        private bool SetButtonRedskapStatus()
        {
            // Enabled when no fishing or gear is set, or the gear is "-"; this is the inverse of
            // UsePlannedRedskap.
            if (RegisterFiskeVm.SelectedFiske?.AdwRedskap != null)
                return RegisterFiskeVm.SelectedFiske?.AdwRedskap.Redskap == DefaultRedskap;

            return true;
        }


        private void CreateNewResa(IRegisterFiskeVm registerFiskeVm)
        {
            KregResa = new KregResa
            {
                Datum = DatePickerReseDatum.SelectedDate ?? DateTime.Now
            };

            // A real planned gear is copied onto the trip and the button is locked, so the user
            // cannot change it.
            if (UsePlannedRedskap())
            {
                KregResa.AdwRedskap = registerFiskeVm.SelectedFiske.AdwRedskap;
                BtnRedskap.IsEnabled = false;
            }
            else
                BtnRedskap.IsEnabled = true;
        }

        private bool UsePlannedRedskap()
        {
            // True only when the selected fishing has gear other than "-".
            if (RegisterFiskeVm.SelectedFiske?.AdwRedskap != null)
                return RegisterFiskeVm.SelectedFiske?.AdwRedskap.Redskap != DefaultRedskap;

            return false;
        }
    }
}
