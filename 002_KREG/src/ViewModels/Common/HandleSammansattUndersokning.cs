/*
 * Deletes a sammansatt undersökning together with its comments and individuals, optionally after a
 * yes/no prompt and an authentication step. Delete drives the flow. When verifyDelete is set, an
 * AuthOverlay calls back DeleteVerified, which sets the shared deleteVerified flag that Delete
 * reads once the dialog closes. Removals run in a fixed order through the injected services and
 * are committed through the unit of work only when none of them throws.
 */
using KREG.Common;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;
using Logger;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using KREG.Common.Settings;

namespace KREG.ViewModels.Common
{
    /// <summary>
    /// Responsible for handling the deletion of a sammansatt undersökning
    /// </summary>
    public class HandleSammansattUndersokning : IHandleSammansattUndersokning
    {
        private readonly ISessionHandler SessionHandler;
        private readonly IUserAuthenticatorService UserAuthenticatorService;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        private readonly IKregIndividService KregIndividService;
        private readonly IKregKommentarService KommentarService;
        /// <summary>
        /// Bound to the unit of work's Complete, so this class can commit but holds no other
        /// unit-of-work access.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;
        private readonly IKregSettings KregSettings;
        /// <summary>
        /// Set true only by DeleteVerified and reset before each authentication, so a true value
        /// comes from the latest AuthOverlay.
        /// </summary>
        private bool deleteVerified;
        private const string DefaultName = "-";

        public HandleSammansattUndersokning(ISessionHandler sessionHandler, IKregSettings kregSettings, IUserAuthenticatorService userAuthenticatorService, IKregSammansattUndersokningService kregSammansattUndersokningService,
                                            IKregIndividService kregIndividService, IKregKommentarService kommentarService, IUnitOfWork unitOfWork)
        {
            KregSettings = kregSettings;
            SessionHandler = sessionHandler;
            UserAuthenticatorService = userAuthenticatorService;
            KregSammansattUndersokningService = kregSammansattUndersokningService;
            KregIndividService = kregIndividService;
            KommentarService = kommentarService;
            UnitOfWorkComplete = unitOfWork.Complete;
        }

        /// <summary>
        /// Returns true only after the removals ran and were committed. Returns false when the user
        /// declines, authentication does not set the flag, or a removal throws. With
        /// useControlQuestion false, both prompts are skipped and verifyDelete has no effect.
        /// </summary>
        public bool Delete(KregSammansattUndersokning kregSammansattUndersokning, string deleteMessage, bool verifyDelete, bool useControlQuestion = true)
        {
            if (useControlQuestion)
            {
                var deleteYesNo = new YesNoOverlay(deleteMessage, false) { ShowInTaskbar = false }.ShowDialog();

                if (deleteYesNo == false)
                {
                    return false;
                }

                if (verifyDelete)
                {
                    deleteVerified = false;
                    // The check below reads the flag only after ShowDialog returns, so the
                    // callback must have run by then.
                    new AuthOverlay(UserAuthenticatorService, KregSettings, SessionHandler.User, VerifieraBorttagAvFiske(kregSammansattUndersokning.Namn), DeleteVerified) { ShowInTaskbar = false }.ShowDialog();
                    // The flag is reset to false before each check, so every delete needs a new
                    // password.
                    if (!deleteVerified)
                    {
                        return false;
                    }
                }
            }

            //If this anything goes wrong do not commit to db
            try
            {
                HandleCursor.SetBusyState();

                // Comments go first, then the individuals, and the undersokning itself last.
                KommentarService.RemoveAllKommentarerForSammansattUndersokning(kregSammansattUndersokning);
                DeleteIndivider(kregSammansattUndersokning);
                DeleteFiske(kregSammansattUndersokning);
            }
            catch (Exception e)
            {
                // The error is logged but not shown to the user, and Complete is skipped, so this
                // call commits nothing.
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(e.Message, e, currentClass, currentMethod);
                return false;
            }
            // Reached only when all removals succeeded; the count that Complete returns is
            // ignored.
            UnitOfWorkComplete();

            return true;
        }


        public string GetDefaultName() => DefaultName;

        private static string VerifieraBorttagAvFiske(string sammansattUndersokningNamn)
        {
            return "Verifiera borttagning av hel Sammansattundersökning " + sammansattUndersokningNamn + " med tillhörande data.";
        }
        
        /// <summary>
        /// Callback handed to AuthOverlay; when the overlay invokes it, Delete continues past the
        /// check.
        /// </summary>
        private void DeleteVerified()
        {
            deleteVerified = true;
        }

        /// <summary>
        /// Logs an error <see cref="Logger"/>.
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="ex">The exception</param>
        /// <param name="currentClass">The current class</param>
        /// <param name="currentMethod">The current method</param>
        private static void LogError(string message, Exception ex, string currentClass, string currentMethod)
        {
            var logPost = new LogPost { Message = message };
            var logPosts = new List<LogPost> { logPost };
            App.Contanier.GetInstance<LoggerService>().LogError(logPosts, currentClass, currentMethod, ex);
        }

        private void DeleteIndivider(KregSammansattUndersokning kregSammansattUndersokning)
        {
            // Skips when the service reports no stored undersokning or when no individual sample
            // is attached.
            if (!KregSammansattUndersokningService.SammansattundersokningExists(kregSammansattUndersokning) || kregSammansattUndersokning.KregIndividProv == null)
            {
                return;
            }
            
            //Ta bort individer för aktuellt fiske
            var allaIndivider = kregSammansattUndersokning.KregIndividProv.KregIndivider.ToList();

            // Iterates over the copy made by ToList, so the loop does not depend on changes
            // RemoveIndivid may make to KregIndivider.
            foreach (var kregIndivid in allaIndivider)
            {
                KregIndividService.RemoveIndivid(kregIndivid);
            }
        }


        private void DeleteFiske(KregSammansattUndersokning kregSammansattUndersokninge)
        {
            // Only an undersokning the service reports as existing is removed; otherwise Delete
            // still commits and returns true.
            if (!KregSammansattUndersokningService.SammansattundersokningExists(kregSammansattUndersokninge))
            {
                return;
            }
            KregSammansattUndersokningService.Remove(kregSammansattUndersokninge);
        }
    }
}
