/*
 * Gathers a fiske's environmental-data parameters. The two anomaly methods fetch the fiske's rese
 * observations from the injected observation service and keep, through ParametersWithAnomaly, the
 * parameters whose status is neither Ok nor Godkänd. One method sorts the observations by
 * KregObservation.Nr and the other keeps a single observation. GetAllForFiskeAndType queries the
 * repository instead, matching the data type id and following the navigation chain up to the
 * fiske.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregOmgivningsDataParameterService : IKregOmgivningsDataParameterService
    {
        /// <summary>
        /// The kreg omgivningsdata parameter
        /// </summary>
        private readonly IRepository<KregOmgivningsDataParameter> repo;
        /// <summary>
        /// The anomaly methods read only through this service; the repository is used only by
        /// GetAllForFiskeAndType.
        /// </summary>
        private readonly IKregReseObservationService ReseObservationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="KregOmgivningsDataParameterService"/> class.
        /// </summary>
        /// <param name="kReporegOmgivningsDataParameterRepo">The k reporeg omgivningsdata parameter repo.</param>
        public KregOmgivningsDataParameterService(IRepository<KregOmgivningsDataParameter> kReporegOmgivningsDataParameterRepo, IKregReseObservationService reseObservationService)
        {
            this.repo = kReporegOmgivningsDataParameterRepo;
			this.ReseObservationService = reseObservationService;
		}

		/// <summary>
		/// Gets all for fiske validated with anomaly.
		/// </summary>
		/// <param name="fiske">The fiske.</param>
		/// <returns></returns>
		public IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeValidatedWithAnomaly(KregFiske fiske)
        {
			var omgivningsfield = new List<KregOmgivningsDataParameter>();
			// Sorting by Nr groups the result by observation, with the lowest Nr first.
			foreach (var obs in ReseObservationService.GetAllForFiske(fiske).OrderBy(o => o.KregObservation.Nr))
			{
				omgivningsfield.AddRange(ParametersWithAnomaly(obs));
			}
			return omgivningsfield;
		}

		public IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeAndObservationValidatedWithAnomaly(KregFiske fiske, KregObservation kregObservation)
		{
			var omgivningsfield = new List<KregOmgivningsDataParameter>();
			// Matching is by Id rather than by reference, and there is no sort, so observations
			// keep the order the service returns them in.
			var feltForFiskeOchObservation = ReseObservationService.GetAllForFiske(fiske).Where(w => w.KregObservation.Id == kregObservation.Id);
			foreach(var obs in feltForFiskeOchObservation)
			{
				omgivningsfield.AddRange(ParametersWithAnomaly(obs));
			}
			return omgivningsfield;
		}

		/// <summary>
		/// Gets all for fiske and type.
		/// </summary>
		/// <param name="fiske">The fiske.</param>
		/// <param name="adwOmgivningsdatatyp">The adw omgivningsdatatyp.</param>
		/// <returns></returns>
		public IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeAndType(KregFiske fiske, AdwOmgivningsdatatyp adwOmgivningsdatatyp)
        {
            // ToList runs the query at once, so the caller gets a finished list rather than a
            // deferred query.
            return repo.GetAll().Where(o => (o.AdwOmgivningsdatatyp.OmgdtypId == adwOmgivningsdatatyp.OmgdtypId) && (o.KregOmgivningsData.KregReseObservation.KregResa.KregFiske.Id == fiske.Id)).ToList();
        }


        private static IEnumerable<KregOmgivningsDataParameter> ParametersWithAnomaly(KregReseObservation reseObservation)
        {
            // Any status other than Ok or Godkänd counts as an anomaly. The sequence is lazy, and
            // the callers' AddRange enumerates it right away.
            return reseObservation.KregOmgivningsData.SelectMany(s => s.KregOmgivningsDataParametrar).Where(s => s.Status != ProvStatus.Ok && s.Status != ProvStatus.Godkänd);
        }
    }
}
