/*
 * Keeps an observable list of composite surveys in priority order and rebuilds it from the service
 * after every change. Moving a survey up or down, and importing one, each go through the services,
 * then UnitOfWork.Complete commits, then LoadSammansattaUndersokningar clears and refills the
 * list. An import opens a file dialog, has the import/export service parse the chosen file, stamps
 * the result as imported, adds it, creates its target images, commits and reloads the entity.
 * Failures inside the import step come back as a DtoImportResult rather than as an exception.
 */
using System;
using System.Collections.ObjectModel;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.ViewModels.OversiktSammansattUndersokning.Interfaces;
using Microsoft.Win32;

namespace KREG.ViewModels.OversiktSammansattUndersokning
{
    /// <summary>
    /// The composite surveys in priority order, with import from file and moving up and down.
    /// </summary>
    public class OversiktSammansattUndersokningVm : IOversiktSammansattUndersokningVm
    {
        private const string TitleForImport = "Importera planerad sammansatt undersökning";

        private readonly IUnitOfWork UnitOfWork;
        private readonly IKregSammansattUndersokningService SammansattaService;
        private readonly IImportExportSammansattUndersokningPlaneringService ImportExportSammansattUndersokningPlaneringService;
        private readonly IKregMalbildService KregMalbildService;

        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so a bound
        /// view keeps the same collection instance.
        /// </summary>
        public ObservableCollection<KregSammansattUndersokning> SammansattaUndersokningar { get; set; }

        public OversiktSammansattUndersokningVm(IUnitOfWork unitOfWork,
                                                IKregSammansattUndersokningService sammansattaService,
                                                IImportExportSammansattUndersokningPlaneringService importExportSammansattUndersokningPlaneringService,
                                                IKregMalbildService kregMalbildService)
        {
            UnitOfWork = unitOfWork;
            SammansattaService = sammansattaService;
            ImportExportSammansattUndersokningPlaneringService = importExportSammansattUndersokningPlaneringService;
            KregMalbildService = kregMalbildService;
            SammansattaUndersokningar = new ObservableCollection<KregSammansattUndersokning>();

            // Runs last in the constructor, after the service and the collection are assigned,
            // because the load needs both.
            LoadSammansattaUndersokningar();
        }

        public void IncrementPriority(KregSammansattUndersokning undersokning)
        {
            SammansattaService.IncrementPriority(undersokning);
            // Commits the service's priority change before the reload, so GetAllByPrioritet reads
            // the saved order; the list is rebuilt rather than reordered in place.
            UnitOfWork.Complete();
            LoadSammansattaUndersokningar();
        }

        public void DecrementPriority(KregSammansattUndersokning undersokning)
        {
            // Same commit-then-reload sequence as IncrementPriority, moving the survey the other
            // way.
            SammansattaService.DecrementPriority(undersokning);
            UnitOfWork.Complete();
            LoadSammansattaUndersokningar();
        }

        /// <summary>
        /// A cancelled file dialog gives a failed result without an exception.
        /// </summary>
        public DtoImportResult ImportAndSaveSammansattUndersokningToDb()
        {
            // Extension, filter and start folder all come from the import/export service, so the
            // dialog offers the file format the service parses.
            var dialog = new OpenFileDialog
            {
                Title = TitleForImport,
                DefaultExt = ImportExportSammansattUndersokningPlaneringService.GetFilenameExtension(),
                Filter = ImportExportSammansattUndersokningPlaneringService.GetFileNameFilter(),
                InitialDirectory = ImportExportSammansattUndersokningPlaneringService.CreateDefaultDirectoryPath()
            };
            // ShowDialog returns a nullable bool; both false and null count as a cancel.
            if (dialog.ShowDialog() != true)
                return new DtoImportResult { Succeeded = false };

            try
            {
                // Passes the view model's UnitOfWork, the same one that commits the added survey
                // below.
                var import = ImportExportSammansattUndersokningPlaneringService.ImportSammansattundersokningplanering(dialog.FileName, UnitOfWork);
                // A failed parse returns the service's own exception in Ex, and nothing is added
                // or saved.
                if (!import.Succeeded)
                    return new DtoImportResult { Succeeded = false, Ex = import.Ex };

                // Only unsaved (planned) surveys are removed, so the import gets its own status.
                import.KregSammansattUndersokning.Status = PlannedUndersokningStatus.Imported;
                // Added first, so the sample points back at its survey when the targets are made.
                SammansattaService.Add(import.KregSammansattUndersokning);
                KregMalbildService.InitMalbilder(import.KregSammansattUndersokning);
                // One Complete saves the new survey together with the target images from
                // InitMalbilder.
                UnitOfWork.Complete();
                // The insert trigger sets the priority in the database only.
                UnitOfWork.Context.Entry(import.KregSammansattUndersokning).Reload();
            }
            catch (Exception ex)
            {
                // Catches exceptions from the parse, add, commit or reload; the list is not
                // reloaded in that case.
                return new DtoImportResult { Succeeded = false, Ex = ex };
            }
            // Reached only after a successful import, so the new survey appears at the priority
            // the database gave it.
            LoadSammansattaUndersokningar();
            return new DtoImportResult { Succeeded = true };
        }

        private void LoadSammansattaUndersokningar()
        {
            SammansattaUndersokningar.Clear();
            foreach (var s in SammansattaService.GetAllByPrioritet())
            {
                SammansattaUndersokningar.Add(s);
            }
        }
    }
}
