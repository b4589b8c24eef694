/*
 * Manages the catch list of one trip. The user picks an observation, a gear detail when the gear
 * has any, and a catch type, and LoadBioProver then fills ChoosenBioProver with the samples for
 * that combination. Species picked from the default, most-frequent, frequency or full list become
 * new samples. Opening a sample builds RegisterBiologiskLängdklasserVm through the container with
 * this instance and the same unit of work, so the length-class canvas can reload this list on its
 * way back. Bycatch rows are counted per observation and rebuilt into SelectedBifangstList after
 * every change, each saved through Complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Overlays;
using KREG.View.Register;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Register.Interfaces;
using PropertyChanged;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// The catch of one trip: per observation, gear detail and catch type the chosen species get a
    /// biological sample each, counted by length class on the next canvas. Bycatch and bird
    /// counts are kept per observation.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegisterBiologiskVm : IRegisterBiologiskVm
    {
        /// <summary>
        /// How many species RefreshMostSelectedArtsList asks for.
        /// </summary>
        private const int NoOfArtsToDisplay = 12;
        /// <summary>
        /// Shown when a species is picked before the selections that
        /// IsObsRedDetAndFangstTypSelected requires.
        /// </summary>
        private const string ValjObservationRedskapFangsttyp = "Välj observation, redskapsdetalj och fångsttyp först.";

        private readonly IKregBiologisktProvService KregBiologisktProvService;
        private readonly IKregBifangstService KregBifangstService;
        private readonly IKregMostFrequentArtsService KregMostFrequentArtsService;
        private readonly IKregReseObservationService KregReseObservationService;
        private readonly IAdwArtService AdwArtService;
        private readonly IAdwRedskapDetaljService AdwRedskapDetaljService;
        private readonly IUnitOfWork UnitOfWork;
        /// <summary>
        /// Bound to the unit of work's Complete; each change ends with a single call. The returned
        /// count is not used.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        public KregFiske Fiske { get; set; }
        public KregResa Resa { get; set; }
        public KregReseObservation SelectedReseObservation { get; set; }
        public AdwRedskapsdetalj SelectedRedskapsdetalj { get; set; }
        public AdwFangstyp SelectedFangsttyp { get; set; }
        /// <summary>
        /// The area list chosen last; it is offered as the starting choice next time.
        /// </summary>
        public AdwArtlistaOmrade SelectedArtlista { get; set; }

        /// <summary>
        /// Starts as the default species and is replaced by the species of a chosen area list.
        /// </summary>
        public ObservableCollection<AdwArtbestamning> DefaultArts { get; set; }
        public ObservableCollection<AdwArtbestamning> MostSelectedArts { get; set; }
        public ObservableCollection<AdwArtbestamning> FrekvenslistaArts { get; set; }

        /// <summary>
        /// The samples of the chosen observation, gear detail and catch type.
        /// </summary>
        public ObservableCollection<KregBiologisktProv> ChoosenBioProver { get; set; }

        public ObservableCollection<AdwArtbestamning> ArtBifångstList { get; set; }
        public ObservableCollection<KregBifangst> SelectedBifangstList { get; set; }

        /// <summary>
        /// Picking a species in the bycatch overlay's list registers one of it.
        /// </summary>
        public AdwArtbestamning SelectedBifangst
        {
            // The getter always returns null, so nothing stays selected; each assignment adds one
            // of the species.
            get => null;
            set => AddBifangstArt(value);
        }

        public RegisterBiologiskVm(KregFiske fiske, KregResa resa, IUnitOfWork unitOfWork,
            IKregBiologisktProvService kregBiologisktProvService, IKregBifangstService kregBifangstService,
            IKregMostFrequentArtsService kregMostFrequentArtsService, IKregReseObservationService kregReseObservationService,
            IAdwArtService adwArtService, IAdwRedskapDetaljService adwRedskapDetaljService)
        {
            Fiske = fiske;
            Resa = resa;
            UnitOfWork = unitOfWork;
            UnitOfWorkComplete = unitOfWork.Complete;
            KregBiologisktProvService = kregBiologisktProvService;
            KregBifangstService = kregBifangstService;
            KregMostFrequentArtsService = kregMostFrequentArtsService;
            KregReseObservationService = kregReseObservationService;
            AdwArtService = adwArtService;
            AdwRedskapDetaljService = adwRedskapDetaljService;

            DefaultArts = new ObservableCollection<AdwArtbestamning>(AdwArtService.GetDefaultArter());
            MostSelectedArts = new ObservableCollection<AdwArtbestamning>();
            FrekvenslistaArts = new ObservableCollection<AdwArtbestamning>();
            ChoosenBioProver = new ObservableCollection<KregBiologisktProv>();
            ArtBifångstList = new ObservableCollection<AdwArtbestamning>();
            SelectedBifangstList = new ObservableCollection<KregBifangst>();
            RefreshMostSelectedArtsList();
            RefreshFrekvenslista();
        }

        public Undersokningstyp GetUndersokningstyp() => Fiske.Undersokningstyp;

        public bool IsObsSelected() => SelectedReseObservation != null;

        /// <summary>
        /// A gear detail can be chosen only when the trip's gear has details.
        /// </summary>
        public bool GetStatusForRedskapDetaljButton() => AdwRedskapDetaljService.GetAllForRedskap(Resa.RedId).Any();

        /// <summary>
        /// A gear detail is required only when the gear has details. With an observation and catch
        /// type chosen and a gear without details, this is true even though no detail is picked.
        /// </summary>
        public bool IsObsRedDetAndFangstTypSelected()
        {
            return SelectedReseObservation != null && SelectedFangsttyp != null
                   && (SelectedRedskapsdetalj != null || !GetStatusForRedskapDetaljButton());
        }

        #region Selections

        public void ShowSelectedObservations()
        {
            // Each row shows the observation's number and name and carries the trip observation
            // itself.
            var choices = Resa.KregReseObservationer
                .Select(ro => new Tuple<string, string, object>(ro.KregObservation.Nr.ToString(), ro.KregObservation.Namn, ro))
                .ToList();
            // The current observation is found by reference so the overlay starts on it.
            var current = choices.FirstOrDefault(c => c.Item3 == SelectedReseObservation);
            var overlay = new ChoiceOverlay(new ChoiceOverlayData(ChoiceOverlayNames.Observationslista.GetDisplayName(), choices, current), ColorCoding.Observation)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            var reseObservation = overlay.GetResult()?.Item3 as KregReseObservation;
            // A cancelled overlay keeps the previous observation and list.
            if (reseObservation == null) return;
            SelectedReseObservation = reseObservation;
            LoadBioProver();
        }

        public void SetDetaljnivåForRedskap()
        {
            // A null result, as from cancelling, keeps the previous detail; the list is reloaded
            // either way.
            SelectedRedskapsdetalj = AdwRedskapDetaljParameter.SelectRedskapDetalj(SelectedRedskapsdetalj, Resa.Id) ?? SelectedRedskapsdetalj;
            LoadBioProver();
        }

        public void SetFangsttyp()
        {
            SelectedFangsttyp = AdwFangsttypParameter.SelectFangsttyp(SelectedFangsttyp, Fiske.Id, true) ?? SelectedFangsttyp;
            LoadBioProver();
        }

        /// <summary>
        /// The species of the chosen area list replace the default species.
        /// </summary>
        public void ShowAvaliableArtlistsForAreas()
        {
            var artlista = AdwArtlistaForAreasParameter.SelectArtlista(SelectedArtlista);
            if (artlista == null) return;
            SelectedArtlista = artlista;
            DefaultArts.Clear();
            // Species are added in the list's own sort order.
            foreach (var art in artlista.AdwArtLista.OrderBy(a => a.ArtlistaSortering).Select(a => a.AdwArtbestamning))
                DefaultArts.Add(art);
        }

        #endregion Selections

        #region Biological samples

        public void ShowAllArts()
        {
            AddSelectedArtToBioProvList(AdwArtParameter.SelectArt());
        }

        /// <summary>
        /// One sample per species, observation, gear detail and catch type.
        /// </summary>
        public void AddSelectedArtToBioProvList(AdwArtbestamning art)
        {
            // Avbryt with no species chosen gives back the placeholder -1.
            if (art == null || art.ArtbestId == -1) return;
            // A sample belongs to a full combination, so creation waits until all selections are
            // made.
            if (!IsObsRedDetAndFangstTypSelected())
            {
                ShowMessage(ValjObservationRedskapFangsttyp);
                return;
            }
            // The check runs against ChoosenBioProver, which holds only the current observation,
            // gear detail and catch type, so the same species may have a sample under another
            // combination.
            if (ChoosenBioProver.Any(b => b.AdwArtbestamning.ArtbestId == art.ArtbestId))
            {
                ShowMessage(BusinessRulesMessages.ArtWithTypeAlreadyExists(art.ArtbestNamn, SelectedFangsttyp.FangtypNamn));
                return;
            }

            // Created from the current selections and attached to the observation's sample
            // collection before the single save.
            var bioProv = KregBiologisktProvService.CreateNewBiologisktProv(art, SelectedReseObservation, SelectedRedskapsdetalj, SelectedFangsttyp);
            SelectedReseObservation.KregBiologiskaProver.Add(bioProv);
            // Counting the species here feeds the most-frequent list refreshed below.
            KregMostFrequentArtsService.AddArt(art);
            UnitOfWorkComplete();
            // The displayed lists are updated only after the save.
            ChoosenBioProver.Add(bioProv);
            RefreshMostSelectedArtsList();
            RefreshFrekvenslista();
        }

        public void SwitchToLängdklasser(KregBiologisktProv kregBiologisktProv)
        {
            // The container gets the trip data, the sample, this view model and the same unit of
            // work. Both canvases therefore work on one set of tracked entities, and the child can
            // call LoadBioProver here when it closes.
            var viewModel = App.Contanier
                .With(Fiske)
                .With(Resa)
                .With(kregBiologisktProv)
                .With(this)
                .With(UnitOfWork)
                .GetInstance<RegisterBiologiskLängdklasserVm>();
            ContentSwitcher.CanvasTransition(new RegisterBiologisktLängdklasserCanvas(viewModel, App.MeasurementBoardsService));
        }

        /// <summary>
        /// Opens the sample with its own gear detail and catch type chosen, so the list shows it
        /// on the way back.
        /// </summary>
        public void EditBioProv(KregBiologisktProv currentBiologisktProv)
        {
            // The observation is not changed; only the detail and catch type are taken from the
            // sample.
            SelectedRedskapsdetalj = currentBiologisktProv.AdwRedskapDetalj;
            SelectedFangsttyp = currentBiologisktProv.AdwFangstyp;
            LoadBioProver();
            SwitchToLängdklasser(currentBiologisktProv);
        }

        /// <summary>
        /// Called on the way back from the length classes, where a sample may have been removed.
        /// </summary>
        public void LoadBioProver()
        {
            ChoosenBioProver.Clear();
            // Without an observation or catch type the list stays empty; a null gear detail is
            // passed as is.
            if (SelectedReseObservation == null || SelectedFangsttyp == null) return;
            foreach (var bioProv in KregBiologisktProvService.GetBioProvByRedskapAndFangsttypForObservation(SelectedReseObservation, SelectedRedskapsdetalj, SelectedFangsttyp).ToList())
                ChoosenBioProver.Add(bioProv);
        }

        public void RefreshMostSelectedArtsList()
        {
            MostSelectedArts.Clear();
            // Cleared and refilled so bound views keep the same collection.
            foreach (var art in KregMostFrequentArtsService.GetMostFrequentArts(NoOfArtsToDisplay))
                MostSelectedArts.Add(art);
        }

        #endregion Biological samples

        #region Bifångst

        public bool AnyPlanneradBifangst() => AdwArtService.GetAllBifångstFromPlan(Fiske).Any();

        public bool CheckIfBifangstExists()
        {
            // False when no observation is chosen.
            return SelectedReseObservation != null && KregBifangstService.GetBifangstForObservation(SelectedReseObservation).Any();
        }

        /// <summary>
        /// A bird survey counts birds; otherwise the species are the bycatch planned for the
        /// survey.
        /// </summary>
        public void ShowAllBifångstList(Undersokningstyp undersokningstyp)
        {
            if (SelectedReseObservation == null) return;
            // Inventering lists bird species; other survey types list the bycatch species planned
            // for the survey.
            var arter = undersokningstyp == Undersokningstyp.Inventering
                ? AdwArtService.GetArtsOfUrsprung(ArtUrsprungsNamn.Fågel)
                : AdwArtService.GetAllBifångstFromPlan(Fiske);
            ArtBifångstList.Clear();
            // Sorted by name for the overlay.
            foreach (var art in arter.OrderBy(a => a.ArtbestNamn))
                ArtBifångstList.Add(art);
            // The overlay is given this view model and blocks until it is closed.
            new BifångstOverlay(this, undersokningstyp) { ShowInTaskbar = false }.ShowDialog();
        }

        public void AddBifangstArt(AdwArtbestamning selectedBifangst)
        {
            if (selectedBifangst == null || SelectedReseObservation == null) return;
            // An existing row for the species on this observation is counted up; otherwise a new
            // row is created.
            var bifangst = KregBifangstService.GetfBifansgtArtForObservation(SelectedReseObservation, selectedBifangst);
            if (bifangst == null)
                KregBifangstService.CreateBifangst(SelectedReseObservation, selectedBifangst);
            else
                bifangst.Antal++;
            UnitOfWorkComplete();
            RefreshSelectedBifangstList();
        }

        public void RefreshSelectedBifangstList()
        {
            SelectedBifangstList.Clear();
            if (SelectedReseObservation == null) return;
            foreach (var bifangst in KregBifangstService.GetBifangstForObservation(SelectedReseObservation))
                SelectedBifangstList.Add(bifangst);
        }

        public void IncreaseBifangst(int biFangstId)
        {
            // Ids come from the rows in SelectedBifangstList, which is rebuilt after the save.
            KregBifangstService.GetBifangstById(biFangstId).Antal++;
            UnitOfWorkComplete();
            RefreshSelectedBifangstList();
        }

        /// <summary>
        /// A count that reaches zero removes the row.
        /// </summary>
        public void DecreaseBifangst(int biFangstId)
        {
            var bifangst = KregBifangstService.GetBifangstById(biFangstId);
            bifangst.Antal--;
            // A count of 1 goes to 0 here, and the row is removed before saving.
            if (bifangst.Antal <= 0) KregBifangstService.Remove(biFangstId);
            UnitOfWorkComplete();
            RefreshSelectedBifangstList();
        }

        public void SetNumberOfBifangst(int biFangstId)
        {
            var bifangst = KregBifangstService.GetBifangstById(biFangstId);
            // Starts from the current count, titled with the species name, and refuses negative
            // values.
            var overlay = new NumericInputOverlay(bifangst.Antal, bifangst.AdwArtbestamning.ArtbestNamn, null, 0, allowNegativeValues: false)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            var antal = overlay.GetResult();
            // Only Save with a value changes the count.
            if (overlay.GetLastAction() != OverlayLastAction.Save || antal == null) return;
            bifangst.Antal = (int)antal;
            // Entering 0 removes the row rather than keeping an empty count.
            if (bifangst.Antal <= 0) KregBifangstService.Remove(biFangstId);
            UnitOfWorkComplete();
            RefreshSelectedBifangstList();
        }

        #endregion Bifångst

        /// <summary>
        /// The species already sampled in this survey, most sampled first.
        /// </summary>
        private void RefreshFrekvenslista()
        {
            FrekvenslistaArts.Clear();
            // Samples from every observation of the survey are grouped by species and counted.
            // With three samples of one species and one of another, the three-sample species is
            // listed first. Ties keep the order in which they were first met, because LINQ
            // ordering is stable.
            var arter = KregReseObservationService.GetallReseobservationerForFiske(Fiske)
                .SelectMany(ro => ro.KregBiologiskaProver)
                .GroupBy(b => b.AdwArtbestamning)
                .OrderByDescending(g => g.Count())
                .Select(g => g.Key);
            foreach (var art in arter.ToList())
                FrekvenslistaArts.Add(art);
        }

        private static void ShowMessage(string message)
        {
            new MessageOverlay(message, MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
        }
    }
}
