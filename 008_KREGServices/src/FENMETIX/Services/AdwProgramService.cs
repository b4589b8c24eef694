using System.Collections.Generic;
using FENMETIX.Models;
using FENMETIX.Repository.Interfaces;
using FENMETIX.Services.Interfaces;

namespace FENMETIX.Services
{
    /// <summary>
    /// Read access to programs by id or as a full list.
    /// </summary>
    public class AdwProgramService : IAdwProgramService
    {
        private readonly IRepository<AdwProgram> repo;
        
        public AdwProgramService(IRepository<AdwProgram> adwProgramRepo) => repo = adwProgramRepo;

        public IEnumerable<AdwProgram> GetAll() => repo.GetAll();

        public AdwProgram Get(int id) => repo.Get(id);
    }
}
