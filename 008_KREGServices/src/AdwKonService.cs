using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwKonService : IAdwKonService
    {
        /// <summary>
        /// This sex id is left out of selection lists.
        /// </summary>
        private const int Bådakön = 4; 

        private readonly IRepository<AdwKon> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdwKonService"/> class.
        /// </summary>
        /// <param name="adwAreaRepo">The adw area repo.</param>
        public AdwKonService(IRepository<AdwKon> adwAreaRepo)
        {
            this.repo = adwAreaRepo;
        }

        /// <summary>
        /// Gets the specified kon identifier.
        /// </summary>
        /// <param name="konId">The kon identifier.</param>
        /// <returns></returns>
        public AdwKon Get(int konId)
        {
            return repo.Get(konId);
        }

        /// <summary>
        /// Gets all kons by sorting.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AdwKon> GetAllBySortorder()
        {
            // Returns every sex except Bådakön, ordered by Sortering.
            return repo.GetAll().Where(k => k.Id != Bådakön).OrderBy(a => a.Sortering);
        }
    }
}
