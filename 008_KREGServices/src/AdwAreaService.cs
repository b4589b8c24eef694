/*
 * Read-only lookup of AdwArea rows through the injected repository: one call returns every area
 * sorted by AreaNamn, the other fetches a single area by id.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwAreaService : IAdwAreaService
    {
        private readonly IRepository<AdwArea> repo;

        public AdwAreaService(IRepository<AdwArea> adwAreaRepo)
        {
            repo = adwAreaRepo;
        }

        public IEnumerable<AdwArea> GetAllOrderByName()
        {
            return repo.GetAll().OrderBy(a => a.AreaNamn);
        }

        public AdwArea Get(int id)
        {
            return repo.Get(id);
        }
    }
}
