using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    /// <summary>
    /// Trips within a fishing survey.
    /// </summary>
    public interface IKregResaService
    {
        IEnumerable<KregResa> GetAllResorByFiskeId(int fiskeId);
        KregResa Get(int id);
        /// <summary>
        ///     Get the identity string for the resa id-number in the application.
        ///     Ex 17_1_1
        /// </summary>
        /// <param name="id">KregResa id</param>
        /// <returns></returns>
        string GetIdentityStr(int id);

        /// <summary>
        /// Finds the trip that holds the observation in that fishing survey.
        /// </summary>
        KregResa GetResaFromObservation(int fiskeId, int observationId);
        void Remove(int id);
        bool ResaHasObservations(int kregResaId);
        /// <summary>
        /// Joins every analysis date of the trip into a single string.
        /// </summary>
        string GetAllAnalysdatumForResaAsString(KregResa kregResa);
        string GetAllObservationNrsForResaAsString(KregResa kregResa);
    }
}
