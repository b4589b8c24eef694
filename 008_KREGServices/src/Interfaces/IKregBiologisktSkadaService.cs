/*
 * Declares counters of KregBiologiskSkada per biologiskt prov and fangsttyp, with increment,
 * decrement, set, clear and list operations.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregBiologisktSkadaService
    {
        KregBiologiskSkada Get(int id);
        IEnumerable<KregBiologiskSkada> GetAll();


        void IncrementSkada(int bioProvId, int fangstypId);
        void DecrementSkada(int bioProvId, int fangstypId);

        void ClearAllForBiologisktProv(int bioProvId);
        IEnumerable<KregBiologiskSkada> GetAllFromBioProv(int bioProvId);

        /// <summary>
        /// Sets the count directly from antal. Unlike the increment and decrement calls, it takes
        /// the AdwFangstyp entity rather than its id.
        /// </summary>
        void UpdateSkada(int bioProvId, int antal, AdwFangstyp fangstyp);
    }
}
