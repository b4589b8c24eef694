/*
 * Exposes fish-type records read-only by passing GetAll and Get straight through to the injected
 * repository, adding no filtering, caching or checks of its own.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwFiskeTypService : IAdwFiskeTypService
    {
        private readonly IRepository<AdwFisketyp> repo;
        public AdwFiskeTypService(IRepository<AdwFisketyp> adwFiskeTypRepo)
        {
            repo = adwFiskeTypRepo;
        }

        public IEnumerable<AdwFisketyp> GetAll()
        {
            return repo.GetAll();
        }

        public AdwFisketyp Get(int id)
        {
            return repo.Get(id);
        }
    }
}
