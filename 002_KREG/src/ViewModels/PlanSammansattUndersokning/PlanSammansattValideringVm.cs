/*
 * Validates a planned composite survey and saves it either as an exported file or as a template
 * uploaded to KUL. Save runs in order: if a template is linked, it is rebuilt from its JSON and
 * compared with the plan. Validation errors then block the save, and warnings need a Yes. Only
 * then does SaveOrExportSammansattUndersokning choose between the template upload and the file
 * export. The file export needs a Kul id and a chosen file. After writing, it deletes the local
 * survey and returns to the main menu. Each step that stops the save first shows a modal overlay,
 * and failures are logged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using KREG.Common;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.BusinessRules.Rules;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.Services.ImportExport.Kul.Interfaces;
using KREG.View;
using KREG.View.Overlays;
using KREG.View.UserControls;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.PlanSammansattUndersokning.Interfaces;
using Microsoft.Win32;
using PropertyChanged;


namespace KREG.ViewModels.PlanSammansattUndersokning
{
    /// <summary>
    /// Validation and saving of a planned composite survey, the counterpart of PlanValideringVm
    /// for KregSammansattUndersokning.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class PlanSammansattValideringVm : IPlanSammansattValideringVm
    {
        /// <summary>
        /// Separator used to build every multi-line overlay text in this class.
        /// </summary>
        private const string NewLine = "\n";
        private const string ErrorMessage = "Planeringen innehåller fel. Dessa måste åtgärdas innan planeringen kan sparas.";
        private const string WarningMessage = "Planeringen innehåller varningar. Är du säker på att du vill spara planeringen?";
        private const string SaveMessage = "Är du säker på att du vill spara planeringen? Planeringen låses och kan inte editeras efter att den sparats.";
        private const string TitleForExport = "Exportera planerad sammansatt undersökning";

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        private readonly IImportExportSammansattUndersokningPlaneringService ImportExportSammansattUndersokningPlaneringService;
        private readonly IHandleKommentarer HandleKommentar;
        private readonly IHandleSammansattUndersokning HandleSammansattUndersokning;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private readonly IHandleKul HandleKul;
        private readonly IKulExporter KulExporter;
        private readonly IAdwPersonService AdwPersonService;
        /// <summary>
        /// Set once in the constructor; every check, comment, delete, save and export acts on this
        /// same survey instance.
        /// </summary>
        private KregSammansattUndersokning SammansattUndersokning { get; }

        public PlanSammansattValideringVm(KregSammansattUndersokning sammansattUndersokning, ISessionHandler sessionHandler, IKregSettings kregSettings,
                                          IKregSammansattUndersokningService kregSammansattUndersokningService, IHandleKommentarer handleKommentar,
                                          IImportExportSammansattUndersokningPlaneringService importExportSammansattUndersokningPlaneringService,
                                          IHandleSammansattUndersokning handleSammansattUndersokning, IHandleApplicationShutdown handleApplicationShutdown,
                                          IHandleKul handleKul, IKulExporter kulExporter, IAdwPersonService adwPersonService)
        {
            SammansattUndersokning = sammansattUndersokning;
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            KregSammansattUndersokningService = kregSammansattUndersokningService;
            HandleKommentar = handleKommentar;
            ImportExportSammansattUndersokningPlaneringService = importExportSammansattUndersokningPlaneringService;
            HandleSammansattUndersokning = handleSammansattUndersokning;
            HandleApplicationShutdown = handleApplicationShutdown;
            HandleKul = handleKul;
            KulExporter = kulExporter;
            AdwPersonService = adwPersonService;
        }

        public bool CheckIfLoggedInUserIsAllowedToSparaMall()
        {
            // True only when the session's current user holds the KansLaggaUpMall role.
            return AdwPersonService.HasUserRoll(SessionRole.KansLaggaUpMall, SessionHandler.User);
        }

        public void InitValidationControl(ValidationControl validationControl)
        {
            // One group only; the most severe findings come first, ties ordered by title.
            var validationResult = new List<ValidationControlDto>
            {
                new ValidationControlDto("Sammansatt undersökning", BusinessRulesPlanSammansattundersokning.ValidateSammansattUndersokning(SammansattUndersokning).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList())
            };
            validationControl.InitControl(validationResult);
        }

        public bool CheckIfCommentExists()
        {
            return HandleKommentar.KommentarExists(SammansattUndersokning);
        }

        public void DisplayAndEditComment()
        {
            HandleKommentar.DisplayAndEditKommentarer(SammansattUndersokning);
        }

        public void AskForDelete()
        {
            // The view is left only when Delete returns true; otherwise the user stays on the
            // validation screen.
            if (!HandleSammansattUndersokning.Delete(SammansattUndersokning, KastaMessage(SammansattUndersokning.Namn), false))
                return;
            GoToMainMenu();
        }

        public void Save(ValidationControl validationControl, bool saveAsMall = false)
        {
            // Read once here and passed to every LogError call made directly from Save.
            var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
            var currentMethod = MethodBase.GetCurrentMethod().Name;

            // Only a linked template (not null, not -1) is rebuilt from its JSON and compared with
            // the plan.
            if (SammansattUndersokning.AdwFiskeMallId != null && SammansattUndersokning.AdwFiskeMallId != -1)
            {
                try
                {
                    // Rebuilds the template from the JSON in AdwFiskeMall.Mall, using
                    // App.UnitOfWork rather than an injected unit of work.
                    var mall = ImportExportSammansattUndersokningPlaneringService.CreateSammansattUnderokningFromJsonFormat(SammansattUndersokning.AdwFiskeMall.Mall, SammansattUndersokning.AdwFiskeMall, App.UnitOfWork);
                    // Materialised with ToList, so the check below and the Aggregate that builds
                    // the message read the same items.
                    var avikelseLista = KregSammansattUndersokningService.CheckIfPlanDiffersFromMall(SammansattUndersokning, mall).ToList();
                    if (avikelseLista.Any())
                    {
                        // Aggregate has no seed, which is only safe because Any was checked;
                        // deviations "A" and "B" become "A\nB".
                        var overlay = new YesNoOverlay("Planeringen avviker från den valda mallen. Vill du fortfarande spara den sammansatta undersökningen?" + NewLine +
                                                       NewLine + " [Avvikelser:] " + NewLine +
                                                       NewLine + avikelseLista.Aggregate((x, y) => x + NewLine + y)) { ShowInTaskbar = false };
                        overlay.ShowDialog();
                        // Only an explicit No stops the save here.
                        if (overlay.DialogResult == false)
                            return;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while rebuilding or comparing the template stops the save, and
                    // its message is shown to the user.
                    var message = "Mallen innehåller fel:" + NewLine + NewLine + ex.Message;

                    LogError(ex, message, currentClass, currentMethod);
                    new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                    return;
                }
            }

            // Errors always block the save; warnings only need confirmation.
            if (validationControl.IsAnyError())
            {
                // Logged without an exception, since the error comes from the validation results
                // and nothing was thrown.
                LogError(null, ErrorMessage, currentClass, currentMethod);
                new MessageOverlay(ErrorMessage, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                return;
            }
            if (validationControl.IsAnyWarning())
            {
                var overlay = new YesNoOverlay(WarningMessage) { ShowInTaskbar = false };
                overlay.ShowDialog();
                // Unlike the template check, a null result also stops the save here; only an
                // explicit Yes continues.
                if (overlay.DialogResult != true)
                    return;
            }
            // Reached only after the template check, the error check and the warning check have
            // all let the save through.
            SaveOrExportSammansattUndersokning(saveAsMall);
        }

        /// <summary>
        /// Delete confirmation text with the survey's name inserted.
        /// </summary>
        private static string KastaMessage(string namn)
        {
            return $"Är du säker på att du vill kasta planeringen för den sammansatta undersökningen {namn}?";
        }

        private void SaveOrExportSammansattUndersokning(bool saveAsMall)
        {
            try
            {
                if (saveAsMall)
                {
                    // The template upload runs inside the load overlay and does not leave the view.
                    new LoadOverlay(UploadToKul) { ShowInTaskbar = false }.ShowDialog();
                }
                else
                {
                    SaveSammansattUndersokning();
                }
            }
            catch (Exception e)
            {
                // Exceptions from either the upload or the file export end here; the class and
                // method names logged are those of this method.
                var message = "Kunde inte spara/exportera den sammansatta undersökningen:" + NewLine + NewLine + e.Message;
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                LogError(e, message, currentClass, currentMethod);
                new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            }
        }

        private void UploadToKul(ConcurrentStack<string> loadStack)
        {
            // Receives the load stack from the LoadOverlay and exports by survey Id, with the
            // session user and the composite survey type.
            KulExporter.ExportToKulAsMall(loadStack, SammansattUndersokning.Id, SessionHandler.User, Undersokningstyp.SammansattUndersokning);
        }

        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            // The logger is fetched from the application container on each call, which lets this
            // helper stay static.
            var logger = App.Contanier.GetInstance<LoggerService>();
            var logPost = new Logger.LogPost() { Message = message };
            // Each call logs a single post holding the message.
            logger.LogError(new List<Logger.LogPost>() { logPost }, currentClass, currentMethod, ex);
        }

        private void SaveSammansattUndersokning()
        {
            // This last confirmation also needs an explicit Yes, since the plan is locked once
            // saved.
            var overlay = new YesNoOverlay(SaveMessage) { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (overlay.DialogResult != true)
                return;

            // Leaves for the main menu only when the file was written and the local survey
            // deleted; any false result keeps the view open.
            if (ExportAndSaveSammansattUndersokningToFile())
                GoToMainMenu();
        }

        private bool ExportAndSaveSammansattUndersokningToFile()
        {
            // A Kul id must be set before the export; without it nothing is written.
            if (!HandleKul.TrySetKulIdForUndersokning(SammansattUndersokning))
                return false;

            // The file name is suggested by the service from the survey, and OverwritePrompt asks
            // before an existing file is replaced.
            var dialog = new SaveFileDialog
            {
                Title = TitleForExport,
                DefaultExt = ImportExportSammansattUndersokningPlaneringService.GetFilenameExtension(),
                Filter = ImportExportSammansattUndersokningPlaneringService.GetFileNameFilter(),
                FileName = ImportExportSammansattUndersokningPlaneringService.CreateDefaultSammansattundersokningFilename(SammansattUndersokning),
                OverwritePrompt = true,
                CreatePrompt = false,
                InitialDirectory = ImportExportSammansattUndersokningPlaneringService.CreateDefaultDirectoryPath()
            };

            // A cancelled dialog returns false, so nothing is exported or deleted.
            if (dialog.ShowDialog() != true)
                return false;

            // The full path is kept for the export; only the part after the last backslash is
            // validated. For "D:\Plan\fil.txt" that is "fil.txt", and with no backslash
            // LastIndexOf gives -1, so the whole string is checked.
            var saveDirectoryPathAndFilename = dialog.FileName;
            // Only the file-name part after the last backslash is validated.
            var filenameResult =
                BusinessRulesPlanFiske.ValidateExportFileName(saveDirectoryPathAndFilename.Substring(
                    saveDirectoryPathAndFilename.LastIndexOf('\\') + 1));

            // A failed name check only asks the user; only an explicit No stops the export.
            if (!filenameResult.Succeeded && new YesNoOverlay(filenameResult.Message) { ShowInTaskbar = false }.ShowDialog() == false)
                return false;

            // The file is written before the local survey is deleted.
            ImportExportSammansattUndersokningPlaneringService.ExportSamansattUndersokning(SammansattUndersokning, saveDirectoryPathAndFilename);
            // The result of Delete is not checked; once the file is written the method reports
            // success.
            HandleSammansattUndersokning.Delete(SammansattUndersokning, string.Empty, false, false);
            return true;
        }

        private void GoToMainMenu()
        {
            // Replaces the banner with the main menu, then calls App.ClearContext.
            ContentSwitcher.BannerTransition(new KREG.View.MainMenu.MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            App.ClearContext();
        }
    }
}
