using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Looks up and builds checklist answers. Each answer belongs to either a fishing form or a
    /// composite study form.
    /// </summary>
    public class KregKvalitetItemService : IKregKvalitetItemService
    {
        private readonly IRepository<KregKvalitetItem> repo;
     
        /// <summary>
        /// Initializes a new instance of the <see cref="KregKvalitetItemService"/> class.
        /// </summary>
        /// <param name="kregKvalitetItemRepo">The kreg kvalitet item repo.</param>
        public KregKvalitetItemService(IRepository<KregKvalitetItem> kregKvalitetItemRepo)
        {
            repo = kregKvalitetItemRepo;
        }

        /// <summary>
        /// Gets for kvalitet fiske blankett.
        /// </summary>
        /// <param name="kvalitetBlankettId">The kvalitet blankett identifier.</param>
        /// <param name="kvalitetItemId">The kvalitet item identifier.</param>
        /// <returns></returns>
        public KregKvalitetItem GetForKvalitetFiskeBlankett(int kvalitetBlankettId, int kvalitetItemId)
        {
            // The match is on form id plus question id. If several rows match, the repository
            // order decides which one is returned, and null is returned when none match.
            return repo.GetAll().FirstOrDefault(k => (k.KregKvalitetsBlankettId == kvalitetBlankettId) && (k.AdwKvalitetId == kvalitetItemId));
        }

        /// <summary>
        /// Gets for kvalitet sammansatt undersökning blankett.
        /// </summary>
        /// <param name="kvalitetBlankettId">The kvalitet blankett identifier.</param>
        /// <param name="kvalitetItemId">The kvalitet item identifier.</param>
        /// <returns></returns>
        public KregKvalitetItem GetForKvalitetSammansattUndersokningBlankett(int kvalitetBlankettId, int kvalitetItemId)
        {
            // Same as the fishing-form lookup, but it matches on the composite-study form id
            // instead.
            return repo.GetAll().FirstOrDefault(k => (k.KregKvalitetsBlankettSammansattUndersokningId == kvalitetBlankettId) && (k.AdwKvalitetId == kvalitetItemId));
        }

        /// <summary>
        /// Creates the kreg kvalitet item.
        /// </summary>
        /// <param name="adwKvalitet">The adw kvalitet.</param>
        /// <param name="kvalitetConfirmed">The kvalitet confirmed.</param>
        /// <returns></returns>
        public KregKvalitetItem CreateKregKvalitetItem(AdwKvalitetsFragor adwKvalitet, KvalitetKonfirmerad kvalitetConfirmed)
        {
            // Neither form id is set here. The link to a form must be made by the caller, and the
            // item is not persisted.
            return new KregKvalitetItem
            {
                KvalitetKonfirmerad = kvalitetConfirmed,
                AdwKavlitet = adwKvalitet
            };
        }
    }
}
