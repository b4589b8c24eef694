/*
 * Keeps the list of saved or imported surveys and the trips of the chosen survey, and imports a
 * survey plan file and creates, re-dates and deletes trips. Choosing a survey through the
 * SelectedFiske setter refills Resor from the trip service and clears SelectedResa, and the import
 * goes through that same setter. Changes are staged through the services or on tracked entities
 * and written by calling UnitOfWorkComplete. The import saves after adding the survey and again
 * after each of its two initialisation steps. Trip validation runs against the trips in Resor and
 * the chosen survey.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.View.Register;
using KREG.ViewModels.Register.Interfaces;
using Microsoft.Win32;
using PropertyChanged;

namespace KREG.ViewModels.Register
{
    /// <summary>
    /// Imported surveys and their trips. The survey and trip chosen here are the ones the other
    /// Register tabs work on.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class RegisterFiskeVm : IRegisterFiskeVm
    {
        private readonly IKregFiskeService KregFiskeService;
        private readonly IKregResaService KregResaService;
        private readonly IKregBatchService KregBatchService;
        private readonly IKregMalbildService KregMalbildService;
        private readonly IKregTotalmalbildService KregTotalmalbildService;
        private readonly IKregObservationService KregObservationService;
        private readonly IAdwFangstomradeService AdwFangstomradeService;
        private readonly IImportExportFiskePlaneringService ImportExportFiskePlaneringService;
        private readonly ISessionHandler SessionHandler;
        private readonly IUnitOfWork UnitOfWork;
        /// <summary>
        /// Bound once in the constructor to the shared unit of work's Complete, so every save in
        /// this class is the same call; its returned count is not used here.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        private KregFiske selectedFiske;

        public ObservableCollection<KregFiske> FiskenList { get; set; }

        /// <summary>
        /// Choosing a survey lists its trips and clears the chosen trip.
        /// </summary>
        public KregFiske SelectedFiske
        {
            get => selectedFiske;
            set
            {
                // SelectedResa is cleared before the list is refilled, so no trip of the previous
                // survey stays chosen; a null survey leaves Resor empty.
                selectedFiske = value;
                SelectedResa = null;
                Resor.Clear();
                if (selectedFiske == null) return;
                // Trips are fetched from the service on every selection by the survey's id, not
                // taken from the survey's own KregResor collection.
                foreach (var resa in KregResaService.GetAllResorByFiskeId(selectedFiske.Id))
                    Resor.Add(resa);
            }
        }

        public ObservableCollection<KregResa> Resor { get; set; }

        public KregResa SelectedResa { get; set; }

        public RegisterFiskeVm(IUnitOfWork unitOfWork, ISessionHandler sessionHandler, IKregFiskeService kregFiskeService,
            IKregResaService kregResaService, IKregBatchService kregBatchService, IKregMalbildService kregMalbildService,
            IKregObservationService kregObservationService, IAdwFangstomradeService adwFangstomradeService,
            IImportExportFiskePlaneringService importExportFiskePlaneringService, IKregTotalmalbildService kregTotalmalbildService)
        {
            UnitOfWork = unitOfWork;
            UnitOfWorkComplete = unitOfWork.Complete;
            SessionHandler = sessionHandler;
            KregFiskeService = kregFiskeService;
            KregResaService = kregResaService;
            KregBatchService = kregBatchService;
            KregMalbildService = kregMalbildService;
            KregTotalmalbildService = kregTotalmalbildService;
            KregObservationService = kregObservationService;
            AdwFangstomradeService = adwFangstomradeService;
            ImportExportFiskePlaneringService = importExportFiskePlaneringService;
            Resor = new ObservableCollection<KregResa>();
            // Only what GetAllSavedOrImportedFisken returns is listed; Resor starts empty until a
            // survey is chosen.
            FiskenList = new ObservableCollection<KregFiske>(KregFiskeService.GetAllSavedOrImportedFisken());
        }

        /// <summary>
        /// A cancelled file choice counts as success, so the canvas shows nothing.
        /// </summary>
        public DtoImportResult ImportAndSaveFiskeToDb()
        {
            var dialog = new OpenFileDialog
            {
                DefaultExt = ImportExportFiskePlaneringService.GetFilenameExtension(),
                Filter = ImportExportFiskePlaneringService.GetFileNameFilter(),
                InitialDirectory = ImportExportFiskePlaneringService.CreateDefaultDirectoryPath()
            };
            // ShowDialog returns bool?, so both false and null count as a cancelled choice.
            if (dialog.ShowDialog() != true) return new DtoImportResult { Succeeded = true };

            // Any exception from the import or the saves below is caught and returned in Ex, so
            // the caller gets a failed result instead of an exception.
            try
            {
                // The import refuses a plan of an incompatible version or whose KUL id is already
                // in the database.
                var import = ImportExportFiskePlaneringService.ImportFiskeplanering(dialog.FileName, UnitOfWork, SessionHandler.KregVersion);
                // A refused import passes its own exception on, and nothing is added to the list
                // or the database here.
                if (!import.Succeeded) return new DtoImportResult { Succeeded = false, Ex = import.Ex };

                var fiske = import.KregFiske;
                // Only saved or imported surveys are listed, and unsaved ones are removed.
                fiske.Status = PlannedUndersokningStatus.Imported;
                // Each step is saved before the next starts, so if a later step throws, the survey
                // and any earlier targets are already stored, while FiskenList is not updated
                // because the catch returns first.
                KregFiskeService.Add(fiske);
                UnitOfWorkComplete();
                KregMalbildService.InitMalbilder(fiske);
                UnitOfWorkComplete();
                KregTotalmalbildService.Init(fiske);
                UnitOfWorkComplete();

                FiskenList.Add(fiske);
                // Going through the setter also loads the new survey's trips from the service and
                // clears the chosen trip.
                SelectedFiske = fiske;
                return new DtoImportResult { Succeeded = true };
            }
            catch (Exception ex)
            {
                return new DtoImportResult { Succeeded = false, Ex = ex };
            }
        }

        /// <summary>
        /// A trip with individual samples that have an analysis date cannot be deleted; a trip
        /// with observations is deleted, with them, only after the user agrees.
        /// </summary>
        public void DeleteChoosenResa(int index)
        {
            // An index outside the list does nothing, which covers -1 when no row is chosen.
            if (index < 0 || index >= Resor.Count) return;
            var resa = Resor[index];

            // The batch check comes before the observation question, so a blocked trip never
            // reaches the yes/no overlay even when it also has observations.
            if (KregBatchService.ExistsBatchesWithIndividerAssociatedWithResa(resa))
            {
                new MessageOverlay(BusinessRulesMessages.CantDeleteResaMessage(KregResaService.GetAllAnalysdatumForResaAsString(resa)),
                    MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
                return;
            }

            if (KregResaService.ResaHasObservations(resa.Id))
            {
                var overlay = new YesNoOverlay(BusinessRulesMessages.DeleteResaMessage(KregResaService.GetAllObservationNrsForResaAsString(resa)), true)
                    { ShowInTaskbar = false };
                // A declined or closed overlay returns false or null, and both stop the deletion.
                if (overlay.ShowDialog() != true) return;
            }

            // The trip is removed and saved before it leaves Resor, so if saving throws it stays
            // listed.
            KregResaService.Remove(resa.Id);
            UnitOfWorkComplete();
            Resor.Remove(resa);
        }

        /// <summary>
        /// The overlay returns null when cancelled. The new trip is put last, where the canvas
        /// selects it.
        /// </summary>
        public void CreateNewResa()
        {
            // Without a chosen survey no overlay opens.
            if (SelectedFiske == null) return;
            var overlay = new ReseInformationOverlay(this, AdwFangstomradeService, KregObservationService, SelectedFiske)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            var resa = overlay.GetResult();
            if (resa == null) return;

            // The trip is linked to the survey both ways and reaches the database through the
            // survey's KregResor collection when the unit of work is saved, not through the trip
            // service.
            resa.KregFiske = SelectedFiske;
            SelectedFiske.KregResor.Add(resa);
            UnitOfWorkComplete();
            Resor.Add(resa);
            SelectedResa = resa;
        }

        public IEnumerable<ValidationResult> ValidateResa(KregResa kregResa)
        {
            // The rules get the whole Resor list, which includes the trip under check with any
            // values already set on it.
            return BusinessRulesRegisterFiske.ValidateResa(kregResa, Resor, SelectedFiske);
        }

        public StringBuilder BuildValidationMessage(IEnumerable<ValidationResult> validationResult)
        {
            var message = new StringBuilder();
            // Only failed results add a line each, so all passing results give an empty builder.
            foreach (var result in validationResult.Where(v => !v.Succeeded))
                message.AppendLine(result.Message);
            return message;
        }

        /// <summary>
        /// The canvas passes the trip's id. The date and the field person can be changed; the
        /// change is kept only if the trip still validates.
        /// </summary>
        public void GetAndSetNewDateForResa(int resaToEditIndex)
        {
            // The trip is looked up by Id among the loaded trips; an id not in Resor does nothing.
            var resa = Resor.FirstOrDefault(r => r.Id == resaToEditIndex);
            if (resa == null) return;

            var overlay = new DateTimePickerOverlay(resa.Datum, false, resa.FaltAnsvarig) { ShowInTaskbar = false };
            overlay.ShowDialog();
            var result = overlay.GetResult();
            // Back leaves the date empty.
            if (result.DateTime == default(DateTime)) return;

            // The new values are put on the loaded trip before validating because ValidateResa
            // takes the trip object itself; the old ones are kept to put back on failure.
            var oldDatum = resa.Datum;
            var oldFaltansvarig = resa.FaltAnsvarig;
            resa.Datum = result.DateTime;
            resa.FaltAnsvarig = result.Faltansvarig;

            var validationResult = ValidateResa(resa).ToList();
            if (validationResult.All(v => v.Succeeded))
            {
                // Saving is only reached when every rule passes.
                UnitOfWorkComplete();
                return;
            }

            // Putting both old values back keeps a later save elsewhere from writing the refused
            // date or field person.
            resa.Datum = oldDatum;
            resa.FaltAnsvarig = oldFaltansvarig;
            new MessageOverlay(BuildValidationMessage(validationResult).ToString(), MessageSeverity.Error)
                { ShowInTaskbar = false }.ShowDialog();
        }
    }
}
