using System.Collections.Generic;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;

namespace FENMETIX.Services
{
    /// <summary>
    /// Read access to basic gear types by id or as a full list.
    /// </summary>
    public class AdwRedskapGrundTypService : IAdwRedskapGrundTypService
    {
        private readonly IRepository<AdwRedskapsgrundtyp> repo;

        public AdwRedskapGrundTypService(IRepository<AdwRedskapsgrundtyp> adwRedskapGrundTypRepo) => repo = adwRedskapGrundTypRepo;

        public IEnumerable<AdwRedskapsgrundtyp> GetAll() => repo.GetAll();

        public AdwRedskapsgrundtyp Get(int id) => repo.Get(id);
    }
}
