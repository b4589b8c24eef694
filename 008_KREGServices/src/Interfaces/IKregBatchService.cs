/*
 * Declares the contract for getting, creating, adding and removing KregBatch records, and for
 * finding them by resa, reseobservation, individprov or fiske. Two existence checks report whether
 * any batch for a resa or an observation has individer.
 */
using System;
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregBatchService
    {
        KregBatch Get(int id);
        IEnumerable<KregBatch> GetAll();
        KregBatch GetFromReseObservation(int reseObsId, int indProvId);
        /// <summary>
        /// Takes the analysis date, the acting AdwPerson and the owning reseobservation and
        /// individprov. Both weights are nullable decimals, so a caller may pass null for either
        /// one.
        /// </summary>
        KregBatch Create(DateTime analysDatum, AdwPerson user, KregReseObservation kregReseObservation,
            KregIndividProv kregIndividProv, AdwKonserveringsmetod adwKonserveringsmetod, decimal? yrkesfiskadStickprovsvikt, decimal? yrkesfiskadTotalvikt);

        void Add(KregBatch kregBatch);
        void Remove(KregBatch kregBatch);
        bool ExistsBatchesWithIndividerAssociatedWithResa(KregResa resa);
        bool ExistsBatchesWithIndividerAssociatedWithObservation(KregReseObservation reseObs);
        IEnumerable<KregBatch> GetAllBatchesForResa(KregResa resa);
        IEnumerable<KregBatch> GetAllBatchesForObservation(KregReseObservation reseObs);
        IEnumerable<KregBatch> GetAllBatchesForIndividprov(KregIndividProv individProv);
        IEnumerable<KregBatch> GetAllBatchesForFiske(KregFiske kregFiske);
    }
}
