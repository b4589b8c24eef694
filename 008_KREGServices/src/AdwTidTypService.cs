/*
 * Gives access to AdwTidtyp records held by an injected repository: the full collection or a
 * single record fetched by id.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwTidTypService : IAdwTidTypService
    {
        private readonly IRepository<AdwTidtyp> repo;

        public AdwTidTypService(IRepository<AdwTidtyp> adwTidTypRepo) => repo = adwTidTypRepo;

        public IEnumerable<AdwTidtyp> GetAll() => repo.GetAll();

        public AdwTidtyp Get(int id) => repo.Get(id);
    }
}
