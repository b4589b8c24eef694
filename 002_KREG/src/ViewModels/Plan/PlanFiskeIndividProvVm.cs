/*
 * Manages the individual samples planned for one fiske, one sample per art. The constructor loads
 * the default arts and, for a non-zero fiske Id, the samples already planned. To add a sample, an
 * art is chosen by ShowAllArts or by a caller. ShowAndGetIndProvParameters then opens a four-part
 * parameter dialog, and AddSelectedArtToChoosenList turns the dialog result into a new sample,
 * adds it to ChoosenIndividProv and to Fiske.KregIndividProver, and commits through the unit of
 * work. DeleteChoosenArt removes a sample by list index, clears the Additiv flag on the fiske's
 * composite investigations for that art, and deletes the sample through the service.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Plan.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using KREG.Common.Extensions;
using KREG.ViewModels.AdwParameterButtons;


#pragma warning disable CS0067

namespace KREG.ViewModels.Plan
{
    public class PlanFiskeIndividProvVm : IPlanFiskeIndividProvVm, INotifyPropertyChanged
    {

        /// <summary>
        /// Warning text shown when an art is added twice; it is set at the end of the constructor.
        /// </summary>
        private string msgArtIsAlreadyChoosen;
        public KregFiske Fiske { get; set; }
        public ObservableCollection<AdwArtbestamning> DefaultArts { get; set; }
        /// <summary>
        /// Bound list of the fiske's samples; AddSelectedArtToChoosenList keeps at most one entry
        /// per ArtbestId in it.
        /// </summary>
        public ObservableCollection<KregIndividProv> ChoosenIndividProv { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly IAdwArtService AdwArtService;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IAdwMetodikerService AdwMetodikerService;
        private readonly IAdwAldersstrukturService AdwAldersstrukturService;
        private readonly IAdwGonadStatusTypService AdwGonadStatusTypService;
        private readonly IAdwFangstypService AdwFangstypService;

        /// <summary>
        /// Only the unit of work's Complete method is kept, so this class can commit but has no
        /// other use of the unit of work.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        public PlanFiskeIndividProvVm(KregFiske fiske, IAdwArtService adwArtService,
             IKregIndividProvService kregIndividProvService, IAdwMetodikerService adwMetodikerService,
             IAdwAldersstrukturService adwAldersstrukturService, IAdwGonadStatusTypService adwGonadStatusTypService, IAdwFangstypService adwFangstypService, IUnitOfWork unitOfWork)
        {

            this.Fiske = fiske;
            UnitOfWorkComplete = unitOfWork.Complete;
            AdwArtService = adwArtService;
            // Read once at construction; later service changes are not reflected.
            DefaultArts = new ObservableCollection<AdwArtbestamning>(AdwArtService.GetDefaultArter());
            ChoosenIndividProv = new ObservableCollection<KregIndividProv>();
            KregIndividProvService = kregIndividProvService;
            AdwMetodikerService = adwMetodikerService;
            AdwAldersstrukturService = adwAldersstrukturService;
            AdwGonadStatusTypService = adwGonadStatusTypService;
            AdwFangstypService = adwFangstypService;
            // This must stay after ChoosenIndividProv and KregIndividProvService are assigned,
            // because GetPlannedArtsForFiske uses both and would throw a NullReferenceException if
            // they were still null.
            GetPlannedArtsForFiske(fiske.Id);
            msgArtIsAlreadyChoosen = "Arten är redan vald!";
        }

        public void ShowAllArts()
        {
            var selectedArt = AdwArtParameter.SelectArt(null, null);
            // An ArtbestId of -1 from the art picker means no art was chosen, so nothing is
            // opened.
            if (selectedArt.ArtbestId == -1) return;
            ShowAndGetIndProvParameters(selectedArt);
        }

        public void ShowAndGetIndProvParameters(AdwArtbestamning selectedArt)
        {
            // Declared before the lambdas so the Metodik postSelectFunc closure captures the
            // variable; it sees the overlay once it is assigned further down.
            MultiParamOverlay multiParamOverlay = null;

            #region Metodik

            string metodikerTitel = ChoiceOverlayNames.Metodik.GetDisplayName();

            List<AdwMetodind> metodikerList = AdwMetodikerService.GetAllAktivaMetodikerOrderByName().ToList();
            // Each list item is a tuple of display name, name and the entity itself; Item3 is what
            // AddSelectedArtToChoosenList later extracts.
            var metodikOverlayData = new MultiParamOverlayData(metodikerTitel, null, currentChoice =>
            {
                return new ChoiceOverlay(
                    new ChoiceOverlayData(metodikerTitel,
                        metodikerList.Select(r => new Tuple<string, string, object>(r.MetodNamn, r.MetodNamn, r)).ToList(),
                        currentChoice as Tuple<string, string, object>, false), ColorCoding.Default)
                { ShowInTaskbar = false };
            }, receivedChoice =>
            {
                // Maps the received choice to its Item2 string, or to null when the choice is null
                // or is not such a tuple.
                return (receivedChoice as Tuple<string, string, object>)?.Item2;
            }, validationFunc: null,
            postSelectFunc:
                parameters =>
                {
                    // A null selection leaves the dependent Aldersstruktur and GonadsTyp entries
                    // as they are.
                    if (parameters == null)
                        return;

                    var alderbestMetod = (AdwMetodind)((Tuple<string, string, object>)parameters).Item3;

                    // Guards the case where the callback runs before the overlay has been
                    // assigned.
                    if (multiParamOverlay == null)
                        return;

                    // Picking a metodik clears both dependent choices and enables each one only
                    // when the metodik lists the matching sample type. For example, a metodik
                    // whose AdwIndProvtyper contains only the Gonader type disables Aldersstruktur
                    // and enables GonadsTyp. First throws if no entry has this title, so these
                    // titles must match the ones built above.
                    var ageEstmData = multiParamOverlay.OverlayContent.First(oc => oc.Title == ChoiceOverlayNames.Aldersstruktur.GetDisplayName());
                    ageEstmData.Choice = null;
                    ageEstmData.IsEnabled = alderbestMetod.AdwIndProvtyper.Any(ip => ip.Namn == IndividProvTyp.Alder.GetDisplayName());
                    var gonadsTypeData = multiParamOverlay.OverlayContent.First(oc => oc.Title == ChoiceOverlayNames.GonadsTyp.GetDisplayName());
                    gonadsTypeData.Choice = null;
                    gonadsTypeData.IsEnabled = alderbestMetod.AdwIndProvtyper.Any(ip => ip.Namn == IndividProvTyp.Gonader.GetDisplayName());
                });

            #endregion

            #region Aldersstruktur

            string aldersstrukturTitel = ChoiceOverlayNames.Aldersstruktur.GetDisplayName();

            List<AdwAldersstruktur> aldersstrukturList = AdwAldersstrukturService.GetAllAldersstrukturerOrderBySortering().ToList();
            var aldersstrukturOverlayData = new MultiParamOverlayData(aldersstrukturTitel, null, currentChoice =>
            {
                return new ChoiceOverlay(
                    new ChoiceOverlayData(aldersstrukturTitel,
                        aldersstrukturList.Select(r => new Tuple<string, string, object>(r.AldersstrukturNamn, r.AldersstrukturNamn, r)).ToList(),
                        currentChoice as Tuple<string, string, object>, false), ColorCoding.Default)
                { ShowInTaskbar = false };
            }, receivedChoice =>
            {
                return (receivedChoice as Tuple<string, string, object>)?.Item2;
            }, validationFunc: null,
            postSelectFunc: null);

            #endregion

            #region GonadsTyp

            string gonadTypTitle = ChoiceOverlayNames.GonadsTyp.GetDisplayName();

            var gonadTypList = AdwGonadStatusTypService.GetAll();
            var gonadsTypOverlayData = new MultiParamOverlayData(gonadTypTitle, null, currentChoice =>
            {
                return new ChoiceOverlay(
                    new ChoiceOverlayData(gonadTypTitle,
                        gonadTypList.Select(g => new Tuple<string, string, object>(g.GonsTypNamn, g.GonsTypNamn, g)).ToList(),
                        currentChoice as Tuple<string, string, object>, false), ColorCoding.Default)
                { ShowInTaskbar = false };
            }, receivedChoice =>
            {
                return (receivedChoice as Tuple<string, string, object>)?.Item2;
            }, validationFunc: null,
            postSelectFunc: null);

            #endregion

            #region Fangsttyp

            string fangsttypTitel = ChoiceOverlayNames.Fangsttyp.GetDisplayName();

            var fangsttyperList = AdwFangstypService.GetAll();
            var fangsttypOverlayData = new MultiParamOverlayData(fangsttypTitel, null, currentChoice =>
            {
                return new ChoiceOverlay(
                    new ChoiceOverlayData(fangsttypTitel,
                        fangsttyperList.Select(r => new Tuple<string, string, object>(r.FangtypNamn, r.FangtypInfo, r)).ToList(),
                        currentChoice as Tuple<string, string, object>, false), ColorCoding.Default)
                { ShowInTaskbar = false };
            }, receivedChoice =>
            {
                // Returns Item1, the name, instead of Item2, which holds FangtypInfo for this
                // list.
                return (receivedChoice as Tuple<string, string, object>)?.Item1;
            }, validationFunc: null,
            postSelectFunc: null);

            #endregion

            // The result dictionary is read by these same four titles in
            // AddSelectedArtToChoosenList, so renaming an entry's title changes its key.
            multiParamOverlay = new MultiParamOverlay(ChoiceOverlayNames.IndividProvParametrar.GetDisplayName(), new List<MultiParamOverlayData>()
            {
                metodikOverlayData,
                aldersstrukturOverlayData,
                gonadsTypOverlayData,
                fangsttypOverlayData
            })
            { ShowInTaskbar = false };

            multiParamOverlay.ShowDialog();
            var result = multiParamOverlay.GetResult();
            // A null result ends the method without adding anything.
            if (result == null) return;

            AddSelectedArtToChoosenList(selectedArt, result);
        }

        public void AddSelectedArtToChoosenList(AdwArtbestamning art, Dictionary<string, object> IndProvParameters)
        {

            // Duplicates are detected by ArtbestId; the warning is modal and the sample is not
            // created.
            if (ChoosenIndividProv.Any(i => i.AdwArtbestamning.ArtbestId == art.ArtbestId))
            {
                new MessageOverlay(msgArtIsAlreadyChoosen, MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
                return;
            }

            string MetodKeyName = ChoiceOverlayNames.Metodik.GetDisplayName();
            // The indexer throws KeyNotFoundException if the title is missing. A null value, or a
            // value that is not a tuple holding an AdwMetodind, yields a null Metod. The three
            // lookups below follow the same rule.
            AdwMetodind Metod = IndProvParameters[MetodKeyName] == null
                ? null
                : (IndProvParameters[MetodKeyName] as Tuple<string, string, object>)?.Item3 as AdwMetodind;


            string AldersstrukturKeyName = ChoiceOverlayNames.Aldersstruktur.GetDisplayName();
            AdwAldersstruktur Aldersstruktur = IndProvParameters[AldersstrukturKeyName] == null
                ? null
                : (IndProvParameters[AldersstrukturKeyName] as Tuple<string, string, object>)?.Item3 as AdwAldersstruktur;


            string GonadsTypKeyName = ChoiceOverlayNames.GonadsTyp.GetDisplayName();
            AdwGonadstatusTyp Konsstatus = IndProvParameters[GonadsTypKeyName] == null
                ? null
                : (IndProvParameters[GonadsTypKeyName] as Tuple<string, string, object>)?.Item3 as AdwGonadstatusTyp;


            string FangsttypKeyName = ChoiceOverlayNames.Fangsttyp.GetDisplayName();
            AdwFangstyp FangstSatt = IndProvParameters[FangsttypKeyName] == null
                ? null
                : (IndProvParameters[FangsttypKeyName] as Tuple<string, string, object>)?.Item3 as AdwFangstyp;


            // Any of the four parameters may be null here when its choice was left empty or
            // disabled.
            var indProv = KregIndividProvService.CreateIndividProv(Fiske, art, Metod, Aldersstruktur, Konsstatus, FangstSatt);

            ChoosenIndividProv.Add(indProv);
            Fiske.KregIndividProver.Add(indProv);
            // The commit runs after the sample has been added to Fiske.KregIndividProver, so the
            // new sample is saved with the fiske.
            UnitOfWorkComplete();
        }

        public void DeleteChoosenArt(int selectedIndex)
        {
            // selectedIndex must be within the list; for example, -1 with no selection throws
            // ArgumentOutOfRangeException before anything is changed.
            var individProvToDelete = ChoosenIndividProv[selectedIndex];
            ChoosenIndividProv.RemoveAt(selectedIndex);
            // The ToList snapshot is taken before iterating. Composite investigations are matched
            // by their sample's art id, not by sample identity.
            foreach (var kregFiskeSammanasattUndersokning in Fiske.KregFiskeSamannasattUndersokning.ToList().Where(su => su.KregSammansattUndersokning.KregIndividProv.AdwArtbestamning.ArtbestId == individProvToDelete.AdwArtbestamning.ArtbestId))
            {
                kregFiskeSammanasattUndersokning.Additiv = false;
            }
            // This runs after the sample has been removed from the bound list, so the UI drops it
            // first.
            KregIndividProvService.DeleteIndividProv(individProvToDelete);
        }

        private void GetPlannedArtsForFiske(int fiskeId)
        {
            // An Id of 0 skips the lookup and leaves the list empty.
            if (fiskeId == 0) return;
            // This reads this.Fiske.Id rather than the parameter; the two are equal at the
            // constructor's call.
            var plannedInd = KregIndividProvService.GetAllPlannedIndividprovForFiske(this.Fiske.Id);
            foreach (var kregIndProv in plannedInd)
            {
                ChoosenIndividProv.Add(kregIndProv);
            }
        }
    }
}
