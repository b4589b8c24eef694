/*
 * Fetches disturbance records by id and removes them. Remove first loads the record through Get,
 * then passes that entity to the repository's Remove.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class KregOmgivningsStorningService : IKregOmgivningsStorningService
    {
        private readonly IRepository<KregOmgivningsStorning> repo;

        public KregOmgivningsStorningService(IRepository<KregOmgivningsStorning> kregOmgivningsStorningRepository)
        {
            this.repo = kregOmgivningsStorningRepository;
        }

        public KregOmgivningsStorning Get(int id)
           => repo.Get(id);

        public void Remove(int id)
            => repo.Remove(this.Get(id));
    }
}
