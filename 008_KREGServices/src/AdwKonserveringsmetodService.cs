using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    /// <summary>
    /// Preservation methods from the reference list.
    /// </summary>
    public class AdwKonserveringsmetodService : IAdwKonserveringsmetodService
    {
        private readonly IRepository<AdwKonserveringsmetod> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdwKonserveringsmetodService"/> class.
        /// </summary>
        /// <param name="adwKonserveringsmetodRepository">The adw konserveringsmetod repository.</param>
		public AdwKonserveringsmetodService(IRepository<AdwKonserveringsmetod> adwKonserveringsmetodRepository)
        {
            repo = adwKonserveringsmetodRepository;
        }

        /// <summary>
        /// Gets the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
		public AdwKonserveringsmetod Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns></returns>
		public IEnumerable<AdwKonserveringsmetod> GetAll()
        {
            // Returns the repository's set as it is, with no filter and no ordering.
            return repo.GetAll();
        }
    }
}
