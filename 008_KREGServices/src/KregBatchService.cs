using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Sample batches, each keyed by a trip observation and an individ sample.
    /// </summary>
    public class KregBatchService : IKregBatchService
    {
        private readonly IRepository<KregBatch> repo;
        private readonly IKregIndividProvService KregIndividProvService;

        /// <summary>
        /// Initializes a new instance of the <see cref="KregBatchService"/> class.
        /// </summary>
        /// <param name="kregBatchRepository">The kreg batch repository.</param>
        public KregBatchService(IRepository<KregBatch> kregBatchRepository, IKregIndividProvService kregIndividProvService)
        {
            repo = kregBatchRepository;
            KregIndividProvService = kregIndividProvService;
        }

        /// <summary>
        /// Gets the specified batch.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
		public KregBatch Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns></returns>
		public IEnumerable<KregBatch> GetAll()
        {
            return repo.GetAll();
        }

        /// <summary>
        /// Gets from rese observation.
        /// </summary>
        /// <param name="reseObsId">The rese observation identifier.</param>
        /// <returns></returns>
        public KregBatch GetFromReseObservation(int reseObsId, int indProvId)
        {
            // Keyed by the pair of individ sample and observation. If there are duplicates, the
            // first in repository order wins, and null is returned when none exist.
            return repo.GetAll().FirstOrDefault(b => (b.IndividprovId == indProvId) && (b.ReseObservationId == reseObsId));
        }

        /// <summary>
        /// Creates the specified Batch.
        /// </summary>
        /// <param name="analysDatum">The analys datum.</param>
        /// <param name="user">The user.</param>
        /// <param name="kregReseObservation">The kreg rese observation.</param>
        /// <param name="kregIndividProv">The kreg individ prov.</param>
        /// <param name="adwKonserveringsmetod">The adw konserveringsmetod.</param>
        /// <returns></returns>
		public KregBatch Create(DateTime analysDatum, AdwPerson user, KregReseObservation kregReseObservation, KregIndividProv kregIndividProv, AdwKonserveringsmetod adwKonserveringsmetod, decimal? yrkesfiskadStickprovsvikt, decimal? yrkesfiskadTotalvikt)
        {
                // A new batch always starts with Avslutad set to false. Both links are stored as
                // ids only, so the observation and the sample must already have ids.
                return new KregBatch
                {
                    AdwPerson = user,
                    ReseObservationId = kregReseObservation.Id,
                    IndividprovId = kregIndividProv.Id,
                    AnalysDatum = analysDatum,
                    AdwKonserveringsmetod = adwKonserveringsmetod,
                    Avslutad = false,
                    YrkesfiskadStickprovsvikt = yrkesfiskadStickprovsvikt,
                    YrkesfiskadTotalvikt = yrkesfiskadTotalvikt
                };
        }


		/// <summary>
		/// Added the specified kreg batch.
		/// </summary>
		/// <param name="kregBatch">The kreg batch.</param>
		public void Add(KregBatch kregBatch)
        {
            repo.Add(kregBatch);
        }

        /// <summary>
        /// Removed the specified kreg batch.
        /// </summary>
        /// <param name="kregBatch">The kreg batch.</param>
        public void Remove(KregBatch kregBatch)
        {
            repo.Remove(kregBatch);
        }

        /// <summary>
        /// Existses the batches with individer associated with resa.
        /// </summary>
        /// <param name="resa">The resa.</param>
        /// <returns></returns>
        public bool ExistsBatchesWithIndividerAssociatedWithResa(KregResa resa)
        {
            // Makes one individ-sample lookup per batch. Get must not return null, because its
            // KregIndivider is read directly.
            return GetAllBatchesForResa(resa).ToList().Where(w => KregIndividProvService.Get(w.IndividprovId).KregIndivider.Any()).ToList().Any();
        }

        /// <summary>
        /// Gets all batches for resa.
        /// </summary>
        /// <param name="resa">The resa.</param>
        /// <returns></returns>
        public IEnumerable<KregBatch> GetAllBatchesForResa(KregResa resa)
        {
            // Uses the observations already loaded on the trip. A trip with none gives no batches.
            var reseObsIds = resa.KregReseObservationer.Select(ro => ro.Id);
            return repo.GetAll().Where(b => reseObsIds.Contains(b.ReseObservationId));
        }

        /// <summary>
        /// Existses the batches with individer associated with observation.
        /// </summary>
        /// <param name="reseObs">The rese obs.</param>
        /// <returns></returns>
        public bool ExistsBatchesWithIndividerAssociatedWithObservation(KregReseObservation reseObs)
        {
            // Same rule as the trip version, limited to one observation.
            return GetAllBatchesForObservation(reseObs).ToList().Where(w => KregIndividProvService.Get(w.IndividprovId).KregIndivider.Any()).ToList().Any();
        }

        /// <summary>
        /// Gets all batches for observation.
        /// </summary>
        /// <param name="reseObs">The rese obs.</param>
        /// <returns></returns>
        public IEnumerable<KregBatch> GetAllBatchesForObservation(KregReseObservation reseObs)
        {
            return repo.GetAll().Where(b => b.ReseObservationId == reseObs.Id);
        }

        /// <summary>
        /// Gets all batches for individprov.
        /// </summary>
        /// <param name="individProv">The individ prov.</param>
        /// <returns></returns>
        public IEnumerable<KregBatch> GetAllBatchesForIndividprov(KregIndividProv individProv)
        {
            return repo.GetAll().Where(b => b.IndividprovId == individProv.Id);
        }

        /// <summary>
        /// Gets the batches for fiske.
        /// </summary>
        /// <param name="kregFiske">The kreg fiske.</param>
        /// <returns></returns>
        public IEnumerable<KregBatch> GetAllBatchesForFiske(KregFiske kregFiske)
        {
            // Gathers batches for each individ sample of the fishing. A fishing with no samples
            // gives an empty list.
            var batcher = new List<KregBatch>();

            foreach (var indProv in kregFiske.KregIndividProver)
            {
                batcher.AddRange(GetAllBatchesForIndividprov(indProv));
            }
            return batcher;
        }
    }
}
