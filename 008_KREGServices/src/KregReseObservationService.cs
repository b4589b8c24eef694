/*
 * Manages KregReseObservation rows, each pairing a KregObservation with a KregResa: lookups by id,
 * by observation and resa, or by fiske, plus creation, adding and removal. Create only builds an
 * unsaved object, and Add is the step that hands it to the repository.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregReseObservationService : IKregReseObservationService
    {
        private readonly IRepository<KregReseObservation> repo;

        public KregReseObservationService(IRepository<KregReseObservation> kregReseObsRepo)
        {
            repo = kregReseObsRepo;
        }

        public KregReseObservation Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Matches on the observation's Id and the resa's Id together; returns null when no row
        /// pairs them.
        /// </summary>
        public KregReseObservation GetFromObsAndResa(KregObservation observation, KregResa resa)
        {
            return repo.GetAll().FirstOrDefault(r => r.KregObservation.Id == observation.Id && r.ResaId == resa.Id);
        }

        public IEnumerable<KregReseObservation> GetAllForFiske(KregFiske fiske)
        {
            repo.GetAll();

            return repo.GetAll().Where(r => r.KregResa.KregFiske.Id == fiske.Id);
        }

        public KregReseObservation Create(KregObservation observation, KregResa resa)
        {
            return new KregReseObservation
            {
                KregResa = resa,
                KregObservation = observation,
                Avslutad = false,
                OmdefinieradKoordinat = false
            };
        }

        /// <summary>
        /// Unlike GetAllForFiske, this walks the fiske's loaded observations in memory and flattens
        /// their rese-observations, without querying the repository.
        /// </summary>
        public IEnumerable<KregReseObservation> GetallReseobservationerForFiske(KregFiske kregFiske)
        {
            return kregFiske.KregObservationer.SelectMany(s => s.KregReseObservation);
        }

        public void Add(KregReseObservation kregReseObservation)
        {
            repo.Add(kregReseObservation);
        }

        public void Remove(KregReseObservation kregReseObservation)
        {
            repo.Remove(kregReseObservation);
        }
    }
}
