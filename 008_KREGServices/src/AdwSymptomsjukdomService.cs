/*
 * Gives read-only access to AdwSymptomsjukdom records by passing Get and GetAll straight to the
 * injected repository, with no filtering, materializing or caching.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwSymptomsjukdomService : IAdwSymptomsjukdomService
    {
        private readonly IRepository<AdwSymptomsjukdom> repo;
        public AdwSymptomsjukdomService(IRepository<AdwSymptomsjukdom> adwSymptomsjukdomRepo)
        {
            repo = adwSymptomsjukdomRepo;
        }

        public AdwSymptomsjukdom Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<AdwSymptomsjukdom> GetAll()
        {
            return repo.GetAll();
        }
    }
}
