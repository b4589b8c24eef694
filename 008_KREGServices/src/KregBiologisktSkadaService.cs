/*
 * Counts damaged fish per biological sample and catch type in one row per pair. Increment and
 * Decrement find the row through GetSkada and change it by one, creating it at 1 or removing it at
 * its last fish; UpdateSkada sets a count directly under the same rule that no row is kept at
 * zero. For example, UpdateSkada with 3 sets Antal 3, and a later UpdateSkada with 0 removes the
 * row.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Keeps counts of damaged fish per biological sample and catch type. Each combination has at
    /// most one row.
    /// </summary>
    public class KregBiologisktSkadaService : IKregBiologisktSkadaService
    {
        private readonly IRepository<KregBiologiskSkada> repo;

        public KregBiologisktSkadaService(IRepository<KregBiologiskSkada> kregBiologiskSkadaRepo)
        {
            repo = kregBiologiskSkadaRepo;
        }

        public KregBiologiskSkada Get(int id)
            => repo.Get(id);

        public IEnumerable<KregBiologiskSkada> GetAll()
            => repo.GetAll();

        public void IncrementSkada(int bioProvId, int fangstypId)
        {
            // A new row gets only the catch type id, not the AdwFangstyp navigation that
            // UpdateSkada sets.
            var skada = GetSkada(bioProvId, fangstypId);
            if (skada != null)
            {
                skada.Antal++;
            }
            else
            {
                repo.Add(new KregBiologiskSkada() { BiologisktProvId = bioProvId, FangtypId = fangstypId, Antal = 1 });
            }
        }

        public void DecrementSkada(int bioProvId, int fangstypId)
        {
            var skada = GetSkada(bioProvId, fangstypId);
            // A count never drops to zero: the row is removed instead.
            if (skada != null)
            {
                // A decrement for a pair with no row does nothing.
                if (skada.Antal > 1)
                {
                    skada.Antal--;
                }
                else
                {
                    repo.Remove(skada);
                }
            }
        }

        public void ClearAllForBiologisktProv(int bioProvId)
            => repo.RemoveRange(repo.GetAll().Where(s => s.BiologisktProvId == bioProvId));

        public IEnumerable<KregBiologiskSkada> GetAllFromBioProv(int bioProvId)
            => repo.GetAll().Where(s => s.BiologisktProvId == bioProvId).ToList();

        /// <summary>
        /// A count of zero removes the row, as a decrement to zero does.
        /// </summary>
        public void UpdateSkada(int bioProvId, int antal, AdwFangstyp fangstyp)
        {
            var skada = GetSkada(bioProvId, fangstyp.FangtypId);
            // A negative count is treated like zero: the row is removed, or none is made.
            if (antal <= 0)
            {
                if (skada != null) repo.Remove(skada);
            }
            else if (skada != null)
            {
                skada.Antal = antal;
            }
            else
            {
                repo.Add(new KregBiologiskSkada() { BiologisktProvId = bioProvId, FangtypId = fangstyp.FangtypId, AdwFangstyp = fangstyp, Antal = antal });
            }
        }

        /// <summary>
        /// Returns the first match for the pair, which each of the three counting methods changes
        /// in place.
        /// </summary>
        private KregBiologiskSkada GetSkada(int bioProvId, int fangstypId)
            => repo.GetAll().FirstOrDefault(s => s.BiologisktProvId == bioProvId && s.FangtypId == fangstypId);
    }
}
