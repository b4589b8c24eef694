/*
 * Serves length standard records from an injected repository, passing lookups by id straight
 * through and narrowing the full set to those whose LgrstAktuell flag is true.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwLangdStandardService : IAdwLangdStandardService
    {
        private readonly IRepository<AdwLangdstandard> repo;

        public AdwLangdStandardService(IRepository<AdwLangdstandard> adwSyfteRepo)
        {
            repo = adwSyfteRepo;
        }

        /// <summary>
        /// Returns only length standards flagged as current.
        /// </summary>
        public IEnumerable<AdwLangdstandard> GetAllAktuella()
        {
            // The Where is deferred, so the flag test runs only when the caller enumerates the
            // result.
            return repo.GetAll().Where(l => l.LgrstAktuell);
        }

        public AdwLangdstandard Get(int id)
        {
            return repo.Get(id);
        }
    }
}
