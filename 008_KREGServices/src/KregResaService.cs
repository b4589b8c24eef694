/*
 * Reads and removes the trips of a fishery and builds display strings for them. Lookups go through
 * the trip repository. The analysis-date string also uses the batch and individual-sample
 * services, so that it counts only batches whose individual sample holds individuals.
 */
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregResaService : IKregResaService
    {
        private readonly IRepository<KregResa> repo;
        private readonly IKregBatchService KregBatchService;
        private readonly IKregIndividProvService KregIndividProvService;

        public KregResaService(IRepository<KregResa> kregResaRepo, IKregBatchService kregBatchService, IKregIndividProvService kregIndividProvService )
        {
            this.repo = kregResaRepo;
            this.KregBatchService = kregBatchService;
            this.KregIndividProvService = kregIndividProvService;
        }

        public IEnumerable<KregResa> GetAllResorByFiskeId(int fiskeId)
            => repo.GetAll().Where(r => r.FiskeId == fiskeId);

        public KregResa Get(int id)
        {
                return repo.Get(id);
        }

       
        public string GetIdentityStr(int resaId)
           => Get(resaId).ResaIdentifiering;

        /// <summary>
        /// Pairs each trip of the fishery with each of its observations and keeps the pairs whose
        /// ObservationId matches. It returns the first kept pair's trip, or null when no trip of
        /// that fishery holds the observation.
        /// </summary>
        public KregResa GetResaFromObservation(int fiskeId, int observationId)
            => repo.GetAll().Where(r => r.FiskeId == fiskeId).SelectMany(resa => resa.KregReseObservationer, (resa, obs) => new { resa, obs }).Where(a => a.obs.ObservationId == observationId).Select(a => a.resa).FirstOrDefault();

        public void Remove(int id)
        {
            var resa = Get(id);
            repo.Remove(resa);
        }

        public bool ResaHasObservations(int kregResaId)
        {
            return this.Get(kregResaId).KregReseObservationer.Any();
        }

        public string GetAllAnalysdatumForResaAsString(KregResa kregResa)
        {
            // Keeps a batch only if its individual sample has at least one individual, then drops
            // repeated AnalysDatum values. The remaining dates are joined with ", " as short dates
            // in the current culture, so two batches on one day and one on another give two dates.
            return this.KregBatchService.GetAllBatchesForResa(kregResa).ToList().Where(w => !(this.KregIndividProvService.Get(w.IndividprovId).KregIndivider.Count() == 0)).ToList().DistinctBy(b => b.AnalysDatum).Select(s => s.AnalysDatum.ToShortDateString()).Aggregate((x, y) => x + ", " + y);
        }

        public string GetAllObservationNrsForResaAsString(KregResa kregResa)
        {
            // Joins the observation numbers in the order the trip's collection yields them, so
            // observations 3 and 5 give "3, 5".
            return kregResa.KregReseObservationer.Select(s => s.KregObservation.Nr.ToString()).Aggregate((x, y) => x + ", " + y);
        }

    }
}
