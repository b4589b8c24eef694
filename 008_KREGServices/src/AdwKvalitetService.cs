using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Reference list of quality checklist questions.
    /// </summary>
    public class AdwKvalitetService : IAdwKvalitetService
    {
        private readonly IRepository<AdwKvalitetsFragor> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdwKvalitetService"/> class.
        /// </summary>
        /// <param name="adwKvalitetRepo">The adw kvalitet repo.</param>
        public AdwKvalitetService(IRepository<AdwKvalitetsFragor> adwKvalitetRepo)
        {
            repo = adwKvalitetRepo;
        }

        /// <summary>
        /// Gets the specified adw kvalitet.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public AdwKvalitetsFragor Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Gets all kvalitet items ordered.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AdwKvalitetsFragor> GetAllKvalitetItemsOrdered()
        {
            // The sort is by SortOrder alone, so questions with equal values keep whatever order
            // the repository yields.
            return repo.GetAll().OrderBy(a => a.SortOrder);
        }
    }
}
