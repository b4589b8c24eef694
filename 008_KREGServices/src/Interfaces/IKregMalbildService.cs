/*
 * Declares the contract for KregMalbild targets: creating, adding and initialising them, and
 * moving counts up or down for a DtoIndivid. It also declares many queries by length class, art,
 * fiske and individprov. The queries cover active, sammansatta and weight-related targets, and
 * several report whether a length class has unfinished targets.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.Services.Interfaces
{
    public interface IKregMalbildService
    {
        /// <summary>
        /// Hämta kregmalbild med id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        KregMalbild Get(int id);

        /// <summary>
        /// Create kregmalbild for specified indKregIndividProv with adwKregIndividProvMalbild specified min and max for specific langdklass
        /// </summary>
        /// <param name="individProv"></param>
        /// <param name="adwIndProvMalbild"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        KregMalbild Create(KregIndividProv individProv, AdwIndProvMalbild adwIndProvMalbild, int min, int? max, bool uppfyllbar);

        void Add(KregMalbild malbild);
        /// <summary>
        /// Overloaded: one version initialises targets for a KregFiske, the other for a
        /// KregSammansattUndersokning.
        /// </summary>
        void InitMalbilder(KregFiske fiske);
        void InitMalbilder(KregSammansattUndersokning sammansattUndersokning);

        IEnumerable<KregMalbild> GetAllActiveForArtAndFiske(int artId, int fiskeId);
        /// <summary>
        /// Returns DtoMalbildsData built from the given targets and fiske. The caller passes in the
        /// length standard unit, and resaId is optional with a default of null.
        /// </summary>
        IEnumerable<DtoMalbildsData> AddUndanlagdaToMalbilder(IEnumerable<KregMalbild> malbilder, int fiskeId, LangdstandardUnit lgLangdstandard, int? resaId = null);
        void IncrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid);
        void DecrementMalbilderForLangdklass(DtoIndivid dtoCurrentIndivid);

        int GetSomatiskViktUppfyllnad(int indProvId, IndividProvTyp individProvTyp);

        IEnumerable<KregMalbild> GetAllActiveForIndProv(KregIndividProv indProv, bool convertMmtoCm);     
        IEnumerable<KregMalbild> GetAllForLangdklass(decimal langdklass, int artId, int fiskeId);

        bool LangdklassHasUnfinishedMalbild(decimal langdklass, IEnumerable<KregIndividProv> kregIndividProver);

        /// <summary>
        /// Takes the same arguments as DoesAnyMalbildExistsForParamAndLangdKlass. Calling both
        /// tells "no target" apart from "every target finished" for one length class, provtyp, art,
        /// kon and set of individprov.
        /// </summary>
        bool IsAllMalbilderForParamAndLangdKlassFinished(decimal langdklass, AdwIndProvtyp provTyp, AdwArtbestamning adwArt, IEnumerable<KregIndividProv> kregIndividProver, AdwKon kon, bool konsfordelad);
        bool DoesAnyMalbildExistsForParamAndLangdKlass(decimal langdklass, AdwIndProvtyp provTyp, AdwArtbestamning adwArt, IEnumerable<KregIndividProv> kregIndividProver, AdwKon kon, bool konsfordelad);
        /// <summary>
        /// Returns int length classes in the same interval as lk. The Sammansatt variant takes art
        /// and fiske entities instead of ids.
        /// </summary>
        IEnumerable<int> GetAllLangdklassWhitinSameInterval(int lk, int artId, int fiskeId);
        bool IsIndividProvInProgress(KregIndividProv kregIndividProv);

        IEnumerable<KregMalbild> GetAllActiveAndSammansattForArtAndFiske(KregFiske fiske, AdwArtbestamning art);
        bool FiskeHasActiveMalbildForArt(KregFiske fiske, AdwArtbestamning art);
        bool FiskeHasActiveSammansattaMalbilderForArt(KregFiske fiske, AdwArtbestamning art);
        IEnumerable<KregMalbild> GetAllForLangdklassSammansatt(int lk, AdwArtbestamning art, KregFiske fiske);
        IEnumerable<int> GetAllLangdklassWhitinSameIntervalSammansatt(int lk, AdwArtbestamning art, KregFiske fiske);
        /// <summary>
        /// This and GetMaxLkThatHasWeightMalbild return the lower and upper int length class among
        /// the weight targets of the given individprov.
        /// </summary>
        int GetMinLkThatHasMalbildConcerningWeight(IEnumerable<KregIndividProv> individProver);
        int GetMaxLkThatHasWeightMalbild(IEnumerable<KregIndividProv> individprover);
        bool LangdklassHasUnfinishedActiveMalbild(int lk, List<KregIndividProv> indProver);
        KregMalbild GetSomatiskViktTotalAntal(int indProvId, IndividProvTyp individProvTyp);
        
    }
}
