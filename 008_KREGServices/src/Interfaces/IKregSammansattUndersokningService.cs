/*
 * Declares the contract for KregSammansattUndersokning: lookup by id or kul id, creation, adding,
 * removal and priority ordering. It also covers linking to and unlinking from a fiske, copying a
 * plan from a template, and collecting individprov for linked undersokningar. A fiske link is a
 * KregFiskeSammanasattUndersokning whose additiv flag can be set when linking and toggled later.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregSammansattUndersokningService
    {
        KregSammansattUndersokning Get(int id);
        KregSammansattUndersokning GetByKulId(int kulId);

        void Remove(KregSammansattUndersokning kregSammansattUndersokning);
        void Add(KregSammansattUndersokning kregSammansattUndersokning);
        void AddRange(List<KregSammansattUndersokning> kregSammansattaUndersokningar);
        KregSammansattUndersokning Create(AdwPerson planeratAvPerson);
        IEnumerable<KregSammansattUndersokning> GetAll();
        /// <summary>
        /// Priority changes go through these two calls, and GetAllByPrioritet reads the
        /// undersokningar back ordered by that priority.
        /// </summary>
        void IncrementPriority(KregSammansattUndersokning kregSammansattUndersokning);
        void DecrementPriority(KregSammansattUndersokning kregSammansattUndersokning);
        void RemoveAllNonSaved();
        bool SammansattundersokningExists(KregSammansattUndersokning kregSammansattUndersokning);
        bool CheckIfKulIdForSammansattundersokningAlreadyExists(int kulId);
        IEnumerable<KregSammansattUndersokning> GetAllByPrioritet();
        /// <summary>
        /// additiv is optional and defaults to false, and ToggleAdditivStatus can flip it later on
        /// the same link.
        /// </summary>
        void LinkToFiske(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske, bool additiv = false);
        void UnlinkFromFiske(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske);
        bool ToggleAdditivStatus(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske);
        KregFiskeSammanasattUndersokning GetFsuLink(KregSammansattUndersokning sammansattUndersokning, KregFiske fiske);
        IEnumerable<KregSammansattUndersokning> GetAllNotLinkedToFiske(KregFiske fiske);
        IEnumerable<KregSammansattUndersokning> GetAllLinkedToFiske(KregFiske fiske);
        void SetPlanFromMall(KregSammansattUndersokning kregSammansattUndersokning, KregSammansattUndersokning kregSammansattUndersokningMall, AdwPerson user);
        IEnumerable<string> CheckIfPlanDiffersFromMall(KregSammansattUndersokning kregSammansattUndersokning, KregSammansattUndersokning mall);
        /// <summary>
        /// The additive variant also takes an art and a konsfordelad flag, while the non-additive
        /// one needs only the fiske.
        /// </summary>
        IEnumerable<KregIndividProv> GetIndividProvForAdditivaSmammansattaUndersokningar(KregFiske kregFiske, AdwArtbestamning art, bool isKonsfordelad);
        IEnumerable<KregIndividProv> GetIndividProvForEjAdditivaSmammansattaUndersokningar(KregFiske kregFiske);
    }
}
