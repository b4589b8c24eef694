/*
 * Drives the entry of individual samples for one survey and trip: it lists the samples to enter,
 * builds one button group per sample type for the chosen sample, creates an individual together
 * with its additive individuals, takes each value from an overlay and writes it to every one of
 * them whose sample has that type, then validates and saves, keeping the charts and target counts
 * in step. Most members read SelectedIndividProv, which goes through SelectedDtoIndividProv, so
 * SwitchToIndividprovInmatning has to run first. New individuals go into SelectedBatch, set by
 * SelectBatch. An individual and its additive individuals share a Guid and are handled as one set
 * through GetAllIndividerForIndivid. Value updates are only staged on tracked entities and reach
 * the database at the next SaveUnitOfWork, which logs and shows a failed save instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Overlays;
using KREG.View.Register;
using KREG.View.UserControls;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Register.Interfaces;
using MeasurementBoards;
using PropertyChanged;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// Individual samples of one trip: the planned samples of the survey (with the additive
    /// samples of its composite surveys), and per observation the fish measured one by one, each
    /// value stored as a parameter of the individual and its additive individuals.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegisterIndividVm : IRegisterIndividVm
    {
        /// <summary>
        /// Fraction handed to InitLimits as the width of the band around the species curve.
        /// </summary>
        private const double Tolerans = 0.3;
        private const string KommentarFinns = "Kommentar finns";
        private const string Ja = "Ja";
        private const string Nej = "Nej";
        private const string Vanster = "Vänster";
        private const string Hoger = "Höger";
        private const string KastaIndivid = "Individen och allt som registrerats för den tas bort. Fortsätt?";
        /// <summary>
        /// Appended after a list of messages, hence the leading blank line.
        /// </summary>
        private const string SparaMedAvvikelse = "\n\nSpara individen med avvikelse?";
        private const string SparaAnda = "\n\nSpara värdet ändå?";
        private const string YrkesfiskadTotalvikt = "Yrkesfiskad totalvikt";
        private const string YrkesfiskadStickprovsvikt = "Yrkesfiskad stickprovsvikt";
        private const string SparningMisslyckades = "Det gick inte att spara.";
        private const string SomatiskViktText = "Somatisk vikt";

        private readonly IKregIndividService KregIndividService;
        private readonly IKregIndividParameterService KregIndividParameterService;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        private readonly IKregIndividValideringsAvvikelseService KregIndividValideringsAvvikelseService;
        private readonly IKregIndividprovSjukService KregIndividprovSjukService;
        private readonly IKregBatchService KregBatchService;
        private readonly IKregReseObservationService KregReseObservationService;
        private readonly IKregMalbildService KregMalbildService;
        private readonly IKregTotalmalbildService KregTotalmalbildService;
        private readonly IKregUndanlagdaLangdklasserService KregUndanlagdaLangdklasserService;
        private readonly IAdwIndividProvTypService AdwIndividProvTypService;
        private readonly IAdwArtService AdwArtService;
        private readonly IAdwArtviktService AdwArtviktService;
        private readonly IAdwKonService AdwKonService;
        private readonly IHandleKommentarer HandleKommentarer;
        private readonly ISessionHandler SessionHandler;
        private readonly IUnitOfWork UnitOfWork;
        /// <summary>
        /// Bound once in the constructor to the unit of work's Complete; SaveUnitOfWork is the only
        /// caller.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        /// <summary>
        /// The diseases chosen in the latest symptom selection.
        /// </summary>
        private List<AdwSymptomsjukdom> selectedSjukdomar = new List<AdwSymptomsjukdom>();

        /// <summary>
        /// The charts of the entry canvas, kept so ToggleIndGraphMode can redraw them.
        /// </summary>
        private WeightLengthChartControl weightLengthChart;
        /// <summary>
        /// Null until RefreshGraphs first runs; both chart fields are set together there, so
        /// ToggleIndGraphMode only checks the weight chart.
        /// </summary>
        private KonBarChartControl konBarChart;

        public KregFiske Fiske { get; set; }
        public KregResa Resa { get; set; }

        public DtoIndivid CurrentIndivid { get; set; }

        public ObservableCollection<DtoIndividProv> DtoIndividProv { get; set; }

        public bool IndividInEditMode { get; set; }

        /// <summary>
        /// The sample chosen on the first canvas, with its additive samples.
        /// </summary>
        public DtoIndividProv SelectedDtoIndividProv { get; set; }

        /// <summary>
        /// The batch of the chosen observation; new individuals go into it.
        /// </summary>
        public KregBatch SelectedBatch { get; set; }

        /// <summary>
        /// One button per sample type of the chosen sample and its additive samples. Age, gonad
        /// status and running number get one button per age structure, gonad status type and
        /// sample.
        /// </summary>
        public ObservableCollection<DtoProvtypForIndividProver> ProvtyperForIndividProv { get; set; }

        /// <summary>
        /// The individuals of the chosen sample registered on this trip.
        /// </summary>
        public ObservableCollection<DtoIndivid> Individer { get; set; }

        public ObservableCollection<MalbildData> MalbildsLista { get; set; }

        public string SomatiskVikt { get; set; }

        /// <summary>
        /// The graphs show the chosen observation only, instead of the whole sample.
        /// </summary>
        public bool GraphForSelectedObservation { get; set; }

        /// <summary>
        /// Read once for the survey in the constructor and not refreshed afterwards.
        /// </summary>
        public AdwLangdstandard Langdstandard { get; }

        /// <summary>
        /// Millimetre standards keep set-aside length classes in mm, while targets are in cm.
        /// </summary>
        private bool MmStandard => Langdstandard.MmStandard;

        /// <summary>
        /// Throws a NullReferenceException while no sample is chosen, so every member using it
        /// needs SwitchToIndividprovInmatning first.
        /// </summary>
        private KregIndividProv SelectedIndividProv => SelectedDtoIndividProv.KregIndividprov;

        public RegisterIndividVm(KregFiske fiske, KregResa resa, IUnitOfWork unitOfWork, ISessionHandler sessionHandler,
            IKregIndividService kregIndividService, IKregIndividParameterService kregIndividParameterService,
            IKregIndividProvService kregIndividProvService, IKregSammansattUndersokningService kregSammansattUndersokningService,
            IKregIndividValideringsAvvikelseService kregIndividValideringsAvvikelseService, IKregIndividprovSjukService kregIndividprovSjukService,
            IKregBatchService kregBatchService, IKregReseObservationService kregReseObservationService,
            IKregMalbildService kregMalbildService, IKregTotalmalbildService kregTotalmalbildService,
            IKregUndanlagdaLangdklasserService kregUndanlagdaLangdklasserService, IKregFiskeService kregFiskeService,
            IAdwIndividProvTypService adwIndividProvTypService, IAdwArtService adwArtService, IAdwArtviktService adwArtviktService,
            IAdwKonService adwKonService, IHandleKommentarer handleKommentarer)
        {
            Fiske = fiske;
            Resa = resa;
            UnitOfWork = unitOfWork;
            UnitOfWorkComplete = unitOfWork.Complete;
            SessionHandler = sessionHandler;
            KregIndividService = kregIndividService;
            KregIndividParameterService = kregIndividParameterService;
            KregIndividProvService = kregIndividProvService;
            KregSammansattUndersokningService = kregSammansattUndersokningService;
            KregIndividValideringsAvvikelseService = kregIndividValideringsAvvikelseService;
            KregIndividprovSjukService = kregIndividprovSjukService;
            KregBatchService = kregBatchService;
            KregReseObservationService = kregReseObservationService;
            KregMalbildService = kregMalbildService;
            KregTotalmalbildService = kregTotalmalbildService;
            KregUndanlagdaLangdklasserService = kregUndanlagdaLangdklasserService;
            AdwIndividProvTypService = adwIndividProvTypService;
            AdwArtService = adwArtService;
            AdwArtviktService = adwArtviktService;
            AdwKonService = adwKonService;
            HandleKommentarer = handleKommentarer;

            // kregFiskeService is only needed for this lookup, so it is not kept as a field.
            Langdstandard = kregFiskeService.GetLangdstandard(fiske.Id);
            DtoIndividProv = new ObservableCollection<DtoIndividProv>();
            ProvtyperForIndividProv = new ObservableCollection<DtoProvtypForIndividProver>();
            Individer = new ObservableCollection<DtoIndivid>();
            MalbildsLista = new ObservableCollection<MalbildData>();
            // The first canvas's sample list is filled at construction, before any sample is
            // chosen.
            LoadDtoIndividProv();
        }

        #region Samples and navigation

        /// <summary>
        /// Samples marked for individual collection are not sampled here.
        /// </summary>
        private void LoadDtoIndividProv()
        {
            // Rebuilt from scratch, so earlier dto objects are dropped from the list; a chosen
            // sample stays referenced by SelectedDtoIndividProv.
            DtoIndividProv.Clear();
            foreach (var prov in KregIndividProvService.GetAllIndividProverForFiske(Fiske.Id).Where(p => !p.IndividInsamling).ToList())
            {
                // Additive samples are picked by the survey, the sample's species and its method's
                // sex-distribution flag.
                DtoIndividProv.Add(new DtoIndividProv
                {
                    KregIndividprov = prov,
                    KregIndividprovAdditiva = KregSammansattUndersokningService
                        .GetIndividProvForAdditivaSmammansattaUndersokningar(Fiske, prov.AdwArtbestamning, prov.AdwMetodind.Konsfordelad).ToList()
                });
            }
            // Samples of non-additive composite surveys are listed as samples of their own, with
            // an empty additive list.
            foreach (var prov in KregSammansattUndersokningService.GetIndividProvForEjAdditivaSmammansattaUndersokningar(Fiske).ToList())
            {
                DtoIndividProv.Add(new DtoIndividProv { KregIndividprov = prov, KregIndividprovAdditiva = new List<KregIndividProv>() });
            }
        }

        public void SetIndividInsamlingar()
        {
            new IndividInsamlingOverlay(Fiske.Id) { ShowInTaskbar = false }.ShowDialog();
            // Reloaded after the overlay because samples marked for individual collection are
            // filtered out of the list.
            LoadDtoIndividProv();
        }

        public void SwitchToIndividprovInmatning(DtoIndividProv kregIndividProv)
        {
            // The previous batch and individual are cleared first, then buttons, targets and the
            // somatic weight text are built from the new sample before the canvas that shows them
            // is created.
            SelectedDtoIndividProv = kregIndividProv;
            SelectedBatch = null;
            CurrentIndivid = null;
            IndividInEditMode = false;
            LoadProvtyper();
            RefreshMålbilder();
            RefreshSomatiskVikt();
            ContentSwitcher.CanvasTransition(new RegisterIndividprovInmatningCanvas(this));
        }

        public void SwitchToIndividSelectProvInmatning()
        {
            LoadDtoIndividProv();
            ContentSwitcher.CanvasTransition(new RegisterIndividCanvas(this));
        }

        /// <summary>
        /// The sample types in the sort order of each sample's method. A type shared by the
        /// sample and an additive sample gets one button for both; it is validated when the chosen
        /// sample's own method has it.
        /// </summary>
        private void LoadProvtyper()
        {
            ProvtyperForIndividProv.Clear();
            // GetAllIndividProvForUndersokning gives the chosen sample with its additive samples;
            // each contributes the sample types of its own method, and a sample without a method
            // id is looked up as method 0.
            foreach (var prov in KregIndividProvService.GetAllIndividProvForUndersokning(SelectedDtoIndividProv))
            {
                foreach (var provtyp in AdwIndividProvTypService.GetAllIndividProvtyperForMetodikInSortedOrder((Metodiker)prov.MetodikId.GetValueOrDefault()))
                {
                    // A type joins an existing group only when SammaGrupp agrees with the group's
                    // first sample. Example: the sample and one additive sample both have length
                    // and age; length gives one button holding both, age gives one button only if
                    // their AldersstrukturId match and two otherwise, and a running number always
                    // gives one button per sample.
                    var grupp = ProvtyperForIndividProv.FirstOrDefault(p => p.AdwProvTyp.Id == provtyp.Id && SammaGrupp(p.IndividproverForProvtyp.First(), prov, provtyp.Id));
                    if (grupp == null)
                    {
                        ProvtyperForIndividProv.Add(new DtoProvtypForIndividProver
                        {
                            AdwProvTyp = provtyp,
                            IndividproverForProvtyp = new List<KregIndividProv> { prov },
                            Valideras = prov == SelectedIndividProv
                        });
                        continue;
                    }
                    grupp.IndividproverForProvtyp.Add(prov);
                    // A group is validated if any of its samples is the chosen one; |= keeps it
                    // true once set.
                    grupp.Valideras |= prov == SelectedIndividProv;
                }
            }
        }

        /// <summary>
        /// Decides whether two samples can share a button for a type; every type other than the
        /// three named ones is always shared.
        /// </summary>
        private static bool SammaGrupp(KregIndividProv grupp, KregIndividProv prov, int provtypId)
        {
            switch ((IndividProvTyp)provtypId)
            {
                case IndividProvTyp.Alder:
                    return grupp.AldersstrukturId == prov.AldersstrukturId;
                case IndividProvTyp.Gonadstatus:
                    return grupp.AdwGonadstatusTypId == prov.AdwGonadstatusTypId;
                case IndividProvTyp.Lopnummer:
                    return false;
                default:
                    return true;
            }
        }

        public IEnumerable<AdwIndProvtyp> GetProvtyperToDisplayInTable()
        {
            // Groups of the same type, such as several age buttons, share one table column.
            return ProvtyperForIndividProv.Select(p => p.AdwProvTyp).DistinctBy(p => p.Id);
        }

        public bool HasSelectedMetodikKonsfordelning()
        {
            // False also when the sample has no method.
            return SelectedIndividProv.AdwMetodind?.Konsfordelad == true;
        }

        public void Reload()
        {
            UnitOfWork.Reload();
        }

        public void ReloadKregIndividProv()
        {
            UnitOfWork.ReloadKregIndividProv();
        }

        /// <summary>
        /// A failed save is logged with the method that asked for it and shown to the user.
        /// </summary>
        public void SaveUnitOfWork(MethodBase callingMethod)
        {
            // A failed save is not rethrown and nothing is returned, so callers carry on after the
            // message.
            try
            {
                UnitOfWorkComplete();
            }
            catch (Exception ex)
            {
                var logPost = new Logger.LogPost { Message = SparningMisslyckades };
                // A null callingMethod logs null class and method names.
                App.Contanier.GetInstance<LoggerService>().LogError(new List<Logger.LogPost> { logPost },
                    callingMethod?.DeclaringType?.Name, callingMethod?.Name, ex);
                ShowMessage(SparningMisslyckades);
            }
        }

        #endregion Samples and navigation

        #region Observation and batch

        /// <summary>
        /// A batch per observation and sample; the first time an observation is chosen its batch
        /// is created.
        /// </summary>
        public bool SelectBatch()
        {
            // The current batch's observation is preselected; a cancelled choice returns false and
            // leaves SelectedBatch as it was.
            var reseObservation = SelectReseObservation(SelectedBatch);
            if (reseObservation == null) return false;
            SelectedBatch = GetOrCreateBatch(reseObservation);
            return true;
        }

        public void ChangeObservationForIndivid(DtoIndivid dtoCurrentIndivid)
        {
            var reseObservation = SelectReseObservation(dtoCurrentIndivid.Individ.KregBatch);
            if (reseObservation == null) return;
            // The batch is found or created for the chosen sample, and every individual of the
            // set, additive ones included, is moved into it.
            var batch = GetOrCreateBatch(reseObservation);
            foreach (var individ in KregIndividService.GetAllIndividerForIndivid(dtoCurrentIndivid))
            {
                individ.KregBatch = batch;
            }
            SaveUnitOfWork(MethodBase.GetCurrentMethod());
            // The table is rebuilt from the saved state.
            DisplayIndividerInTable();
        }

        private KregReseObservation SelectReseObservation(KregBatch currentBatch)
        {
            // The trip's observations in number order, each choice carrying its
            // KregReseObservation as the third item.
            var choices = Resa.KregReseObservationer
                .OrderBy(ro => ro.KregObservation.Nr)
                .Select(ro => new Tuple<string, string, object>(ro.KregObservation.Nr.ToString(), ro.KregObservation.Namn, ro))
                .ToList();
            // With no current batch the lifted comparison with null is false, so nothing is
            // preselected.
            var current = choices.FirstOrDefault(c => ((KregReseObservation)c.Item3).Id == currentBatch?.ReseObservationId);
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Observationslista.GetDisplayName(), choices, current), ColorCoding.Observation)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Cancel gives null; a third item that isn't a KregReseObservation also gives null
            // through as.
            return overlay.GetResult()?.Item3 as KregReseObservation;
        }

        /// <summary>
        /// A new batch asks for the preservation method and, for a commercial fisher's catch,
        /// the weights the fisher gave.
        /// </summary>
        private KregBatch GetOrCreateBatch(KregReseObservation reseObservation)
        {
            // An existing batch for this observation and sample is reused without asking anything.
            var batch = KregBatchService.GetFromReseObservation(reseObservation.Id, SelectedIndividProv.Id);
            if (batch != null) return batch;

            decimal? totalvikt = null;
            decimal? stickprovsvikt = null;
            if (BusinessRulesRegisterFiske.ShowWeightButtonsForYrkesfskare(Fiske))
            {
                // A FangstviktIGram of null or false gives kg.
                var enhet = Fiske.FangstviktIGram == true ? "g" : "kg";
                // Asked in turn for the total and then the sample weight; without the weight
                // buttons both stay null.
                totalvikt = NumpadParameter.GetValue(YrkesfiskadTotalvikt, enhet);
                stickprovsvikt = NumpadParameter.GetValue(YrkesfiskadStickprovsvikt, enhet);
            }
            // Asked for every new batch, with nothing preselected.
            var konserveringsmetod = AdwKonserveringsmetodParameter.SelectKonserveringsmetodik(null);

            // Stamped with the local clock and the session's user.
            batch = KregBatchService.Create(DateTime.Now, SessionHandler.User, reseObservation, SelectedIndividProv, konserveringsmetod, stickprovsvikt, totalvikt);
            KregBatchService.Add(batch);
            // Saved at once, before any individual is put in the batch.
            SaveUnitOfWork(MethodBase.GetCurrentMethod());
            return batch;
        }

        #endregion Observation and batch

        #region Individuals

        /// <summary>
        /// The individual and one additive individual per additive sample, all sharing sex, batch
        /// and Guid. A Ny individ has no sex until one is chosen. They are saved at once, so they
        /// have ids for their parameters.
        /// </summary>
        public KregIndivid CreateIndivd(Kon kon)
        {
            // One Guid for the whole set; ToDtoIndivid later finds the additive individuals by it.
            var guid = KregIndividService.CreateGuidForIndivid();
            var individ = KregIndividService.CreateIndivid(kon, SelectedBatch, guid);
            // The individual is linked to the chosen sample both ways before saving.
            individ.KregIndividProv = SelectedIndividProv;
            SelectedIndividProv.KregIndivider.Add(individ);
            var additiva = KregIndividService.CreateAddtivaIndivider(SelectedDtoIndividProv.KregIndividprovAdditiva, kon, SelectedBatch, guid).ToList();
            CurrentIndivid = new DtoIndivid { Individ = individ, AdditivaIndivier = additiva };
            // NyIndivid only reaches the create calls: afterwards every individual of the set gets
            // a null Kon, which UpdateKon and the bar chart read as IngetKon until a sex is
            // chosen.
            if (kon == Kon.NyIndivid)
            {
                foreach (var nyIndivid in KregIndividService.GetAllIndividerForIndivid(CurrentIndivid))
                {
                    nyIndivid.Kon = null;
                }
            }
            IndividInEditMode = false;
            SaveUnitOfWork(MethodBase.GetCurrentMethod());
            return individ;
        }

        public bool DeleteIndivd(WeightLengthChartControl weightLengthChart)
        {
            // Declining leaves everything untouched and returns false.
            if (!AskYesNo(KastaIndivid)) return false;
            // The chart point goes first, while the individual still has the length and weight
            // that locate it.
            RemoveIndividFromGraph(weightLengthChart, CurrentIndivid);
            // Materialised first so that removing individuals doesn't change the sequence being
            // walked.
            foreach (var individ in KregIndividService.GetAllIndividerForIndivid(CurrentIndivid).ToList())
            {
                KregIndividService.RemoveIndivid(individ);
            }
            SaveUnitOfWork(MethodBase.GetCurrentMethod());
            // Cleared so nothing keeps pointing at the removed individual.
            CurrentIndivid = null;
            return true;
        }

        /// <summary>
        /// Each individual is checked against the rules for the sample types of its own sample.
        /// Deviations are saved with the individual only if the user agrees; the targets of its
        /// length class are then counted up.
        /// </summary>
        public bool ValidateAndSaveIndivid()
        {
            // The individual and its additive individuals, each checked on its own below.
            var individer = KregIndividService.GetAllIndividerForIndivid(CurrentIndivid).ToList();
            // The sample types across all samples of the set, passed to every rule check.
            var individProvTyper = AdwIndividProvTypService.GetAllIndvidProvtyperForIndivid(CurrentIndivid).ToList();
            var artvikt = AdwArtviktService.GetKorrektionForArt(SelectedIndividProv.AdwArtbestamning);
            var avvikelser = new List<Tuple<KregIndivid, IndividValidationResult>>();
            foreach (var individ in individer)
            {
                // Only types of validated groups that contain this individual's sample. Example: a
                // length group holding the chosen sample A and additive sample B is validated, so
                // B's individual is checked for length; an age group holding only B is not
                // validated, so B's age is not checked.
                var provtyperToValidate = ProvtyperForIndividProv
                    .Where(p => p.Valideras && p.IndividproverForProvtyp.Contains(individ.KregIndividProv))
                    .Select(p => p.AdwProvTyp)
                    .Distinct()
                    .ToList();
                // Each failed result is paired with the individual it belongs to, so deviations
                // are stored per individual below.
                avvikelser.AddRange(BusinessRulesRegisterFiske
                    .ValidateIndivid(provtyperToValidate, individ, GetAntalUndanlagda(individ), artvikt, HasSelectedMetodikKonsfordelning(), individProvTyper)
                    .Where(r => !r.Succeeded)
                    .Select(r => Tuple.Create(individ, r)));
            }

            // The same message from several individuals is shown once; declining returns false
            // before anything is removed or saved.
            if (avvikelser.Any() && !AskYesNo(string.Join("\n", avvikelser.Select(a => a.Item2.Message).Distinct()) + SparaMedAvvikelse))
            {
                return false;
            }

            foreach (var individ in individer)
            {
                // Earlier deviations are cleared first, so a revalidated individual keeps only the
                // ones found now.
                KregIndividValideringsAvvikelseService.RemoveAllValideringsAvvikelserForIndivid(individ);
                var egna = avvikelser.Where(a => a.Item1 == individ).Select(a => a.Item2).ToList();
                foreach (var avvikelse in egna)
                {
                    individ.KregIndividValideringsAvvikelser.Add(KregIndividValideringsAvvikelseService.CreateValideringsAvvikelse(
                        AdwIndividProvTypService.Get((int)avvikelse.IndividProvTyp), avvikelse.IndividProvSubtyp, avvikelse.Rule, avvikelse.Message));
                }
                // Each individual gets its own status from its own deviations, so one additive
                // individual can be flagged while another is not.
                individ.Status = egna.Any() ? ProvStatus.ValidatedWithAnomaly : ProvStatus.Validated;
            }
            // Counts the set into the targets of its length class; DecrementMalbilderForLangdklass
            // is the matching step down.
            KregMalbildService.IncrementMalbilderForLangdklass(CurrentIndivid);
            SaveUnitOfWork(MethodBase.GetCurrentMethod());
            IndividInEditMode = false;
            return true;
        }

        /// <summary>
        /// Fish set aside in the biological sample of the individual's observation in its length
        /// class; null while it has no length.
        /// </summary>
        private int? GetAntalUndanlagda(KregIndivid individ)
        {
            // Without a length there is no length class, so the result is null rather than zero.
            if (!KregIndividService.DoesTotalLangdValueExistsForIndivid(individ)) return null;
            // The observation comes from the individual's own batch, not from SelectedBatch.
            var observationId = KregReseObservationService.Get(individ.KregBatch.ReseObservationId).ObservationId;
            // MmStandard is passed so the length class is matched in the unit the set-aside
            // classes are kept in.
            return KregUndanlagdaLangdklasserService.GetAntalForLangdklassFiskeAndObersvation(
                KregIndividService.GetLangdklassForIndivid(individ), Fiske.Id, observationId, individ.KregIndividProv.ArtId, MmStandard);
        }

        /// <summary>
        /// Saving needs the individual's length.
        /// </summary>
        public bool EnableSaveButton()
        {
            // Needs CurrentIndivid set, otherwise it throws.
            return KregIndividService.DoesTotalLangdValueExistsForIndivid(CurrentIndivid.Individ);
        }

        /// <summary>
        /// A sample type is closed once every target for it in the individual's length class is
        /// met. The running number follows the targets that ask for one: an individual gets the
        /// next number while such a target is open, and loses it otherwise.
        /// </summary>
        public bool CheckIfToEnableProvtypButtonAndSetOrRemoveLopnummer(KregIndivid individ, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            var langdklass = KregIndividService.GetLangdklassForIndivid(individ);
            var art = individ.KregIndividProv.AdwArtbestamning;
            var prover = KregIndividProvService.GetAllIndividProvForProvtyp(dtoProvtypForIndividProver).ToList();
            var konsfordelad = HasSelectedMetodikKonsfordelning();
            // Sex only counts for sex-distributed methods; otherwise kon stays null. No sex is
            // looked up as IngetKon.
            var kon = konsfordelad ? AdwKonService.Get((int)individ.Kon.GetValueOrDefault(Kon.IngetKon)) : null;
            var provtyp = dtoProvtypForIndividProver.AdwProvTyp;

            var finns = KregMalbildService.DoesAnyMalbildExistsForParamAndLangdKlass(langdklass, provtyp, art, prover, kon, konsfordelad);
            var uppfyllda = KregMalbildService.IsAllMalbilderForParamAndLangdKlassFinished(langdklass, provtyp, art, prover, kon, konsfordelad);
            // For other types the button is on with no target or an open one. Example: a target of
            // 10 with 10 sampled gives finns and uppfyllda both true, so the button is off; with 9
            // sampled it stays on.
            if (provtyp.Id != (int)IndividProvTyp.Lopnummer) return !finns || !uppfyllda;

            // Unlike other types, a running number needs an existing, open target.
            var enable = finns && !uppfyllda;
            var changed = false;
            // Only individuals of the current set whose samples are in this button's group get or
            // lose a number.
            foreach (var numrerad in KregIndividService.GetAllIndividerForIndivid(CurrentIndivid).Where(i => prover.Contains(i.KregIndividProv)))
            {
                if (enable && numrerad.LopNummer == null)
                {
                    // The next number is taken per sample.
                    numrerad.LopNummer = KregIndividService.GetNextLopNummer(numrerad.KregIndividProv.Id);
                    changed = true;
                }
                else if (!enable && numrerad.LopNummer != null)
                {
                    numrerad.LopNummer = null;
                    changed = true;
                }
            }
            // Saved only when a number changed, so an unchanged check writes nothing.
            if (changed) SaveUnitOfWork(MethodBase.GetCurrentMethod());
            return enable;
        }

        /// <summary>
        /// The individuals of the sample registered on this trip, with their additive individuals.
        /// </summary>
        public void DisplayIndividerInTable()
        {
            // Only batches of this trip's observations count, so individuals of the same sample
            // from other trips are left out.
            var reseObservationIds = Resa.KregReseObservationer.Select(ro => ro.Id).ToList();
            Individer.Clear();
            // Additive individuals are left out of the rows; they are attached to their main
            // individual by ToDtoIndivid.
            foreach (var individ in KregIndividService.GetAllIndividerForIndividProv(SelectedIndividProv.Id)
                         .Where(i => i.Additiv != true && reseObservationIds.Contains(i.KregBatch.ReseObservationId))
                         .OrderBy(i => i.Id))
            {
                // Flags for the table, set on the entity from its comments and weight deviations.
                individ.KommentarExists = individ.KregKommentarer.Any();
                individ.HasIndivdAvvikelseVikt = individ.KregIndividValideringsAvvikelser.Any(a => BusinessRulesRegisterFiske.CheckWehightProvtyper(a.AdwIndProvtyp));
                Individer.Add(ToDtoIndivid(individ));
            }
        }

        private DtoIndivid ToDtoIndivid(KregIndivid individ)
        {
            // Additive individuals are found among the individuals of each additive sample by the
            // shared Guid.
            return new DtoIndivid
            {
                Individ = individ,
                AdditivaIndivier = SelectedDtoIndividProv.KregIndividprovAdditiva
                    .SelectMany(p => p.KregIndivider)
                    .Where(a => a.Guid == individ.Guid)
                    .ToList()
            };
        }

        #endregion Individuals

        #region Sample values

        public decimal? GetIndividParameterValue(KregIndivid individ, IndividProvTyp individProvtyp)
        {
            return KregIndividParameterService.GetValueForParametertypAndIndivid(individ, individProvtyp);
        }

        public string AddEnhetToresult(AdwIndProvtyp adwIndividAdwIndProvtyp, string result)
        {
            // No type or no unit leaves the text bare; example: result 245 with unit g gives "245
            // g".
            return string.IsNullOrEmpty(adwIndividAdwIndProvtyp?.Enhet) ? result : result + " " + adwIndividAdwIndProvtyp.Enhet;
        }

        /// <summary>
        /// Length from the keyboard or a measuring board, weights from the keyboard or the scale.
        /// The individual is moved in the weight-length chart.
        /// </summary>
        public string UpdateWeightOrLength(WeightLengthChartControl weightLengthChart, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp, DtoIndivid dtoCurrentIndivid)
        {
            // The old point is removed before the update and the new one added after, so a
            // cancelled entry puts the same point back; with length or weight missing there is no
            // point on either side.
            RemoveIndividFromGraph(weightLengthChart, dtoCurrentIndivid);
            var result = individProvtyp == IndividProvTyp.Längd
                ? UpdateLength(dtoProvtypForIndividProver, dtoCurrentIndivid, individProvtyp)
                : UpdateWeight(dtoProvtypForIndividProver, dtoCurrentIndivid, individProvtyp);
            var punkt = GetGraphPoint(dtoCurrentIndivid);
            if (punkt != null) weightLengthChart.AddSample(punkt.Item1, punkt.Item2);
            return result;
        }

        /// <summary>
        /// The length in mm, checked against the species' limits.
        /// </summary>
        private string UpdateLength(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp)
        {
            var gammalt = GetIndividParameterValue(dtoCurrentIndivid.Individ, individProvtyp);
            var art = SelectedIndividProv.AdwArtbestamning;
            // The species limits are multiplied by 10 to compare with an entry in mm; example:
            // limits 5 to 60 become 50 to 600. Precision 0 is passed for the entry.
            var overlay = new NumericInputOverlay(gammalt, dtoProvtypForIndividProver.AdwProvTyp.Namn, dtoProvtypForIndividProver.AdwProvTyp.Enhet, 0,
                validationFunc: BusinessRulesRegisterFiske.ValidateRange, validationMinValue: AdwArtService.GetMinLength(art) * 10,
                validationMaxValue: AdwArtService.GetMaxLength(art) * 10, allowNegativeValues: false) { ShowInTaskbar = false };

            // Readings of a connected measuring board go into the open keyboard: Aqua gives cm,
            // BigFin mm.
            EventHandler<AquaMeasBoardEventArgs> aqua = (sender, e) => overlay.Dispatcher.Invoke(() => overlay.Value = ((int)(e.LengthAsDecimal * 10)).ToString());
            // Dispatcher.Invoke runs the write on the overlay's thread. Aqua readings are
            // multiplied by 10 and truncated, so 24.57 becomes 245; BigFin readings are only
            // truncated, so 245.9 becomes 245.
            EventHandler<BigFinMeasBoardEventArgs> bigFin = (sender, e) => overlay.Dispatcher.Invoke(() => overlay.Value = ((int)e.LengthAsDecimal).ToString());
            if (App.IsMeasurementboardConnected())
            {
                App.MeasurementBoardsService.AquaMeasBoardLengthClickRouted += aqua;
                App.MeasurementBoardsService.BigFinMeasBoardLengthMmClickRouted += bigFin;
            }
            overlay.ShowDialog();
            // Detached once the modal dialog has returned, so later readings stop reaching this
            // overlay.
            if (App.IsMeasurementboardConnected())
            {
                App.MeasurementBoardsService.AquaMeasBoardLengthClickRouted -= aqua;
                App.MeasurementBoardsService.BigFinMeasBoardLengthMmClickRouted -= bigFin;
            }

            // Cancel shows the old value unchanged.
            if (!Saved(overlay)) return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, gammalt);
            SetParameterValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, overlay.GetResult());
            return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, overlay.GetResult());
        }

        /// <summary>
        /// A weight from the keyboard or the scale. Part weights must stay below the total weight
        /// and the total above them, unless the user accepts the deviation.
        /// </summary>
        public string UpdateWeight(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp)
        {
            var individ = dtoCurrentIndivid.Individ;
            var gammalt = GetIndividParameterValue(individ, individProvtyp);
            // Entry from the keyboard or a connected scale.
            var overlay = new NumericInputOverlay(gammalt, dtoProvtypForIndividProver.AdwProvTyp.Namn, dtoProvtypForIndividProver.AdwProvTyp.Enhet,
                allowNegativeValues: false, externalDevices: ExternalDevices.Scales) { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (!Saved(overlay)) return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, gammalt);

            var vikt = overlay.GetResult();
            // The largest of the three somatic weights; LINQ Max skips nulls and gives null when
            // all three are missing.
            var somatiskVikt = new[] { IndividProvTyp.SomatiskaVikt, IndividProvTyp.SomatiskVikt2, IndividProvTyp.SomatiskVikt3 }
                .Select(t => GetIndividParameterValue(individ, t))
                .Max();
            // A total weight is checked against the somatic weight, any other weight against the
            // total weight.
            var validering = individProvtyp == IndividProvTyp.Totalvikt
                ? BusinessRulesRegisterFiske.ValidateSomatiskviktVsVikt(individProvtyp, somatiskVikt, vikt)
                : BusinessRulesRegisterFiske.ValidateViktVsSomatiskvikt(individProvtyp, GetIndividParameterValue(individ, IndividProvTyp.Totalvikt), vikt);
            // Declining the deviation keeps and shows the old value.
            if (!validering.Succeeded && !AskYesNo(validering.Message + SparaAnda))
            {
                return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, gammalt);
            }

            SetParameterValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, vikt);
            return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, vikt);
        }

        public string UpdateGenericIntValue(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp)
        {
            return UpdateNumericValue(dtoProvtypForIndividProver, dtoCurrentIndivid, individProvtyp, 0);
        }

        public string UpdateGenericDecimalValue(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp)
        {
            return UpdateNumericValue(dtoProvtypForIndividProver, dtoCurrentIndivid, individProvtyp, 2);
        }

        /// <summary>
        /// Shared by the whole-number and two-decimal entries; only the precision differs.
        /// </summary>
        private string UpdateNumericValue(DtoProvtypForIndividProver dtoProvtypForIndividProver, DtoIndivid dtoCurrentIndivid, IndividProvTyp individProvtyp, int precision)
        {
            var gammalt = GetIndividParameterValue(dtoCurrentIndivid.Individ, individProvtyp);
            var overlay = new NumericInputOverlay(gammalt, dtoProvtypForIndividProver.AdwProvTyp.Namn, dtoProvtypForIndividProver.AdwProvTyp.Enhet, precision,
                allowNegativeValues: false) { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (!Saved(overlay)) return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, gammalt);
            SetParameterValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, overlay.GetResult());
            return ToDisplay(dtoProvtypForIndividProver.AdwProvTyp, overlay.GetResult());
        }

        /// <summary>
        /// Ja is stored as 1 and Nej as 0.
        /// </summary>
        public string UpdateYesNoValueForProvtyp(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp)
        {
            return UpdateChoiceValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, Ja, Nej);
        }

        /// <summary>
        /// Vänster is stored as 0 and Höger as 1.
        /// </summary>
        public string UpdateVridenhetValueForProvtyp(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp)
        {
            return UpdateChoiceValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, Hoger, Vanster);
        }

        /// <summary>
        /// The first text is stored as 1, the second as 0. Cancelling keeps the value.
        /// </summary>
        private string UpdateChoiceValue(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp, string ett, string noll)
        {
            // The current value preselects the choice with the same stored number; none or any
            // other number preselects nothing.
            var gammalt = GetIndividParameterValue(dtoCurrentIndivid.Individ, individProvtyp);
            var choices = new List<Tuple<string, string, object>>
            {
                new Tuple<string, string, object>(ett, string.Empty, 1m),
                new Tuple<string, string, object>(noll, string.Empty, 0m)
            };
            var current = choices.FirstOrDefault(c => (decimal)c.Item3 == gammalt);
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(dtoProvtypForIndividProver.AdwProvTyp.Namn, choices, current)) { ShowInTaskbar = false };
            overlay.ShowDialog();
            var valt = overlay.GetResult();
            // Cancel shows the current text, or empty when no value is stored.
            if (valt == null) return current?.Item1 ?? string.Empty;
            SetParameterValue(dtoCurrentIndivid, dtoProvtypForIndividProver, individProvtyp, (decimal)valt.Item3);
            return valt.Item1;
        }

        /// <summary>
        /// The sex is the same for the individual and its additive individuals.
        /// </summary>
        public string UpdateKon(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            var individ = dtoCurrentIndivid.Individ;
            // The current sex, or IngetKon when none, is preselected; cancel shows the current
            // name.
            var adwKon = AdwKonParameter.SelectKon(AdwKonService.Get((int)individ.Kon.GetValueOrDefault(Kon.IngetKon)));
            if (adwKon == null) return individ.Kon.GetDisplayName();
            foreach (var kregIndivid in KregIndividService.GetAllIndividerForIndivid(dtoCurrentIndivid))
            {
                // Only staged; written at the next save.
                kregIndivid.Kon = (Kon)adwKon.Id;
            }
            return ((Kon)adwKon.Id).GetDisplayName();
        }

        public bool HasKonChangedFromHona(KregIndivid individ, KregIndivid oldIndivid)
        {
            // True only for a change away from Hona; a first choice, with no old individual, gives
            // false.
            return oldIndivid?.Kon == Kon.Hona && individ.Kon != Kon.Hona;
        }

        /// <summary>
        /// The age of the individuals whose samples share the button's age structure. A chosen
        /// age is no longer the accepted default.
        /// </summary>
        public string UpdateAlder(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            // GetIndividerForProvtyp always returns at least the individual itself, so First has
            // an element.
            var individer = GetIndividerForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver);
            var individ = individer.First();
            // The group's first sample gives the age structure, which every sample in an age group
            // shares.
            var kombination = AdwAldersstrukturKombinationParameter.SelectAldersstruktur(dtoProvtypForIndividProver.IndividproverForProvtyp.First(),
                individ.AldersstrukturKombination.GetValueOrDefault());
            if (kombination == null) return individ.AldersstrukturKombination.GetDisplayName();
            foreach (var kregIndivid in individer)
            {
                kregIndivid.AldersstrukturKombination = (AldersstrukturKombination)kombination.AldersstrukturKombinationId;
                // Every individual in the group gets the chosen age, no longer marked as an
                // accepted default.
                kregIndivid.DefaultAldersstrukturKombinationAccepted = false;
            }
            return ((AldersstrukturKombination)kombination.AldersstrukturKombinationId).GetDisplayName();
        }

        /// <summary>
        /// The gonad status of the individuals whose samples share the button's gonad status type.
        /// </summary>
        public string UpdateGonadStatus(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            var individer = GetIndividerForProvtyp(dtoCurrentIndivid, dtoProvtypForIndividProver);
            var individ = individer.First();
            var gonadstatus = AdwGonadstatusParameter.SelectGonadstatus(dtoProvtypForIndividProver.IndividproverForProvtyp.First(), individ.GonadStatusId);
            // Cancel shows the current gonad status name, or empty when there is none.
            if (gonadstatus == null) return individ.AdwGonadstatus?.GonstNamn ?? string.Empty;
            foreach (var kregIndivid in individer)
            {
                // Both the entity and its id are set, so they agree before the save.
                kregIndivid.AdwGonadstatus = gonadstatus;
                kregIndivid.GonadStatusId = gonadstatus.Id;
            }
            return gonadstatus.GonstNamn;
        }

        /// <summary>
        /// A female's running number, age, gonad status and values other than the length are
        /// cleared.
        /// </summary>
        public void RemoveDataForHona(DtoIndivid dtoCurrentIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            // Every individual of the set is cleared, additive ones included.
            foreach (var individ in KregIndividService.GetAllIndividerForIndivid(dtoCurrentIndivid))
            {
                individ.LopNummer = null;
                individ.AldersstrukturKombination = null;
                individ.DefaultAldersstrukturKombinationAccepted = false;
                individ.AdwGonadstatus = null;
                individ.GonadStatusId = null;
                // Only the length is kept; other parameters are set to null rather than removed.
                // ToList copies them because UpdateValueForParametertypAndIndivid is given the
                // same collection.
                foreach (var parameter in individ.KregIndividParametrar.Where(p => p.ParameterTypId != (int)IndividProvTyp.Längd).ToList())
                {
                    KregIndividParameterService.UpdateValueForParametertypAndIndivid(individ.KregIndividParametrar, (IndividProvTyp)parameter.ParameterTypId, null);
                }
            }
        }

        public string ManageKommentar(DtoIndivid dtoCurrentIndivid)
        {
            HandleKommentarer.DisplayAndEditKommentarer(dtoCurrentIndivid);
            // The text shown on the comment button afterwards.
            return HandleKommentarer.KommentarExists(dtoCurrentIndivid) ? KommentarFinns : string.Empty;
        }

        public void GetSjukdomarForIndivid(DtoIndivid dtoCurrentIndivid)
        {
            // Loads the stored diseases as the preselection for SelectSymptom.
            selectedSjukdomar = KregIndividprovSjukService.GetAllSjukdomarForIndivid(dtoCurrentIndivid.Individ.Id)
                .Select(s => s.AdwSymptomsjukdom)
                .ToList();
        }

        /// <summary>
        /// False when the selection is empty; a cancelled one keeps the earlier diseases.
        /// </summary>
        public bool SelectSymptom()
        {
            selectedSjukdomar = AdwSymptomParameter.SelectSymptomSjukdomar(selectedSjukdomar).ToList();
            return selectedSjukdomar.Any();
        }

        public void RemoveSjukdomarIfExists(DtoIndivid dtoCurrentIndivid)
        {
            // Copied first because each disease is removed from the collection being walked; each
            // is removed both from the individual and through the service.
            foreach (var sjuk in dtoCurrentIndivid.Individ.KregIndividSjuka.ToList())
            {
                dtoCurrentIndivid.Individ.KregIndividSjuka.Remove(sjuk);
                KregIndividprovSjukService.Remove(sjuk);
            }
        }

        public void AddSelectedSjukdomar(DtoIndivid dtoCurrentIndivid)
        {
            // Every selected disease is added without checking for ones already linked, so
            // RemoveSjukdomarIfExists goes first to replace rather than add. Only the main
            // individual gets them.
            foreach (var sjukdom in selectedSjukdomar)
            {
                dtoCurrentIndivid.Individ.KregIndividSjuka.Add(new KregIndividSjuk
                {
                    SjukId = sjukdom.SymsjukId,
                    AdwSymptomsjukdom = sjukdom,
                    KregIndivid = dtoCurrentIndivid.Individ
                });
            }
        }

        /// <summary>
        /// The value goes to every individual whose sample has the sample type, or to the
        /// individual itself when none has.
        /// </summary>
        private void SetParameterValue(DtoIndivid dtoIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver, IndividProvTyp individProvtyp, decimal? value)
        {
            foreach (var individ in GetIndividerForProvtyp(dtoIndivid, dtoProvtypForIndividProver))
            {
                // An existing parameter of the type is updated; otherwise a new one is created and
                // added.
                if (individ.KregIndividParametrar.Any(p => p.ParameterTypId == (int)individProvtyp))
                {
                    KregIndividParameterService.UpdateValueForParametertypAndIndivid(individ.KregIndividParametrar, individProvtyp, value);
                    continue;
                }
                individ.KregIndividParametrar.Add(KregIndividParameterService.CreateParameterForParametertypAndIndivid(individ, individProvtyp, value));
            }
        }

        private List<KregIndivid> GetIndividerForProvtyp(DtoIndivid dtoIndivid, DtoProvtypForIndividProver dtoProvtypForIndividProver)
        {
            // Example: a group holding the chosen sample and one additive sample gives both
            // individuals; a group holding only another additive sample gives that individual
            // alone.
            var individer = KregIndividService.GetAllIndividerForIndivid(dtoIndivid)
                .Where(i => dtoProvtypForIndividProver.IndividproverForProvtyp.Contains(i.KregIndividProv))
                .ToList();
            // With no match the individual itself is used, so callers always get at least one.
            return individer.Any() ? individer : new List<KregIndivid> { dtoIndivid.Individ };
        }

        private string ToDisplay(AdwIndProvtyp provtyp, decimal? value)
        {
            // Null gives empty text, otherwise the value followed by its unit.
            return value.HasValue ? AddEnhetToresult(provtyp, value.Normalize().ToString()) : string.Empty;
        }

        /// <summary>
        /// An empty entry or a refused value counts as cancelled.
        /// </summary>
        private static bool Saved(NumericInputOverlay overlay)
        {
            // Both the last action and the status must agree for a value to be stored.
            return overlay.GetLastAction() == OverlayLastAction.Save && overlay.GetStatus() != ProvStatus.SAVE_CANCELED;
        }

        #endregion Sample values

        #region Graphs

        /// <summary>
        /// The species' weight-length curve, with a 30 percent band, within its limits.
        /// </summary>
        public void InitGraph(WeightLengthChartControl weightLengthChart)
        {
            var art = SelectedIndividProv.AdwArtbestamning;
            // Nullable decimals become nullable doubles, so a missing species value stays null.
            weightLengthChart.InitLimits((double?)art.ArtbestFaktora, (double?)art.ArtbestFaktorb, Tolerans,
                (double?)art.ArtbestMinvikt, (double?)art.ArtbestMaxvikt, AdwArtService.GetMinLength(art), AdwArtService.GetMaxLength(art));
        }

        /// <summary>
        /// Weight against length for the individuals weighed (only males when the method is
        /// sex-distributed), and the number per length class and sex.
        /// </summary>
        public void RefreshGraphs(WeightLengthChartControl weightLengthChart, KonBarChartControl konBarChart)
        {
            // Kept so ToggleIndGraphMode can redraw without being given the charts.
            this.weightLengthChart = weightLengthChart;
            this.konBarChart = konBarChart;
            // Both charts are emptied before refilling, so repeated calls don't add points twice.
            weightLengthChart.ValidSamples.Clear();
            weightLengthChart.Outliers.Clear();
            konBarChart.Clear();

            // The weight chart takes individuals from the service query, which depends on whether
            // the method is sex-distributed.
            foreach (var individ in KregIndividProvService.GetAllIndivderForUndersokningAndIndividProv(SelectedIndividProv, HasSelectedMetodikKonsfordelning()).Where(InGraph).ToList())
            {
                var punkt = GetGraphPoint(ToDtoIndivid(individ));
                if (punkt != null) weightLengthChart.AddSample(punkt.Item1, punkt.Item2);
            }
            // The bar chart takes the sample's own individuals, so the service query's filter
            // doesn't apply here; individuals without a length are skipped.
            foreach (var individ in SelectedIndividProv.KregIndivider.Where(InGraph).ToList())
            {
                UpdateKonBarChart(konBarChart, individ, true);
            }
        }

        /// <summary>
        /// Switches the graphs between the whole sample and the chosen observation.
        /// </summary>
        public void ToggleIndGraphMode()
        {
            GraphForSelectedObservation = !GraphForSelectedObservation;
            // Before the first RefreshGraphs only the flag changes.
            if (weightLengthChart != null) RefreshGraphs(weightLengthChart, konBarChart);
        }

        private bool InGraph(KregIndivid individ)
        {
            // Additive individuals are never drawn; in observation mode only those in
            // SelectedBatch are.
            return individ.Additiv != true && (!GraphForSelectedObservation || individ.KregBatch == SelectedBatch);
        }

        public void UpdateKonBarChart(KonBarChartControl konBarChartControl, KregIndivid individ, bool increment)
        {
            // Without a length there is no length class to count.
            if (!KregIndividService.DoesTotalLangdValueExistsForIndivid(individ)) return;
            var langdklass = KregIndividService.GetLangdklassForIndivid(individ);
            var kon = individ.Kon.GetValueOrDefault(Kon.IngetKon);
            // False counts the individual out of its class and sex again.
            if (increment)
                konBarChartControl.IncrementLenghtClass(langdklass, kon);
            else
                konBarChartControl.DecrementLengthClass(langdklass, kon);
        }

        public void RemoveIndividFromGraph(WeightLengthChartControl weightLengthChart, DtoIndivid dtoIndivid)
        {
            // The point is found by the same length and weight that placed it, so removal has to
            // run before either value changes.
            var punkt = GetGraphPoint(dtoIndivid);
            if (punkt != null) weightLengthChart.RemoveSample(punkt.Item1, punkt.Item2);
        }

        /// <summary>
        /// Length in cm and weight in kg, or null while either is missing. A part weight is
        /// corrected to a total weight with the species' factor.
        /// </summary>
        private Tuple<double, double> GetGraphPoint(DtoIndivid dtoIndivid)
        {
            // The length is read directly from the individual's parameters, the weight through the
            // service. Example: 245 mm and 150 g give the point (24.5, 0.15).
            var langd = dtoIndivid.Individ.KregIndividParametrar.FirstOrDefault(p => p.ParameterTypId == (int)IndividProvTyp.Längd)?.ParameterTypVarde;
            var vikt = KregIndividService.GetViktParameterWithValueForIndivid(dtoIndivid)?.Value;
            if (!langd.HasValue || !vikt.HasValue) return null;
            return Tuple.Create((double)langd.Value.MmToCm(), (double)vikt.Value.GramToKilo());
        }

        #endregion Graphs

        #region Target pictures

        /// <summary>
        /// The targets of the sample and its additive samples that fish have been sampled or set
        /// aside for, and the survey's total targets for the species on this trip.
        /// </summary>
        public void RefreshMålbilder()
        {
            // Targets of the chosen sample and its additive samples together.
            var malbilder = KregIndividProvService.GetAllIndividProvForUndersokning(SelectedDtoIndividProv)
                .SelectMany(p => KregMalbildService.GetAllActiveForIndProv(p, MmStandard))
                .ToList();
            // The unit handed on is Cm for a millimetre standard and Mm otherwise.
            var data = KregMalbildService.AddUndanlagdaToMalbilder(malbilder, Fiske.Id,
                MmStandard ? LangdstandardUnit.Cm : LangdstandardUnit.Mm).ToList();
            var totaler = KregTotalmalbildService.GetTotalmalbildDataForArtAndResa(Fiske, SelectedIndividProv.AdwArtbestamning, Resa.Id, MmStandard);

            // Sample targets come first, then total targets flagged true.
            MalbildsLista.Clear();
            foreach (var malbild in data) MalbildsLista.Add(MalbildData.FromDto(malbild, false));
            foreach (var total in totaler) MalbildsLista.Add(MalbildData.FromDto(total, true));
        }

        public void DecrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid)
        {
            KregMalbildService.DecrementMalbilderForLangdklass(dtoCurrentIndivid);
        }

        /// <summary>
        /// Individuals weighed for the somatic weight target of the sample, against the target.
        /// </summary>
        public void RefreshSomatiskVikt()
        {
            // Only the SomatiskaVikt type counts; no target gives empty text. Example: 4 weighed
            // against a target of 10 shows the text with "4 / 10".
            var malbild = KregMalbildService.GetSomatiskViktTotalAntal(SelectedIndividProv.Id, IndividProvTyp.SomatiskaVikt);
            SomatiskVikt = malbild == null
                ? string.Empty
                : $"{SomatiskViktText}: {KregMalbildService.GetSomatiskViktUppfyllnad(SelectedIndividProv.Id, IndividProvTyp.SomatiskaVikt)} / {malbild.AdwIndProvMalbild.AntalIndivider}";
        }

        #endregion Target pictures

        #region Comments

        public void DisplayAndEditIndividProvComment()
        {
            HandleKommentarer.DisplayAndEditKommentarer(SelectedIndividProv);
        }

        public bool CheckIfIndividprovCommentExists()
        {
            return HandleKommentarer.KommentarExists(SelectedIndividProv);
        }

        #endregion Comments

        private static bool AskYesNo(string message)
        {
            // A dialog closed without an answer returns null, which counts as no.
            return new YesNoOverlay(message) { ShowInTaskbar = false }.ShowDialog() == true;
        }

        private static void ShowMessage(string message)
        {
            new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
        }
    }
}
