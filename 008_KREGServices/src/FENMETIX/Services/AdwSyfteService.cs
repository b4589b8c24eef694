using System.Collections.Generic;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;

namespace FENMETIX.Services
{
    /// <summary>
    /// Read access to purposes by id or as a full list.
    /// </summary>
    public class AdwSyfteService : IAdwSyfteService
    {
        private readonly IRepository<AdwSyfte> repo;

        public AdwSyfteService(IRepository<AdwSyfte> adwSyfteSepo) => repo = adwSyfteSepo;

        public IEnumerable<AdwSyfte> GetAll() => repo.GetAll();

        public AdwSyfte Get(int id) => repo.Get(id);
    }
}
