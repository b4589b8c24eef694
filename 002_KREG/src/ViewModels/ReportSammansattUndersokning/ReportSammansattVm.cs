/*
 * Backs the screen for composite surveys. At construction it loads every survey from the service
 * into SammansattList. Choosing a survey through SelectedSammansattUndersokning points the banner
 * at it and refills its linked fish and its comments. The survey's quality form is created on
 * demand with one item per ordered quality question, each starting as Nej, and each change to the
 * form or its responsible person is saved through the unit of work's Complete. Export to KUL
 * passes a chain of gates (not yet exported, all rule checks passed, a KUL id present or obtained,
 * user confirmation) before a load overlay runs the exporter. Most public actions dereference the
 * selection, so CheckIfSammansattUndersokningIsSelected is the only guard that warns when nothing
 * is chosen.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.ImportExport.Kul.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Interface;
using KREG.View.Overlays;
using KREG.View.ReportSammansattUndersokning;
using KREG.View.UserControls;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.ReportSammansattUndersokning.Interfaces;
using Logger;
using PropertyChanged;

namespace KREG.ViewModels.ReportSammansattUndersokning
{
    /// <summary>
    /// Fody's PropertyChanged weaver adds change notification to the public properties, so the
    /// bound view sees new selections and lists without hand-written raise calls.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReportSammansattVm : IReportSammansattVm
    {
        /// <summary>
        /// Person id looked up when the quality form has no usable responsible person, so the form
        /// always opens with someone set as performer.
        /// </summary>
        private const int DefaultPersonId = -1;
        private const string NewLine = "\n";
        private const string SelectSammansattUndersokning = "Välj en sammansattundersökning innan åtgärden kan utföras.";
        private const string KorrigeraMessage = "Korrigera följande innan undersökningen kan laddas till kul.";
        private const string SammansattundersokningAlreadyExported = "Den sammansattaundersökningen är redan exporterat till KUL databasen.";
        private const string GetKulIdErrorMessage = "Den sammansattaundersökningen laddades inte upp till KUL.\nInget KUL Id kunde erhållas från KUL databasen.";
        private const string ConfirmExportSammansattundersokning =
            "Är du säker på att du vill exportera den sammansattaundersökningen till KUL databasen? En exporterad sammansattaundersökningen kan inte ändras i KREG.";

        private readonly ReportSammansattBanner HomeBanner;
        private readonly IUnitOfWork UnitOfWork;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IAdwKvalitetService AdwKvalitetService;
        private readonly IKregKvalitetItemService KregKvalitetItemService;
        private readonly IKregKvalitetBlankettSammansattUndersokningService KregKvalitetBlankettSammansattUndersokningService;
        /// <summary>
        /// Working list of quality questions paired with their confirmed flag. LoadKvalitetItems
        /// clears and rebuilds it on each load and passes it to the form control's DTO.
        /// </summary>
        private readonly ICollection<Tuple<AdwKvalitetsFragor, bool>> KvalitetItems;
        private readonly IHandleKommentarer HandleKommentarer;
        private readonly IHandleKul HandleKul;
        private readonly IKulExporter KulExporter;
        private readonly IKregFiskeService KregFiskeService;
        private readonly IHandleSammansattUndersokning HandleSammansattUndersokning;
        private readonly IKregKommentarService KregKommentarService;

        /// <summary>
        /// Takes every service it uses from the caller. It keeps the unit of work's Complete as a
        /// delegate and fills the survey list at once, so the screen has data before any selection.
        /// </summary>
        public ReportSammansattVm(
            IUnitOfWork unitOfWork,
            IBanner banner,
            IKregSammansattUndersokningService kregSammansattUndersokningService,
            IAdwPersonService adwPersonService,
            IAdwKvalitetService adwKvalitetService,
            IKregKvalitetItemService kregKvalitetItemService,
            IKregKvalitetBlankettSammansattUndersokningService kregKvalitetBlankettSammansattUndersokningService,
            IHandleKommentarer handleKommentarer,
            IHandleKul handleKul,
            IKulExporter kulExporter,
            IKregFiskeService kregFiskeService,
            IHandleSammansattUndersokning handleSammansattUndersokning,
            IKregKommentarService kregKommentarService)
        {
            // The banner passes itself as IBanner; the view model needs it to show the selection.
            HomeBanner = (ReportSammansattBanner)banner;
            UnitOfWork = unitOfWork;
            KregSammansattUndersokningService = kregSammansattUndersokningService;
            AdwPersonService = adwPersonService;
            AdwKvalitetService = adwKvalitetService;
            KregKvalitetItemService = kregKvalitetItemService;
            KregKvalitetBlankettSammansattUndersokningService = kregKvalitetBlankettSammansattUndersokningService;
            HandleKommentarer = handleKommentarer;
            HandleKul = handleKul;
            KulExporter = kulExporter;
            KregFiskeService = kregFiskeService;
            HandleSammansattUndersokning = handleSammansattUndersokning;
            KregKommentarService = kregKommentarService;
            // Stored as a delegate so each save point below is one call. The returned count is
            // never read.
            UnitOfWorkComplete = unitOfWork.Complete;

            // The collections are created once and only cleared and refilled later, so view
            // bindings to these instances stay valid.
            KvalitetItems = new List<Tuple<AdwKvalitetsFragor, bool>>();
            LankadeFiskenList = new ObservableCollection<KregFiske>();
            KregKommentarer = new ObservableCollection<KregKommentar>();
            SammansattList = new ObservableCollection<KregSammansattUndersokning>();
            LoadAllSammansatt();
        }

        public ObservableCollection<KregFiske> LankadeFiskenList { get; set; }

        public ObservableCollection<KregKommentar> KregKommentarer { get; set; }

        public ObservableCollection<KregSammansattUndersokning> SammansattList { get; set; }

        private KregSammansattUndersokning selectedSammansatt;
        /// <summary>
        /// Setting the same survey again does nothing, which avoids reloading fish and comments.
        /// Setting null clears the field but leaves the banner, fish list and comments showing the
        /// previous survey.
        /// </summary>
        public KregSammansattUndersokning SelectedSammansattUndersokning
        {
            get { return selectedSammansatt; }
            set
            {
                if (Equals(selectedSammansatt, value))
                {
                    return;
                }

                selectedSammansatt = value;
                if (selectedSammansatt == null)
                {
                    return;
                }
             
                // The banner is updated first, then the linked fish and comments are reloaded for
                // the new survey.
                HomeBanner.SelectSammansatt(selectedSammansatt);
                GetLankadeFiskenForSelectedSu();
                LoadKommentarer();
            }
        }

        /// <summary>
        /// Each gate shows its own message and returns, so the exporter runs only after every
        /// earlier check has passed and the user has confirmed.
        /// </summary>
        public void ValidateAndExportSammansattUndersokningToKul()
        {
            if (IsSammansattUndersokningExported(selectedSammansatt))
            {
                var overlay = new MessageOverlay(SammansattundersokningAlreadyExported, MessageSeverity.Info) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return;
            }

            var validationList = CreateValidationListForSammansattUndersokning().ToList();
            // The message is built only from the failed results, so it always has at least one
            // line when it is aggregated.
            if (validationList.Any(v => !v.Succeeded))
            {
                var message = BuildValidationMessage(validationList.Where(v => !v.Succeeded));
                var overlay = new MessageOverlay($"{KorrigeraMessage}\n{message}", MessageSeverity.Info) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return;
            }

            // A survey without a KUL id gets one from KUL before export. If that fails, the export
            // stops and no confirmation is asked.
            if (IsKulIdMissing())
            {
                var getKulIdSucceeded = HandleKul.TrySetKulIdForUndersokning(selectedSammansatt);
                if (getKulIdSucceeded == false)
                {
                    var overlay = new MessageOverlay(GetKulIdErrorMessage, MessageSeverity.Error) { ShowInTaskbar = false };
                    overlay.ShowDialog();
                    return;
                }
            }

            var yesNoOverlay = new YesNoOverlay(ConfirmExportSammansattundersokning, false) { ShowInTaskbar = false };
            yesNoOverlay.ShowDialog();
            // Only an explicit No (false) from the dialog cancels. Otherwise the export goes
            // ahead.
            if (yesNoOverlay.DialogResult.HasValue && yesNoOverlay.DialogResult.Value == false)
            {
                return;
            }
            ExportSammansattUndersokningToKul();
        }

        /// <summary>
        /// Returns false and shows a warning when no survey is chosen. Callers can use it before
        /// actions that dereference the selection.
        /// </summary>
        public bool CheckIfSammansattUndersokningIsSelected()
        {
            if (selectedSammansatt == null)
            {
                var overlay = new MessageOverlay(SelectSammansattUndersokning, MessageSeverity.Warning) { ShowInTaskbar = false };
                overlay.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the survey has no quality form yet, the form is first created with the previous
        /// SelectedUtforare. The new person is then set as performer and everything is saved in one
        /// Complete.
        /// </summary>
        public void ChangeFaltansvarig(AdwPerson changedFaltansvarig)
        {
            if (selectedSammansatt.KregKvalitetsblankettSammansattUndersokning == null)
            {
                CreateAllKvalitetItems();
            }

            SelectedUtforare = changedFaltansvarig;
            if (selectedSammansatt.KregKvalitetsblankettSammansattUndersokning != null)
            {
                selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare = changedFaltansvarig;
            }

            UnitOfWorkComplete();
        }

        /// <summary>
        /// indexToUpdate is an id passed to AdwKvalitetService.Get, and indexValue becomes Ja when
        /// true and Nej when false. A missing form is created and saved first, so the item lookup
        /// in UpdateKvalitetItem can find a row for this survey.
        /// </summary>
        public void CreateOrUpdateKvalitetBlankett(int indexToUpdate = 0, bool indexValue = false)
        {
            if (!KavlitetBlankettExists())
            {
                CreateAllKvalitetItems();
                UnitOfWorkComplete();
            }

            UpdateKvalitetBlankett(indexToUpdate, indexValue);
            UnitOfWorkComplete();
        }

        /// <summary>
        /// Expects a selected survey. It refuses, with an info message, when any fish are linked;
        /// otherwise HandleSammansattUndersokning asks for confirmation and deletes.
        /// </summary>
        public bool DeleteSelected()
        {
            if (SelectedSammansattUndersokning.KregFiskeSamannasattUndersokning.Any())
            {
                var overlay = new MessageOverlay(
                    $"Den sammansatta undersökningen {SelectedSammansattUndersokning?.Namn}, {SelectedSammansattUndersokning?.Ar} har länkade fisken och kan inte tas bort.", MessageSeverity.Info)
                { ShowInTaskbar = false };
                overlay.ShowDialog();
                return false;
            }

            var confirmMessage = $"Tar bort hela den sammansatta undersökningen {SelectedSammansattUndersokning?.Namn}, {SelectedSammansattUndersokning?.Ar} och all data kopplat till det. Vill du fortsätta?";
            var deleteSucceeded = HandleSammansattUndersokning.Delete(SelectedSammansattUndersokning, confirmMessage, true, true);
            // After a delete the banner is cleared and the list is reloaded from the service, so
            // the removed survey disappears from SammansattList.
            if (deleteSucceeded)
            {
                HomeBanner.SelectSammansatt(null);
                LoadAllSammansatt();
            }
            return deleteSucceeded;
        }

        /// <summary>
        /// The stored performer is reused only when it exists and has a non-empty full name;
        /// otherwise the person with DefaultPersonId is used.
        /// </summary>
        public void LoadKvalitetsBlankett(KavlitetsBlankettControl kavlitetsBlankettControl)
        {
            if (KavlitetBlankettExists() && FaltansvarigExists())
            {
                SelectedUtforare = selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare;
            }
            else
            {
                SelectedUtforare = AdwPersonService.Get(DefaultPersonId);
            }

            // firstLoad is false, so each question's confirmed flag is read from the stored items
            // of this survey.
            LoadKvalitetItems(kavlitetsBlankettControl, firstLoad: false);
        }

        /// <summary>
        /// A survey with no KUL id is queried with 0. The result is sorted by KUL id, parent table,
        /// date and id, then copied into the bound collection.
        /// </summary>
        private void LoadKommentarer()
        {
            var kommentarer = KregKommentarService
                .GetAllForUndersokning(SelectedSammansattUndersokning.KulId ?? 0)
                .OrderBy(o => o.KulId)
                .ThenBy(o => o.ParentTable)
                .ThenBy(o => o.Datum)
                .ThenBy(o => o.Id);

            KregKommentarer.Clear();
            foreach (KregKommentar kommentar in kommentarer)
            {
                KregKommentarer.Add(kommentar);
            }
        }

        /// <summary>
        /// The linked fish come from the fish service, not from the survey's own link list, and
        /// replace the previous contents of LankadeFiskenList.
        /// </summary>
        private void GetLankadeFiskenForSelectedSu()
        {
            IEnumerable<KregFiske> lankadeFisken = KregFiskeService.GetAllLinkedToSammansattUndersokning(selectedSammansatt);
            
            LankadeFiskenList.Clear();
            foreach (KregFiske fisk in lankadeFisken)
            {
                LankadeFiskenList.Add(fisk);
            }
        }

        /// <summary>
        /// Joins the messages with "\n"; for messages "A" and "B" the result is "A\nB". Aggregate
        /// needs at least one element, which the caller guarantees.
        /// </summary>
        private static string BuildValidationMessage(IEnumerable<ValidationResult> validationResultLista) =>
            validationResultLista.Select(s => s.Message).Aggregate((x, y) => x + NewLine + y);

        /// <summary>
        /// Collects the quality form results, then one result for the linked fish and one for
        /// whether any linked fish exist.
        /// </summary>
        private IEnumerable<ValidationResult> CreateValidationListForSammansattUndersokning()
        {
            var fiskIds = KregFiskeService.GetAllLinkedToSammansattUndersokning(selectedSammansatt).ToList();
            var validationList = BussinesRulesReport
                .ValidateKvalitetsBlankett(selectedSammansatt.KregKvalitetsblankettSammansattUndersokning)
                .ToList();
            validationList.Add(BussinesRulesReport.ValidateLankadeFisken(fiskIds));
            validationList.Add(BussinesRulesReport.ValidateLankadeFiskenExists(fiskIds));
            return validationList;
        }

        /// <summary>
        /// The busy cursor is set before the modal load overlay starts the upload.
        /// </summary>
        private void ExportSammansattUndersokningToKul()
        {
            HandleCursor.SetBusyState();
            RunExportToKul();
        }

        private void RunExportToKul()
        {
            var loadOverlay = new LoadOverlay(UploadToKul) { ShowInTaskbar = false };
            loadOverlay.ShowDialog();
        }

        /// <summary>
        /// The load overlay calls this with its stack; the stack and the selected survey's id are
        /// handed to the exporter.
        /// </summary>
        private void UploadToKul(ConcurrentStack<string> loadStack)
        {
            KulExporter.ExportSammansattUndersokningToKul(loadStack, selectedSammansatt.Id);
        }

        private bool IsKulIdMissing()
        {
            return selectedSammansatt.KulId == null;
        }

        private bool IsSammansattUndersokningExported(KregSammansattUndersokning undersokning)
        {
            return HandleKul.IsUndersokningLoadedToKul(undersokning);
        }

        private void LoggException(Exception exception)
        {
            var className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
            var methodName = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
            var logPost = new LogPost { Message = exception.Message };
            var loggerService = App.Contanier.GetInstance<LoggerService>();
            loggerService.LogError(new List<LogPost>() { logPost }, className, methodName, exception);
        }

        /// <summary>
        /// Copies SelectedUtforare onto the form before updating one item. A later Complete
        /// therefore saves the performer with the item change.
        /// </summary>
        private void UpdateKvalitetBlankett(int indexToUpdate, bool indexValue)
        {
            selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare = SelectedUtforare;
            UpdateKvalitetItem(indexToUpdate, indexValue);
        }

        /// <summary>
        /// Resolves the question by id, then finds this survey's stored item through the question's
        /// AdwKvalitetId and sets it to Ja or Nej.
        /// </summary>
        private void UpdateKvalitetItem(int itemToUpdate, bool indexValue)
        {
            var adwKvalitetItem = AdwKvalitetService.Get(itemToUpdate);
            var kvalitetItem =
                KregKvalitetItemService.GetForKvalitetSammansattUndersokningBlankett(
                    selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.SammansattUndersokningId,
                    adwKvalitetItem.AdwKvalitetId);

            kvalitetItem.KvalitetKonfirmerad = indexValue ? KvalitetKonfirmerad.Ja : KvalitetKonfirmerad.Nej;
        }

        /// <summary>
        /// Builds a new form for SelectedUtforare and replaces any form already on the survey. It
        /// adds one Nej item per question in the service's order and does not save; callers call
        /// Complete afterwards.
        /// </summary>
        private void CreateAllKvalitetItems()
        {
            var blankett = KregKvalitetBlankettSammansattUndersokningService.CreateKregKvalitetBlankettSammansattUndersokning(SelectedUtforare);
            selectedSammansatt.KregKvalitetsblankettSammansattUndersokning = blankett;
            selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.KregKvalitetItems = new List<KregKvalitetItem>();
            foreach (var adwKvalitetItem in AdwKvalitetService.GetAllKvalitetItemsOrdered())
            {
                // The question is loaded again by its id before the item is created from it.
                var qualityItem = AdwKvalitetService.Get(adwKvalitetItem.AdwKvalitetId);
                selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.KregKvalitetItems
                    .Add(KregKvalitetItemService.CreateKregKvalitetItem(qualityItem, KvalitetKonfirmerad.Nej));
            }
        }

        /// <summary>
        /// Replaces the whole list with every survey the service returns.
        /// </summary>
        private void LoadAllSammansatt()
        {
            SammansattList.Clear();
            foreach (KregSammansattUndersokning undersokning in KregSammansattUndersokningService.GetAll())
            {
                SammansattList.Add(undersokning);
            }
        }

        /// <summary>
        /// Null-safe on the selection, so it returns false when no survey is chosen.
        /// </summary>
        private bool KavlitetBlankettExists()
        {
            return selectedSammansatt?.KregKvalitetsblankettSammansattUndersokning != null;
        }

        /// <summary>
        /// Expects the quality form to exist; it is only called after KavlitetBlankettExists
        /// returned true.
        /// </summary>
        private bool FaltansvarigExists()
        {
            return selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare != null &&
                !string.IsNullOrEmpty(selectedSammansatt.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare.FullstandigtNamn);
        }

        /// <summary>
        /// When firstLoad is true, every flag stays false and no stored items are read.
        /// </summary>
        private void LoadKvalitetItems(KavlitetsBlankettControl kavlitetsBlankettControl, bool firstLoad)
        {
            int undersokningId = 0;
            if (!firstLoad && selectedSammansatt != null)
            {
                // Dereferences the selection, so it is read only when a survey is selected.
                undersokningId = KregSammansattUndersokningService.Get(selectedSammansatt.Id).Id;
            }

            // The pairs follow the service's question order. For three questions where only the
            // second is stored as Ja, the list holds (q1,false), (q2,true), (q3,false).
            IEnumerable<AdwKvalitetsFragor> kvalitetsFragor = AdwKvalitetService.GetAllKvalitetItemsOrdered();
            KvalitetItems.Clear();
            foreach (var adwKvalitetsFragor in kvalitetsFragor)
            {
                // True only when the stored item is Ja. A missing item counts as false.
                var confirmed = false;
                if (!firstLoad)
                {
                    var kregKvalitetItemet =
                        KregKvalitetItemService.GetForKvalitetSammansattUndersokningBlankett(undersokningId, adwKvalitetsFragor.AdwKvalitetId);

                    if (kregKvalitetItemet != null && kregKvalitetItemet.KvalitetKonfirmerad == KvalitetKonfirmerad.Ja)
                    {
                        confirmed = true;
                    }
                }

                KvalitetItems.Add(new Tuple<AdwKvalitetsFragor, bool>(adwKvalitetsFragor, confirmed));
            }

            // With no selection the question list is rebuilt but the control is not initialised.
            if (selectedSammansatt == null)
            {
                return;
            }

            // A form created here is saved before the DTO is built, so the DTO always receives a
            // non-null form. Its items are all Nej, which matches the false flags read just above.
            if (!KavlitetBlankettExists())
            {
                CreateAllKvalitetItems();
                UnitOfWorkComplete();
            }

            // The location argument is always an empty string for composite surveys.
            var dto = new KvalitetsBlankettControlDto(selectedSammansatt.Namn, selectedSammansatt.Ar,
                    string.Empty, SelectedUtforare, KvalitetItems, selectedSammansatt.KregKvalitetsblankettSammansattUndersokning);
            kavlitetsBlankettControl.InitControl(dto, Undersokningstyp.SammansattUndersokning, HandleKommentarer);
        }

        /// <summary>
        /// Performer shown and saved on the quality form. It is set by LoadKvalitetsBlankett and
        /// ChangeFaltansvarig and read when a form is created or updated.
        /// </summary>
        private AdwPerson SelectedUtforare;

        private readonly Func<int> UnitOfWorkComplete;
    }
}
