/*
 * Edits a composite survey plan, KregSammansattUndersokning, by opening one picker per field. Each
 * Select method passes the current value to a parameter picker, writes the returned value straight
 * back onto the entity, and then calls the unit of work's Complete so that the change is committed
 * at once. SelectMall differs in that it imports a whole plan from a template's JSON and only
 * commits if that import succeeds. The constructor also tries to give the survey a KUL id as soon
 * as the view model is created.
 */
using System;
using System.Collections.Generic;
using PropertyChanged;
using KREG.Models;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using KREG.ViewModels.AdwParameterButtons;
using KREG.Repository.Interfaces;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common;
using KREG.ViewModels.PlanSammansattUndersokning.Interfaces;

namespace KREG.ViewModels.PlanSammansattUndersokning
{
    [AddINotifyPropertyChangedInterface]
    public class PlanSammansattUndersokningVm : IPlanSammansattUndersokningVm
    {
        private readonly IHandleKul HandleKul;
        public KregSammansattUndersokning KregSammansattUndersokning { get; set; }

        private readonly IImportExportSammansattUndersokningPlaneringService ImportExportSammansattUndersokningPlaneringService;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        /// <summary>
        /// This holds the Complete method of the unit of work injected in the constructor, which
        /// every edit calls to commit.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

        public PlanSammansattUndersokningVm(IUnitOfWork unitOfWork, IHandleKul handleKul, 
                                            IImportExportSammansattUndersokningPlaneringService importExportSammansattUndersokningPlaneringService,
                                            IKregSammansattUndersokningService kregSammansattUndersokningService, 
                                            KregSammansattUndersokning kregSammansattUndersokning = null)
        {
            // The survey defaults to null, but every Select method dereferences it, so callers
            // must supply one before any editing.
            KregSammansattUndersokning = kregSammansattUndersokning;
            HandleKul = handleKul;
            ImportExportSammansattUndersokningPlaneringService = importExportSammansattUndersokningPlaneringService;
            KregSammansattUndersokningService = kregSammansattUndersokningService;
            UnitOfWorkComplete = unitOfWork.Complete;
            // The result of setting the KUL id is ignored, so construction succeeds even if no id
            // could be assigned.
            HandleKul.TrySetKulIdForUndersokning(kregSammansattUndersokning);
        }

        public void SelectMall()
        {
            var currentClass = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name;
            var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;

            // The picker offers only SammansattUndersokning templates and starts from the current
            // one.
            var kregMall = AdwFiskeMallParameter.SelectFiskeMall(KregSammansattUndersokning.AdwFiskeMall, new List<Undersokningstyp>{Undersokningstyp.SammansattUndersokning});
            // Avbryt gives back the current template, which is not imported again.
            if (kregMall == KregSammansattUndersokning.AdwFiskeMall) return;
            // The new template is stored before the empty check, so picking the -1 entry records
            // "no template" without importing anything.
            KregSammansattUndersokning.AdwFiskeMall = kregMall;

            if (NoSammansattUndersokningMallSelected())
                return;

            ImportFiskeFromMall(currentClass, currentMethod);
        }

        private void ImportFiskeFromMall(string currentClass, string currentMethod)
        {
            HandleCursor.SetBusyState();
            try
            {
                var mallJson = KregSammansattUndersokning.AdwFiskeMall.Mall;
                // The template JSON is first built into a separate survey. SetPlanFromMall then
                // applies it onto the edited survey on behalf of the current user, and Complete
                // commits the result.
                var kregSammansattUndersokning = ImportExportSammansattUndersokningPlaneringService.CreateSammansattUnderokningFromJsonFormat(mallJson, KregSammansattUndersokning.AdwFiskeMall, App.UnitOfWork);
                KregSammansattUndersokningService.SetPlanFromMall(KregSammansattUndersokning, kregSammansattUndersokning, App.SessionHandler.User);
                UnitOfWorkComplete();
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and shown, and Complete is not reached within
                // this method.
                var message = "Mallen innehåller fel:" + "\n" + "\n" + ex.Message;

                LogError(ex, message, currentClass, currentMethod);
                new MessageOverlay(message, MessageSeverity.Error) { ShowInTaskbar = false }.ShowDialog();
            }
        }

