/*
 * Counts fish per biological sample and length class, with how many of them were diseased or set
 * aside. Increment finds the row for the combination and adds to it or creates it with count 1;
 * Decrement subtracts and removes the row once its last fish goes. For example, two increments of
 * sample 5, class 30 with the disease flag give Antal 2 and AntalSjuk 2; one decrement with the
 * flag gives 1 and 1, and a second removes the row.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Keeps counts per biological sample and length class, with the diseased and set-aside fish
    /// among them. Each combination has at most one row.
    /// </summary>
    public class KregBiologisktLangdklassService : IKregBiologisktLangdklassService
    {
        private readonly IRepository<KregBiologiskLangdklass> repo;

        public KregBiologisktLangdklassService(IRepository<KregBiologiskLangdklass> kregBiologiskLangdklassRepo)
        {
            repo = kregBiologiskLangdklassRepo;
        }

        public KregBiologiskLangdklass Get(int id)
            => repo.Get(id);

        public IEnumerable<KregBiologiskLangdklass> GetAll()
            => repo.GetAll();

        public void Remove(int id)
            => repo.Remove(Get(id));

        /// <summary>
        /// Returns the first match; the increment and decrement below depend on there being at most
        /// one row for the pair.
        /// </summary>
        public KregBiologiskLangdklass GetByLangdklassForBiologisktProv(int biologisktProvId, int langdklass)
            => repo.GetAll().FirstOrDefault(l => l.BiologisktProvId == biologisktProvId && l.Langdklass == langdklass);

        public void IncrementLangdklass(int bioProvId, int langdklass, bool hasSjukdom, bool undanlagd)
        {
            // The row is incremented in place; only when none exists is a new row with count 1
            // added.
            var kregLangdklass = GetByLangdklassForBiologisktProv(bioProvId, langdklass);
            if (kregLangdklass != null)
            {
                kregLangdklass.Antal++;
                if (hasSjukdom) kregLangdklass.AntalSjuk++;
                if (undanlagd) kregLangdklass.AntalUndanlagda++;
            }
            else
            {
                repo.Add(new KregBiologiskLangdklass()
                {
                    BiologisktProvId = bioProvId,
                    Langdklass = langdklass,
                    Antal = 1,
                    AntalSjuk = hasSjukdom ? 1 : 0,
                    AntalUndanlagda = undanlagd ? 1 : 0
                });
            }
        }

        /// <summary>
        /// The flags should be the ones given when this fish was counted, so that AntalSjuk and
        /// AntalUndanlagda stay within Antal.
        /// </summary>
        public void DecrementLangdklass(int bioProvId, int langdklass, bool hasSjukdom, bool undanlagd)
        {
            var kregLangdklass = GetByLangdklassForBiologisktProv(bioProvId, langdklass);
            // Decrementing a length class with no row does nothing.
            if (kregLangdklass != null)
            {
                // A count never drops to zero: the row is removed instead.
                if (kregLangdklass.Antal > 1)
                {
                    kregLangdklass.Antal--;
                    if (hasSjukdom) kregLangdklass.AntalSjuk--;
                    if (undanlagd) kregLangdklass.AntalUndanlagda--;
                }
                else
                {
                    // When the row goes, its sick and set-aside counts go with it, whatever the
                    // flags say.
                    repo.Remove(kregLangdklass);
                }
            }
        }

        public IEnumerable<KregBiologiskLangdklass> GetAllForBiologisktProv(int bioProvId)
            => repo.GetAll().Where(l => l.BiologisktProvId == bioProvId).ToList();

        /// <summary>
        /// Used to empty a sample before its counts are built again; no row of another sample is
        /// touched.
        /// </summary>
        public void ClearAllForBiologisktProv(int bioProvId)
            => repo.RemoveRange(repo.GetAll().Where(l => l.BiologisktProvId == bioProvId));

        /// <summary>
        /// Follows sample, trip observation and trip up to the fiske, so each row needs that whole
        /// chain to be set.
        /// </summary>
        public IEnumerable<KregBiologiskLangdklass> GetAllForFiskeAndArt(KregFiske fiske, AdwArtbestamning art)
            => repo.GetAll().Where(l => l.KregBiologisktProv.KregReseObservation.KregResa.FiskeId == fiske.Id
                                        && l.KregBiologisktProv.ArtId == art.ArtbestId).ToList();
    }
}
