/*
 * Declares creation, lookup, removal and listing of KregBiologisktProv. Lookups take either entity
 * objects or int ids. Two queries cover a fiske and items validated with an anomaly, one of them
 * also narrowed to a single observation.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregBiologisktProvService
    {
        /// <summary>
        ///     Create a unpersisted KregBiologisktProv
        /// </summary>
        /// <param name="art"></param>
        /// <param name="reseObservation"></param>
        /// <param name="redskapsDetalj"></param>
        /// <param name="fangsttyp"></param>
        /// <returns></returns>
        KregBiologisktProv CreateNewBiologisktProv(AdwArtbestamning art, KregReseObservation reseObservation,
            AdwRedskapsdetalj redskapsDetalj, AdwFangstyp fangsttyp);

        /// <summary>
        /// Returns a sequence, so more than one prov may match the same observation, redskapsdetalj
        /// and fangsttyp.
        /// </summary>
        IEnumerable<KregBiologisktProv> GetBioProvByRedskapAndFangsttypForObservation(
            KregReseObservation reseObservation, AdwRedskapsdetalj redskapsDetalj, AdwFangstyp fangsttyp);

        KregBiologisktProv Get(int id);
        void Remove(int id);
        /// <summary>
        /// Takes the resa and observation ids as well as the prov id, so the caller must supply all
        /// three.
        /// </summary>
        void ClearAllDataForBiologisktProv(int Id, int resaId, int observationId);
        IEnumerable<KregBiologisktProv> GetAllForObservation(int observationId);

        IEnumerable<KregBiologisktProv> GetAllForFiskeValidatedWithAnomaly(int fiskeId);

        IEnumerable<KregBiologisktProv> GetAllForFiskeAndArt(KregFiske fiske, AdwArtbestamning art);

        IEnumerable<KregBiologisktProv> GetAllForFiskeAndObservationValidatedWithAnomaly(int fiskeId, int observationId);
    }
}
