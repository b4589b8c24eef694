/*
 * Service over the KregOmgivningsVegetation repository with lookup by id, full listing and removal
 * by id, all delegated to the injected repository.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregOmgivningsVegetationService : IKregOmgivningsVegetationService
    {
        private readonly IRepository<KregOmgivningsVegetation> repo;

        public KregOmgivningsVegetationService(IRepository<KregOmgivningsVegetation> kregOmgivningsVegetationRepo)
        {
            repo = kregOmgivningsVegetationRepo;
        }

        public KregOmgivningsVegetation Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<KregOmgivningsVegetation> GetAll()
        {
            return repo.GetAll();
        }

        /// <summary>
        /// The repository removes entities, not ids, so the entity is fetched through Get and that
        /// instance is passed on to Remove.
        /// </summary>
        public void Remove(int id)
        {
            repo.Remove(Get(id));
        }
    }
}
