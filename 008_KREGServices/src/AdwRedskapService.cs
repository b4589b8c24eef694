/*
 * Reads AdwRedskap records from an injected repository: all of them, one by id, or those linked to
 * a given AdwRedskapsgrundtyp id.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwRedskapService : IAdwRedskapService
    {
        private readonly IRepository<AdwRedskap> repo;

        public AdwRedskapService(IRepository<AdwRedskap> adwRedskapRepo) => repo = adwRedskapRepo;

        /// <summary>
        /// Matches on RedgrtypId; the filter is deferred, so it runs only when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<AdwRedskap> GetRedskapFromGrundtyp(int redskapGrundTypId)
            => repo.GetAll()
                   .Where(r => r.RedgrtypId == redskapGrundTypId);

        public IEnumerable<AdwRedskap> GetAll() => repo.GetAll();

        public AdwRedskap Get(int id) => repo.Get(id);
    }
}
