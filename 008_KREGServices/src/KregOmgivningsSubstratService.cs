/*
 * Service over the KregOmgivningsSubstrat repository offering lookup by id, a full listing and
 * removal by id, each passed through to the repository.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregOmgivningsSubstratService : IKregOmgivningsSubstratService
    {
        private readonly IRepository<KregOmgivningsSubstrat> repo;

        public KregOmgivningsSubstratService(IRepository<KregOmgivningsSubstrat> kregOmgivningsSubstratRepo)
        {
            repo = kregOmgivningsSubstratRepo;
        }

        public KregOmgivningsSubstrat Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<KregOmgivningsSubstrat> GetAll()
        {
            return repo.GetAll();
        }

        /// <summary>
        /// Removal loads the entity through Get first and hands that instance to the repository's
        /// Remove, which takes an entity rather than an id.
        /// </summary>
        public void Remove(int id)
        {
            repo.Remove(Get(id));
        }
    }
}
