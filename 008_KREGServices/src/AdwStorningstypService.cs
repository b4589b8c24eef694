using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    /// <summary>
    /// Read access to disturbance types by id or as a full list.
    /// </summary>
    public class AdwStorningstypService : IAdwStorningstypService
    {
        private readonly IRepository<AdwStorningstyp> repo;

        public AdwStorningstypService(IRepository<AdwStorningstyp> adwStorningstypRepo) => repo = adwStorningstypRepo;

        public IEnumerable<AdwStorningstyp> GetAll() => repo.GetAll();

        public AdwStorningstyp Get(int id) => repo.Get(id);
    }
}
