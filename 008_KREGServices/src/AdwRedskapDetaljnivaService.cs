/*
 * Passes through to an injected repository of AdwRedskapsdetaljniva records, returning all of them
 * or the one with a given id, with no filtering or ordering added here.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwRedskapDetaljnivaService : IAdwRedskapDetaljnivaService
    {
        private readonly IRepository<AdwRedskapsdetaljniva> repo;

        public AdwRedskapDetaljnivaService(IRepository<AdwRedskapsdetaljniva> adwRedskapDetaljNivaRepo) => repo = adwRedskapDetaljNivaRepo;

        public IEnumerable<AdwRedskapsdetaljniva> GetAll() => repo.GetAll();

        public AdwRedskapsdetaljniva Get(int id) => repo.Get(id);
    }
}
