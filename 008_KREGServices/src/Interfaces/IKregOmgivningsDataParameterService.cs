/*
 * Declares queries for KregOmgivningsDataParameter per fiske, either by omgivningsdata type or
 * restricted to items validated with an anomaly, optionally narrowed to one observation.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsDataParameterService
    {
        IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeValidatedWithAnomaly(KregFiske fiske);

        IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeAndType(KregFiske fiske, AdwOmgivningsdatatyp adwOmgivningsdatatyp);

        IEnumerable<KregOmgivningsDataParameter> GetAllForFiskeAndObservationValidatedWithAnomaly(KregFiske fiske,
            KregObservation kregObservation);
    }
}
