/*
 * Stores KregAbout entries and returns the current one, taken as the record with the highest Id.
 */
using KREG.Services.Interfaces;
using KREG.Repository.Interfaces;
using KREG.Models;
using System.Linq;

namespace KREG.Services
{
    public class KregAboutService : IKregAboutService
    {
        private readonly IRepository<KregAbout> repo;
        public KregAboutService(IRepository<KregAbout> kregAboutRepo)
        {
            repo = kregAboutRepo;
        }

        public KregAbout GetAbout()
        {
            // Returns null when there are no entries; adding a newer entry supersedes older ones
            // without removing them.
            return repo.GetAll().OrderByDescending(d => d.Id).FirstOrDefault();
        }

        public void Add(KregAbout kregAbout)
        {
            repo.Add(kregAbout);
        }
    }
}
