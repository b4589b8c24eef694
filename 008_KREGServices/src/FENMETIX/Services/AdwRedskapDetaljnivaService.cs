using System.Collections.Generic;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;

namespace FENMETIX.Services
{
    /// <summary>
    /// Read access to gear detail levels by id or as a full list.
    /// </summary>
    public class AdwRedskapDetaljnivaService : IAdwRedskapDetaljnivaService
    {
        private readonly IRepository<AdwRedskapsdetaljniva> repo;

        public AdwRedskapDetaljnivaService(IRepository<AdwRedskapsdetaljniva> adwRedskapDetaljNivaRepo) => repo = adwRedskapDetaljNivaRepo;

        public IEnumerable<AdwRedskapsdetaljniva> GetAll() => repo.GetAll();

        public AdwRedskapsdetaljniva Get(int id) => repo.Get(id);
    }
}
