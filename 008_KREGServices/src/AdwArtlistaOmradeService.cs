/*
 * Read-only service that returns every AdwArtlistaOmrade record by handing GetAll straight to the
 * injected repository, with no filtering or ordering of its own.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwArtlistaOmradeService : IAdwArtlistaOmradeService
    {
        private readonly IRepository<AdwArtlistaOmrade> repo;

        public AdwArtlistaOmradeService(IRepository<AdwArtlistaOmrade> adwArtlistaOmradeRepo)
        {
            repo = adwArtlistaOmradeRepo;
        }

        public IEnumerable<AdwArtlistaOmrade> GetAll()
        {
            return repo.GetAll();
        }
    }
}
