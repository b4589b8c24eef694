/*
 * Returns AdwUndersokplan records from an injected repository, either the complete collection or
 * the record with a given id, with nothing added in between.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwUndersokPlanService : IAdwUndersokPlanService
    {
        private readonly IRepository<AdwUndersokplan> repo;

        public AdwUndersokPlanService(IRepository<AdwUndersokplan> adwUndersokplanRepo) => repo = adwUndersokplanRepo;

        public IEnumerable<AdwUndersokplan> GetAll() => repo.GetAll();

        public AdwUndersokplan Get(int id) => repo.Get(id);
    }
}
