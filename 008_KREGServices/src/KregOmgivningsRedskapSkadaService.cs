/*
 * Fetches gear damage records by id and removes them. Remove loads the record through Get and
 * passes the loaded entity to the repository's Remove, which takes an entity rather than an id.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregOmgivningsRedskapSkadaService : IKregOmgivningsRedskapSkadaService
    {
        private readonly IRepository<KregOmgivningsRedskapSkada> repo;

        public KregOmgivningsRedskapSkadaService(IRepository<KregOmgivningsRedskapSkada> kregOmgivningsRedskapSkadaRepository)
        {
            this.repo = kregOmgivningsRedskapSkadaRepository;
        }

        public KregOmgivningsRedskapSkada Get(int id)
           => repo.Get(id);

        public void Remove(int id)
            => repo.Remove(this.Get(id));
    }
}
