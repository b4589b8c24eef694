/*
 * Gives read-only access to gear detail records through a generic repository. Records can be
 * fetched all at once, singly by id, or filtered to those whose RedId equals a given gear id.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwRedskapDetaljService : IAdwRedskapDetaljService
    {
        private readonly IRepository<AdwRedskapsdetalj> repo;

        public AdwRedskapDetaljService(IRepository<AdwRedskapsdetalj> adwRedskapDetaljRepo)
        {
            this.repo = adwRedskapDetaljRepo;
        }

        public IEnumerable<AdwRedskapsdetalj> GetAll()
           => repo.GetAll();

        public AdwRedskapsdetalj Get(int id)
           => repo.Get(id);

        public IEnumerable<AdwRedskapsdetalj> GetAllForRedskap(int redskapId)
            => repo.GetAll().Where(r => r.RedId == redskapId);
    }
}
