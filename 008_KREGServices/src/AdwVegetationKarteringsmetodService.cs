/*
 * Gives read access to AdwVegetationKarteringsmetod records by delegating to the injected
 * repository, with Get returning one record by id and GetAll returning the whole set with no
 * filtering or ordering added.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwVegetationKarteringsmetodService : IAdwVegetationKarteringsmetodService
    {
        private readonly IRepository<AdwVegetationKarteringsmetod> repo;

        public AdwVegetationKarteringsmetodService(IRepository<AdwVegetationKarteringsmetod> adwVegetaionKarteringsmetodRepo)
        {
            repo = adwVegetaionKarteringsmetodRepo;
        }

        public AdwVegetationKarteringsmetod Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<AdwVegetationKarteringsmetod> GetAll()
        {
            return repo.GetAll();
        }
    }
}
