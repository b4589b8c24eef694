/*
 * Thin service over the AdwGonadstatusTyp repository that exposes its full list and a single
 * lookup by id, delegating both directly.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwGonadstatusTypService : IAdwGonadStatusTypService
    {
        private readonly IRepository<AdwGonadstatusTyp> repo;

        public AdwGonadstatusTypService(IRepository<AdwGonadstatusTyp> adwGonadstatusTypRepo)
        {
            repo = adwGonadstatusTypRepo;
        }

        public IEnumerable<AdwGonadstatusTyp> GetAll()
        {
            return repo.GetAll();
        }

        /// <summary>
        /// Whatever the repository returns for an id it does not know is passed back unchanged.
        /// </summary>
        public AdwGonadstatusTyp Get(int id)
        {
            return repo.Get(id);
        }
    }
}
