/*
 * Keeps disease tallies per biological sample. Each row is keyed by sample id, length class and
 * disease id and holds an Antal count. Increment and decrement find the row by that key and change
 * the count on the tracked object. A new row is added only for a missing key, and a row is removed
 * instead of being left at zero. Clearing removes every row for one sample across all length
 * classes.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregBiologisktSjukService : IKregBiologisktSjukService
    {
        private readonly IRepository<KregBiologisktSjuk> repo;
        public KregBiologisktSjukService(IRepository<KregBiologisktSjuk> kregBiologisktSjukRepo)
        {
            repo = kregBiologisktSjukRepo;
        }

        public KregBiologisktSjuk Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<KregBiologisktSjuk> GetAll()
        {
            return repo.GetAll();
        }


        public void IncrementSjuk(int bioProvId, decimal langdklass, int symsjukId)
        {
            // The key is the three-part match. If several rows share it, FirstOrDefault updates
            // only the first.
            var sjuk = GetAll().FirstOrDefault(s => s.BiologisktProvId == bioProvId && s.Langdklass == langdklass
                                                && s.SjukId == symsjukId);
            // An existing row goes from Antal 3 to 4. A missing key gets a new row starting at 1.
            if (sjuk != null)
            {
                sjuk.Antal++;
            }
            else
            {
                repo.Add(new KregBiologisktSjuk()
                {
                    BiologisktProvId = bioProvId,
                    Langdklass = langdklass,
                    Antal = 1,
                    SjukId = symsjukId
                });
            }
        }

        public void DecrementSjuk(int bioProvId, decimal langdklass, int symsjukId)
        {
            // If no row matches the key, nothing happens, so a decrement never creates a row.
            var sjuk = GetAll().FirstOrDefault(s => s.BiologisktProvId == bioProvId && s.Langdklass == langdklass
                                                                                    && s.SjukId == symsjukId);
            if (sjuk != null)
            {
                // Antal 2 becomes 1. At Antal 1 the row is removed, so no row is ever kept with a
                // count of 0.
                if (sjuk.Antal > 1)
                {
                    sjuk.Antal--;
                }
                else
                {
                    repo.Remove(sjuk);
                }
            }
        }

        public void ClearAllForBiologisktProv(int bioProvId)
        {
            // Removes the sample's rows for every length class and disease in one RemoveRange.
            repo.RemoveRange(repo.GetAll().Where(l => l.BiologisktProvId == bioProvId));
        }

        public IEnumerable<KregBiologisktSjuk> GetAllForLangdklassAndBioprov(int bioProvId, decimal langdklass)
        {
            // Returns a materialized list of every disease row for one sample and length class.
            return repo.GetAll().Where(s => s.BiologisktProvId == bioProvId && s.Langdklass == langdklass).ToList();
        }
    }
}
