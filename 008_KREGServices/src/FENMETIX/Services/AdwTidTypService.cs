using System.Collections.Generic;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;

namespace FENMETIX.Services
{
    /// <summary>
    /// Read access to time types by id or as a full list.
    /// </summary>
    public class AdwTidTypService : IAdwTidTypService
    {
        private readonly IRepository<AdwTidtyp> repo;

        public AdwTidTypService(IRepository<AdwTidtyp> adwTidTypRepo) => repo = adwTidTypRepo;

        public IEnumerable<AdwTidtyp> GetAll() => repo.GetAll();

        public AdwTidtyp Get(int id) => repo.Get(id);
    }
}
