/*
 * Manages KregOmgivningsLista rows through an injected repository. Each row is identified by
 * FiskeId, OmgivningsDataTypId, CollectionOpportunity and ObservationType. Callers can check for,
 * list, build or delete single parameters, or remove every row of one fiske.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregOmgivningDataListaService : IKregOmgivningDataListaService
    {
        private readonly IRepository<KregOmgivningsLista> repo;

        public KregOmgivningDataListaService(IRepository<KregOmgivningsLista> regOmgivningsListaRepo) 
            => repo = regOmgivningsListaRepo;

        /// <summary>
        /// Builds an unsaved entry; FiskeId keeps its default, and storing the entry is left to the
        /// caller.
        /// </summary>
        public KregOmgivningsLista CreateParameter(int parameterReferensId, CollectionOpportunity collectionOpportunity, ObservationType observationType)
            => new KregOmgivningsLista { CollectionOpportunity = collectionOpportunity, ObservationType = observationType, OmgivningsDataTypId = parameterReferensId };

        public void DeleteParameter(int fiskeId, int parameterReferensId, CollectionOpportunity collectionOpportunity, ObservationType observationType)
        {
            // First throws when no row matches all four keys; when several match, only the first
            // is removed.
            var parameterToDelete = repo.GetAll()
                                        .First(r => r.ObservationType == observationType && r.CollectionOpportunity == collectionOpportunity 
                                                     && r.OmgivningsDataTypId == parameterReferensId && r.FiskeId == fiskeId);
            repo.Remove(parameterToDelete);
        }

        /// <summary>
        /// Rows come back sorted by OmgivningsDataTypId ascending.
        /// </summary>
        public IEnumerable<KregOmgivningsLista> GetParameters(int fiskeId, CollectionOpportunity collectionOpportunity, ObservationType observationType)
            => repo.GetAll().Where(p => p.FiskeId == fiskeId && p.CollectionOpportunity == collectionOpportunity
                                                             && p.ObservationType == observationType).OrderBy(o => o.OmgivningsDataTypId);

        /// <summary>
        /// Uses the same four-key match as DeleteParameter, so checking here first prevents First
        /// from throwing there.
        /// </summary>
        public bool ParameterExists(int fiskeId, int parameterReferensId, CollectionOpportunity collectionOpportunity, ObservationType observationType)
            => repo.GetAll().Any(p => p.FiskeId == fiskeId && p.CollectionOpportunity == collectionOpportunity && p.ObservationType == observationType
                                                            && p.OmgivningsDataTypId == parameterReferensId);

        /// <summary>
        /// ToList materializes the matching rows before they are passed to RemoveRange.
        /// </summary>
        public void RemoveAllFromFiske(int fiskeId) 
            => repo.RemoveRange(repo.GetAll()
                                    .Where(o => o.FiskeId == fiskeId)
                                    .ToList());
    }
}
