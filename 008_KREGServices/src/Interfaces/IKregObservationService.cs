/*
 * Declares creating a KregObservation from an AdwStation for a fiske, plus adding, removing and
 * listing observations by fiske or fangstomrade.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregObservationService
    {
        KregObservation CreateObservationFromStation(AdwStation station, KregFiske fiske);
        KregObservation Get(int id);
        IEnumerable<KregObservation> GetAllFromFangstomrade(int fangstomradeId, int fiskeId);
        IEnumerable<KregObservation> GetAllFromFiske(int fiskeId);
        void Remove(int observationId);
        void RemoveAllFromFiske(int fiskeId);
        void AddObservation(KregObservation observation);
        IEnumerable<KregObservation> GetAllAssociatedWithResorToSpecificFangstomrade(int fiskeId, int fangstomradeId);
        /// <summary>
        /// Filters by resa as well as by fiske and fangstomrade. includeRepresentativPunkt is
        /// optional and defaults to false.
        /// </summary>
        IEnumerable<KregObservation> GetAllAssociatedWithResaAndFangstomrade(int fiskeId, int resaId, int fangstomradeId, bool includeRepresentativPunkt = false);
    }
}
