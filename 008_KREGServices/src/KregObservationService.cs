/*
 * Reads, adds and removes observation points for a fishing. Some queries go to the observation
 * repository, and others walk the fishing's trips, which are loaded through the fishing service.
 * Trip-based queries collect observations through the trip–observation link rows, filtered by
 * catch area and optionally by trip id. A representative point has ReprPunkt set to 1, and
 * IsObservation keeps only rows with ReprPunkt 0. Observations built from a station copy its
 * position, number and name without being stored.
 */
using KREG.BusinessRules.Rules;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregObservationService : IKregObservationService
    {
        private readonly IRepository<KregObservation> repo;
        /// <summary>
        /// Loads the fishing whose trips the trip-based queries walk.
        /// </summary>
        private readonly IKregFiskeService KregFiskeService;

        public KregObservationService(IRepository<KregObservation> kregObservationRepo, IKregFiskeService kregFiskeService)
        {
            repo = kregObservationRepo;
            KregFiskeService = kregFiskeService;
        }
        public KregObservation Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<KregObservation> GetAllFromFangstomrade(int fangstomradeId, int fiskeId)
        {
            return repo.GetAll().Where(o => o.FangomradeId == fangstomradeId && o.FiskeId == fiskeId);
        }
        public IEnumerable<KregObservation> GetAllFromFiske(int fiskeId)
        {
            return repo.GetAll().Where(o => o.FiskeId == fiskeId);
        }

        public void RemoveAllFromFiske(int fiskeId)
        {
            // Passes the deferred query straight to RemoveRange.
            repo.RemoveRange(GetAllFromFiske(fiskeId));
        }

        public void AddObservation(KregObservation observation)
        {
            repo.Add(observation);
        }

        public IEnumerable<KregObservation> GetAllAssociatedWithResorToSpecificFangstomrade(int fiskeId, int fangstomradeId)
        {
            // Observations come only from trips in the given catch area. If the fishing service
            // returns no fishing, the member access throws.
            return KregFiskeService.Get(fiskeId).KregResor.Where(r => r.FangstomradeId == fangstomradeId)
                .SelectMany(ro => ro.KregReseObservationer.Select(o => o.KregObservation));
        }

        public IEnumerable<KregObservation> GetAllAssociatedWithResaAndFangstomrade(int fiskeId, int resaId, int fangstomradeId, bool includeRepresentativPunkter = false)
        {
            // With the flag set, representative points are returned along with ordinary
            // observations. By default the result is filtered to ReprPunkt 0.
            if (includeRepresentativPunkter)
            {
                return KregFiskeService.Get(fiskeId).KregResor.Where(r => r.FangstomradeId == fangstomradeId && r.Id == resaId)
                    .SelectMany(ro => ro.KregReseObservationer.Select(o => o.KregObservation));
            }

            return KregFiskeService.Get(fiskeId).KregResor.Where(r => r.FangstomradeId == fangstomradeId && r.Id == resaId)
                    .SelectMany(ro => ro.KregReseObservationer.Select(o => o.KregObservation)).Where(IsObservation());
        }

        public void Remove(int observationId)
        {
            var observation = repo.Get(observationId);
            repo.Remove(observation);

        }


        public KregObservation CreateObservationFromStation(AdwStation station, KregFiske fiske)
        {
            // ReprPunkt becomes 1 only when the station has a number and the business rule
            // succeeds for it. A station without a number always gives 0.
            var observation = new KregObservation
            {
                AdwStation = station,
                AdwFangstomrade = station.AdwFangstomrade,
                LatitudGradMinut = station.StnLatitudGradMin,
                LongitudGradMinut = station.StnLongitudGradMin,
                LatitudDecimalGrader = station.StnLatitudDecimalGrader,
                LongitudDecimalGrader = station.StnLongitudDecimalGrader,
                Nr = station.StnNr,
                Namn = station.StnNamn,
                KregFiske = fiske,
                ReprPunkt = station.StnNr != null && BusinessRulesPlanObservation.CheckIfRepresentativePoint(station.StnNr.Value).Succeeded
                ? 1
                : 0
            };

            return observation;
        }

        /// <summary>
        /// Returns a Func rather than an expression, so the filter runs in memory over the
        /// navigated collections.
        /// </summary>
        private static System.Func<KregObservation, bool> IsObservation()
        {
            return p => p.ReprPunkt == 0;
        }

    }
}
