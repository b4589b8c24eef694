/*
 * Declares creating the KregReseObservation that pairs a KregObservation with a KregResa, and
 * finding it again from that pair. It also covers adding and removing reseobservationer and
 * listing them for a fiske.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregReseObservationService
    {
        KregReseObservation Get(int id);
        KregReseObservation GetFromObsAndResa(KregObservation observation, KregResa resa);
        IEnumerable<KregReseObservation> GetAllForFiske(KregFiske fiske);
        KregReseObservation Create(KregObservation observation, KregResa resa);
        void Add(KregReseObservation kregReseObservation);
        void Remove(KregReseObservation kregReseObservation);
        /// <summary>
        /// Has the same signature as GetAllForFiske.
        /// </summary>
        IEnumerable<KregReseObservation> GetallReseobservationerForFiske(KregFiske kregFiske);
    }
}
