/*
 * Looks up fisheries (AdwFiske) through the injected repository, singly by id or as a name-sorted
 * list with one entry per name.
 */
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwFiskeService : IAdwFiskeService
    {
        private readonly IRepository<AdwFiske> repo;

        public AdwFiskeService(IRepository<AdwFiske> adwFiskeRepo)
        {
            repo = adwFiskeRepo;
        }

        public IEnumerable<AdwFiske> GetAllDistinct()
        {
            // Rows are made distinct by FiskeNamn through the DistinctBy extension, then sorted by
            // that name.
            return repo.GetAll().DistinctBy(d => d.FiskeNamn).OrderBy(a => a.FiskeNamn);
        }

        public AdwFiske Get(int id)
        {
            return repo.Get(id);
        }
    }
}
