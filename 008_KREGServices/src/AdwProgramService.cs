/*
 * Exposes AdwProgram records from an injected repository as the full list or one record by id,
 * passing both calls straight through.
 */
using System.Collections.Generic;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwProgramService : IAdwProgramService
    {
        private readonly IRepository<AdwProgram> repo;
        
        public AdwProgramService(IRepository<AdwProgram> adwProgramRepo) => repo = adwProgramRepo;

        public IEnumerable<AdwProgram> GetAll() => repo.GetAll();

        public AdwProgram Get(int id) => repo.Get(id);
    }
}