        public void SelectKontrollant()
        {
            // The choice is limited to users with the Kontrollant role. The result is written back
            // and committed even if it is unchanged.
            var person = AdwpersonParameter.SelectUserByRole(KregSammansattUndersokning.AdwPersonKontrollant, SessionRole.Kontrollant, ChoiceOverlayNames.Kontrollant.GetDisplayName());
            KregSammansattUndersokning.AdwPersonKontrollant = person;
            UnitOfWorkComplete();
        }

        public void SelectUpphovsrattsinnehavare()
        {
            var person = AdwpersonParameter.SelectUserByRole(KregSammansattUndersokning.AdwPersonUpphovsrätt, SessionRole.Skaparelse, ChoiceOverlayNames.Upphovsrattsinnehavare.GetDisplayName());
            KregSammansattUndersokning.AdwPersonUpphovsrätt = person;
            UnitOfWorkComplete();
        }

        public void SelectAr()
        {
            // The picker takes the current year as a string and returns the new value that is
            // stored in Ar.
            var ar = AdwYearParameter.SelectYear(KregSammansattUndersokning.Ar.ToString());
            KregSammansattUndersokning.Ar = ar;
            UnitOfWorkComplete();
        }

        public void SelectUndersokningsNamn()
        {
            var namn = AdwUndersokningsNamnParameter.SelectNamn(KregSammansattUndersokning.Namn, false);
            KregSammansattUndersokning.Namn = namn;
            UnitOfWorkComplete();
        }

        public void SelectSyfte()
        {
            var syfte = AdwSyfteParameter.SelectSyfte(KregSammansattUndersokning.AdwSyfte);
            KregSammansattUndersokning.AdwSyfte = syfte;
            UnitOfWorkComplete();
        }

        public void SelectProgram()
        {
            var program = AdwProgramParameter.SelectProgram(KregSammansattUndersokning.AdwProgram);
            KregSammansattUndersokning.AdwProgram = program;
            UnitOfWorkComplete();
        }

        public void SelectGonadstatus()
        {
            // This method and the three that follow require KregIndividProv to be non-null,
            // because they read from it and write into it.
            var gonadstatus = AdwGonadstatusTypParameter.SelectGonadstatus(KregSammansattUndersokning.KregIndividProv.AdwGonadstatusTyp);
            KregSammansattUndersokning.KregIndividProv.AdwGonadstatusTyp = gonadstatus;
            UnitOfWorkComplete();
        }

        public void SelectMetodik()
        {
            var metodik = AdwMetodikParameter.SelectMetodik(KregSammansattUndersokning.KregIndividProv.AdwMetodind);
            KregSammansattUndersokning.KregIndividProv.AdwMetodind = metodik;
            UnitOfWorkComplete();
        }

        public void SelectAldersstruktur()
        {
            var aldersstruktur = AdwAldersstrukturParameter.SelectAldersstruktur(KregSammansattUndersokning.KregIndividProv.AdwAldersstruktur);
            KregSammansattUndersokning.KregIndividProv.AdwAldersstruktur = aldersstruktur;
            UnitOfWorkComplete();
        }

        public void SelectArt()
        {
            // The second argument to SelectArt is passed as null.
            var art = AdwArtParameter.SelectArt(KregSammansattUndersokning.KregIndividProv.AdwArtbestamning, null);
            KregSammansattUndersokning.KregIndividProv.AdwArtbestamning = art;
            UnitOfWorkComplete();
        }

        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            // The logger is resolved from the application container on each call, and the message
            // is logged with the caller's class and method names.
            var logger = App.Contanier.GetInstance<LoggerService>();
            var logPost = new Logger.LogPost() { Message = message };
            logger.LogError(new List<Logger.LogPost>() { logPost }, currentClass, currentMethod, ex);
        }

        private bool NoSammansattUndersokningMallSelected()
        {
            // An Id of -1 marks the "no template" choice. AdwFiskeMall itself must be non-null
            // here.
            return KregSammansattUndersokning.AdwFiskeMall.Id == -1;
        }
    }
}
