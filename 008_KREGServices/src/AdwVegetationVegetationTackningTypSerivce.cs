/*
 * Returns all AdwVegetationTackningTyp records by handing GetAll directly to the injected
 * repository; the class adds no filtering, ordering or single-record lookup of its own.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwVegetationVegetationTackningTypSerivce : IAdwVegetationTackningTypService
    {
        private readonly IRepository<AdwVegetationTackningTyp> repo;

        public AdwVegetationVegetationTackningTypSerivce(IRepository<AdwVegetationTackningTyp> ttRepo)
        {
            repo = ttRepo;
        }
        public IEnumerable<AdwVegetationTackningTyp> GetAll()
        {
            return repo.GetAll();
        }
    }
}
