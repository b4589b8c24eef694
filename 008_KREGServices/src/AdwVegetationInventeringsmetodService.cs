/*
 * Gives read access to AdwVegetationInventeringsmetod records through the injected repository: Get
 * fetches one by id and GetAll returns the full set unchanged. Its interface comes from the
 * KREG.Services.Services.Interfaces.Database namespace rather than KREG.Services.Interfaces.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Services.Interfaces.Database;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwVegetationInventeringsmetodService : IAdwVegetationInventeringsmetodService
    {
        private readonly IRepository<AdwVegetationInventeringsmetod> repo;

        public AdwVegetationInventeringsmetodService(IRepository<AdwVegetationInventeringsmetod> adwVegetaionInventeringsmetodRepo)
        {
            repo = adwVegetaionInventeringsmetodRepo;
        }

        public AdwVegetationInventeringsmetod Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<AdwVegetationInventeringsmetod> GetAll()
        {
            return repo.GetAll();
        }
    }
}
