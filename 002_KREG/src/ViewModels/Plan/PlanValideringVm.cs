/*
 * Validates a planned fishing survey and then saves it, either as a locked plan exported to a file
 * or as a template uploaded to KUL. InitValidationControl fills a ValidationControl with the
 * grouped rule results, and Save later asks that same control whether any errors or warnings
 * remain. Save first compares the plan with its chosen template, then blocks on errors and asks
 * for confirmation on warnings before SaveOrExportFiske branches. A completed file export deletes
 * the local Fiske and switches back to the main menu, as a confirmed discard does.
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
using KREG.ViewModels.Plan.Interfaces;
using KREG.ViewModels.Common.Interfaces;
using Microsoft.Win32;
using PropertyChanged;


namespace KREG.ViewModels.Plan
{
    [AddINotifyPropertyChangedInterface]
    public class PlanValideringVm : IPlanValideringVm
    {
        private const string NewLine = "\n";
        private const string ErrorMessage = "Planeringen innehåller fel. Dessa måste åtgärdas innan planeringen kan sparas.";
        private const string WarningMessage = "Planeringen innehåller varningar. Är du säker på att du vill spara planeringen?";
        private const string SaveMessage = "Är du säker på att du vill spara planeringen? Planeringen låses och kan inte editeras efter att den sparats.";
        private const string TitleForExport = "Exportera planerat fiske";

        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IKregFiskeService KregFiskeService;
        private readonly IAdwFiskeService AdwFiskeService;
        private readonly IImportExportFiskePlaneringService ImportExportFiskePlaneringService;
        private readonly IHandleKommentarer HandleKommentar;
        private readonly IHandleFiske HandleFiske;
        private readonly IHandleApplicationShutdown HandleApplicationShutdown;
        private readonly IHandleKul HandleKul;
        private readonly IKulExporter KulExporter;
        private readonly IAdwPersonService AdwPersonService;
        private KregFiske Fiske { get; }

        public PlanValideringVm(KregFiske fiske, ISessionHandler sessionHandler, IKregSettings kregSettings,
                                IKregFiskeService kregFiskeService, IHandleKommentarer handleKommentar, 
                                IAdwFiskeService adwFiskeService, IImportExportFiskePlaneringService importExportFiskePlaneringService,
                                IHandleFiske handleFiske, IHandleApplicationShutdown handleApplicationShutdown, IHandleKul handleKul,
                                IKulExporter kulExporter, IAdwPersonService adwPersonService)
        {
            SessionHandler = sessionHandler;
            KregSettings = kregSettings;
            Fiske = fiske;
            KregFiskeService = kregFiskeService;
            AdwFiskeService = adwFiskeService;
            ImportExportFiskePlaneringService = importExportFiskePlaneringService;
            HandleKommentar = handleKommentar;
            HandleFiske = handleFiske;
            HandleApplicationShutdown = handleApplicationShutdown;
            HandleKul = handleKul;
            KulExporter = kulExporter;
            AdwPersonService = adwPersonService;
        }

        public bool CheckIfLoggedInUserIsAllowedToSparaMall()
        {
           // True only when the logged-in session user holds the KansLaggaUpMall role.
           return AdwPersonService.HasUserRoll(SessionRole.KansLaggaUpMall, SessionHandler.User);
        }

        public void InitValidationControl(ValidationControl validationControl)
        {
            // Within each group, findings are sorted by descending ValidationSeverity and then by
            // Title, so the most severe ones appear first.
            var validationResult = new List<ValidationControlDto>
            {
                new ValidationControlDto("Fiske", BusinessRulesFiskeValidation.ValidateFiske(Fiske, AdwFiskeService.GetAllDistinct()).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList()),
                new ValidationControlDto("Observation", BusinessRulesFiskeValidation.ValidateObservation(Fiske).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList()),
                new ValidationControlDto("Omgivning", BusinessRulesFiskeValidation.ValidateOmgivning(Fiske).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList())
            };
            // Parametrar and Individ are validated only for non-Matfiske surveys, so a Matfiske
            // plan shows just the three groups above.
            if (Fiske.Undersokningstyp != Undersokningstyp.Matfiske)
            {
                validationResult.Add(
                    new ValidationControlDto("Parametrar", BusinessRulesPlanParametrar.ValidateParametrar(Fiske).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList()));
                validationResult.Add(
                    new ValidationControlDto("Individ", BusinessRulesFiskeValidation.ValidateIndivid(Fiske).OrderByDescending(f => f.ValidationSeverity).ThenBy(f => f.Title).ToList()));
            }
            validationControl.InitControl(validationResult);
        }

        public bool CheckIfCommentExists()
        {
            return HandleKommentar.KommentarExists(Fiske, KommentarSubTyp.Planering);
        }

        public void AskForDelete()
        {
            // Delete returns false when nothing was deleted, and the view then stays where it is.
            var delete = HandleFiske.Delete(Fiske, KastaMessage(Fiske.Namn), false, true);
            if (!delete)
            {
                return;
            }
            GoToMainMenu();
        }

        public void Save(ValidationControl validationControl, bool saveAsMall = false)
        {
            // The names are captured up front because both the template-error path and the
            // validation-error path log them.
            var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
            var currentMethod = MethodBase.GetCurrentMethod().Name;

            // Null and -1 both mean that no template is attached, and the deviation check is
            // skipped.
            if (Fiske.AdwFiskeMallId != null && Fiske.AdwFiskeMallId != -1)
            {
                try
                {
                    // The template's JSON is rebuilt into a Fiske so that the current plan can be
                    // compared with it field by field.
                    var fiskeFromMall = ImportExportFiskePlaneringService.CreateFiskeFromJsonFormat(Fiske.AdwFiskeMall.Mall, App.UnitOfWork);
                    var avikelseLista = KregFiskeService.CheckIfPlanDiffersFromMall(Fiske, fiskeFromMall).ToList();
                    if (avikelseLista.Any())
                    {
                        // The deviations are joined with newlines, so ["A", "B"] becomes "A\nB".
                        // Aggregate throws on an empty list, but Any() has already ruled that out.
                        var overlay = new YesNoOverlay("Planeringen avviker från den valda mallen. Vill du fortfarande spara fisket?" + NewLine +
                                                                NewLine + " [Avvikelser:] " + NewLine +
                                                                NewLine + avikelseLista.Aggregate((x, y) => x + NewLine + y)) { ShowInTaskbar = false };
                        overlay.ShowDialog();
                        if (overlay.DialogResult == false)
                            return;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while parsing the template or comparing against it is reported
                    // as a template error, and the save stops.
                    var message = "Mallen innehåller fel:" + NewLine + NewLine + ex.Message;

                    LogError(ex, message, currentClass, currentMethod);
                    new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                    return;
                }
            }

            // Errors always block the save, even if the user accepted the template deviations
            // above.
            if (validationControl.IsAnyError())
            {
                LogError(null, ErrorMessage, currentClass, currentMethod);
                new MessageOverlay(ErrorMessage, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
                return;
            }
            if (validationControl.IsAnyWarning())
            {
                var overlay = new YesNoOverlay(WarningMessage) { ShowInTaskbar = false };
                overlay.ShowDialog();
                // Only an explicit Yes continues, while closing the dialog returns without saving.
                if (overlay.DialogResult != true)
                    return;
                SaveOrExportFiske(saveAsMall);
                return;
            }
            SaveOrExportFiske(saveAsMall);
        }

        public void DisplayAndEditComment()
        {
            HandleKommentar.DisplayAndEditKommentarer(Fiske, KommentarSubTyp.Planering);
        }

        private static string KastaMessage(string fiskeNamn)
        {
            return $"Är du säker på att du vill kasta planeringen för fiske {fiskeNamn}?";
        }

        private void SaveOrExportFiske(bool saveAsMall)
        {
            try
            {
                // A template save goes to KUL inside a LoadOverlay, which supplies the
                // ConcurrentStack<string> that UploadToKul passes to the exporter. A plain save
                // goes through confirmation and file export instead.
                if (saveAsMall)
                {
                    new LoadOverlay(UploadToKul) { ShowInTaskbar = false }.ShowDialog();
                }
                else
                {
                    SaveFiske();
                }
            }
            catch (Exception e)
            {
                // Exceptions from either branch that reach this method are logged and shown to the
                // user, and the view stays on the plan.
                var message = "Kunde inte spara/exportera fisket:" + NewLine + NewLine + e.Message;
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                LogError(e, message, currentClass, currentMethod);
                new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            }
        }

        private void UploadToKul(ConcurrentStack<string> loadStack)
        {
            // The user is read from App.SessionHandler here, not from the injected SessionHandler.
            KulExporter.ExportToKulAsMall(loadStack, Fiske.Id, App.SessionHandler.User, Fiske.Undersokningstyp);
        }

        /// <summary>
        /// The logger is resolved from the application container on each call. ex may be null, as
        /// it is for the validation-error log in Save.
        /// </summary>
        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            var logger = App.Contanier.GetInstance<LoggerService>();
            var logPost = new Logger.LogPost() { Message = message };
            logger.LogError(new List<Logger.LogPost>() { logPost }, currentClass, currentMethod, ex);
        }

        private void SaveFiske()
        {
            var overlay = new YesNoOverlay(SaveMessage) { ShowInTaskbar = false };
            overlay.ShowDialog();
            // Both Cancel (null) and No (false) abort, because the plan is locked once it is
            // saved.
            if (overlay.DialogResult == null || overlay.DialogResult == false)
                return;

            // The main menu is shown only after the file was written and the local Fiske was
            // deleted.
            if (ExportAndSaveFiskeToFile())
                GoToMainMenu();
        }

        private bool ExportAndSaveFiskeToFile()
        {
            // A KUL id must be set before export. If that fails, no file dialog is shown and
            // nothing is saved.
            var kulExportSucceeded = HandleKul.TrySetKulIdForUndersokning(Fiske);
            if (!kulExportSucceeded)
                return false;

            // The default name, folder, extension and filter come from the export service.
            // OverwritePrompt asks before an existing file is replaced.
            var dialog = new SaveFileDialog
            {
                Title = TitleForExport,
                DefaultExt = ImportExportFiskePlaneringService.GetFilenameExtension(),
                Filter = ImportExportFiskePlaneringService.GetFileNameFilter(),
                FileName = ImportExportFiskePlaneringService.CreateDefaultFiskeFilename(Fiske),
                OverwritePrompt = true,
                CreatePrompt = false,
                InitialDirectory = ImportExportFiskePlaneringService.CreateDefaultDirectoryPath()
            };

            if (dialog.ShowDialog() != true)
                return false;

            var saveDirectoryPathAndFilename = dialog.FileName;
            // Only the file name is validated, taken as the text after the last backslash.
            // "C:\plan\a.x" gives "a.x", and a path without a backslash is validated whole because
            // -1 + 1 = 0.
            var filenameResult =
                BusinessRulesPlanFiske.ValidateExportFileName(saveDirectoryPathAndFilename.Substring(
                    saveDirectoryPathAndFilename.LastIndexOf('\\') + 1));

            if (!filenameResult.Succeeded)
            {
                // A failed name check is shown as a yes/no question. Only an explicit No aborts,
                // and otherwise the export goes ahead with that name.
                var showMessage = new YesNoOverlay(filenameResult.Message) { ShowInTaskbar = false };
                if (showMessage.ShowDialog() == false)
                    return false;
                    
            }
            
            // The export is done before the local Fiske is deleted, so the data is written to the
            // file before it leaves the local store.
            ImportExportFiskePlaneringService.ExportFiskePlanering(Fiske, saveDirectoryPathAndFilename);
            HandleFiske.Delete(Fiske, string.Empty, false, false);
            return true;
        }

        private void GoToMainMenu()
        {
            // The banner is swapped to the main menu first, and then the application context is
            // cleared.
            ContentSwitcher.BannerTransition(new KREG.View.MainMenu.MainMenuBanner(SessionHandler, KregSettings, HandleApplicationShutdown));
            App.ClearContext();
        }
    }
}
