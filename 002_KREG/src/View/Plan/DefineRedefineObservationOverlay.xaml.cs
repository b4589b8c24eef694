/*
 * Collects an observation number and two coordinates, each typed as degrees, minutes and minute
 * decimals in three boxes, checks them against BusinessRulesPlanObservation, and writes them into
 * a KregObservation. The constructor fills the boxes by splitting the stored "degrees
 * minutes.decimals" text, and Spara joins the parts back in that same form, so the two must stay
 * in step. Spara checks in order: the number parses, the number is allowed, all six parts are
 * digits, and both coordinates are valid. The first failure shows a warning and leaves the window
 * open. GetResult and GetLastAction hold the outcome once the window has closed.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using KREG.View.Overlays;
using KREG.ViewModels.Common;

namespace KREG.View.Plan
{
    /// <summary>
    /// Defines a new observation in a catch area by number and position, or redefines an existing
    /// one. The result is null after Avbryt.
    /// </summary>
    public partial class DefineRedefineObservationOverlay : Window, IOverlayGenericResult<KregObservation>
    {
        private const string DefineTitle = "Definiera observation";
        private const string RedefineTitle = "Omdefiniera observation";
        private const string ObsNrMissing = "Ange observationsnummer med siffror.";

        /// <summary>
        /// Fiske supplies the observations whose numbers are already taken and, for a new
        /// observation, its parent and FiskeId.
        /// </summary>
        private readonly KregFiske Fiske;
        private readonly KregObservation Observation;
        /// <summary>
        /// Its stations go to the number rule, and a new observation is placed in this area.
        /// </summary>
        private readonly AdwFangstomrade Fangstomrade;
        private KregObservation result;
        private OverlayLastAction lastAction;

        /// <summary>
        /// observation is null to define a new one; otherwise its number and position are shown
        /// and changed in place on Spara.
        /// </summary>
        public DefineRedefineObservationOverlay(KregFiske fiske, KregObservation observation, AdwFangstomrade fangstomrade)
        {
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;
            InitializeComponent();

            Fiske = fiske;
            Observation = observation;
            Fangstomrade = fangstomrade;

            TxtRubrik.Text = observation == null ? DefineTitle : RedefineTitle;
            // A new observation starts with every box empty.
            if (observation == null) return;
            TboxObsNummer.Text = observation.Nr?.ToString();
            // Each coordinate is split into the same three parts that Spara joins again, so an
            // unchanged value is saved back as it was loaded.
            TboxLatDegrees.Text = DegMinPart(observation.LatitudGradMinut, 0);
            TboxLatMinutes.Text = DegMinPart(observation.LatitudGradMinut, 1);
            TboxLatMinDecimals.Text = DegMinPart(observation.LatitudGradMinut, 2);
            TboxLongDegrees.Text = DegMinPart(observation.LongitudGradMinut, 0);
            TboxLongMinutes.Text = DegMinPart(observation.LongitudGradMinut, 1);
            TboxLongMinDecimals.Text = DegMinPart(observation.LongitudGradMinut, 2);
        }

        public KregObservation GetResult()
        {
            return result;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The window has no title bar (WindowStyle.None), so a left press anywhere on its
            // surface starts the drag instead.
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// "57 42.123" gives "57", "42" and "123" for parts 0, 1 and 2; a missing part gives "".
        /// </summary>
        private static string DegMinPart(string degMin, int part)
        {
            // Splitting on both separators means a value without decimals, such as "57 42", has
            // only two parts, so part 2 comes back empty.
            var parts = (degMin ?? string.Empty).Split(' ', '.');
            return part < parts.Length ? parts[part] : string.Empty;
        }

        private static bool IsDigits(string text)
        {
            // Empty text fails here, because All alone is true for an empty string, so every part
            // must be filled in, decimals included.
            return text.Length > 0 && text.All(char.IsDigit);
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Empty or non-numeric text stops here; whether the number is in range is left to the
            // rule below.
            if (!int.TryParse(TboxObsNummer.Text, out var obsNr))
            {
                ShowMessage(ObsNrMissing);
                return;
            }

            // The observation being redefined keeps its own number without counting as taken.
            var obsNrResult = BusinessRulesPlanObservation.CheckIfObsNrIsAllowed(obsNr, Fangstomrade.AdwStations,
                Fiske.KregObservationer.Where(o => o != Observation));
            if (!obsNrResult.Succeeded)
            {
                ShowMessage(obsNrResult.Message);
                return;
            }

            var lat = new[] { TboxLatDegrees.Text, TboxLatMinutes.Text, TboxLatMinDecimals.Text };
            var lng = new[] { TboxLongDegrees.Text, TboxLongMinutes.Text, TboxLongMinDecimals.Text };
            // The coordinate rule parses its input, so only digits are passed on to it.
            if (!lat.Concat(lng).All(IsDigits))
            {
                ShowMessage(BusinessRulesMessages.CoordinateValueOutOfRange);
                return;
            }
            // Both checks run, because the array is built before FirstOrDefault, but only the
            // first failure is shown, latitude before longitude.
            var coordinateResult = new[]
            {
                BusinessRulesPlanObservation.CheckIfValidCoordinate(lat[0], lat[1], lat[2]),
                BusinessRulesPlanObservation.CheckIfValidCoordinate(lng[0], lng[1], lng[2])
            }.FirstOrDefault(r => !r.Succeeded);
            if (coordinateResult != null)
            {
                ShowMessage(coordinateResult.Message);
                return;
            }

            // On redefine, the given object is changed in place. A new one is linked to Fiske and
            // the area, but this method does not add it to Fiske.KregObservationer.
            var observation = Observation ?? new KregObservation
            {
                KregFiske = Fiske,
                FiskeId = Fiske.Id,
                AdwFangstomrade = Fangstomrade,
                FangomradeId = Fangstomrade.FangomrId,
                // No station to take a name from (as CreateObservationFromStation does), so its number.
                Namn = obsNr.ToString()
            };
            observation.Nr = obsNr;
            // For example, 57, 42 and 123 give "57 42.123", the form that DegMinPart splits.
            observation.LatitudGradMinut = $"{lat[0]} {lat[1]}.{lat[2]}";
            observation.LongitudGradMinut = $"{lng[0]} {lng[1]}.{lng[2]}";
            // The decimal degrees come from the same parts, so both forms of the position describe
            // the same point.
            observation.LatitudDecimalGrader = BusinessRulesPlanObservation.ConvertDegMinToDegDecimal(lat[0], lat[1], lat[2]);
            observation.LongitudDecimalGrader = BusinessRulesPlanObservation.ConvertDegMinToDegDecimal(lng[0], lng[1], lng[2]);
            // Numbered as a station would be: 951 to 1000 are representative points.
            observation.ReprPunkt = BusinessRulesPlanObservation.CheckIfRepresentativePoint(obsNr).Succeeded ? 1 : 0;

            result = observation;
            lastAction = OverlayLastAction.Ok;
            Close();
        }

        private void BtnAvbryt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // A null result together with Abort tells the caller that nothing was defined or
            // changed.
            result = null;
            lastAction = OverlayLastAction.Abort;
            Close();
        }

        private static void ShowMessage(string message)
        {
            // ShowDialog blocks until the warning is dismissed, and the overlay then stays open so
            // the entry can be corrected.
            new MessageOverlay(message, MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
        }
    }
}
