using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Repository.Interfaces;
using KREG.Services.ImportExport.AquaDW;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using MeasurementBoards;
using Microsoft.Win32;
using PropertyChanged;

namespace KREG.ViewModels.Admin
{
    /// <summary>
    /// Backs the admin canvas: database and program version, the AquaDW update of the reference
    /// data, the species lists, restore from a backup file, the autosave interval and a readout of
    /// the measuring boards.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class AdminVm : IAdminVm
    {
        private const string TitleForRestore = "Återställ KREG:s databas från backup";
        private const string RestoreOk = "KREG:s databas är återställd";
        private const string RestoreNotOk = "Fel vid återställning av KREG:s databas \n";
        private const string TitleForAutosave = "Autosave intervall (minuter)";
        private const string NoBoards = "Inga mätbrädor hittades.";

        private readonly ISessionHandler SessionHandler;
        private readonly IUnitOfWork UnitOfWork;
        private readonly IKregDbInfoService KregDbInfoService;
        private readonly IAdwPersonService AdwPersonService;
        private readonly IAdwRollService AdwRollService;
        private readonly IKregBackupDatabaseService KregBackupDatabaseService;
        private readonly IKulService KulService;
        private readonly IKregAboutService KregAboutService;
        private readonly IKregMostFrequentArtsService KregMostFrequentArtsService;
        private readonly IKregMostFrequentVegArtsService KregMostFrequentVegArtsService;

        public string DbUpdated { get; set; }
        public string DbVersion { get; set; }
        public string KregVersion { get; set; }

        /// <summary>
        /// The latest value a measuring board sent, shown in TextBoxMb.
        /// </summary>
        public string MbValue { get; set; }

        public AdminVm(ISessionHandler sessionHandler, IUnitOfWork unitOfWork, IKregDbInfoService kregDbInfoService,
                       IAdwPersonService adwPersonService, IAdwRollService adwRollService,
                       IKregBackupDatabaseService kregBackupDatabaseService, IKulService kulService,
                       IKregAboutService kregAboutService, IKregMostFrequentArtsService kregMostFrequentArtsService,
                       IKregMostFrequentVegArtsService kregMostFrequentVegArtsService)
        {
            SessionHandler = sessionHandler;
            UnitOfWork = unitOfWork;
            KregDbInfoService = kregDbInfoService;
            AdwPersonService = adwPersonService;
            AdwRollService = adwRollService;
            KregBackupDatabaseService = kregBackupDatabaseService;
            KulService = kulService;
            KregAboutService = kregAboutService;
            KregMostFrequentArtsService = kregMostFrequentArtsService;
            KregMostFrequentVegArtsService = kregMostFrequentVegArtsService;

            KregVersion = SessionHandler.KregVersion;
            LoadDbInfo();
        }

        /// <summary>
        /// Updates the reference data from AquaDW inside the load overlay, which shows the
        /// importer's progress; the version and update time are read again once it closes.
        /// </summary>
        public void UpdateDb()
        {
            new LoadOverlay(loadStack => new AquaDwImporter(UnitOfWork, AdwPersonService, AdwRollService, KregDbInfoService,
                    KregBackupDatabaseService, KulService, KregAboutService, SessionHandler.KregCurrentConnectionString).Update(loadStack))
                { ShowInTaskbar = false }.ShowDialog();
            LoadDbInfo();
        }

        public void SetBigFinMmValue(decimal clickedClassLength)
        {
            MbValue = $"BigFin mm: {clickedClassLength}";
        }

        public void SetBigFinHalfCmValue(decimal clickedClassLength)
        {
            MbValue = $"BigFin halv cm: {clickedClassLength}";
        }

        public void SetAquaMbValue(decimal clickedClassLength)
        {
            MbValue = $"AquaMb: {clickedClassLength}";
        }

        public void DisplayBoardStatus(ICollection<ComPort> boardStatus)
        {
            var message = boardStatus.Count == 0
                ? NoBoards
                : string.Join("\n", boardStatus.Select(p => $"{p.ComPortName} ({p.ComPortPort}): {p.ComPortDirection}"));
            new MessageOverlay(message, MessageSeverity.Information) { ShowInTaskbar = false }.ShowDialog();
        }

        /// <summary>
        /// Restores the database from a backup file the user picks, then starts a new session, which
        /// leads back to the login. The backup service reports success with an empty text.
        /// </summary>
        public void RestoreDbBak()
        {
            var dlg = new OpenFileDialog
            {
                Title = TitleForRestore,
                DefaultExt = KregBackupDatabaseService.GetFilenameExtension(),
                Filter = KregBackupDatabaseService.GetFileNameFilter()
            };
            if (dlg.ShowDialog() != true) return;

            HandleCursor.SetBusyState();
            var restoreMessage = KregBackupDatabaseService.Restore(dlg.FileName, SessionHandler.KregCurrentConnectionString, SessionHandler.LocalMasterConnectionString);
            if (restoreMessage != string.Empty)
            {
                new MessageOverlay(RestoreNotOk + restoreMessage, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                return;
            }

            new MessageOverlay(RestoreOk, MessageSeverity.Information) { ShowInTaskbar = false }.ShowDialog();
            App.CreateSession(false);
        }

        public void ClearAllArtLists()
        {
            KregMostFrequentArtsService.RemoveAllArts();
            KregMostFrequentVegArtsService.RemoveAllVegArts();
            UnitOfWork.Complete();
        }

        /// <summary>
        /// Asks for a new interval in whole minutes; an aborted or empty input keeps the old one.
        /// </summary>
        public void ChangeAutoupdateInterval()
        {
            var overlay = new NumericInputOverlay(Convert.ToDecimal(App.AutosaveInterval), TitleForAutosave, "min", 0, allowNegativeValues: false)
                { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (overlay.CheckAbortPressed() || overlay.GetResult() == null) return;

            App.AutosaveInterval = overlay.GetResult().ToString();
            App.SetAutosave();
        }

        private void LoadDbInfo()
        {
            var dbInfo = KregDbInfoService.GetCurrentDbInfo();
            DbVersion = dbInfo?.DbVersion;
            DbUpdated = dbInfo?.DbUppdaterad?.ToString("yyyy-MM-dd HH:mm");
        }
    }
}
