/*
 * Wraps an injected repository of AdwRedskapsgrundtyp records, offering the whole set or a lookup
 * by id; both return what the repository gives back.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwRedskapGrundTypService : IAdwRedskapGrundTypService
    {
        private readonly IRepository<AdwRedskapsgrundtyp> repo;

        public AdwRedskapGrundTypService(IRepository<AdwRedskapsgrundtyp> adwRedskapGrundTypRepo) => repo = adwRedskapGrundTypRepo;

        public IEnumerable<AdwRedskapsgrundtyp> GetAll() => repo.GetAll();

        public AdwRedskapsgrundtyp Get(int id) => repo.Get(id);
    }
}
