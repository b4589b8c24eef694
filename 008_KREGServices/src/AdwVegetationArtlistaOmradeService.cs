/*
 * Returns every AdwVegetationslistaOmrade record by passing GetAll straight to the injected
 * repository; it neither filters, orders nor changes the records and offers no single-record
 * lookup.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwVegetationArtlistaOmradeService : IAdwVegetationArtlistaOmradeService
    {
        private readonly IRepository<AdwVegetationslistaOmrade> Repo;

        public AdwVegetationArtlistaOmradeService(IRepository<AdwVegetationslistaOmrade> adwVegetationslistaOmradeRep)
        {
            Repo = adwVegetationslistaOmradeRep;
        }
        public IEnumerable<AdwVegetationslistaOmrade> GetAll()
        {
            return Repo.GetAll();
        }
    }
}
