/*
 * Counts set-aside fish per trip, observation, species and length class, using one row per
 * combination with Antal as the count. Increment and decrement find that row through
 * GetLangdklassByResaArtAndObs. A row is created at a count of one, and it is removed when its
 * count would drop to zero. The sum queries total Antal over a trip or a fishery, and they can
 * compare stored length classes in centimetres via ConvertMMtoCMlk. When that flag is set, callers
 * pass a centimetre class.
 */
using KREG.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregUndanlagdaLangdklasserService : IKregUndanlagdaLangdklasserService
    {
        private readonly IRepository<KregUndanlagdaLangdklasser> repo;

        public KregUndanlagdaLangdklasserService(IRepository<KregUndanlagdaLangdklasser> kregUndanlagdaLangdklasserRepo)
        {
            this.repo = kregUndanlagdaLangdklasserRepo;
        }
      
        public KregUndanlagdaLangdklasser Get(int id)
            => this.repo.Get(id);

        public void Remove(int id)
            => this.repo.Remove(this.Get(id));

        /// <summary>
        /// The unit is set only when a row is created. Incrementing an existing row leaves its unit
        /// unchanged, because the unit is not part of the lookup.
        /// </summary>
        public void IncrementUndanlagdLangdklass(int resaId, int artId, int langdklass, UndanlagdaLangdklasserEnhet enhet, int obsId)
        {
            var undanlagdLangdklass = GetLangdklassByResaArtAndObs(resaId, artId, langdklass, obsId);
            if (undanlagdLangdklass is null)
            {
                repo.Add(new KregUndanlagdaLangdklasser
                {
                    Langdklass = langdklass,
                    ArtId = artId,
                    Antal = 1,
                    ResaId = resaId,
                    ObservationId = obsId,
                    UndanlagdaLangdklasserEnhet = enhet
                });
            }
            else
            {
                undanlagdLangdklass.Antal++;
            }
        }

        /// <summary>
        /// A missing row is ignored. With Antal at 2 the count becomes 1, and with Antal at 1 the
        /// row is removed instead of being kept at zero.
        /// </summary>
        public void DecrementUndalagdLangdklass(int resaId, int artId, int langdklass, int obsId)
        {
            var undanlagdLangdklass = GetLangdklassByResaArtAndObs(resaId, artId, langdklass, obsId);
            if (undanlagdLangdklass is null)
            {
                return;
            }
            if (undanlagdLangdklass.Antal > 1)
            {
                undanlagdLangdklass.Antal--;
            }
            else
            {
                this.Remove(undanlagdLangdklass.Id);
            }
        }

        /// <summary>
        /// This is not filtered by length class, so every set-aside row of the species on that trip
        /// and observation is removed.
        /// </summary>
        public void ClearAllDataForBiologisktProv(int artId, int observationId, int resaId)
        {
            foreach (var item in this.repo.GetAll().Where(u => u.ArtId == artId && u.ObservationId == observationId && u.ResaId == resaId))
            {
                repo.Remove(item);
            }
        }

        public IEnumerable<KregUndanlagdaLangdklasser> GetAllForResa(KregResa resa)
            => repo.GetAll().Where(r => r.ResaId == resa.Id);

        public IEnumerable<KregUndanlagdaLangdklasser> GetAllForFiskeAndArt(int fiskeId, int artId)
            => repo.GetAll().Where(r => r.KregResa.FiskeId == fiskeId && r.ArtId == artId);

        public int? GetAntalForLangdklassAndResa(int langdklass, int resaId, int artId, bool covertMmtoCm)
        {
            // Stored length classes are converted before the comparison, so with the flag set a
            // stored 347 matches a requested 34. When no rows match, the sum is 0, never null.
            return this.repo.GetAll().Where(b => ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) == langdklass && b.ResaId == resaId && b.ArtId == artId).Sum(a => a.Antal);
        }

        public int? GetAntalForLangdklassFiskeAndObersvation(int langdklass, int fiskeId, int observationId, int artId, bool covertMMtoCm = false) 
            => repo.GetAll().Where(b => ConvertMMtoCMlk(b.Langdklass, covertMMtoCm) == langdklass && b.KregResa.FiskeId == fiskeId && b.ArtId == artId && b.ObservationId == observationId).Sum(a => a.Antal);
        

        public int GetAntalForLangdklassAndFiske(int langdklass, int fiskeId, int artId, bool covertMmtoCm)
            => repo.GetAll().Where(b => ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) == langdklass && b.KregResa.FiskeId == fiskeId && b.ArtId == artId).Sum(a => a.Antal);

        /// <summary>
        /// Both ends of the interval are inclusive and are compared after conversion. With the flag
        /// set, the interval 30 to 34 takes stored classes 300 through 349, while 299 becomes 29
        /// and is left out.
        /// </summary>
        public int GetAntalForIntervallAndFiske(int minLangdklass, int maxLangdklass, int fiskeId, int artId, bool covertMmtoCm)
            => this.repo.GetAll().Where(b => ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) >= minLangdklass && ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) <= maxLangdklass && b.KregResa.FiskeId == fiskeId && b.ArtId == artId).Select(s => s.Antal).Sum();


        public int? GetAntalForIntervallAndResa(int minLangdklass, int maxLangdklass, int resaId, int artId, bool covertMmtoCm)
            => this.repo.GetAll().Where(b => ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) >= minLangdklass && ConvertMMtoCMlk(b.Langdklass, covertMmtoCm) <= maxLangdklass && b.ResaId == resaId && b.ArtId == artId).Select(s => s.Antal).Sum();

        public int? GetMaxLangdklassForResaAndArt(int resaId, int artId)
        {
            var langdklasser = this.repo.GetAll().Where(w => w.ResaId == resaId && w.ArtId == artId).Select(s => s.Langdklass).ToList();
            // Returns 0, not null, when the trip has no rows for the species. The maximum is taken
            // over the stored values, without centimetre conversion.
            return langdklasser.Any() ? langdklasser.Max() : 0;
        }

        private KregUndanlagdaLangdklasser GetLangdklassByResaArtAndObs(int resaId, int artId, int langdklass, int obsId)
        {
            // Returns the first row that matches all four keys, or null when there is none. A null
            // result makes IncrementUndanlagdLangdklass add a new row and makes
            // DecrementUndalagdLangdklass do nothing.
            return repo.GetAll().FirstOrDefault(u => u.ResaId == resaId && u.ArtId == artId && u.Langdklass == langdklass && u.ObservationId == obsId);
        }

        private static int ConvertMMtoCMlk(int a, bool convert)
        {
            // Multiplies by 0.1 and rounds down, turning millimetres into whole centimetres, so
            // 347 becomes 34. Without the flag the value passes through unchanged.
            return convert ? (int)Math.Floor(a * 0.1) : a;
        }
    }
}
