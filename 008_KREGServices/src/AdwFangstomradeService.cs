/*
 * Looks up catch areas (AdwFangstomrade) through the injected repository, either singly by id or
 * filtered to those that belong to a given area.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwFangstomradeService : IAdwFangstomradeService
    {
        private readonly IRepository<AdwFangstomrade> repo;

        public AdwFangstomradeService(IRepository<AdwFangstomrade> adwFangstomradeRepo)
        {
            repo = adwFangstomradeRepo;
        }

        public IEnumerable<AdwFangstomrade> GetAllFromArea(int areaId)
        {
            // Rows with no AreaId are skipped before the AdwArea navigation is read.
            return repo.GetAll().Where(f=>f.AreaId.HasValue && f.AdwArea.AreaId == areaId);
        }

        public AdwFangstomrade Get(int id)
        {
            return repo.Get(id);
        }
    }
}
