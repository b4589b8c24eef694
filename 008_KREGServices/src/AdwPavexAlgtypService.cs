/*
 * Passes read calls for AdwPavextAlgtyp records straight to the injected repository, with Get
 * fetching one by id and GetAll returning the whole set, adding no filtering or ordering of its
 * own.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;

namespace KREG.Services
{
    public class AdwPavexAlgtypService : IAdwPavextAlgtypService
    {
        private readonly IRepository<AdwPavextAlgtyp> repo;

        public AdwPavexAlgtypService(IRepository<AdwPavextAlgtyp> adwPavextAlgtypRepo)
        {
            repo = adwPavextAlgtypRepo;
        }

        public AdwPavextAlgtyp Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<AdwPavextAlgtyp> GetAll()
        {
            return repo.GetAll();
        }
    }
}
