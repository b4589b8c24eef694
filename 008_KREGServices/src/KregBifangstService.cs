using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Bycatch counts, one row per trip observation and species.
    /// </summary>
    public class KregBifangstService : IKregBifangstService
    {
        private readonly IRepository<KregBifangst> repo;

        public KregBifangstService(IRepository<KregBifangst> kregBifangstRepo)
        {
            repo = kregBifangstRepo;
        }

        public KregBifangst GetBifangstById(int bifangstId)
            => repo.Get(bifangstId);

        /// <summary>
        /// Compares the observation by reference, so rows of a trip observation not yet saved are
        /// found too.
        /// </summary>
        public IEnumerable<KregBifangst> GetBifangstForObservation(KregReseObservation reseObservation)
            => repo.GetAll().Where(b => b.KregReseObservation == reseObservation).ToList();

        /// <summary>
        /// The new row counts one fish and is added to the repository.
        /// </summary>
        public KregBifangst CreateBifangst(KregReseObservation reseObservation, AdwArtbestamning art)
        {
            var bifangst = new KregBifangst
            {
                KregReseObservation = reseObservation,
                AdwArtbestamning = art,
                ArtbestId = art.ArtbestId,
                Antal = 1
            };
            repo.Add(bifangst);
            return bifangst;
        }

        public KregBifangst GetfBifansgtArtForObservation(KregReseObservation reseObservation, AdwArtbestamning art)
            => repo.GetAll().FirstOrDefault(b => b.KregReseObservation == reseObservation && b.ArtbestId == art.ArtbestId);

        public KregBifangst Get(int id)
            => repo.Get(id);

        public void Remove(int id)
            => repo.Remove(Get(id));
    }
}
