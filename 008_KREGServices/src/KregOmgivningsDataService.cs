/*
 * Looks up and removes environment data recorded for trip observations. Queries reach the fishery
 * through the observation and filter by collection occasion. The anomaly queries pick commercial
 * records that lack any fishing time. Removal deletes the record's first comment through the
 * comment service before removing the record itself.
 */
using KREG.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregOmgivningsDataService : IKregOmgivningsDataService
    {
        private readonly IRepository<KregOmgivningsData> repo;
        private readonly IKregKommentarService KregKommentarService;

        public KregOmgivningsDataService(IRepository<KregOmgivningsData> kregOmgivningsDataRepo, IKregKommentarService kregKommentarService)
        {
            this.repo = kregOmgivningsDataRepo;
            this.KregKommentarService = kregKommentarService;
        }

        public KregOmgivningsData Get(int id)
           => repo.Get(id);

        /// <summary>
        /// Compares fishery ids rather than objects, so any KregFiske instance with the same Id
        /// matches. Only records of the given collection occasion are returned.
        /// </summary>
        public IEnumerable<KregOmgivningsData> GetAllForFiske(KregFiske kregFiske, CollectionOpportunity collectionOpportunity)
            => repo.GetAll().Where(o => o.KregReseObservation.KregObservation.KregFiske.Id == kregFiske.Id
        && o.InsamlingsTillfalle == collectionOpportunity);

        /// <summary>
        /// A record counts as an anomaly only when it is Kommersiell and both FiskeTidKlockslag and
        /// FiskeTid are null. Having either time set is enough to leave it out.
        /// </summary>
        public IEnumerable<KregOmgivningsData> GetAllForFiskeWithAnomaly(int fiskeId)
          => repo.GetAll().Where(o => o.KregReseObservation.KregObservation.KregFiske.Id == fiskeId
                                    && o.InsamlingsTillfalle == CollectionOpportunity.Kommersiell
                                          && (o.FiskeTidKlockslag is null && o.FiskeTid is null));

        /// <summary>
        /// Uses the same rule as GetAllForFiskeWithAnomaly, narrowed to one observation by the
        /// observation's own Id.
        /// </summary>
        public IEnumerable<KregOmgivningsData> GetAllForFiskeAndObservationWithAnomaly(int fiskeId, int observationsId)
          => repo.GetAll().Where(o => o.KregReseObservation.KregObservation.KregFiske.Id == fiskeId && o.KregReseObservation.KregObservation.Id == observationsId
                                    && o.InsamlingsTillfalle == CollectionOpportunity.Kommersiell
                                         && (o.FiskeTidKlockslag is null && o.FiskeTid is null));

        public void Remove(int id)
        {
            var omgivningsData = this.Get(id);
            var kommentar = omgivningsData.KregKommentarer.FirstOrDefault();
            if (kommentar != null)
            {
                this.KregKommentarService.RemoveKommentar(kommentar.Id);
            }
            repo.Remove(omgivningsData);

        }
    }
}
