using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    /// <summary>
    /// Fishing surveys, with their plans, templates and linked combined studies.
    /// </summary>
    public interface IKregFiskeService
    {
        KregFiske Get(int id);
        void Remove(int id);

        bool FiskeExists(int id);
        /// <summary>
        /// Removes only the fishing surveys that are neither saved nor imported.
        /// </summary>
        void RemoveAllNonSaved();
        void RemoveAll();
        IEnumerable<KregFiske> GetAllSavedOrImportedFisken();

        /// <summary>
        ///     Get the identity string for the fiske id-number in the application.
        /// </summary>
        /// <remarks>Ex 17_1_31</remarks>
        /// <param name="id">KregFiske id</param>
        /// <returns></returns>
        string GetIdentityStr(int id);

        void Add(KregFiske fiske);
        AdwLangdstandard GetLangdstandard(int fiskeId);
        /// <summary>
        /// Checks whether the survey's KUL id is already used by another survey.
        /// </summary>
        bool CheckIfKulIdForFiskeAlreadyExists(KregFiske fiske);
        void Clear();
        /// <summary>
        /// Copies the plan from a template survey onto the target; the user is recorded as the
        /// planner.
        /// </summary>
        void SetPlanFromMall(KregFiske target, KregFiske mall, AdwPerson sessionHandlerUser);
        void ClearFiskePlan(KregFiske fiske);
        /// <summary>
        /// Returns a text line for each difference between the plan and the template.
        /// </summary>
        IEnumerable<string> CheckIfPlanDiffersFromMall(KregFiske plan, KregFiske mall);

        /// <summary>
        ///     Get all linked to sammansatt undersokning mall.
        /// </summary>
        /// <param name="kregSammansattUndersokning"></param>
        /// <returns></returns>
        IEnumerable<KregFiske> GetAllLinkedToSammansattUndersokning(
            KregSammansattUndersokning kregSammansattUndersokning);

        bool GetFangstUtanVikt(int fiskeId);
    }
}
