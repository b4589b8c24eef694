/*
 * Service over the AdwGonadstatus repository that narrows the full record set to those belonging
 * to one AdwGonadstatusTyp.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwGonadStatusService : IAdwGonadStatusService
    {
        private readonly IRepository<AdwGonadstatus> repo;

        public AdwGonadStatusService(IRepository<AdwGonadstatus> adwGonadStatusRepo)
        {
            repo = adwGonadStatusRepo;
        }

        /// <summary>
        /// Filters every repository record by AdwGonadstatusTypId; an id with no matches yields an
        /// empty sequence rather than null.
        /// </summary>
        public IEnumerable<AdwGonadstatus> GetAllGonadstatusForTyp(int gondadStatusId)
        {
            return repo.GetAll().Where(g => g.AdwGonadstatusTypId == gondadStatusId);
        }
    }
}
