using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    /// <summary>
    /// Read access to causes by id or as a full list.
    /// </summary>
    public class AdwOrsakService : IAdwOrsakService
    {
        private readonly IRepository<AdwOrsak> repo;

        public AdwOrsakService(IRepository<AdwOrsak> adwOrsakRepo) => repo = adwOrsakRepo;

        public IEnumerable<AdwOrsak> GetAll() => repo.GetAll();

        public AdwOrsak Get(int id) => repo.Get(id);
    }
}
