/*
 * Drives the length-class canvas for one biological sample. Each keyboard tap or board reading is
 * checked by ValidateLangdklass, then counted by UpdateLangdklass, which also records the fish's
 * diseases and, when a target still needs that class, a set-aside fish. All of it is saved in one
 * call to the shared unit of work. The latest fish is remembered so RemoveLatest can undo it once.
 * MalbildsLista holds the species' targets and totals; it is rebuilt after counts change and
 * decides both setting aside and keyboard colours. Weight, stickprov, damage, comments and
 * validation edit the same sample, and leaving hands control back to the owning
 * RegisterBiologiskVm, which reloads its list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.Register;
using KREG.View.UserControls;
using KREG.View.UserControls.Interfaces;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Register.Helpers;
using KREG.ViewModels.Register.Interfaces;
using PropertyChanged;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// Counting one biological sample by length class, from the on-screen keyboard or a measuring
    /// board, with diseases, damage, weight and the target pictures for the species.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegisterBiologiskLängdklasserVm : IRegisterBiologiskLängdklasserVm
    {
        /// <summary>
        /// Title of the damage counter overlay opened by SelectSkador.
        /// </summary>
        private const string Skador = "Skador";
        /// <summary>
        /// Title of the numeric overlay opened by GetStickprov.
        /// </summary>
        private const string Totalantal = "Totalantal";
        /// <summary>
        /// Heading of the choice overlay opened by RemoveLangdklasser.
        /// </summary>
        private const string ValjLangdklass = "Välj längdklass att ta bort";
        /// <summary>
        /// Appended to a limit message in ValidateLangdklass; the leading blank lines set the
        /// question apart from the message.
        /// </summary>
        private const string RegistreraAnda = "\n\nRegistrera ändå?";
        /// <summary>
        /// Appended to the failing rule's message in ValideraBioProv.
        /// </summary>
        private const string SparaMedAvvikelse = "\n\nSpara provet med avvikelse?";
        private const string RensaProvet = "Allt som registrerats för provet tas bort. Fortsätt?";
        private const string TaBortProvet = "Provet och allt som registrerats för det tas bort. Fortsätt?";

        /// <summary>
        /// The catch-list view model that opened this canvas; SwitchToBiologisk reloads its sample
        /// list before showing it again.
        /// </summary>
        private readonly RegisterBiologiskVm RegisterBiologiskVm;
        private readonly IKregBiologisktProvService KregBiologisktProvService;
        private readonly IKregBiologisktLangdklassService KregBiologisktLangdklassService;
        private readonly IKregBiologisktSjukService KregBiologisktSjukService;
        private readonly IKregBiologisktSkadaService KregBiologisktSkadaService;
        private readonly IKregUndanlagdaLangdklasserService KregUndanlagdaLangdklasserService;
        private readonly IKregFiskeService KregFiskeService;
        private readonly IKregMalbildService KregMalbildService;
        private readonly IKregTotalmalbildService KregTotalmalbildService;
        private readonly IAdwArtService AdwArtService;
        private readonly IAdwArtviktService AdwArtviktService;
        private readonly IAdwFangstypService AdwFangstypService;
        private readonly IHandleKommentarer HandleKommentarer;
        private readonly IUnitOfWork UnitOfWork;
        /// <summary>
        /// Bound once to the unit of work's Complete. Each change below ends with a single call, so
        /// all repository changes of one step are saved together. The returned count is not used.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        /// <summary>
        /// Set through UpdateStickprovSelected; decides whether AddProvvikt writes the total weight
        /// or the sample weight.
        /// </summary>
        private bool stickprovSelected;
        /// <summary>
        /// Toggled by ToggleSparaSjukdom; while true, UpdateLangdklass leaves SelectedSjukdomar as
        /// it is after each fish.
        /// </summary>
        private bool sparaSjukdom;
        /// <summary>
        /// Copy of the diseases given to the latest fish, so RemoveLatest can take them off even
        /// after SelectedSjukdomar has been cleared.
        /// </summary>
        private List<AdwSymptomsjukdom> latestSjukdomar = new List<AdwSymptomsjukdom>();

        public KregFiske Fiske { get; set; }
        public KregResa Resa { get; set; }

        /// <summary>
        /// Whether the latest fish was set aside for individual sampling: its length class has a
        /// target not yet met by the fish set aside.
        /// </summary>
        public bool StoreFish { get; set; }

        /// <summary>
        /// Stored row of the latest fish's class, read back after saving; null means RemoveLatest
        /// has nothing to undo.
        /// </summary>
        public KregBiologiskLangdklass LatestLangdklass { get; set; }

        /// <summary>
        /// Whether the latest fish was counted as sick, so RemoveLatest lowers the sick count as
        /// well.
        /// </summary>
        public bool LatestHasSjukdom { get; set; }

        public KregBiologisktProv SelectedBiologisktProv { get; set; }

        /// <summary>
        /// Diseases given to the next fish registered; kept between fish while "Spara sjukdom" is
        /// on.
        /// </summary>
        public List<AdwSymptomsjukdom> SelectedSjukdomar { get; set; }

        public ObservableCollection<MalbildData> MalbildsLista { get; set; }

        /// <summary>
        /// Read once in the constructor from the survey; it fixes whether lengths here are in mm or
        /// cm for the life of the view model.
        /// </summary>
        public AdwLangdstandard Langdstandard { get; }

        /// <summary>
        /// Millimetre standards give lengths in mm, while targets and species limits are in cm.
        /// </summary>
        private bool MmStandard => Langdstandard.MmStandard;

        /// <summary>
        /// The unit the B019 rule and the target service take: both convert the stored classes
        /// from mm to cm exactly when given Cm.
        /// </summary>
        private LangdstandardUnit LangdklassUnit => MmStandard ? LangdstandardUnit.Cm : LangdstandardUnit.Mm;

        /// <summary>
        /// Every lookup by species goes through the current sample, so SelectedBiologisktProv must
        /// be set before this is read.
        /// </summary>
        private AdwArtbestamning Art => SelectedBiologisktProv.AdwArtbestamning;

        public RegisterBiologiskLängdklasserVm(KregFiske fiske, KregResa resa, KregBiologisktProv kregBiologisktProv,
            RegisterBiologiskVm registerBiologiskVm, IUnitOfWork unitOfWork,
            IKregBiologisktProvService kregBiologisktProvService, IKregBiologisktLangdklassService kregBiologisktLangdklassService,
            IKregBiologisktSjukService kregBiologisktSjukService, IKregBiologisktSkadaService kregBiologisktSkadaService,
            IKregUndanlagdaLangdklasserService kregUndanlagdaLangdklasserService, IKregFiskeService kregFiskeService,
            IKregMalbildService kregMalbildService, IKregTotalmalbildService kregTotalmalbildService,
            IAdwArtService adwArtService, IAdwArtviktService adwArtviktService, IAdwFangstypService adwFangstypService,
            IHandleKommentarer handleKommentarer)
        {
            Fiske = fiske;
            Resa = resa;
            RegisterBiologiskVm = registerBiologiskVm;
            UnitOfWork = unitOfWork;
            UnitOfWorkComplete = unitOfWork.Complete;
            KregBiologisktProvService = kregBiologisktProvService;
            KregBiologisktLangdklassService = kregBiologisktLangdklassService;
            KregBiologisktSjukService = kregBiologisktSjukService;
            KregBiologisktSkadaService = kregBiologisktSkadaService;
            KregUndanlagdaLangdklasserService = kregUndanlagdaLangdklasserService;
            KregFiskeService = kregFiskeService;
            KregMalbildService = kregMalbildService;
            KregTotalmalbildService = kregTotalmalbildService;
            AdwArtService = adwArtService;
            AdwArtviktService = adwArtviktService;
            AdwFangstypService = adwFangstypService;
            HandleKommentarer = handleKommentarer;

            // Must come before InitMalbildsLista, which reads MmStandard and LangdklassUnit
            // through Langdstandard.
            Langdstandard = KregFiskeService.GetLangdstandard(fiske.Id);
            SelectedSjukdomar = new List<AdwSymptomsjukdom>();
            MalbildsLista = new ObservableCollection<MalbildData>();
            // Sets the sample first, since InitMalbildsLista reads Art and ObservationId-related
            // data from it.
            RefreshInfoData(kregBiologisktProv);
            InitMalbildsLista();
        }

        #region Navigation and lookups

        /// <summary>
        /// Leaving from Validera or Ta bort prov skips the canvas's own close routine, which lets
        /// go of the measuring boards, so it is run here.
        /// </summary>
        public void SwitchToBiologisk()
        {
            (App.MainWindow.CanvasFrame.Content as ICanvas)?.CloseRoutine();
            // Reloads the catch list so a sample removed or changed here shows correctly when the
            // list reappears.
            RegisterBiologiskVm.LoadBioProver();
            ContentSwitcher.CanvasTransition(new RegisterBiologiskCanvas(RegisterBiologiskVm));
        }

        public AdwLangdstandard GetSelectedLangdstandard() => Langdstandard;

        public int GetStartLangdklassForArt() => AdwArtService.GetStartLength(Art, Langdstandard);

        /// <summary>
        /// Sjukkontroll is nullable; only an explicit true shows the disease controls.
        /// </summary>
        public bool GetStatusForGridSjukdom() => Fiske.Sjukkontroll == true;

        /// <summary>
        /// Damage counting is offered only when the survey has planned damage types, which are the
        /// same types SelectSkador shows.
        /// </summary>
        public bool FiskeHasPlannedSkadekontroll() => AdwFangstypService.GetPlaneradeSkadetyper(Fiske).Any();

        /// <summary>
        /// Target features are enabled only when the species has targets or totals for this trip.
        /// </summary>
        public bool EnableMalbilder() => MalbildsLista.Any();

        /// <summary>
        /// A survey registered without weight hides the weight controls.
        /// </summary>
        public bool GetStatusForGridVikt() => KregFiskeService.GetFangstUtanVikt(Fiske.Id);

        /// <summary>
        /// A null flag means kilograms, as with Sjukkontroll above.
        /// </summary>
        public string GetVikttyp() => Fiske.FangstviktIGram == true ? "g" : "kg";

        public void Reload()
        {
            // Discards the cached sample state and fetches the sample again, replacing the
            // reference that Art and ObservationId read from.
            UnitOfWork.ReloadKregBioProv();
            SelectedBiologisktProv = KregBiologisktProvService.Get(SelectedBiologisktProv.Id);
        }

        public void RefreshInfoData(KregBiologisktProv selectedBiologisktProv)
        {
            SelectedBiologisktProv = selectedBiologisktProv;
        }

        #endregion Navigation and lookups

        #region Length classes

        /// <summary>
        /// A length outside the species' limits is registered only if the user agrees.
        /// </summary>
        public bool ValidateLangdklass(int langdklass)
        {
            // Lengths are compared in mm while the species limits are in cm, hence the factor 10
            // on both sides. With a cm standard and a minimum of 15, class 12 becomes 120 mm,
            // which is below 150 mm, so the user is asked.
            var langdMm = MmStandard ? langdklass : langdklass * 10;
            var min = AdwArtService.GetMinLength(Art);
            var max = AdwArtService.GetMaxLength(Art);
            // Each limit is checked only when the rule accepts it; otherwise no question is asked
            // for that side.
            if (BussinesRulesRegisterBiologiskLängdklass.ValidateMinLangdklass(min).Succeeded && langdMm < min * 10)
                return AskYesNo(BusinessRulesMessages.LangdenArUnderGransvardet(langdMm, min.Value) + RegistreraAnda);
            if (BussinesRulesRegisterBiologiskLängdklass.ValidateMaxLangdklass(max).Succeeded && langdMm > max * 10)
                return AskYesNo(BusinessRulesMessages.LangdenArOverGransvardet(langdMm, max.Value) + RegistreraAnda);
            // A length within both limits, or one with neither limit accepted, passes without
            // asking.
            return true;
        }

        /// <summary>
        /// Registers one fish. It is set aside when a target for its class is not yet met, and
        /// gets the diseases chosen. Returns whether it has a disease.
        /// </summary>
        public bool UpdateLangdklass(int langdklass, LkKeyboardControl lkKeyboardControl)
        {
            // Read before anything is saved; the same value is stored as LatestHasSjukdom for
            // undo.
            var hasSjukdom = SelectedSjukdomar.Any();
            // Integer division drops the millimetres, so 157 mm falls in class 15, the cm unit the
            // targets use.
            var langdklassCm = MmStandard ? langdklass / 10 : langdklass;
            // A target covers Min to Max inclusive, or Min alone when Max is null. With an unmet
            // target of 10–20 cm, a 15 cm fish is set aside. If every target covering the class,
            // totals included, has EnoughForTotal, the fish is not set aside.
            StoreFish = MalbildsLista.Any(m => m.LangdklassMin <= langdklassCm && (m.LangdklassMax ?? m.LangdklassMin) >= langdklassCm && !m.EnoughForTotal);

            // Counts, diseases and the set-aside row are all written before the single save below.
            KregBiologisktLangdklassService.IncrementLangdklass(SelectedBiologisktProv.Id, langdklass, hasSjukdom, StoreFish);
            foreach (var sjukdom in SelectedSjukdomar)
                KregBiologisktSjukService.IncrementSjuk(SelectedBiologisktProv.Id, langdklass, sjukdom.SymsjukId);
            if (StoreFish)
                KregUndanlagdaLangdklasserService.IncrementUndanlagdLangdklass(Resa.Id, Art.ArtbestId, langdklass,
                    MmStandard ? UndanlagdaLangdklasserEnhet.Mm : UndanlagdaLangdklasserEnhet.Cm, ObservationId);
            UnitOfWorkComplete();

            // Read after saving so it reflects the new count.
            LatestLangdklass = KregBiologisktLangdklassService.GetByLangdklassForBiologisktProv(SelectedBiologisktProv.Id, langdklass);
            LatestHasSjukdom = hasSjukdom;
            // ToList copies the list, so clearing SelectedSjukdomar on the next line does not
            // empty the undo list.
            latestSjukdomar = SelectedSjukdomar.ToList();
            if (!sparaSjukdom) SelectedSjukdomar.Clear();

            // Only a set-aside fish changes what the targets have received, so the list is rebuilt
            // only then.
            if (StoreFish) InitMalbildsLista();
            // Board readings pass a null keyboard. Only the on-screen keyboard is recoloured, and
            // only when there are targets.
            if (lkKeyboardControl != null && EnableMalbilder())
                RegisterBioLkKeyboardHandler.UpdateSingleAndInterval(lkKeyboardControl, MmStandard, MalbildsLista.ToList(), langdklassCm);
            return hasSjukdom;
        }

        /// <summary>
        /// Undoes the latest fish, with its diseases and its setting aside.
        /// </summary>
        public void RemoveLatest(ILkKeyboardControl lkKeyboardControl)
        {
            // Undo works once per fish: the fields are reset below, so a second call does nothing.
            if (LatestLangdklass == null) return;
            var langdklass = LatestLangdklass.Langdklass;
            // Uses the flags recorded when the fish was registered, so the same counters that were
            // raised are lowered.
            KregBiologisktLangdklassService.DecrementLangdklass(SelectedBiologisktProv.Id, langdklass, LatestHasSjukdom, StoreFish);
            foreach (var sjukdom in latestSjukdomar)
                KregBiologisktSjukService.DecrementSjuk(SelectedBiologisktProv.Id, langdklass, sjukdom.SymsjukId);
            if (StoreFish)
                KregUndanlagdaLangdklasserService.DecrementUndalagdLangdklass(Resa.Id, Art.ArtbestId, langdklass, ObservationId);
            UnitOfWorkComplete();

            LatestLangdklass = null;
            LatestHasSjukdom = false;
            StoreFish = false;
            latestSjukdomar.Clear();
            // Rebuilt after StoreFish is reset, whether or not the fish was set aside.
            InitMalbildsLista();
            if (lkKeyboardControl != null) UpdateButtonColors(lkKeyboardControl);
        }

        /// <summary>
        /// Removes every fish of one chosen length class. Returns whether one was removed.
        /// </summary>
        public bool RemoveLangdklasser()
        {
            // Each row shows the class and its count and carries the stored entity, which the
            // overlay hands back as Item3.
            var langdklasser = KregBiologisktLangdklassService.GetAllForBiologisktProv(SelectedBiologisktProv.Id)
                .OrderBy(l => l.Langdklass)
                .Select(l => new Tuple<string, string, object>(l.Langdklass.ToString(), l.Antal.ToString(), l))
                .ToList();
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ValjLangdklass, langdklasser, null), ColorCoding.Default) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // A cancelled overlay, or a result without a length-class entity, removes nothing.
            if (!(overlay.GetResult()?.Item3 is KregBiologiskLangdklass langdklass)) return false;

            var lk = langdklass.Langdklass;
            // The counts are copied into locals before any decrement, so the loop bounds below
            // stay as they were when the class was chosen.
            var antal = langdklass.Antal;
            var antalSjuk = langdklass.AntalSjuk;
            var antalUndanlagda = langdklass.AntalUndanlagda;
            // ToList takes a snapshot before the disease rows are decremented; each row is lowered
            // as many times as its count.
            foreach (var sjuk in KregBiologisktSjukService.GetAllForLangdklassAndBioprov(SelectedBiologisktProv.Id, lk).ToList())
                for (int i = 0, antalSjukdom = sjuk.Antal; i < antalSjukdom; i++)
                    KregBiologisktSjukService.DecrementSjuk(SelectedBiologisktProv.Id, lk, sjuk.SjukId);
            for (var i = 0; i < antal; i++)
            {
                // The first AntalSjuk decrements are marked sick and the first AntalUndanlagda are
                // marked set aside. With Antal 5, AntalSjuk 2 and AntalUndanlagda 1, step 0 is
                // sick and set aside, step 1 is sick, and steps 2–4 are plain. One set-aside row
                // is lowered in all.
                KregBiologisktLangdklassService.DecrementLangdklass(SelectedBiologisktProv.Id, lk, i < antalSjuk, i < antalUndanlagda);
                if (i < antalUndanlagda)
                    KregUndanlagdaLangdklasserService.DecrementUndalagdLangdklass(Resa.Id, Art.ArtbestId, lk, ObservationId);
            }
            UnitOfWorkComplete();

            // Undoing a fish from the removed class would lower counts that are gone, so the undo
            // is dropped; the latest fish of another class stays undoable.
            if (LatestLangdklass?.Langdklass == lk) LatestLangdklass = null;
            RefreshInfoData(SelectedBiologisktProv);
            return true;
        }

        public void RefreshBarchart(LkBarChartControl langdklassBarChart)
        {
            // Replays every stored fish one at a time. The first AntalSjuk fish of each class are
            // drawn as sick, so a class with Antal 3 and AntalSjuk 1 gives one sick step and two
            // healthy ones.
            foreach (var langdklass in KregBiologisktLangdklassService.GetAllForBiologisktProv(SelectedBiologisktProv.Id).ToList())
                for (var i = 0; i < langdklass.Antal; i++)
                    langdklassBarChart.IncrementLenghtClass(langdklass.Langdklass, i < langdklass.AntalSjuk);
        }

        public void UpdateStickprovSelected(bool stickprovSelected)
        {
            this.stickprovSelected = stickprovSelected;
        }

        #endregion Length classes

        #region Clear and remove

        public void ClearBiologisktProv()
        {
            // Declining leaves the sample untouched.
            if (!AskYesNo(RensaProvet)) return;
            // Empties the sample's registered data but keeps the sample. The undo state is reset
            // after saving, so RemoveLatest cannot lower counts that are already gone.
            KregBiologisktProvService.ClearAllDataForBiologisktProv(SelectedBiologisktProv.Id, Resa.Id, ObservationId);
            UnitOfWorkComplete();
            LatestLangdklass = null;
            LatestHasSjukdom = false;
            latestSjukdomar.Clear();
        }

        public void RemoveBiologisktProv()
        {
            if (!AskYesNo(TaBortProvet)) return;
            // The data is cleared before the sample is removed, and both are saved in one call
            // before the list is shown again.
            KregBiologisktProvService.ClearAllDataForBiologisktProv(SelectedBiologisktProv.Id, Resa.Id, ObservationId);
            KregBiologisktProvService.Remove(SelectedBiologisktProv.Id);
            UnitOfWorkComplete();
            SwitchToBiologisk();
        }

        #endregion Clear and remove

        #region Disease and damage

        /// <summary>
        /// Diseases saved with "Spara sjukdom" are offered first.
        /// </summary>
        public void SelectSymptom()
        {
            // With nothing saved yet, an empty list is passed.
            var saved = App.SavedSjukdomsSymptom ?? new List<AdwSymptomsjukdom>();
            // The saved list goes in once as a copy and once as is, with SelectedSjukdomar as the
            // list being edited.
            AdwSymptomParameter.SelectSymptomSjukdomar(new List<AdwSymptomsjukdom>(saved), saved, SelectedSjukdomar);
            // While Spara sjukdom is on, the new choice replaces the saved one for later calls.
            if (sparaSjukdom) App.SavedSjukdomsSymptom = SelectedSjukdomar.ToList();
        }

        /// <summary>
        /// While on, the chosen diseases stay for every following fish.
        /// </summary>
        public void ToggleSparaSjukdom()
        {
            sparaSjukdom = !sparaSjukdom;
            // Turning the setting on saves the current choice. Turning it off empties the choice
            // for the next fish, while App.SavedSjukdomsSymptom keeps its last value.
            if (sparaSjukdom)
                App.SavedSjukdomsSymptom = SelectedSjukdomar.ToList();
            else
                SelectedSjukdomar.Clear();
        }

        /// <summary>
        /// Counts per damage type planned for the survey.
        /// </summary>
        public void SelectSkador()
        {
            var skador = KregBiologisktSkadaService.GetAllFromBioProv(SelectedBiologisktProv.Id).ToList();
            // Each planned damage type becomes a counter holding its name, its current count for
            // this sample (0 when none is stored yet) and its type id.
            var counters = AdwFangstypService.GetPlaneradeSkadetyper(Fiske)
                .Select(f => new Tuple<string, int, int>(f.FangtypNamn, skador.FirstOrDefault(s => s.FangtypId == f.FangtypId)?.Antal ?? 0, f.FangtypId))
                .ToList();
            var overlay = new MultiCounterOverlay(counters, Skador) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Closing the overlay any way other than Accept discards the edits.
            if (overlay.GetLastAction() != OverlayLastAction.Accept) return;
            foreach (var counter in overlay.GetResult())
                KregBiologisktSkadaService.UpdateSkada(SelectedBiologisktProv.Id, counter.Item2, AdwFangstypService.Get(counter.Item3));
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Rows with a zero count do not count as damage.
        /// </summary>
        public bool SkadorExists() => KregBiologisktSkadaService.GetAllFromBioProv(SelectedBiologisktProv.Id).Any(s => s.Antal > 0);

        #endregion Disease and damage

        #region Weight

        /// <summary>
        /// With stickprov chosen the weight is the total of the whole catch; otherwise it is the
        /// weighed sample.
        /// </summary>
        public void AddProvvikt(decimal? weight)
        {
            // No weight entered means no change.
            if (weight == null) return;
            if (stickprovSelected)
            {
                SelectedBiologisktProv.Totalvikt = weight;
                // Stickprov is set to 1 to mark the sample as taken from a larger catch.
                SelectedBiologisktProv.Stickprov = 1;
            }
            else
            {
                SelectedBiologisktProv.Provvikt = weight;
                // A typed weight replaces any weight set by CalculateWeight, so the calculated
                // flag is cleared.
                SelectedBiologisktProv.ViktArberaknad = false;
            }
            UnitOfWorkComplete();
        }

        /// <summary>
        /// The number of fish in the whole catch the sample was taken from.
        /// </summary>
        public void GetStickprov()
        {
            // Starts from the stored total and refuses negative values.
            var overlay = new NumericInputOverlay(SelectedBiologisktProv.Totalantal, Totalantal, null, 0, allowNegativeValues: false)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            var totalantal = overlay.GetResult();
            // Only Save with a value stores it; cancelling or leaving the entry empty keeps the
            // old total.
            if (overlay.GetLastAction() != OverlayLastAction.Save || totalantal == null) return;
            SelectedBiologisktProv.Totalantal = (int)totalantal;
            SelectedBiologisktProv.Stickprov = 1;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Sample weight from the lengths with the species' factors, corrected by its weight
        /// factor when it has one.
        /// </summary>
        public void CalculateWeight()
        {
            var faktorA = Art.ArtbestFaktora;
            var faktorB = Art.ArtbestFaktorb;
            // Without both factors no weight can be computed, so the user is told and nothing
            // changes.
            if (!faktorA.HasValue || !faktorB.HasValue)
            {
                ShowMessage(BusinessRulesMessages.FaktorAAndFaktorBIsMissing);
                return;
            }

            // Each class contributes its count times one fish's weight at that length in cm. Mm
            // classes are divided by 10.0, so 157 mm becomes 15.7 cm rather than 15. For 4 fish in
            // class 25, the class adds 4 times the weight of a 25 cm fish.
            var kg = KregBiologisktLangdklassService.GetAllForBiologisktProv(SelectedBiologisktProv.Id)
                .Sum(l => l.Antal * BusinessRulesRegisterFiske.CalculateWeight(MmStandard ? l.Langdklass / 10.0 : l.Langdklass, (double)faktorA, (double)faktorB));
            // The sum is treated as kilograms and multiplied by 1000 when the survey records
            // grams.
            var vikt = (decimal)kg * (Fiske.FangstviktIGram == true ? 1000 : 1);
            var artvikt = AdwArtviktService.GetKorrektionForArt(Art);
            // A species weight correction, when one exists, is applied to the whole sample weight.
            if (artvikt != null) vikt = BusinessRulesRegisterFiske.CalculateTotalvikt(artvikt, vikt);

            // Rounded to three decimals and flagged as calculated; AddProvvikt and ClearWeight
            // clear the flag again.
            SelectedBiologisktProv.Provvikt = Math.Round(vikt, 3);
            SelectedBiologisktProv.ViktArberaknad = true;
            UnitOfWorkComplete();
        }

        public void ClearWeight()
        {
            // Removes both the sample and total weights, along with the calculated flag.
            SelectedBiologisktProv.Provvikt = null;
            SelectedBiologisktProv.Totalvikt = null;
            SelectedBiologisktProv.ViktArberaknad = false;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// A sample that fails is kept as validated with anomaly only if the user agrees; either
        /// way the catch list is shown again.
        /// </summary>
        public void ValideraBioProv()
        {
            // The fish count across all classes is passed to the rule alongside the sample.
            var totalAntal = KregBiologisktLangdklassService.GetAllForBiologisktProv(SelectedBiologisktProv.Id).Sum(l => l.Antal);
            var result = BusinessRulesRegisterFiske.ValidateBiologisktProv(SelectedBiologisktProv, LangdklassUnit,
                KregFiskeService.GetFangstUtanVikt(Fiske.Id), Fiske.FangstviktIGram == true, totalAntal);
            if (result.Succeeded)
            {
                SelectedBiologisktProv.Status = ProvStatus.Registrerad;
            }
            else
            {
                // Declining returns before saving or navigating, so the status stays and the
                // length-class canvas remains shown.
                if (!AskYesNo(result.Message + SparaMedAvvikelse)) return;
                SelectedBiologisktProv.Status = ProvStatus.ValidatedWithAnomaly;
            }
            // The status is saved before switching, so the reloaded list shows it.
            UnitOfWorkComplete();
            SwitchToBiologisk();
        }

        #endregion Weight

        #region Comments

        public void DisplayAndEditComment()
        {
            HandleKommentarer.DisplayAndEditKommentarer(SelectedBiologisktProv);
            // Saves whatever the comment dialog changed on the sample.
            UnitOfWorkComplete();
        }

        public bool CheckIfBiologisktprovCommentExists() => HandleKommentarer.KommentarExists(SelectedBiologisktProv);

        #endregion Comments

        #region Target pictures

        /// <summary>
        /// The species' targets for this trip, its own and the survey's totals, with the fish set
        /// aside so far.
        /// </summary>
        public void InitMalbildsLista(bool reloadData = false)
        {
            // With reloadData, the unit of work first discards its cached state, so counts saved
            // elsewhere are picked up.
            if (reloadData) UnitOfWork.Reload();
            var malbilder = KregMalbildService.GetAllActiveForArtAndFiske(Art.ArtbestId, Fiske.Id);
            // The targets are combined with the fish set aside on this trip; LangdklassUnit
            // decides whether stored classes are converted to cm.
            var data = KregMalbildService.AddUndanlagdaToMalbilder(malbilder, Fiske.Id, LangdklassUnit, Resa.Id).ToList();
            // Totals for the species and trip, in the survey's unit.
            var totaler = KregTotalmalbildService.GetTotalmalbildDataForArtAndResa(Fiske, Art, Resa.Id, MmStandard);

            // Cleared and refilled in place so bound views keep the same collection. Targets come
            // first with false and totals after with true; UpdateLangdklass checks both kinds when
            // deciding to set a fish aside.
            MalbildsLista.Clear();
            foreach (var malbild in data) MalbildsLista.Add(MalbildData.FromDto(malbild, false));
            foreach (var total in totaler) MalbildsLista.Add(MalbildData.FromDto(total, true));
        }

        public void RefreshMalbilderLocal()
        {
            // Rebuilds without reloading, from what the unit of work already holds.
            InitMalbildsLista();
        }

        public void UpdateAllButtonColors(LkKeyboardControl lkKeyboardControl)
        {
            UpdateButtonColors(lkKeyboardControl);
        }

        #endregion Target pictures

        /// <summary>
        /// Observation of the current sample; set-aside and clear calls are made against it.
        /// </summary>
        private int ObservationId => SelectedBiologisktProv.KregReseObservation.ObservationId;

        private void UpdateButtonColors(ILkKeyboardControl lkKeyboardControl)
        {
            if (lkKeyboardControl == null) return;
            // Every button is reset first so colours from an earlier target list do not remain;
            // with no targets, the buttons stay plain.
            lkKeyboardControl.ResetAllButtonStyle();
            if (EnableMalbilder())
                RegisterBioLkKeyboardHandler.UpdateAllButtonColors(lkKeyboardControl, MalbildsLista.ToList(), MmStandard);
        }

        private static bool AskYesNo(string message)
        {
            // ShowDialog returns a nullable bool; only true counts as yes, so closing the overlay
            // answers no.
            return new YesNoOverlay(message) { ShowInTaskbar = false }.ShowDialog() == true;
        }

        private static void ShowMessage(string message)
        {
            new MessageOverlay(message, MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
        }
    }
}
