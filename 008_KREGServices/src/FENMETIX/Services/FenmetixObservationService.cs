using FENMETIX.BusinessRules.Rules;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FENMETIX.Services
{
    public class FenmetixObservationService : IFenmetixObservationService
    {
        private readonly IRepository<FenmetixObservation> repo;
        private readonly IFenmetixFiskeService FenmetixFiskeService;

        public FenmetixObservationService(IRepository<FenmetixObservation> fenmetixObservationRepo, IFenmetixFiskeService fenmetixFiskeService)
        {
            repo = fenmetixObservationRepo;
            FenmetixFiskeService = fenmetixFiskeService;
        }
        public FenmetixObservation Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<FenmetixObservation> GetAllFromFangstomrade(int fangstomradeId, int fiskeId)
        {
            return repo.GetAll().Where(o => o.FangomradeId == fangstomradeId && o.FiskeId == fiskeId);
        }
        public IEnumerable<FenmetixObservation> GetAllFromFiske(int fiskeId)
        {
            return repo.GetAll().Where(o => o.FiskeId == fiskeId);
        }

        public void RemoveAllFromFiske(int fiskeId)
        {
            // Passes the deferred query to RemoveRange without materializing it first.
            repo.RemoveRange(GetAllFromFiske(fiskeId));
        }

        public void AddObservation(FenmetixObservation observation)
        {
            repo.Add(observation);
        }

        public IEnumerable<FenmetixObservation> GetAllAssociatedWithResorToSpecificFangstomrade(int fiskeId, int fangstomradeId)
        {
            // Throws if the survey is not found, since Get's result is dereferenced directly.
            return FenmetixFiskeService.Get(fiskeId).FenmetixResor.Where(r => r.FangstomradeId == fangstomradeId)
                .SelectMany(ro => ro.FenmetixReseObservationer.Select(o => o.FenmetixObservation));
        }

        /// <summary>
        /// By default representative points are left out, and only observations with ReprPunkt 0
        /// are returned.
        /// </summary>
        public IEnumerable<FenmetixObservation> GetAllAssociatedWithResaAndFangstomrade(int fiskeId, int resaId, int fangstomradeId, bool includeRepresentativPunkter = false)
        {
            if (includeRepresentativPunkter)
            {
                return FenmetixFiskeService.Get(fiskeId).FenmetixResor.Where(r => r.FangstomradeId == fangstomradeId && r.Id == resaId)
                    .SelectMany(ro => ro.FenmetixReseObservationer.Select(o => o.FenmetixObservation));
            }

            return FenmetixFiskeService.Get(fiskeId).FenmetixResor.Where(r => r.FangstomradeId == fangstomradeId && r.Id == resaId)
                    .SelectMany(ro => ro.FenmetixReseObservationer.Select(o => o.FenmetixObservation)).Where(IsObservation());
        }

        public void Remove(int observationId)
        {
            var observation = repo.Get(observationId);
            repo.Remove(observation);

        }


        /// <summary>
        /// The observation copies station position, number and name and is not persisted here.
        /// ReprPunkt is 1 only when the station has a number and the plan rule accepts it; a
        /// station without a number always gives 0.
        /// </summary>
        public FenmetixObservation CreateObservationFromStation(AdwStation station, FenmetixFiske fiske)
        {
            var observation = new FenmetixObservation
            {
                AdwStation = station,
                AdwFangstomrade = station.AdwFangstomrade,
                LatitudGradMinut = station.StnLatitudGradMin,
                LongitudGradMinut = station.StnLongitudGradMin,
                LatitudDecimalGrader = station.StnLatitudDecimalGrader,
                LongitudDecimalGrader = station.StnLongitudDecimalGrader,
                Nr = station.StnNr,
                Namn = station.StnNamn,
                FenmetixFiske = fiske,
                ReprPunkt = station.StnNr != null && BusinessRulesPlanObservation.CheckIfRepresentativePoint(station.StnNr.Value).Succeeded
                ? 1
                : 0
            };

            return observation;
        }

        /// <summary>
        /// ReprPunkt 0 marks an ordinary observation, as opposed to a representative point.
        /// </summary>
        private static System.Func<FenmetixObservation, bool> IsObservation()
        {
            return p => p.ReprPunkt == 0;
        }

    }
}
