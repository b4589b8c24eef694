using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Sampling methods from the reference list.
    /// </summary>
    public class AdwMetodikerService : IAdwMetodikerService
    {
        private readonly IRepository<AdwMetodind> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdwMetodikerService"/> class.
        /// </summary>
        /// <param name="adwMetodIndRepo">The adw metod ind repo.</param>
        public AdwMetodikerService(IRepository<AdwMetodind> adwMetodIndRepo)
        {
            this.repo = adwMetodIndRepo;
        }

        /// <summary>
        /// Gets the s active metodiker order by name.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AdwMetodind> GetAllAktivaMetodikerOrderByName()
        {
            // Only methods that are both Aktuell and marked for Kreg are returned, sorted by name.
            return this.repo.GetAll().Where(W => W.Aktuell && W.Kreg).OrderBy(a => a.MetodNamn);
        }

        /// <summary>
        /// Gets the specified metod id.
        /// </summary>
        /// <param name="id">The metod id.</param>
        /// <returns></returns>
        public AdwMetodind Get(int id)
        {
            return this.repo.Get(id);
        }
    }
}
