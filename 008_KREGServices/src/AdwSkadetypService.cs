using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    /// <summary>
    /// Read access to damage types by id or as a full list.
    /// </summary>
    public class AdwSkadetypService : IAdwSkadetypService
    {
        private readonly IRepository<AdwSkadetyp> repo;

        public AdwSkadetypService(IRepository<AdwSkadetyp> adwSkadetypRepo) => repo = adwSkadetypRepo;

        public IEnumerable<AdwSkadetyp> GetAll() => repo.GetAll();

        public AdwSkadetyp Get(int id) => repo.Get(id);
    }
}
