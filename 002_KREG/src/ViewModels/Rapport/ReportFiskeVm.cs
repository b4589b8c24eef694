using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.ImportExport.Kul.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.Report;
using KREG.View.UserControls;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.Rapport.Interface;
using PropertyChanged;

namespace KREG.ViewModels.Rapport
{
    /// <summary>
    /// Screen logic for reporting a fishing: the saved or imported fisken, the quality form,
    /// the summary, deviations, comments, delete and export to KUL. The fishing counterpart of
    /// ReportSammansattVm.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReportFiskeVm : IReportFiskeVm
    {
        /// <summary>
        /// Id of the person shown when the blankett has no performer with a full name.
        /// </summary>
        private const int DefaultPersonId = -1;
        private const string NewLine = "\n";
        private const string SelectFiske = "Välj ett fiske innan åtgärden kan utföras.";
        private const string KorrigeraMessage = "Korrigera följande innan fisket kan laddas till kul.";
        private const string FiskeAlreadyExported = "Fisket är redan exporterat till KUL databasen.";
        private const string GetKulIdErrorMessage = "Fisket laddades inte upp till KUL.\nInget KUL Id kunde erhållas från KUL databasen.";
        private const string ConfirmExportFiske =
            "Är du säker på att du vill exportera fisket till KUL databasen? Ett exporterat fiske kan inte ändras i KREG.";

        private readonly ReportBanner HomeBanner;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregFiskeService KregFiskeService;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IAdwKvalitetService AdwKvalitetService;
        private readonly IKregKvalitetItemService KregKvalitetItemService;
        private readonly IKregKvalitetBlankettFiskeService KregKvalitetBlankettFiskeService;
        private readonly ICollection<Tuple<AdwKvalitetsFragor, bool>> KvalitetItems;
        private readonly IHandleKommentarer HandleKommentarer;
        private readonly IHandleKul HandleKul;
        private readonly IHandleFiske HandleFiske;
        private readonly IKulExporter KulExporter;
        private readonly IImportExportFiskePlaneringService ImportExportFiskePlaneringService;
        private readonly IKregOmgivningsDataService KregOmgivningsDataService;
        private readonly IKregOmgivningsDataParameterService KregOmgivningsDataParameterService;
        private readonly IKregBiologisktProvService KregBiologisktProvService;
        private readonly IKregIndividService KregIndividService;

        /// <summary>
        /// Saves the unit of work. The returned count is not used.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;
        private AdwPerson SelectedUtforare;

        public ReportFiskeVm(
            IUnitOfWork unitOfWork,
            IBanner banner,
            ISessionHandler sessionHandler,
            IKregFiskeService kregFiskeService,
            IAdwPersonService adwPersonService,
            IAdwKvalitetService adwKvalitetService,
            IKregKvalitetItemService kregKvalitetItemService,
            IKregKvalitetBlankettFiskeService kregKvalitetBlankettFiskeService,
            IHandleKommentarer handleKommentarer,
            IHandleKul handleKul,
            IHandleFiske handleFiske,
            IKulExporter kulExporter,
            IImportExportFiskePlaneringService importExportFiskePlaneringService,
            IKregOmgivningsDataService kregOmgivningsDataService,
            IKregOmgivningsDataParameterService kregOmgivningsDataParameterService,
            IKregBiologisktProvService kregBiologisktProvService,
            IKregIndividService kregIndividService)
        {
            // The banner passes itself as IBanner; the view model needs it to show the selection.
            HomeBanner = (ReportBanner)banner;
            SessionHandler = sessionHandler;
            KregFiskeService = kregFiskeService;
            AdwPersonService = adwPersonService;
            AdwKvalitetService = adwKvalitetService;
            KregKvalitetItemService = kregKvalitetItemService;
            KregKvalitetBlankettFiskeService = kregKvalitetBlankettFiskeService;
            HandleKommentarer = handleKommentarer;
            HandleKul = handleKul;
            HandleFiske = handleFiske;
            KulExporter = kulExporter;
            ImportExportFiskePlaneringService = importExportFiskePlaneringService;
            KregOmgivningsDataService = kregOmgivningsDataService;
            KregOmgivningsDataParameterService = kregOmgivningsDataParameterService;
            KregBiologisktProvService = kregBiologisktProvService;
            KregIndividService = kregIndividService;
            UnitOfWorkComplete = unitOfWork.Complete;

            KvalitetItems = new List<Tuple<AdwKvalitetsFragor, bool>>();
            FiskenList = new ObservableCollection<KregFiske>();
            OmgivningsDataAvvikelser = new ObservableCollection<KregOmgivningsData>();
            OmgivningsDataParameterAvvikelser = new ObservableCollection<KregOmgivningsDataParameter>();
            BiologisktProvAvvikelser = new ObservableCollection<KregBiologisktProv>();
            IndividAvvikelser = new ObservableCollection<KregIndivid>();
            LoadAllFisken();
        }

        public ObservableCollection<KregFiske> FiskenList { get; set; }

        public ObservableCollection<KregOmgivningsData> OmgivningsDataAvvikelser { get; set; }

        public ObservableCollection<KregOmgivningsDataParameter> OmgivningsDataParameterAvvikelser { get; set; }

        public ObservableCollection<KregBiologisktProv> BiologisktProvAvvikelser { get; set; }

        public ObservableCollection<KregIndivid> IndividAvvikelser { get; set; }

        private KregFiske selectedFiske;
        public KregFiske SelectedFiske
        {
            get { return selectedFiske; }
            set
            {
                if (Equals(selectedFiske, value))
                {
                    return;
                }

                selectedFiske = value;
                // Selecting null only stores it. The banner keeps its last content.
                if (selectedFiske == null)
                {
                    return;
                }

                HomeBanner.SelectFiske(selectedFiske);
            }
        }

        /// <summary>
        /// With no fishing selected the summary is an empty JSON object.
        /// </summary>
        public string GetSelectedFiskeAsJson()
        {
            return selectedFiske == null ? "{}" : ImportExportFiskePlaneringService.CreateFiskeInJsonFormat(selectedFiske);
        }

        public void ValidateAndExportFiskeToKul()
        {
            // The order is: already exported, then validation, then KUL id, then confirmation.
            // Each failing step shows its own message and stops the export.
            if (HandleKul.IsUndersokningLoadedToKul(selectedFiske))
            {
                var overlay = new MessageOverlay(FiskeAlreadyExported, MessageSeverity.Info) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return;
            }

            var validationList = BussinesRulesReport.ValidateKvalitetsBlankett(selectedFiske.KregKvalitetsblankett).ToList();
            if (validationList.Any(v => !v.Succeeded))
            {
                var message = BuildValidationMessage(validationList.Where(v => !v.Succeeded));
                var overlay = new MessageOverlay($"{KorrigeraMessage}\n{message}", MessageSeverity.Info) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return;
            }

            if (selectedFiske.KulId == null && !HandleKul.TrySetKulIdForUndersokning(selectedFiske))
            {
                var overlay = new MessageOverlay(GetKulIdErrorMessage, MessageSeverity.Error) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return;
            }

            var yesNoOverlay = new YesNoOverlay(ConfirmExportFiske, false) { ShowInTaskbar = false };
            yesNoOverlay.ShowDialog();
            if (yesNoOverlay.DialogResult.HasValue && yesNoOverlay.DialogResult.Value == false)
            {
                return;
            }

            HandleCursor.SetBusyState();
            // The exporting user is recorded as the uploader.
            var loadOverlay = new LoadOverlay(loadStack => KulExporter.ExportFiskeToKul(loadStack, selectedFiske.Id, SessionHandler.User)) { ShowInTaskbar = false };
            loadOverlay.ShowDialog();
        }

        public void LoadKvalitetsBlankett(KavlitetsBlankettControl kavlitetsBlankettControl)
        {
            // The performer is only read from a blankett that exists and names someone.
            var utforare = selectedFiske?.KregKvalitetsblankett?.AdwPersonUtforare;
            SelectedUtforare = !string.IsNullOrEmpty(utforare?.FullstandigtNamn) ? utforare : AdwPersonService.Get(DefaultPersonId);

            if (selectedFiske == null)
            {
                return;
            }

            // A fishing without a blankett gets one with every question answered Nej.
            if (!KavlitetBlankettExists())
            {
                CreateAllKvalitetItems();
                UnitOfWorkComplete();
            }

            // The same collection is handed to the control through the DTO, so it is refilled
            // rather than replaced. A question counts as confirmed only when its stored item is Ja.
            KvalitetItems.Clear();
            foreach (var adwKvalitetsFragor in AdwKvalitetService.GetAllKvalitetItemsOrdered())
            {
                var kregKvalitetItem = KregKvalitetItemService.GetForKvalitetFiskeBlankett(selectedFiske.Id, adwKvalitetsFragor.AdwKvalitetId);
                KvalitetItems.Add(new Tuple<AdwKvalitetsFragor, bool>(adwKvalitetsFragor, kregKvalitetItem?.KvalitetKonfirmerad == KvalitetKonfirmerad.Ja));
            }

            var dto = new KvalitetsBlankettControlDto(selectedFiske.Namn, selectedFiske.Ar,
                string.Empty, SelectedUtforare, KvalitetItems, selectedFiske.KregKvalitetsblankett);
            kavlitetsBlankettControl.InitControl(dto, Undersokningstyp.Fiske, HandleKommentarer);
        }

        public bool DeleteSelectedFiske()
        {
            var confirmMessage = $"Tar bort hela fisket {selectedFiske.FiskeIdentifiering} och all data kopplat till det. Vill du fortsätta?";
            var deleteSucceeded = HandleFiske.Delete(selectedFiske, confirmMessage, true, true);
            // The list is reloaded only after a successful delete.
            if (deleteSucceeded)
            {
                LoadAllFisken();
            }
            return deleteSucceeded;
        }

        public void CreateOrUpdateKvalitetBlankett(int indexToUpdate = 0, bool indexValue = false)
        {
            // Saves a new blankett before the update, because the item lookup goes through the
            // service and not through the in-memory list.
            if (!KavlitetBlankettExists())
            {
                CreateAllKvalitetItems();
                UnitOfWorkComplete();
            }

            // The performer is copied from SelectedUtforare on every item update. The index is
            // the question's AdwKvalitetId; true maps to Ja and false to Nej.
            selectedFiske.KregKvalitetsblankett.AdwPersonUtforare = SelectedUtforare;
            var adwKvalitetItem = AdwKvalitetService.Get(indexToUpdate);
            var kvalitetItem = KregKvalitetItemService.GetForKvalitetFiskeBlankett(selectedFiske.Id, adwKvalitetItem.AdwKvalitetId);
            kvalitetItem.KvalitetKonfirmerad = indexValue ? KvalitetKonfirmerad.Ja : KvalitetKonfirmerad.Nej;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Fills the four deviation tables: environmental data, environmental parameters,
        /// biological samples and individuals with anomalies. Nothing is loaded without a fishing.
        /// </summary>
        public void LoadAvvikelser()
        {
            if (selectedFiske == null)
            {
                return;
            }

            Refill(OmgivningsDataAvvikelser, KregOmgivningsDataService.GetAllForFiskeWithAnomaly(selectedFiske.Id));
            Refill(OmgivningsDataParameterAvvikelser, KregOmgivningsDataParameterService.GetAllForFiskeValidatedWithAnomaly(selectedFiske));
            Refill(BiologisktProvAvvikelser, KregBiologisktProvService.GetAllForFiskeValidatedWithAnomaly(selectedFiske.Id));
            Refill(IndividAvvikelser, KregIndividService.GetAllForFiskeValidatedWithAnomaly(selectedFiske.Id));
        }

        public bool CheckIfFiskeIsSelected()
        {
            if (selectedFiske == null)
            {
                var overlay = new MessageOverlay(SelectFiske, MessageSeverity.Warning) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return false;
            }
            return true;
        }

        public void ChangeUtforare(AdwPerson changedUtforare)
        {
            // Expects a selected fishing. The blankett is created with the previous
            // SelectedUtforare, and the new person is then written over it.
            if (!KavlitetBlankettExists())
            {
                CreateAllKvalitetItems();
            }

            SelectedUtforare = changedUtforare;
            selectedFiske.KregKvalitetsblankett.AdwPersonUtforare = changedUtforare;
            UnitOfWorkComplete();
        }

        /// <summary>
        /// The overlay marks the fishing's individual samples as collections and saves each choice.
        /// </summary>
        public void SelectIndividInsamlingar()
        {
            var overlay = new IndividInsamlingOverlay(selectedFiske.Id) { ShowInTaskbar = false };
            overlay.ShowDialog();
        }

        public void DisplayAndEditComment(KommentarSubTyp kommentarSubTyp)
        {
            HandleKommentarer.DisplayAndEditKommentarer(selectedFiske, kommentarSubTyp);
        }

        public bool CheckIfCommentExists(KommentarSubTyp kommentarSubTyp)
        {
            return HandleKommentarer.KommentarExists(selectedFiske, kommentarSubTyp);
        }

        /// <summary>
        /// Joins the messages with "\n". Aggregate without a seed throws on an empty sequence.
        /// </summary>
        private static string BuildValidationMessage(IEnumerable<ValidationResult> validationResultLista) =>
            validationResultLista.Select(s => s.Message).Aggregate((x, y) => x + NewLine + y);

        /// <summary>
        /// Collections are cleared and refilled rather than replaced, so the view stays bound to
        /// the same instance.
        /// </summary>
        private static void Refill<T>(ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        private void LoadAllFisken()
        {
            Refill(FiskenList, KregFiskeService.GetAllSavedOrImportedFisken());
        }

        private bool KavlitetBlankettExists()
        {
            return selectedFiske?.KregKvalitetsblankett != null;
        }

        private void CreateAllKvalitetItems()
        {
            // Creates one item per question, in the service's order, and every item starts as
            // Nej. Nothing is saved here, so callers run UnitOfWorkComplete.
            var blankett = KregKvalitetBlankettFiskeService.CreateKregKvalitetBlankett(SelectedUtforare);
            blankett.KregKvalitetItems = new List<KregKvalitetItem>();
            foreach (var adwKvalitetItem in AdwKvalitetService.GetAllKvalitetItemsOrdered())
            {
                blankett.KregKvalitetItems.Add(KregKvalitetItemService.CreateKregKvalitetItem(adwKvalitetItem, KvalitetKonfirmerad.Nej));
            }
            selectedFiske.KregKvalitetsblankett = blankett;
        }
    }
}
