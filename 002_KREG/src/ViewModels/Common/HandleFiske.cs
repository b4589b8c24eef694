/*
 * Deletes a fiske together with its comments, individs and trips, after optional confirmation and
 * sign-in dialogs. The dependants are removed before the fiske itself, and each step first asks
 * the fiske service whether the fiske still exists. Changes are committed through the unit of work
 * only when every step succeeds; an exception is logged and reported as false.
 */
using System;
using System.Linq;
using System.Reflection;
using KREG.Common;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;
using Logger;

namespace KREG.ViewModels.Common
{
    public class HandleFiske : IHandleFiske
    {
        /// <summary>
        /// Raised only by the DeleteVerified callback given to AuthOverlay, and read right after
        /// that dialog closes.
        /// </summary>
        private bool deleteVerified = false;
        /// <summary>
        /// Commits the pending removals; called once, at the end of a successful Delete.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;
        private readonly IKregFiskeService KregFiskeService;
        private readonly IKregResaService KregResaService;
        private readonly IKregIndividService KregIndividService;
        private readonly IKregKommentarService KregKommentarService;
        private readonly ISessionHandler SessionHandler;
        private readonly IKregSettings KregSettings;
        private readonly IUserAuthenticatorService UserAuthenticatorService;



        public HandleFiske(
            IKregFiskeService kregFiskeService, 
            IKregResaService kregResaService, 
            IKregBatchService kregBatchService, 
            IKregKommentarService kommentarService, 
            IKregIndividService kregIndividService,
            ISessionHandler sessionHandler,
            IKregSettings kregSettings, 
            IUserAuthenticatorService userAuthenticatorService, 
            IUnitOfWork unitOfWork)
        {
            KregFiskeService = kregFiskeService;
            KregResaService = kregResaService;
            KregIndividService = kregIndividService;
            KregKommentarService = kommentarService;
            KregSettings = kregSettings;
            SessionHandler = sessionHandler;
            UserAuthenticatorService = userAuthenticatorService;

            UnitOfWorkComplete = unitOfWork.Complete;
        }

        /// <summary>
        /// Returns true only when all removals ran and were committed. With useControlQuestion
        /// false, both dialogs are skipped and verifyDelete has no effect. With it true, a false
        /// result from the yes/no overlay returns false before anything is removed.
        /// </summary>
        public bool Delete(KregFiske kregFiske, string deleteMessage, bool verifyDelete, bool useControlQuestion = true)
        {
            if (useControlQuestion)
            {
                var yesNoOverlay = new YesNoOverlay(deleteMessage, false) { ShowInTaskbar = false };
                if (yesNoOverlay.ShowDialog() == false) return false;
                
                if (verifyDelete)
                {
                    deleteVerified = false;
                    // The overlay gets DeleteVerified as its callback. The flag is raised only if
                    // the overlay invokes it, so any other way of closing the overlay cancels the
                    // delete.
                    new AuthOverlay(
                        UserAuthenticatorService, 
                        KregSettings, 
                        SessionHandler.User,
                        VerifieraBorttagAvFiske(kregFiske.Namn),
                        DeleteVerified)
                        { ShowInTaskbar = false }.ShowDialog();
                    // deleteVerified is reset before each dialog, so every call must sign in again.
                    if (!deleteVerified) { return false; }
                }
            }

            try
            {
                // The wait cursor and loading strip stay until the main dispatcher is idle again,
                // which is after this call has returned.
                HandleCursor.SetBusyState();
                // Dependants go first, then the fiske they belong to.
                DeleteKommentarer(kregFiske);
                DeleteIndivider(kregFiske);
                DeleteResor(kregFiske);
                DeleteFiske(kregFiske); 
            }
            catch (Exception ex)
            {
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(ex.Message, ex, currentClass, currentMethod);
                return false;
            }
            // Reached only when no exception was thrown; a failed run returns before this point,
            // so nothing is committed here for it.
            UnitOfWorkComplete();
            return true;
        }

        private static string VerifieraBorttagAvFiske(string fiskeNamn)
        {
            return $"Verifiera borttagning av helt fiske {fiskeNamn} med tillhörande data.";
        }

        private void DeleteVerified()
        {
            deleteVerified = true;
        }

        private static void LogError(string message, Exception ex, string currentClass, string currentMethod)
        {
            var logEntry = new LogPost() { Message = message };
            App.Contanier.GetInstance<LoggerService>().LogError(new System.Collections.Generic.List<LogPost> { logEntry }, currentClass, currentMethod, ex);
        }

        private void DeleteKommentarer(KregFiske kregFiske)
        {
            // Every Delete step repeats this check, so a fiske that is already gone turns all of
            // them into no-ops.
            if (!KregFiskeService.FiskeExists(kregFiske.Id)) { return; }

            KregKommentarService.RemoveAllKommentarerForFiske(kregFiske);
        }

        private void DeleteFiske(KregFiske kregFiske)
        {
            if (!KregFiskeService.FiskeExists(kregFiske.Id)) { return; }

            KregFiskeService.Remove(kregFiske.Id);
        }

        private void DeleteResor(KregFiske kregFiske)
        {
            if (!KregFiskeService.FiskeExists(kregFiske.Id)) { return; }
            if (kregFiske.KregResor == null) return;
            if (!kregFiske.KregResor.Any()) return;
            // Iterates over a snapshot, so removals that change KregResor do not break the
            // enumeration.
            foreach (var kregResa in kregFiske.KregResor.ToList()) 
                KregResaService.Remove(kregResa.Id);
        }

        private void DeleteIndivider(KregFiske kregFiske)
        {
            if (!KregFiskeService.FiskeExists(kregFiske.Id)) { return; }
            if (kregFiske.KregIndividProver == null) return;

            // If any prov has a null KregIndivider, no individs are removed at all. For example,
            // with three prover of which one has a null list, all three are skipped.
            if (kregFiske.KregIndividProver.Any(i => i.KregIndivider == null)) return;

            // Get all Individer from Kreg Individ Prove
            var individer = kregFiske.KregIndividProver.ToList().SelectMany(i => i.KregIndivider.ToList());
            // The individs of all prover are flattened and removed one at a time.
            foreach (var kregIndivid in individer) KregIndividService.RemoveIndivid(kregIndivid);
        }
    }
}
