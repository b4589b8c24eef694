/*
 * Declares lookup, adding and per-fiske initialisation of KregTotalmalbild targets, plus queries
 * by fiske, art, resa and length class.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.Services.Interfaces
{
    public interface IKregTotalmalbildService
    {
        KregTotalmalbild Get(int id);
        IEnumerable<KregTotalmalbild> GetAll();
        void Add(KregTotalmalbild totalmalbild);
        void Init(KregFiske fiske);
        /// <summary>
        /// Returns a List of DtoMalbildsData, and the caller passes convertMmToCm through.
        /// </summary>
        List<DtoMalbildsData> GetTotalmalbildDataForArtAndResa(KregFiske fiske, AdwArtbestamning art, int resaId, bool convertMmToCm);

        IEnumerable<KregTotalmalbild>  GetAllForFiskeLkAndArt(KregFiske fiske, int lk, AdwArtbestamning art);

        bool UndanlagdaForResaSatisfiesTotalmalbild(KregTotalmalbild kregTotalmalbild, KregResa resa, bool convertMmToCm);

        IEnumerable<int> GetAllLangdklassWithinSameIntervall(int lk, AdwArtbestamning art, KregFiske fiske);

        bool FiskeHasConflictingKonsfordelningForArt(KregFiske fiske, AdwArtbestamning art);
    }
}
