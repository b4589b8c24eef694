using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Quality checklist forms kept per fishing.
    /// </summary>
    public class KregKvalitetBlankettFiskeService : IKregKvalitetBlankettFiskeService
    {
        private readonly IRepository<KregKvalitetsblankettFiske> repo;

        public KregKvalitetBlankettFiskeService(IRepository<KregKvalitetsblankettFiske> kregKvalitetsBlankettRepo)
        {
            repo = kregKvalitetsBlankettRepo;
        }

        /// <summary>
        /// Kregs the kvalitets item exists.
        /// </summary>
        /// <param name="fiskeId">The fiske identifier.</param>
        /// <param name="kregKvalitetItemId">The kreg kvalitet item identifier.</param>
        /// <returns></returns>
        public bool KregKvalitetsItemExists(int fiskeId, int kregKvalitetItemId)
        {
            // True when any form for this fishing already holds an answer to the given question.
            // Use it to avoid adding the same answer twice.
            return repo.GetAll().Any(r => (r.FiskeId == fiskeId) && r.KregKvalitetItems.Any(k => (k.AdwKvalitetId == kregKvalitetItemId)));
        }

        /// <summary>
        /// Gets the specified kvalitets blankett identifier.
        /// </summary>
        /// <param name="kvalitetsBlankettId">The kvalitets blankett identifier.</param>
        /// <returns></returns>
        public KregKvalitetsblankettFiske Get(int kvalitetsBlankettId)
        {
            return repo.Get(kvalitetsBlankettId);
        }

        /// <summary>
        /// Creates the kreg kvalitet blankett.
        /// </summary>
        /// <param name="utforare">The utforare.</param>
        /// <returns></returns>
        public KregKvalitetsblankettFiske CreateKregKvalitetBlankett(AdwPerson utforare)
        {
            // Only the performer is set. The fishing link and the items are left for the caller,
            // and nothing is saved.
            return new KregKvalitetsblankettFiske
            {
                AdwPersonUtforare = utforare
            };
        }
    }
}
