/*
 * Backs the trip's environment registration: the user picks an observation point for the trip,
 * then reads and edits the läggning and vittjning records attached to it. Selecting an observation
 * sets SelectedReseObservation, which every tab loader and editor needs. The Load methods then set
 * OmgivningsData, and each tab's Add and Select methods write into whichever record was loaded
 * last. GetOmgivningsData finds or creates the record for an occasion, seeding it with the
 * fishing's planned parameters. Most edits change the entity, commit the unit of work at once, and
 * only then update the bound collections; input comes from modal overlays, and a cancelled overlay
 * changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GPSPrivobex;
using GPSPrivobex.Enums;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.Services.Services.Interfaces.Database;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Register.Interfaces;
using PropertyChanged;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// Environment data of the observations of one trip: position, läggning and vittjning
    /// parameters, fishing time and gear count, substrate, vegetation, gear damage and
    /// disturbance. Every change is saved at once.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegisterOmgivningVm : IRegisterOmgivningVm
    {
        /// <summary>
        /// Text of the first gear-part choice; that choice carries a null item, which AddRedskada
        /// and AddStorning read as the whole gear.
        /// </summary>
        private const string HelaRedskapet = "Hela redskapet";
        private const string ValjPosition = "Välj position";
        private const string Ursprunglig = "Ursprunglig position";
        private const string IngenGpsPosition = "Ingen position från GPS.";
        private const string KanInteTaBortObservation = "Observationen kan inte tas bort. Det finns individprovtagningar kopplade till den.";
        private const string TaBortObservation = "Observationen och all registrerad data för den tas bort från resan. Fortsätt?";
        /// <summary>
        /// Upper bound for a single cover percentage, passed to AskNumber for substrate and
        /// tree-algae cover.
        /// </summary>
        private const decimal MaxTackningsgrad = 100;
        /// <summary>
        /// Bounds for the summed substrate cover in ValidateSubstrat; the sum may pass 100 by up to
        /// 10, e.g. 60 + 45 = 105 passes while 60 + 30 = 90 warns.
        /// </summary>
        private const int MinTotalTackningsgrad = 100;
        private const int MaxTotalTackningsgrad = 110;
        /// <summary>
        /// Threshold for IsClose; in RedefineObsPos, a position nearer than this to another point
        /// is used only with the user's consent.
        /// </summary>
        private const double CloseDistanceInMeters = 100;

        private readonly IKregObservationService KregObservationService;
        private readonly IKregReseObservationService KregReseObservationService;
        private readonly IKregBatchService KregBatchService;
        private readonly IKregOmgivningsDataService KregOmgivningsDataService;
        private readonly IKregOmgivningsRedskapSkadaService KregOmgivningsRedskapSkadaService;
        private readonly IKregOmgivningsStorningService KregOmgivningsStorningService;
        private readonly IKregOmgivningsSubstratService KregOmgivningsSubstratService;
        private readonly IKregOmgivningsVegetationService KregOmgivningsVegetationService;
        private readonly IKregKommentarService KregKommentarService;
        private readonly IAdwOmgivningsDefaultDataService AdwOmgivningsDefaultDataService;
        private readonly IAdwRedskapDetaljService AdwRedskapDetaljService;
        private readonly IAdwSkadetypService AdwSkadetypService;
        private readonly IAdwStorningstypService AdwStorningstypService;
        private readonly IAdwOrsakService AdwOrsakService;
        private readonly IAdwVegetationKarteringsmetodService AdwVegetationKarteringsmetodService;
        private readonly IAdwVegetationInventeringsmetodService AdwVegetationInventeringsmetodService;
        private readonly IAdwPavextAlgtypService AdwPavextAlgtypService;
        private readonly IGpsPrivobexService GpsPrivobexService;
        private readonly IHandleKommentarer HandleKommentarer;
        /// <summary>
        /// Commits the unit of work; called right after each entity change so edits are stored at
        /// once. The returned count is not used.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        private KregObservation selectedObservation;
        /// <summary>
        /// Last GPS response that had both coordinates; a failed read leaves the previous one in
        /// place, so RedefineObsPos reuses it without reading the GPS again.
        /// </summary>
        private GpsResponse gpsPosition;

        public KregFiske Fiske { get; set; }
        public KregResa Resa { get; set; }

        public ObservableCollection<KregObservation> ReseObservationer { get; set; }
        /// <summary>
        /// Observations of the catch area not yet on this trip; the bool is true when another trip
        /// to the area already uses it.
        /// </summary>
        public ObservableCollection<Tuple<KregObservation, bool>> AvaliableObservations { get; set; }

        /// <summary>
        /// Choosing an observation looks up its link to the trip and shows the position used on
        /// this trip.
        /// </summary>
        public KregObservation SelectedObservation
        {
            get => selectedObservation;
            set
            {
                selectedObservation = value;
                // Null clears the trip link and, through the two lines below, the shown position
                // too.
                SelectedReseObservation = value == null ? null : KregReseObservationService.GetFromObsAndResa(value, Resa);
                Latitud = SelectedReseObservation?.LatitudGradMinut;
                Longitud = SelectedReseObservation?.LongitudGradMinut;
            }
        }

        /// <summary>
        /// Link between the selected observation and this trip; tab loaders and editors return
        /// early while it is null.
        /// </summary>
        public KregReseObservation SelectedReseObservation { get; set; }

        /// <summary>
        /// The data (läggning or vittjning) the open tab shows.
        /// </summary>
        public KregOmgivningsData OmgivningsData { get; set; }

        /// <summary>
        /// Hydrology parameters of the loaded record; MeteoParametrar holds every other category.
        /// </summary>
        public ObservableCollection<KregOmgivningsDataParameter> HydroParametrar { get; set; }
        public ObservableCollection<KregOmgivningsDataParameter> MeteoParametrar { get; set; }
        public ObservableCollection<KregOmgivningsRedskapSkada> RedskapSkador { get; set; }
        public ObservableCollection<KregOmgivningsStorning> Storningar { get; set; }
        public ObservableCollection<KregOmgivningsSubstrat> Substrat { get; set; }
        public ObservableCollection<KregOmgivningsVegetation> Vegetation { get; set; }

        /// <summary>
        /// The position shown under the observations: the observation's on this trip, or the last
        /// one read from the GPS.
        /// </summary>
        public string Latitud { get; set; }
        public string Longitud { get; set; }

        /// <summary>
        /// A snapshot (ögonblicksbild) is a point in time; every other time type is a duration.
        /// </summary>
        public TidTypFormat TidTypFormat =>
            Fiske.AdwTidtyp?.TidtypId == (int)TidTyp.ogonblicksbild ? TidTypFormat.Klockslag : TidTypFormat.TimIntervall;

        /// <summary>
        /// Fiske and Resa must be set and every collection created before LoadObservations runs,
        /// because it reads both and refills the collections in place. The unit of work is kept
        /// only as its Complete method.
        /// </summary>
        public RegisterOmgivningVm(KregFiske fiske, KregResa resa, IUnitOfWork unitOfWork,
            IKregObservationService kregObservationService, IKregReseObservationService kregReseObservationService,
            IKregBatchService kregBatchService, IKregOmgivningsDataService kregOmgivningsDataService,
            IKregOmgivningsRedskapSkadaService kregOmgivningsRedskapSkadaService, IKregOmgivningsStorningService kregOmgivningsStorningService,
            IKregOmgivningsSubstratService kregOmgivningsSubstratService, IKregOmgivningsVegetationService kregOmgivningsVegetationService,
            IKregKommentarService kregKommentarService, IAdwOmgivningsDefaultDataService adwOmgivningsDefaultDataService,
            IAdwRedskapDetaljService adwRedskapDetaljService, IAdwSkadetypService adwSkadetypService,
            IAdwStorningstypService adwStorningstypService, IAdwOrsakService adwOrsakService,
            IAdwVegetationKarteringsmetodService adwVegetationKarteringsmetodService,
            IAdwVegetationInventeringsmetodService adwVegetationInventeringsmetodService,
            IAdwPavextAlgtypService adwPavextAlgtypService, IGpsPrivobexService gpsPrivobexService,
            IHandleKommentarer handleKommentarer)
        {
            Fiske = fiske;
            Resa = resa;
            UnitOfWorkComplete = unitOfWork.Complete;
            KregObservationService = kregObservationService;
            KregReseObservationService = kregReseObservationService;
            KregBatchService = kregBatchService;
            KregOmgivningsDataService = kregOmgivningsDataService;
            KregOmgivningsRedskapSkadaService = kregOmgivningsRedskapSkadaService;
            KregOmgivningsStorningService = kregOmgivningsStorningService;
            KregOmgivningsSubstratService = kregOmgivningsSubstratService;
            KregOmgivningsVegetationService = kregOmgivningsVegetationService;
            KregKommentarService = kregKommentarService;
            AdwOmgivningsDefaultDataService = adwOmgivningsDefaultDataService;
            AdwRedskapDetaljService = adwRedskapDetaljService;
            AdwSkadetypService = adwSkadetypService;
            AdwStorningstypService = adwStorningstypService;
            AdwOrsakService = adwOrsakService;
            AdwVegetationKarteringsmetodService = adwVegetationKarteringsmetodService;
            AdwVegetationInventeringsmetodService = adwVegetationInventeringsmetodService;
            AdwPavextAlgtypService = adwPavextAlgtypService;
            GpsPrivobexService = gpsPrivobexService;
            HandleKommentarer = handleKommentarer;

            ReseObservationer = new ObservableCollection<KregObservation>();
            AvaliableObservations = new ObservableCollection<Tuple<KregObservation, bool>>();
            HydroParametrar = new ObservableCollection<KregOmgivningsDataParameter>();
            MeteoParametrar = new ObservableCollection<KregOmgivningsDataParameter>();
            RedskapSkador = new ObservableCollection<KregOmgivningsRedskapSkada>();
            Storningar = new ObservableCollection<KregOmgivningsStorning>();
            Substrat = new ObservableCollection<KregOmgivningsSubstrat>();
            Vegetation = new ObservableCollection<KregOmgivningsVegetation>();
            // Fills the observation lists at once; nothing is selected yet, so the tabs load no
            // record.
            LoadObservations();
        }

        #region Observations

        /// <summary>
        /// Adds a planned observation to the trip, or selects it when it is already on the trip.
        /// </summary>
        public void SelectObsForResa(Tuple<KregObservation, bool> avaliableObservation)
        {
            var observation = avaliableObservation.Item1;
            // An observation already on the trip skips creation and is only selected.
            if (KregReseObservationService.GetFromObsAndResa(observation, Resa) == null)
            {
                // The new link starts with the planned position in both formats, decimal degrees
                // and degree-minute text.
                var reseObservation = KregReseObservationService.Create(observation, Resa);
                reseObservation.LatitudGradMinut = observation.LatitudGradMinut;
                reseObservation.LongitudGradMinut = observation.LongitudGradMinut;
                reseObservation.LatitudDecimalGrader = observation.LatitudDecimalGrader;
                reseObservation.LongitudDecimalGrader = observation.LongitudDecimalGrader;
                KregReseObservationService.Add(reseObservation);
                // Saved, then the lists are rebuilt so they reflect the new link.
                UnitOfWorkComplete();
                LoadObservations();
            }

            // Set last, after the link has been added and saved, so the setter's lookup and the
            // shown position refer to it.
            SelectedObservation = observation;
        }

        /// <summary>
        /// An observation with individual samples stays; otherwise it leaves the trip, with its
        /// data, once the user agrees.
        /// </summary>
        public void DeleteObservation()
        {
            if (SelectedReseObservation == null) return;
            // Individual samples in batches tied to this link block removal outright; the user is
            // not asked.
            if (KregBatchService.ExistsBatchesWithIndividerAssociatedWithObservation(SelectedReseObservation))
            {
                ShowMessage(KanInteTaBortObservation, MessageSeverity.Warning);
                return;
            }
            if (!AskYesNo(TaBortObservation)) return;

            // Only the link to this trip is removed; the observation itself is not.
            KregReseObservationService.Remove(SelectedReseObservation);
            UnitOfWorkComplete();
            // Clearing the selection also clears the trip link and the shown position before the
            // lists are rebuilt.
            SelectedObservation = null;
            LoadObservations();
        }

        public void SaveSelectedObservation()
        {
            // Commits whatever changes are pending in the unit of work; nothing is validated
            // first.
            UnitOfWorkComplete();
        }

        #endregion Observations

        #region Position

        /// <summary>
        /// Runs on the GPS worker thread when autoupdating, so the result is handed to the
        /// Dispatcher. Only a manual read reports a missing position.
        /// </summary>
        public void GetCurrentPosition(bool gpsAutoUpdateEnabled)
        {
            // The GPS call runs on the calling thread; only the handling of its result is
            // marshalled.
            var response = GpsPrivobexService.GetCurrentPosition();
            // Invoke waits for the delegate to finish, so a caller such as RedefineObsPos sees
            // gpsPosition updated when this method returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A response missing either coordinate counts as no position; gpsPosition keeps
                // its earlier value.
                if (string.IsNullOrEmpty(response?.Latitude) || string.IsNullOrEmpty(response.Longitude))
                {
                    // The GPS's own status text is shown only when it reports that no GPS was
                    // found; other failures, including a null response, get the generic text.
                    if (!gpsAutoUpdateEnabled)
                        ShowMessage(response?.ResponseStatus == GpsResponseStatus.NoGpsFound.GetDisplayName() ? response.ResponseStatus : IngenGpsPosition, MessageSeverity.Warning);
                    return;
                }
                // Cached for RedefineObsPos; the shown position switches to the raw GPS text until
                // an observation is selected or moved.
                gpsPosition = response;
                Latitud = response.Latitude;
                Longitud = response.Longitude;
            });
        }

        /// <summary>
        /// Moves the observation, on this trip only, to the GPS position. The same position
        /// elsewhere is refused; one closer than 100 m is used only if the user agrees.
        /// </summary>
        public void RedefineObsPos()
        {
            if (SelectedReseObservation == null) return;
            // The GPS is read only when nothing is cached; a cached position, however old, is used
            // as is.
            if (gpsPosition == null) GetCurrentPosition(false);
            // Still null means the read failed, and the manual read above has already told the
            // user.
            if (gpsPosition == null) return;

            // Converted once, so the checks below compare decimal degrees with the stored
            // LatitudDecimalGrader and LongitudDecimalGrader values.
            var latitud = ToDegDecimal(gpsPosition.Latitude);
            var longitud = ToDegDecimal(gpsPosition.Longitude);
            var reseDatum = Resa.DateNoTimeResa;
            // Other points of this trip, compared by their current, possibly moved, position.
            var andraReseObservationer = Resa.KregReseObservationer.Where(ro => ro != SelectedReseObservation).ToList();
            // Other observations of the fishing, compared by their planned position.
            var andraObservationer = Fiske.KregObservationer.Where(o => o != SelectedObservation).ToList();

            // Checks run in this order: exact match on this trip, exact match in the fishing,
            // close on this trip, close in the fishing. Exact matches are refused; close ones only
            // need a Yes.
            if (andraReseObservationer.Any(ro => ro.LatitudDecimalGrader == latitud && ro.LongitudDecimalGrader == longitud))
            {
                ShowMessage(BusinessRulesMessages.OmdefinieradPunktForResaAlreadyExists(reseDatum), MessageSeverity.Warning);
                return;
            }
            if (andraObservationer.Any(o => o.LatitudDecimalGrader == latitud && o.LongitudDecimalGrader == longitud))
            {
                ShowMessage(BusinessRulesMessages.OmdefinieradPunktAlreadyExists(), MessageSeverity.Warning);
                return;
            }

            // Only the first close point of each set is reported, and one No answer cancels the
            // move.
            var naraResa = andraReseObservationer.FirstOrDefault(ro => IsClose(ro.LatitudDecimalGrader, ro.LongitudDecimalGrader, latitud, longitud));
            if (naraResa != null && !AskYesNo(BusinessRulesMessages.ClosePunktForResaAlreadyExists(reseDatum, naraResa.LatitudGradMinut, naraResa.LongitudGradMinut)))
                return;
            var naraFiske = andraObservationer.FirstOrDefault(o => IsClose(o.LatitudDecimalGrader, o.LongitudDecimalGrader, latitud, longitud));
            if (naraFiske != null && !AskYesNo(BusinessRulesMessages.ClosePunktForFiskeAlreadyExists(naraFiske.LatitudGradMinut, naraFiske.LongitudGradMinut)))
                return;

            // true marks the trip link as moved away from its planned position.
            SetPosition(true, latitud, longitud);
        }

        /// <summary>
        /// Offers the observation's planned position and the positions it was moved to on other
        /// trips.
        /// </summary>
        public void SelectPreDefPos()
        {
            if (SelectedReseObservation == null) return;
            // The planned position comes first and carries the observation itself, so the switch
            // below can tell it from another trip's position.
            var choices = new List<Tuple<string, string, object>>
            {
                new Tuple<string, string, object>(Ursprunglig, SelectedObservation.LatitudGradMinut + " " + SelectedObservation.LongitudGradMinut, SelectedObservation)
            };
            // Positions that any trip moved this observation to and that have both coordinates.
            // Grouping on the coordinate pair keeps one entry per distinct position, the first
            // found, labelled with that trip's date.
            choices.AddRange(SelectedObservation.KregReseObservation
                .Where(ro => ro.OmdefinieradKoordinat && ro.LatitudDecimalGrader.HasValue && ro.LongitudDecimalGrader.HasValue)
                .GroupBy(ro => new { ro.LatitudDecimalGrader, ro.LongitudDecimalGrader })
                .Select(g => g.First())
                .Select(ro => new Tuple<string, string, object>(ro.KregResa?.DateNoTimeResa, ro.LatitudGradMinut + " " + ro.LongitudGradMinut, ro)));

            // A cancelled dialog returns null, which matches neither case and leaves the position
            // unchanged.
            var choice = Choose(ValjPosition, choices, null);
            switch (choice)
            {
                case KregObservation observation:
                    // Going back to the planned position clears the moved flag.
                    SetPosition(false, observation.LatitudDecimalGrader, observation.LongitudDecimalGrader);
                    break;
                case KregReseObservation reseObservation:
                    // Reusing another trip's position still counts as moved on this one; unlike
                    // RedefineObsPos, no duplicate or distance check is made.
                    SetPosition(true, reseObservation.LatitudDecimalGrader, reseObservation.LongitudDecimalGrader);
                    break;
            }
        }

        #endregion Position

        #region Tabs

        /// <summary>
        /// Läggning and vittjning each have their own data for the observation, created on first
        /// use with the parameters planned for the observation type.
        /// </summary>
        public void LoadParamLists(CollectionOpportunity collectionOpportunity)
        {
            // Also becomes the record that the parameter tab edits; with no selection it is null
            // and both lists are emptied.
            OmgivningsData = GetOmgivningsData(collectionOpportunity);
            // Hydrology goes to one list and every other category to the other, so each parameter
            // appears in exactly one.
            Refill(HydroParametrar, OmgivningsData?.KregOmgivningsDataParametrar.Where(p => p.AdwOmgivningsdatatyp.OmgKategori == EnvironmentalCategory.Hydrologi));
            Refill(MeteoParametrar, OmgivningsData?.KregOmgivningsDataParametrar.Where(p => p.AdwOmgivningsdatatyp.OmgKategori != EnvironmentalCategory.Hydrologi));
        }

        /// <summary>
        /// Fishing time and gear count are kept on the läggning data, which the canvas loads
        /// first.
        /// </summary>
        public void LoadObsInfo()
        {
            // Only sets OmgivningsData; the fishing time and gear count editors fetch the läggning
            // record themselves.
            OmgivningsData = GetOmgivningsData(CollectionOpportunity.Laggning);
        }

        /// <summary>
        /// Damage and disturbance are found when the gear is lifted, so they belong to vittjning.
        /// </summary>
        public void LoadSkadaStorning()
        {
            // Switching OmgivningsData to the vittjning record makes AddRedskada and AddStorning
            // attach to it, because the Add methods use the record loaded last.
            OmgivningsData = GetOmgivningsData(CollectionOpportunity.Vittjning);
            Refill(RedskapSkador, OmgivningsData?.KregOmgivningsRedskapSkador);
            Refill(Storningar, OmgivningsData?.KregOmgivningsStorningar);
        }

        public void LoadSubstratVegetation()
        {
            // Substrate and vegetation belong to the läggning record; this tab's Add and Select
            // methods write to it through OmgivningsData.
            OmgivningsData = GetOmgivningsData(CollectionOpportunity.Laggning);
            Refill(Substrat, OmgivningsData?.KregOmgivningsSubstrat);
            Refill(Vegetation, OmgivningsData?.KregOmgivningsVegetation);
        }

        #endregion Tabs

        #region Parameters

        /// <summary>
        /// The value is checked against the parameter's range; the overlay asks before it keeps a
        /// value outside it.
        /// </summary>
        public void EditParam(KregOmgivningsDataParameter omgParam)
        {
            if (omgParam == null) return;
            var typ = omgParam.AdwOmgivningsdatatyp;
            // The parameter type supplies the name, the unit and the min/max range handed to the
            // overlay's validation.
            var overlay = new NumericInputOverlay(omgParam.Varde, typ.OmgdtypNamn, typ.OmgdtypEnhet,
                validationFunc: BusinessRulesRegisterFiske.ValidateRange, validationMinValue: typ.MinVarde, validationMaxValue: typ.MaxVarde)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Closing without Save, or declining an out-of-range value, keeps the old value.
            if (overlay.GetLastAction() != OverlayLastAction.Save || overlay.GetStatus() == ProvStatus.SAVE_CANCELED) return;
            // The overlay's status is stored with the value, so an accepted out-of-range value
            // keeps the status the overlay gave it.
            SaveParameterValue(omgParam, overlay.GetResult(), overlay.GetStatus());
        }

        /// <summary>
        /// For callers without a status; the value is taken as VALID.
        /// </summary>
        public void SaveParameterValue(KregOmgivningsDataParameter omgParam, decimal? value)
        {
            SaveParameterValue(omgParam, value, ProvStatus.VALID);
        }

        public void SaveParameterValue(KregOmgivningsDataParameter omgParam, decimal? value, ProvStatus status)
        {
            if (omgParam == null) return;
            omgParam.Varde = value;
            // Clearing the value resets the status to NotSpecified, whatever status was passed.
            omgParam.Status = value.HasValue ? status : ProvStatus.NotSpecified;
            UnitOfWorkComplete();
        }

        #endregion Parameters

        #region Obsinfo

        /// <summary>
        /// Clock time of the fishing, for time types that are a point in time.
        /// </summary>
        public void SelectTime()
        {
            // Always the läggning record of the selected link, created on first use, whichever tab
            // loaded OmgivningsData.
            var data = GetOmgivningsData(CollectionOpportunity.Laggning);
            if (data == null) return;
            // Opens on the stored time, or on the trip date when none is set yet.
            var overlay = new DateTimePickerOverlay(data.FiskeTidKlockslag ?? Resa.Datum) { ShowInTaskbar = false };
            overlay.ShowDialog();
            var result = overlay.GetResult();
            // A default DateTime result is taken as cancel.
            if (result.DateTime == default(DateTime)) return;
            data.FiskeTidKlockslag = result.DateTime;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Fishing time as a number of the fishing's time unit.
        /// </summary>
        public void SelectTimeClock()
        {
            var data = GetOmgivningsData(CollectionOpportunity.Laggning);
            if (data == null) return;
            // The fishing's time type name is shown as the unit; no upper limit is passed.
            var value = AskNumber(data.FiskeTid, ChoiceOverlayNames.Fisketid.GetDisplayName(), Fiske.AdwTidtyp?.TidtypNamn, null);
            if (value == null) return;
            // The cast drops any fraction; the overlay in AskNumber is set up for whole numbers.
            data.FiskeTid = (int)value;
            UnitOfWorkComplete();
        }

        public void SelectAntalRedskap()
        {
            // Gear count is stored on the läggning record, like the fishing time, with no upper
            // limit.
            var data = GetOmgivningsData(CollectionOpportunity.Laggning);
            if (data == null) return;
            var value = AskNumber(data.AntalRedskap, ChoiceOverlayNames.AntalRedskap.GetDisplayName(), null, null);
            if (value == null) return;
            data.AntalRedskap = (int)value;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Tells which observations of the trip lack fishing time or gear count.
        /// </summary>
        public void CheckObsInfoRegistered()
        {
            var messages = new List<string>();
            // Checks every observation on the trip, not only the selected one, and reads only
            // läggning records that already exist; none are created here.
            foreach (var reseObservation in Resa.KregReseObservationer)
            {
                var data = reseObservation.KregOmgivningsData.FirstOrDefault(d => d.InsamlingsTillfalle == CollectionOpportunity.Laggning);
                var obsNumName = reseObservation.KregObservation.Nr + " " + reseObservation.KregObservation.Namn;
                // Either a duration or a clock time satisfies the fishing-time check; a link with
                // no läggning record gets both messages, since data is null.
                if (data?.FiskeTid == null && data?.FiskeTidKlockslag == null)
                    messages.Add(BusinessRulesMessages.NoFisketidRegistered(obsNumName));
                if (data?.AntalRedskap == null)
                    messages.Add(BusinessRulesMessages.NoAntalRedskapRegistered(obsNumName));
            }
            // All gaps are shown together in one warning, one per line; when there are none,
            // nothing is shown.
            if (messages.Any())
                ShowMessage(string.Join(Environment.NewLine, messages), MessageSeverity.Warning);
        }

        public void DisplayAndEditComment()
        {
            var data = GetOmgivningsData(CollectionOpportunity.Laggning);
            if (data == null) return;
            // Comments hang on the läggning record, and the commit follows whether or not anything
            // was edited.
            HandleKommentarer.DisplayAndEditKommentarer(data);
            UnitOfWorkComplete();
        }

        public bool CheckIfOmgivningsdataCommentExists()
        {
            // Short-circuits, so the service is never asked about a null link.
            return SelectedReseObservation != null && KregKommentarService.KommentarExistUnderReseObs(SelectedReseObservation);
        }

        #endregion Obsinfo

        #region Skada/Störning

        public void AddRedskada()
        {
            // Uses whichever record was loaded last, normally the vittjning one from
            // LoadSkadaStorning.
            if (OmgivningsData == null) return;
            // One dialog collects gear part, damage type and cause. The result is keyed by each
            // field's display title, so the same titles are used below to read it back.
            var result = AskMultiParam(ChoiceOverlayNames.NySkada.GetDisplayName(),
                RedskapsdetaljData(),
                ChoiceData(ChoiceOverlayNames.Skadetyp.GetDisplayName(), AdwSkadetypService.GetAll().Select(s => Choice(s.SktypNamn, s.SktypInfo, s))),
                ChoiceData(ChoiceOverlayNames.Orsak.GetDisplayName(), AdwOrsakService.GetAll().Select(o => Choice(o.OrsNamn, o.OrsInfo, o))));
            // Null means the dialog was cancelled.
            if (result == null) return;

            // A field left empty gives null here; the whole-gear choice gives a tuple whose item
            // is null.
            var redskapsdetalj = result[ChoiceOverlayNames.Redskapsdetalj.GetDisplayName()] as Tuple<string, string, object>;
            // HelaRedskapet is true only for the whole-gear choice. With no gear choice, both the
            // part and the flag stay unset, and the validation rules decide whether that is
            // allowed.
            var skada = new KregOmgivningsRedskapSkada
            {
                KregOmgivningsData = OmgivningsData,
                AdwRedskapsdetalj = redskapsdetalj?.Item3 as AdwRedskapsdetalj,
                HelaRedskapet = redskapsdetalj != null && redskapsdetalj.Item3 == null,
                AdwSkadetyp = (result[ChoiceOverlayNames.Skadetyp.GetDisplayName()] as Tuple<string, string, object>)?.Item3 as AdwSkadetyp,
                AdwOrsak = (result[ChoiceOverlayNames.Orsak.GetDisplayName()] as Tuple<string, string, object>)?.Item3 as AdwOrsak
            };
            if (!IsValid(BusinessRulesPlanOmgivning.ValidateOmgivningsSkada(skada))) return;

            // Added to the record and committed before it is shown; if the commit throws, the list
            // on screen is not changed.
            OmgivningsData.KregOmgivningsRedskapSkador.Add(skada);
            UnitOfWorkComplete();
            RedskapSkador.Add(skada);
        }

        public void AddStorning()
        {
            if (OmgivningsData == null) return;
            var result = AskMultiParam(ChoiceOverlayNames.NyStörning.GetDisplayName(),
                RedskapsdetaljData(),
                ChoiceData(ChoiceOverlayNames.Störningstyp.GetDisplayName(), AdwStorningstypService.GetAll().Select(s => Choice(s.StorntypNamn, s.StorntypInfo, s))));
            if (result == null) return;

            // Same gear-part handling as AddRedskada: the tuple's item decides between a part and
            // the whole gear.
            var redskapsdetalj = result[ChoiceOverlayNames.Redskapsdetalj.GetDisplayName()] as Tuple<string, string, object>;
            var storning = new KregOmgivningsStorning
            {
                KregOmgivningsData = OmgivningsData,
                AwdRedskapsdetalj = redskapsdetalj?.Item3 as AdwRedskapsdetalj,
                HelaRedskapet = redskapsdetalj != null && redskapsdetalj.Item3 == null,
                AdwStorningstyp = (result[ChoiceOverlayNames.Störningstyp.GetDisplayName()] as Tuple<string, string, object>)?.Item3 as AdwStorningstyp
            };
            if (!IsValid(BusinessRulesPlanOmgivning.ValidateOmgivningsStorning(storning))) return;

            // Same order as for damage: entity, then commit, then the shown list.
            OmgivningsData.KregOmgivningsStorningar.Add(storning);
            UnitOfWorkComplete();
            Storningar.Add(storning);
        }

        public void DeleteRedskapSkada(KregOmgivningsRedskapSkada redskapSkada)
        {
            if (redskapSkada == null) return;
            // Removed by Id through the service rather than from the record's collection; the
            // shown list follows after the commit.
            KregOmgivningsRedskapSkadaService.Remove(redskapSkada.Id);
            UnitOfWorkComplete();
            RedskapSkador.Remove(redskapSkada);
        }

        public void DeleteStorning(KregOmgivningsStorning storning)
        {
            if (storning == null) return;
            KregOmgivningsStorningService.Remove(storning.Id);
            UnitOfWorkComplete();
            Storningar.Remove(storning);
        }

        #endregion Skada/Störning

        #region Substrat/Vegetation

        public void AddSubstrat()
        {
            if (OmgivningsData == null) return;
            // Substrate types are the default environment data types of the Substrat category;
            // each choice carries the type itself.
            var substratTyper = AdwOmgivningsDefaultDataService.GetAllByCategory(EnvironmentalCategory.Substrat)
                .Select(s => Choice(s.OmgdtypNamn, s.OmgdtypInfo, s));
            var substratTyp = Choose(ChoiceOverlayNames.NyttSubstrat.GetDisplayName(), substratTyper.ToList(), null) as AdwOmgivningsdatatyp;
            // A cancel, or a choice that is not a type, stops before the cover is asked for.
            if (substratTyp == null) return;
            // Cover is asked for on its own, from 0 to 100 %; the total across substrates is
            // checked only later, in ValidateSubstrat.
            var tackningsgrad = AskNumber(null, ChoiceOverlayNames.Tackningsgrad.GetDisplayName(), "%", MaxTackningsgrad);
            if (tackningsgrad == null) return;

            // Both the type and its id are set on the new row.
            var substrat = new KregOmgivningsSubstrat
            {
                KregOmgivningsData = OmgivningsData,
                SubstratTyp = substratTyp,
                SubstratTypId = substratTyp.OmgdtypId,
                Tackningsgrad = (int)tackningsgrad
            };
            if (!IsValid(BusinessRulesPlanOmgivning.ValidateOmgivningsSubstrat(substrat))) return;

            OmgivningsData.KregOmgivningsSubstrat.Add(substrat);
            UnitOfWorkComplete();
            Substrat.Add(substrat);
        }

        public void DeleteSubstrat(KregOmgivningsSubstrat tag)
        {
            if (tag == null) return;
            KregOmgivningsSubstratService.Remove(tag.Id);
            UnitOfWorkComplete();
            Substrat.Remove(tag);
        }

        /// <summary>
        /// The vegetation overlay adds and saves the entries itself.
        /// </summary>
        public void AddVegetation()
        {
            if (OmgivningsData == null) return;
            // Nothing is committed here; the shown list is rebuilt from the record's collection
            // after the dialog closes, so entries added there appear.
            new VegOverlay(OmgivningsData) { ShowInTaskbar = false }.ShowDialog();
            Refill(Vegetation, OmgivningsData.KregOmgivningsVegetation);
        }

        public void DeleteVegetation(KregOmgivningsVegetation vegetation)
        {
            if (vegetation == null) return;
            KregOmgivningsVegetationService.Remove(vegetation.Id);
            UnitOfWorkComplete();
            Vegetation.Remove(vegetation);
        }

        public void SelectKarteringsmetod()
        {
            if (OmgivningsData == null) return;
            // This method and the Select methods below pass the current value so the dialog
            // preselects it. A cancel returns null and keeps the value, so these methods cannot
            // clear it.
            var metoder = AdwVegetationKarteringsmetodService.GetAll().Select(m => Choice(m.Namn, m.Info, m)).ToList();
            var metod = Choose(ChoiceOverlayNames.VegetationKarteringsmetod.GetDisplayName(), metoder, OmgivningsData.AdwVegetationKarteringsmetod) as AdwVegetationKarteringsmetod;
            if (metod == null) return;
            OmgivningsData.AdwVegetationKarteringsmetod = metod;
            UnitOfWorkComplete();
        }

        public void SelectInventeringsmetod()
        {
            if (OmgivningsData == null) return;
            var metoder = AdwVegetationInventeringsmetodService.GetAll().Select(m => Choice(m.Namn, m.Info, m)).ToList();
            var metod = Choose(ChoiceOverlayNames.VegetationInventeringsmetod.GetDisplayName(), metoder, OmgivningsData.AdwVegetationInventeringsmetod) as AdwVegetationInventeringsmetod;
            if (metod == null) return;
            OmgivningsData.AdwVegetationInventeringsmetod = metod;
            UnitOfWorkComplete();
        }

        public void SelectPavaxtTradalger()
        {
            if (OmgivningsData == null) return;
            var algtyper = AdwPavextAlgtypService.GetAll().Select(a => Choice(a.Namn, a.Info, a)).ToList();
            var algtyp = Choose(ChoiceOverlayNames.PavaxtTradalger.GetDisplayName(), algtyper, OmgivningsData.AdwPavextAlgtyp) as AdwPavextAlgtyp;
            if (algtyp == null) return;
            OmgivningsData.AdwPavextAlgtyp = algtyp;
            UnitOfWorkComplete();
        }

        public void SelectSkattadVegetation()
        {
            if (OmgivningsData == null) return;
            // Height in cm, with no upper limit; the cast drops fractions.
            var value = AskNumber(OmgivningsData.SkattadVegetation, ChoiceOverlayNames.SkattadVegetationHojd.GetDisplayName(), "cm", null);
            if (value == null) return;
            OmgivningsData.SkattadVegetation = (int)value;
            UnitOfWorkComplete();
        }

        public void SelectTradalgTackningsgrad()
        {
            if (OmgivningsData == null) return;
            // Tree-algae cover is stored on the record itself, capped at 100 %.
            var value = AskNumber(OmgivningsData.Tackningsgrad, ChoiceOverlayNames.TradalgTackningsgrad.GetDisplayName(), "%", MaxTackningsgrad);
            if (value == null) return;
            OmgivningsData.Tackningsgrad = (int)value;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Run when the canvas closes: the substrate cover of the observation must add up to
        /// 100–110 %.
        /// </summary>
        public void ValidateSubstrat()
        {
            // With a selected link, this may create and save an empty läggning record, which then
            // has no substrate and passes.
            var data = SelectedReseObservation == null ? null : GetOmgivningsData(CollectionOpportunity.Laggning);
            if (data == null || !data.KregOmgivningsSubstrat.Any()) return;
            // Example: covers of 70 and 45 add up to 115, above 110, so the warning is shown with
            // the trip's catch area name, or an empty name if there is no catch area.
            var total = data.KregOmgivningsSubstrat.Sum(s => s.Tackningsgrad);
            if (total < MinTotalTackningsgrad || total > MaxTotalTackningsgrad)
                ShowMessage(BusinessRulesMessages.TackningsgradSubstratTotal(Resa.AdwFangstomrade?.FangomrNamn ?? string.Empty), MessageSeverity.Warning);
        }

        public void ValidateKarteringsmetod()
        {
            var data = SelectedReseObservation == null ? null : GetOmgivningsData(CollectionOpportunity.Laggning);
            // Warns only when vegetation was registered but no mapping method was chosen.
            if (data == null || !data.KregOmgivningsVegetation.Any() || data.AdwVegetationKarteringsmetod != null) return;
            ShowMessage(BusinessRulesMessages.KarteringsmetodIsmIssing(Resa.AdwFangstomrade?.FangomrNamn ?? string.Empty), MessageSeverity.Warning);
        }

        #endregion Substrat/Vegetation

        #region Button status

        /// <summary>
        /// The fishing's flags are nullable; only an explicit true enables a button.
        /// </summary>
        public bool GetStatusForButtonAddVegetation() => SelectedObservation != null && Fiske.Vegetation == true;

        public bool GetStatusForButtonAddSubstrat() => SelectedObservation != null && Fiske.Substrat == true;

        public bool GetStatusForButtonAddRedskapsskada() => SelectedObservation != null && Fiske.Redskapsskada == true;

        public bool GetStatusForButtonAddStorning() => SelectedObservation != null && Fiske.Storning == true;

        /// <summary>
        /// Gear count needs only a selection; fishing time also needs the fishing's time type,
        /// which decides its format.
        /// </summary>
        public bool GetStatusForButtonAntalRedskap() => SelectedObservation != null;

        public bool GetStatusForButtonFisketid() => SelectedObservation != null && Fiske.AdwTidtyp != null;

        #endregion Button status

        #region Helpers

        /// <summary>
        /// Observations on this trip, and the observations of the trip's catch area that can be
        /// added; the flag tells whether another trip to the area has already started it.
        /// </summary>
        private void LoadObservations()
        {
            // Observations already on this trip.
            var paResan = KregObservationService.GetAllAssociatedWithResaAndFangstomrade(Fiske.Id, Resa.Id, Resa.FangstomradeId, true).ToList();
            // Observations that trips of this fishing to the same catch area have started; used
            // only for the flag.
            var paborjade = KregObservationService.GetAllAssociatedWithResorToSpecificFangstomrade(Fiske.Id, Resa.FangstomradeId).ToList();
            Refill(ReseObservationer, paResan);
            // The catch area's observations minus those on this trip; Contains uses the entities'
            // equality.
            Refill(AvaliableObservations, KregObservationService.GetAllFromFangstomrade(Resa.FangstomradeId, Fiske.Id)
                .Where(o => !paResan.Contains(o))
                .Select(o => Tuple.Create(o, paborjade.Contains(o))));
        }

        private KregOmgivningsData GetOmgivningsData(CollectionOpportunity collectionOpportunity)
        {
            if (SelectedReseObservation == null) return null;
            // Among the fishing's records for this occasion, the one whose link is the selected
            // link.
            var data = KregOmgivningsDataService.GetAllForFiske(Fiske, collectionOpportunity)
                .FirstOrDefault(d => d.KregReseObservation == SelectedReseObservation);
            // An existing record is returned as is; parameters added to the plan later are not
            // merged in.
            if (data != null) return data;

            // ReprPunkt equal to 1 selects the representative-point plan; any other value selects
            // the ordinary observation plan.
            var observationType = SelectedObservation.ReprPunkt == 1 ? ObservationType.RepresentativPunkt : ObservationType.Observation;
            data = new KregOmgivningsData
            {
                KregReseObservation = SelectedReseObservation,
                InsamlingsTillfalle = collectionOpportunity,
                AdwTidtyp = Fiske.AdwTidtyp
            };
            // Each planned parameter for this occasion and observation type becomes an empty
            // parameter with status NotSpecified.
            foreach (var lista in Fiske.KregOmgivningsLista.Where(l => l.CollectionOpportunity == collectionOpportunity && l.ObservationType == observationType))
            {
                data.KregOmgivningsDataParametrar.Add(new KregOmgivningsDataParameter
                {
                    KregOmgivningsData = data,
                    AdwOmgivningsdatatyp = lista.Omgivningsdatatyp,
                    OmgdtypId = lista.OmgivningsDataTypId,
                    Status = ProvStatus.NotSpecified
                });
            }
            // Attached to the link and committed at once, so opening a tab is enough to create the
            // record.
            SelectedReseObservation.KregOmgivningsData.Add(data);
            UnitOfWorkComplete();
            return data;
        }

        private void SetPosition(bool omdefinierad, decimal? latitud, decimal? longitud)
        {
            // A missing coordinate leaves the link untouched, and nothing is saved.
            if (!latitud.HasValue || !longitud.HasValue) return;
            SelectedReseObservation.OmdefinieradKoordinat = omdefinierad;
            SelectedReseObservation.LatitudDecimalGrader = latitud;
            SelectedReseObservation.LongitudDecimalGrader = longitud;
            // Both formats are written, so the decimal values the checks compare and the text
            // shown describe the same point.
            SelectedReseObservation.LatitudGradMinut = BusinessRulesPlanObservation.ConvertDegDecToDegMinStr(latitud.Value);
            SelectedReseObservation.LongitudGradMinut = BusinessRulesPlanObservation.ConvertDegDecToDegMinStr(longitud.Value);
            UnitOfWorkComplete();
            // The shown position is taken from the stored text, not from the GPS string.
            Latitud = SelectedReseObservation.LatitudGradMinut;
            Longitud = SelectedReseObservation.LongitudGradMinut;
        }

        /// <summary>
        /// The GPS gives "DD MM.mmm"; the minute decimals are read as thousandths.
        /// </summary>
        private static decimal ToDegDecimal(string degMin)
        {
            // Splitting on space and point: "57 42.5" gives 57, 42 and 5, padded to 500; "57
            // 42.12345" keeps 123; "57 42" has no third part and uses 000.
            var parts = degMin.Split(' ', '.');
            var minDec = parts.Length > 2 ? parts[2].PadRight(3, '0').Substring(0, 3) : "000";
            return BusinessRulesPlanObservation.ConvertDegMinToDegDecimal(parts[0], parts[1], minDec);
        }

        /// <summary>
        /// Great-circle distance on a sphere of the earth's mean radius.
        /// </summary>
        private static bool IsClose(decimal? latitud1, decimal? longitud1, decimal latitud2, decimal longitud2)
        {
            // A point without a stored position is never close.
            if (!latitud1.HasValue || !longitud1.HasValue) return false;
            const double earthRadius = 6371000;
            var toRadians = Math.PI / 180;
            var dLat = (double)(latitud2 - latitud1.Value) * toRadians;
            var dLon = (double)(longitud2 - longitud1.Value) * toRadians;
            // Haversine term; the line below turns it into an arc length in metres. Example: a
            // latitude difference of 0.001° is about 111 m, not close, while 0.0008° is about 89
            // m, close.
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos((double)latitud1.Value * toRadians) * Math.Cos((double)latitud2 * toRadians) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * earthRadius * Math.Asin(Math.Sqrt(a)) < CloseDistanceInMeters;
        }

        private MultiParamOverlayData RedskapsdetaljData()
        {
            // The whole-gear choice comes first, with a null item; the parts of the trip's gear
            // follow, with mesh size as the info text.
            var choices = new List<Tuple<string, string, object>> { Choice(HelaRedskapet, string.Empty, null) };
            choices.AddRange(AdwRedskapDetaljService.GetAllForRedskap(Resa.RedId).Select(r => Choice(r.ReddetNamn, r.ReddetMsakstorlekMm?.ToString(), r)));
            return ChoiceData(ChoiceOverlayNames.Redskapsdetalj.GetDisplayName(), choices);
        }

        private static MultiParamOverlayData ChoiceData(string title, IEnumerable<Tuple<string, string, object>> choices)
        {
            var list = choices.ToList();
            // The list is built once, so every opening of the choice dialog gets the same entries.
            // The current choice is preselected, and the field shows the chosen tuple's text.
            return new MultiParamOverlayData(title, null,
                current => new ChoiceOverlay(new ChoiceOverlayData(title, list, current as Tuple<string, string, object>), ColorCoding.Default)
                    { ShowInTaskbar = false },
                choice => (choice as Tuple<string, string, object>)?.Item1);
        }

        private static Dictionary<string, object> AskMultiParam(string title, params MultiParamOverlayData[] data)
        {
            var overlay = new MultiParamOverlay(title, data) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Null when cancelled; otherwise each field's chosen value, keyed by its title.
            return overlay.GetResult();
        }

        private static Tuple<string, string, object> Choice(string text, string info, object item)
        {
            return new Tuple<string, string, object>(text, info, item);
        }

        private static object Choose(string title, List<Tuple<string, string, object>> choices, object current)
        {
            // Matches on the item; choices with a null item are skipped, so a null current value
            // never preselects the whole-gear entry.
            var currentChoice = choices.FirstOrDefault(c => c.Item3 != null && c.Item3 == current);
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(title, choices, currentChoice), ColorCoding.Default) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Returns the chosen item, or null when the dialog is cancelled or the chosen entry
            // has no item.
            return overlay.GetResult()?.Item3;
        }

        /// <summary>
        /// Whole numbers only; null when the user backs out.
        /// </summary>
        private static decimal? AskNumber(int? current, string title, string unit, decimal? max)
        {
            // Minimum 0 and no negative values; a null max passes no upper bound to ValidateRange.
            var overlay = new NumericInputOverlay(current, title, unit, 0, validationFunc: BusinessRulesRegisterFiske.ValidateRange,
                validationMinValue: 0, validationMaxValue: max, allowNegativeValues: false) { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (overlay.GetLastAction() != OverlayLastAction.Save || overlay.GetStatus() == ProvStatus.SAVE_CANCELED) return null;
            return overlay.GetResult();
        }

        private static bool IsValid(IEnumerable<ValidationResult> validationResults)
        {
            // Every failed rule's message is gathered, so the user sees all problems in one
            // warning.
            var failed = validationResults.Where(v => !v.Succeeded).Select(v => v.Message).ToList();
            if (!failed.Any()) return true;
            ShowMessage(string.Join(Environment.NewLine, failed), MessageSeverity.Warning);
            return false;
        }

        private static bool AskYesNo(string message)
        {
            // ShowDialog returns a nullable bool; closing the dialog any way other than Yes counts
            // as No.
            return new YesNoOverlay(message) { ShowInTaskbar = false }.ShowDialog() == true;
        }

        private static void ShowMessage(string message, MessageSeverity severity)
        {
            new MessageOverlay(message, severity) { ShowInTaskbar = false }.ShowDialog();
        }

        private static void Refill<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            // Cleared in place, so bindings to the same collection object stay valid; null items
            // just leave it empty.
            target.Clear();
            if (items == null) return;
            // Copied to a list first, so a lazy query is enumerated only once.
            foreach (var item in items.ToList()) target.Add(item);
        }

        #endregion Helpers
    }
}
