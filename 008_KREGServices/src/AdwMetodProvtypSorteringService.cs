/*
 * Returns the AdwMetodProvtypSortering rows for one Metodiker value, filtered by the enum's
 * integer value and put in Sortering order.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwMetodProvtypSorteringService : IAdwMetodProvtypSorteringService
    {
        private readonly IRepository<AdwMetodProvtypSortering> repo;

        public AdwMetodProvtypSorteringService(IRepository<AdwMetodProvtypSortering> adwMetodProvtypSorteringRepo)
        {
            repo = adwMetodProvtypSorteringRepo;
        }

        /// <summary>
        /// The enum is cast to int and compared with AdwIndMetoddId, so enum values must equal the
        /// stored ids; rows with equal Sortering keep repository order because OrderBy is stable.
        /// </summary>
        public IEnumerable<AdwMetodProvtypSortering> GetProvtypSortOrderForMetodik(Metodiker metodik)
        {
            return repo.GetAll().Where(m => m.AdwIndMetoddId == (int) metodik).OrderBy(o => o.Sortering);
        }
    }
}
