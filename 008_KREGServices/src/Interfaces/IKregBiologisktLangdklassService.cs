using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    /// <summary>
    /// Per-length-class counts within a biological sample.
    /// </summary>
    public interface IKregBiologisktLangdklassService
    {
        /// <summary>
        ///     Get by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        KregBiologiskLangdklass Get(int id);
        IEnumerable<KregBiologiskLangdklass> GetAll();
        void Remove(int id);

        /// <summary>
        /// Looks up one length-class row by biological sample id and length class.
        /// </summary>
        KregBiologiskLangdklass GetByLangdklassForBiologisktProv(int biologisktProvId, int langdklass);


        /// <summary>
        ///     Increment biologisktLangdklass count for a specific langdklass in biologisktProv
        /// </summary>
        /// <param name="bioProvId"></param>
        /// <param name="langdklass"></param>
        void IncrementLangdklass(int bioProvId, int langdklass, bool hasSjukdom, bool undanlagd);

        /// <summary>
        ///     Decrement biologisktLangdklass count for a specific langdklass in biologisktProv
        /// </summary>
        /// <param name="bioProvId"></param>
        /// <param name="langdklass"></param>
        void DecrementLangdklass(int bioProvId, int langdklass, bool hasSjukdom, bool undanlagd);

        IEnumerable<KregBiologiskLangdklass> GetAllForBiologisktProv(int bioProvId);

        /// <summary>
        /// Removes every length-class row of one biological sample.
        /// </summary>
        void ClearAllForBiologisktProv(int bioProvId);
        IEnumerable<KregBiologiskLangdklass> GetAllForFiskeAndArt(KregFiske fiske, AdwArtbestamning art);
    }
}
