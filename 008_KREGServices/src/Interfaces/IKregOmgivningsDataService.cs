/*
 * Declares lookup, removal and per-fiske listing of KregOmgivningsData. The anomaly queries take
 * int ids, while the CollectionOpportunity listing takes the KregFiske entity.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsDataService
    {
        KregOmgivningsData Get(int id);
        void Remove(int id);
        IEnumerable<KregOmgivningsData> GetAllForFiskeWithAnomaly(int fiskeId);
        IEnumerable<KregOmgivningsData> GetAllForFiske(KregFiske selectedFiske, CollectionOpportunity vittjning);
        IEnumerable<KregOmgivningsData> GetAllForFiskeAndObservationWithAnomaly(int fiskeId, int observationsId);
    }
}
