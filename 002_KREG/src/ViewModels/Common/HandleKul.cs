using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.ViewModels.Common.Interfaces;
using System;
using System.Linq;
using System.Reflection;
using Logger;
using KREG.Services;
using System.Collections.Generic;

namespace KREG.ViewModels.Common
{
    /// <summary>
    /// Responsible for handling Kul related actions like checking if an <see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/> is loaded to KUL and setting the KulId for these.
    /// </summary>
    public class HandleKul : IHandleKul
    {
        private readonly Func<int> UnitOfWorkComplete;
        private readonly IKulService KulService;

        private const string KanInteHamtaKulId = "Kunde inte hämta KUL Id från KUL databasen.";

        public HandleKul(IUnitOfWork unitOfWork, IKulService kulService)
        {
            UnitOfWorkComplete = unitOfWork.Complete;
            KulService = kulService;
        }
        /// <summary>
        /// Sets the Kul id to <see cref="KregFiske.KulId"/> or <see cref="KregSammansattUndersokning.KulId"/> if it is not already set.
        /// The next Kul id is fetched from KUL and the change is saved.
        /// </summary>
        /// <typeparam name="T"><see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/></typeparam>
        /// <param name="undersokning">Instance of <see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/></param>
        public bool TrySetKulIdForUndersokning<T>(T undersokning)
        {
            if (KulIdForUndersokningExists(undersokning)) { return true; }

            try
            {
                // A new id is fetched from the central database and saved straight away, so it is
                // not lost if later work fails.
                var kulId = KulService.GetNextKulId();
                SetKulId(undersokning, kulId);
                UnitOfWorkComplete();
                return true;
            }
            catch (Exception exception)
            {
                // Any failure shows a critical message and is logged; the caller only gets false,
                // and no save takes place.
                var overlay = new MessageOverlay(KanInteHamtaKulId, MessageSeverity.Critical) { ShowInTaskbar = false };
                overlay.ShowDialog();

                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception.Message, exception, currentClass, currentMethod);
                return false;
            }
        }

        /// <summary>
        /// Gets teh Longest and the Highest available version numbers from KUL.
        /// </summary>
        public DtoParametersFromKul GetLatestVersionsFromKul()
        {
            // Returns null when the versions cannot be fetched, so callers must check for null.
            try
            {
                return KulService.GetVersionParameters();
            }
            catch (Exception exception)
            {
                var overlay = new MessageOverlay(KanInteHamtaKulId, MessageSeverity.Critical) { ShowInTaskbar = false };
                overlay.ShowDialog();

                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception.Message, exception, currentClass, currentMethod);
                return null;
            }
        }

        /// <summary>
        /// Checks if either <see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/> has a Kul Id thats in KUL.
        /// </summary>
        /// <typeparam name="T"><see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/></typeparam>
        /// <param name="undersokning">A instance of <see cref="KregFiske"/> or <see cref="KregSammansattUndersokning"/></param>
        /// <returns>Bool result of the check</returns>
        public bool IsUndersokningLoadedToKul<T>(T undersokning)
        {
            try
            {
                // A missing id is sent as 0; any other type than the two handled is checked as a
                // non-composite survey with id 0.
                var kulId = 0;
                var isSammansattUndersokning = false;

                // The flag tells the service which table to check, because both survey kinds share
                // the same id field.
                if (undersokning is KregFiske kregFiske)
                {
                    kulId = kregFiske.KulId ?? 0;
                }
                else if (undersokning is KregSammansattUndersokning kregSammansattUndersokning)
                {
                    kulId = kregSammansattUndersokning.KulId ?? 0;
                    isSammansattUndersokning = true;
                }

                return KulService.IsUndersokningLoadedToKul(kulId, isSammansattUndersokning);
            }
            catch (Exception exception)
            {
                var overlay = new MessageOverlay(KanInteHamtaKulId, MessageSeverity.Critical) { ShowInTaskbar = false };
                overlay.ShowDialog();

                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(exception.Message, exception, currentClass, currentMethod);
                // A failed lookup counts as not loaded, after the message has been shown.
                return false;
            }
        }

        /// <summary>
        /// Types other than the two survey kinds are left untouched without error.
        /// </summary>
        private static void SetKulId<T>(T undersokning, int kulId)
        {
            switch (undersokning)
            {
                case KregFiske kregFiske:
                    kregFiske.KulId = kulId;
                    break;
                case KregSammansattUndersokning kregSammansattUndersokning:
                    kregSammansattUndersokning.KulId = kulId;
                    break;
            }
        }

        /// <summary>
        /// A stored 0 counts as no id, the same as null, so such a survey gets a new id.
        /// </summary>
        private static bool KulIdForUndersokningExists<T>(T undersokning)
        {
            switch (undersokning)
            {
                case KregFiske kregFiske:
                    return kregFiske.KulId != null && kregFiske.KulId != 0;
                case KregSammansattUndersokning kregSammansattUndersokning:
                    return kregSammansattUndersokning.KulId != null && kregSammansattUndersokning.KulId != 0;
            }
            return false;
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
    }
}
