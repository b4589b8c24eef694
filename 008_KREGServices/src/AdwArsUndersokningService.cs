/*
 * Exposes read-only access to AdwArsUndersokning records by handing each call straight to the
 * injected repository: GetAll returns the repository's full sequence and Get looks one record up
 * by id.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwArsUndersokningService : IAdwArsUndersokningService
    {
        private readonly IRepository<AdwArsUndersokning> repo;

        public AdwArsUndersokningService(IRepository<AdwArsUndersokning> adwArsUndersokningRepo)
        {
            repo = adwArsUndersokningRepo;
        }

        public IEnumerable<AdwArsUndersokning> GetAll()
        {
            return repo.GetAll();
        }

        public AdwArsUndersokning Get(int id)
        {
            return repo.Get(id);
        }

    }
}
