/*
 * Hands out AdwSyfte records from an injected repository, either all of them or one by id, without
 * changing the results.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwSyfteService : IAdwSyfteService
    {
        private readonly IRepository<AdwSyfte> repo;

        public AdwSyfteService(IRepository<AdwSyfte> adwSyfteSepo) => repo = adwSyfteSepo;

        public IEnumerable<AdwSyfte> GetAll() => repo.GetAll();

        public AdwSyfte Get(int id) => repo.Get(id);
    }
}
