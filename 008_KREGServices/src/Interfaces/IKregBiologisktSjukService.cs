/*
 * Declares counting operations on KregBiologisktSjuk, keyed by a biologiskt prov id, a length
 * class and a sjukdom id. It also declares listing and clearing per prov.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregBiologisktSjukService
    {
        KregBiologisktSjuk Get(int id);
        IEnumerable<KregBiologisktSjuk> GetAll();
        /// <summary>
        /// Here langdklass is a decimal, while IKregBiologisktLangdklassService takes it as an int.
        /// </summary>
        void IncrementSjuk(int bioProvId, decimal langdklass, int symsjukId);
        void DecrementSjuk(int bioProvId, decimal langdklass, int symsjukId);
        void ClearAllForBiologisktProv(int bioProvId);

        IEnumerable<KregBiologisktSjuk> GetAllForLangdklassAndBioprov(int bioProvId, decimal langdklass);
    }
}
